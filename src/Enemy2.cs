using UnityEngine;
 
/// <summary>
/// Ranged enemy: fires a bullet at the player when each attack animation ends.
/// </summary>
public class Enemy2 : Enemy
{
    public GameObject bullet;
    public Vector3 bulletOffset;
 
    void Start()
    {
        atkGap = 2f;
        init();
        // Set after init; only y is forced, x keeps the inspector value.
        bulletOffset.y = 0.8f;
    }
 
    protected override void onHitEnd()
    {
        base.onHitEnd();
        var bu = (GameObject)Instantiate(bullet);
        MoveScript s = bu.GetComponent<MoveScript>();
        if (s != null && Data.player != null)
        {
            s.speed = 10f;
            // Flips the x offset to the facing side, but this multiplies the stored field on each
            // shot.
            bulletOffset.x *= transform.localScale.x;
            s.toTargetForm(Data.player.transform, transform.position + bulletOffset);
            // Only a bullet that got a MoveScript and a target gets the 3-second lifetime.
            Destroy(bu, 3);
        }
    }
}
