/*
 * Runs one ground enemy. On Start, init caches the Animator, places a health bar under the shared
 * "Canvas" and adds the transform to Data.enemys. Each frame that is not paused and not dead, ai
 * chooses Data.friend over Data.player as the target and turns to face it. Within atkRange it
 * attacks on an atkGap timer; within coolEye it walks toward the target inside Data.groundSize;
 * the bar then follows the enemy. damage lowers hp, may drop gold and plays a hit reaction; death
 * stops ai, and onDeath reports to GameMananger and fades the sprite out before destroying it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Enemy : MonoBehaviour
{
    /// <summary>
    /// getAchieveType maps each kind to a kill achievement; Enemy_Max has no case there and falls
    /// back to Kill_Enemy0.
    /// </summary>
    public enum Type
    {
        Enemy_0 = 0,
        Enemy_1 = 1,
        Enemy_2 = 2,
        Enemy_3 = 3,
        Enemy_4 = 4,
        Enemy_Max = 5,
    }
 
    /// <summary>
    /// These values index animName, so the order must match it: IDLE 0 is "idle" and HP 5 is "hp".
    /// </summary>
    protected const int IDLE = 0;
    protected const int WALK = 1;
    protected const int ATTACK = 2;
    protected const int UNATTACK = 3;
    protected const int DEATH = 4;
    protected const int HP = 5;
    public Enemy.Type type;
    public int hp_max;
    private int _hp;
    public float coolEye; //cool eye
    public float atkRange; //距离小于AtkRang的时候开始攻击
    public float atkGap; //攻击间隔
    public GameObject hit;
    public GameObject blood;
    public Vector3 hpbarScale = Vector3.one;
    public Vector3 hpbarOffset = Vector3.up;
    public Vector3 animOffset;
    public GameObject goldIcon;
 
    private bool canMove = true;
    /// <summary>
    /// The walk step multiplies the vector from the target to the enemy by speed, so a negative
    /// value moves the enemy toward the target.
    /// </summary>
    public float speed = -0.1f;
    public int atk;
 
    protected Image hpBar;
    /// <summary>
    /// These are Animator bool parameter names; stopAndPlayNew switches them on and off by state
    /// index.
    /// </summary>
    protected string[] animName = new string[] { "idle","walk","atk", "unatk", "death", "hp" };
    protected bool isDeath = false;
    private Animator anim;
    /// <summary>
    /// Starts at 0, so the first attack fires on the first frame the target is in range.
    /// </summary>
    protected float currentAtkGap;
    protected int state;
    private GameObject root;
    protected float _scaleX;
    protected Transform m_lifibarObj;
    /// <summary>
    /// Static, so every enemy shares the one Canvas, looked up by name only while it is still null.
    /// </summary>
    protected static GameObject canvas;
    protected Vector3 localPosition;
    /// <summary>
    /// playHitAnim sets this to 0.3; walking and the switch to idle both wait until it drops to 0
    /// or below.
    /// </summary>
    protected float moveDelay = 0;
    private SpriteRenderer spriteRenderer;
 
    /// <summary>
    /// The field keeps the raw value, while the Animator "hp" gets it floored at 0: -10 stores -10
    /// and sends 0. Until init has cached anim, only the field changes.
    /// </summary>
    public int hp
    {
        get { return _hp; }
        set
        {
            _hp = value;
            if (value < 0)
                value = 0;
            if (anim)
                anim.SetInteger("hp", value);
        }
    }
 
    // Use this for initialization
    void Start()
    {
        init();
    }
 
    /// <summary>
    /// 初始化
    /// </summary>
    protected void init()
    {
        // hpBar must be created before updateBloodBar runs at the end of init, because
        // updateBloodBar reads it right away.
        anim = gameObject.GetComponent<Animator>();
        Animation anis = gameObject.GetComponent<Animation>();
        Debug.Log("Animation " + anis);
        Debug.Log(hp);
 
        localPosition = transform.localPosition;
        _scaleX = transform.localScale.x;
 
        GameObject blood_init = (GameObject)Instantiate(blood);
        blood_init.transform.localScale *= 1.5f;
 
        if (canvas == null)
        {
            canvas = GameObject.Find("Canvas");
        }
        m_lifibarObj = blood_init.transform;
        // Parenting to the Canvas draws the bar in the UI; its "fg" child Image is the fill.
        m_lifibarObj.parent = canvas.transform;
        m_lifibarObj.localScale = hpbarScale;
        hpBar=m_lifibarObj.Find("fg").GetComponent<Image>();
        // FriendSc finds its targets in this list, and GameMananger.enemyDeathHandler removes the
        // enemy from it.
        Data.enemys.Add(this.transform);
        updateBloodBar();
    }
 
    // Update is called once per frame
    void Update()
    {
        if (isDeath)
            return;
        // GameMananger.instance can be null, so it is checked before isPause.
        if(GameMananger.instance&&GameMananger.instance.isPause)
            return;
        ai();
        updateBloodBar();
    }
 
    protected void ai()
    {
        // moveDelay counts down even when there is no target.
        moveDelay -= Time.deltaTime;
        if (Data.friend == null && Data.player == null)
            return;
        var target = Data.friend != null ? Data.friend.transform : Data.player.transform;
        Vector3 scale = transform.localScale;
        // A target to the right gives -_scaleX; otherwise the enemy keeps the x scale read in
        // init.
        scale.x = target.position.x > transform.position.x ? -_scaleX : _scaleX;
        transform.localScale = scale;
        float distance = Vector3.Distance(target.position, transform.position);
        if (distance <= atkRange)
        {
            // This timer only runs while the target is in range, and leaving range does not reset
            // it.
            currentAtkGap -= Time.deltaTime;
            if (currentAtkGap <= 0)
            {
                OnAttack();
                currentAtkGap = atkGap;
            }
        }
        else
        {
            // canMove is false for 0.6 s after endWalk.
            if (distance <= coolEye && canMove && moveDelay <= 0)
            {
                /* 
                执行Walk动作
                获取当前位置
                 */
                Vector3 point = transform.localPosition + animOffset;
                Vector3 pp = target.localPosition;
                float x1 = point.x - pp.x;
                float y1 = point.y - pp.y;
                // Example: the enemy is 3 right and 4 up of the target, so l is 5; with speed -0.1
                // and deltaTime 0.02, dx is -0.0012 and dy is -0.0016, a step of 0.002 toward the
                // target. Because point includes animOffset, that offset also ends up in the
                // stored position.
                float l = Mathf.Sqrt((point.x - pp.x) * (point.x - pp.x) + (point.y - pp.y) * (point.y - pp.y));
                float dx = x1 * speed * Time.deltaTime / l;
                float dy = y1 * speed * Time.deltaTime / l;
                point.x += dx;
                point.y += dy;
 
                stopAndPlayNew(WALK);
 
                // The field holds the new position so that checkRun can clamp it before it is
                // applied.
                localPosition = point;
                checkRun();
 
                transform.localPosition = localPosition;
                /* 
                更新位置
                */
            }
            else if (moveDelay <= 0)
            {
                // Idle waits for moveDelay so the UNATTACK reaction is not cut short.
                stopAndPlayNew(IDLE);
            }
        }
        checkCoolEye();
    }
 
    /// <summary>
    /// The Rect fields act as edges, not as a position and size: y=5 with height=3 becomes 3, and
    /// x=-12 with x edge -10 becomes -10.
    /// </summary>
    protected void checkRun()
    {
        if (localPosition.y > Data.groundSize.height)
        {
            localPosition.y = Data.groundSize.height;
        }
        if (localPosition.y < Data.groundSize.y)
        {
            localPosition.y = Data.groundSize.y;
        }
        if (localPosition.x < Data.groundSize.x)
        {
            localPosition.x = Data.groundSize.x;
        }
        if (localPosition.x > Data.groundSize.width)
        {
            localPosition.x = Data.groundSize.width;
        }
    }
 
    /// <summary>
    /// Measures to Data.player only, never to the friend.
    /// </summary>
    protected bool checkCoolEye()
    {
        var target = Data.player.transform.position;
        Vector3 pos = transform.position;
 
        float distance = Vector3.Distance(target, pos);
 
        if (distance <= coolEye)
        {
            return true;
        }
 
        return false;
    }
 
    /// <summary>
    /// 更新怪物的血条
    /// </summary>
    protected void updateBloodBar()
    {
        // Example: hp 30 with hp_max 120 fills a quarter of the bar.
        hpBar.fillAmount = ((float)hp / hp_max);
        if (m_lifibarObj != null)
        {
            m_lifibarObj.transform.position = transform.position + hpbarOffset;
        }
    }
 
 
    /// <summary>
    /// 受到伤害
    /// </summary>
    /// <param name="value">伤害值</param>
    /// <returns>剩余血量</returns>
    public int damage(int value)
    {
        // Goes through the hp setter. After death() the method still runs the gold, hit and bar
        // steps, and the returned hp can be negative.
        hp -= value;
        if (hp <= 0)
        {
            anim.SetInteger("hp", 0);
            Debug.Log("Enemy hp" + hp + " death.");
            death();
        }
        // About a 30% chance; Random.Range(1, 4) with ints excludes 4, so 1 to 3 coins drop.
        if (Random.Range(0.0f, 1.0f) > 0.7f)
        {
            int count = Random.Range(1, 4);
            for (int i = 0; i < count; i++)
            {
                GameObject goldObj = (GameObject)Instantiate(goldIcon, transform.position, Quaternion.identity);
                // Each coin lands within ±1 horizontally and 0.3 to 1 below the enemy, never below
                // the ground's bottom edge. It tweens there in 0.5 s and is destroyed after 8 s.
                Vector3 pos = transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, -0.3f), 0);
                if (pos.y < Data.groundSize.y)
                {
                    pos.y = Data.groundSize.y;
                }
                Hashtable props = new Hashtable();
                props.Add("easeType", iTween.EaseType.easeInOutCubic);
                props.Add("position", pos);
                props.Add("time", 0.5f);
                iTween.MoveTo(goldObj, props);
                Destroy(goldObj, 8f);
            }
        }
        playHitAnim();
        updateBloodBar();
        return hp;
    }
 
    protected void playHitAnim()
    {
        // Holds off walk and idle for 0.3 s so the hit animation shows. The hit effect is
        // destroyed after 1 s.
        moveDelay = 0.3f;
        stopAndPlayNew(UNATTACK);
        GameObject go = (GameObject)Instantiate(hit);
        go.transform.position = transform.position;
        Destroy(go, 1f);
    }
 
    protected void death()
    {
        // isDeath stops Update, and turning off the collider stops triggers such as Fire from
        // hitting the body.
        isDeath = true;
        collider2D.enabled = false;
        ScNextScence.markKill(type);
 
    }
    protected void onDeath()
    {
        // Updates the manager's counters and Data.enemys, then tweens a value from 1 to 0 over 1 s
        // through colorUpdate.
        GameMananger.instance.enemyDeathHandler(this);
        Destroy(m_lifibarObj.gameObject);
        if (spriteRenderer == null)
            spriteRenderer = gameObject.GetComponent<SpriteRenderer>(); ;
        Hashtable props = new Hashtable();
        props.Add("from", 1.0f);
        props.Add("to", 0.0f);
        props.Add("onupdate", "colorUpdate");
        props.Add("time", 1.0f);
        iTween.ValueTo(gameObject, props);
    }
 
    /// <summary>
    /// Sets the sprite's alpha to the tweened value and destroys the enemy once the value equals 0.
    /// </summary>
    private void colorUpdate(float value)
    {
        Color color = new Color(1f, 1f, 1f, value);
        spriteRenderer.color = color;
        if (value == 0)
        {
            Destroy(gameObject);
        }
    }
 
    /// <summary>
    /// A repeated state is ignored. Otherwise the old bool is cleared before the new one is set:
    /// WALK to ATTACK clears "walk" and sets "atk".
    /// </summary>
    protected void stopAndPlayNew(int state)
    {
        if (this.state == state)
            return;
        anim.SetBool(animName[this.state], false);
        anim.SetBool(animName[state], true);
        this.state = state;
    }
 
    protected virtual void OnAttack()
    {
        stopAndPlayNew(ATTACK);
    }
 
    /// <summary>
    /// 在动作回调中检查是否可以攻击角色
    /// </summary>
    protected void onHitPlayer()
    {
        // Friend first, else the player. The hit goes out as a "damage" message carrying atk, with
        // no distance check.
        if (Data.player == null && Data.friend == null)
            return;
        var target = Data.friend != null ? Data.friend.transform : Data.player.transform;
        target.gameObject.SendMessage("damage", atk);
    }
 
    /// <summary>
    /// Enemy2 overrides this to fire a bullet after returning to idle.
    /// </summary>
    protected virtual void onHitEnd()
    {
        stopAndPlayNew(IDLE);
    }
 
    private void startWalk()
    {
        canMove = true;
    }
    /// <summary>
    /// Walking is off for 0.6 s, after which startWalk turns it back on.
    /// </summary>
    private void endWalk()
    {
        canMove = false;
 
        Invoke("startWalk", 0.6f);
    }
 
    public VoAchieveItem.Type getAchieveType()
    {
        switch (type)
        {
            case Type.Enemy_0:
                return VoAchieveItem.Type.Kill_Enemy0;
 
            case Type.Enemy_1:
                return VoAchieveItem.Type.Kill_Enemy1;
 
            case Type.Enemy_2:
                return VoAchieveItem.Type.Kill_Enemy2;
 
            case Type.Enemy_3:
                return VoAchieveItem.Type.Kill_Enemy3;
            case Type.Enemy_4:
                return VoAchieveItem.Type.Kill_Enemy4;
        }
        return VoAchieveItem.Type.Kill_Enemy0;
    }
}
