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
            // Flips a copy of the x offset to the facing side; the stored field keeps its value.
            Vector3 offset = bulletOffset;
            offset.x *= transform.localScale.x;
            s.toTargetFrom(Data.player.transform, transform.position + offset);
        }
        // Every bullet gets the 3-second lifetime, also one left without a target.
        Destroy(bu, 3);
    }
}
