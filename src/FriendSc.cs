/*
 * Runs an ally. Each frame while it is alive, it targets the first transform in Data.enemys and
 * faces it at scale 3. Within atkRange it plays the attack animation; otherwise it steps toward
 * the target. It takes damage through a "damage" message and switches to the death animation at 0
 * hp. hit damages nearby enemies, and death clears Data.friend and destroys the object after 1 s.
 */
using UnityEngine;
 
public class FriendSc : MonoBehaviour
{
    private const float SCALE = 3f;
    private const int IDLE = 0;
    private const int RUN = 1;
    private const int ATTACK = 2;
    private const int DEATH = 3;
    private Transform target;
    private Animator anim;
    private int state;
    private int hp = 300;
    public float atkRange = 0.5f;
    private float speed = -0.05f;
    private string[] animName = new string[]{"idle","run","atk","death"};
    // Use this for initialization
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }
 
    // Update is called once per frame
    void Update()
    {
        if (hp <= 0)
            return;
        ai();
    }
 
    void ai()
    {
        // Only the first listed enemy is used. If the list is empty, target keeps its last value.
        foreach (Transform t in Data.enemys)
        {
            target = t;
            break;
        }
        // Once the targeted enemy is destroyed, Unity's null comparison makes this true and the
        // ally idles.
        if (target == null)
        {
            stopAndPlayNew(IDLE);
            return;
        }
 
        Vector3 scale = transform.localScale;
        scale.x = target.position.x > transform.position.x ? -SCALE : SCALE;
        scale.y = SCALE;
        transform.localScale = scale;
 
        float distance = Vector3.Distance(target.position, transform.position);
        if (distance <= atkRange)
        {
            stopAndPlayNew(ATTACK);
        }
        else
        {
            /* 
            执行走动作
            获取当前位置
             */
            Vector3 point = transform.localPosition;
            Vector3 pp = target.localPosition;
            float x1 = point.x - pp.x;
            float y1 = point.y - pp.y;
            float l = Mathf.Sqrt((point.x - pp.x) * (point.x - pp.x) + (point.y - pp.y) * (point.y - pp.y));
            // Not scaled by deltaTime, so each frame moves the ally 0.05 units toward the target.
            float dx = x1 * speed / l;
            float dy = y1 * speed / l;
            point.x += dx;
            point.y += dy;
 
 
 
            transform.localPosition = point;
            /* 
            更新位置
            */
            stopAndPlayNew(RUN);
        }
    }
 
    void damage(int v)
    {
        // Hits that arrive after death are ignored, so the DEATH animation starts only once.
        if (hp <= 0)
            return;
        hp -= v;
        if (hp <= 0)
        {
            stopAndPlayNew(DEATH);
        }
    }
 
    private void stopAndPlayNew(int state)
    {
        if (this.state == state)
            return;
        anim.SetBool(animName[this.state], false);
        anim.SetBool(animName[state], true);
        this.state = state;
    }
    public void hit()
    {
        foreach (Transform t in Data.enemys)
        {
            if (Vector3.Distance(t.position, transform.position) < 1f)
            {
                var enemy = t.gameObject.GetComponent<Enemy>();
                // Hits every listed enemy within 1 unit. The int Random.Range excludes 13, so each
                // hit deals 5 to 12.
                enemy.damage(Random.Range(5, 13));
            }
        }
    }
 
    public void death()
    {
        Data.friend = null;
        Destroy(gameObject, 1f);
    }
}
