/*
 * Runs a level. Start initialises Data and the singleton instance, starts repeating timers for
 * pickups, enemy spawns and the wizard, reads the wells and creates the hero and the first wave.
 * nextEnemy spawns one enemy of the current EnemyPlace every 2 s while some remain to spawn and
 * live enemies stay below max_count. Each dying Enemy calls enemyDeathHandler, which updates
 * counters and achievements and, when the wave is cleared, schedules createNext. createNext starts
 * the next wave, or ends the scene with the win screen or the next-scene panel. OnGUI draws the
 * pause button and a pause menu that stops time.
 */
using UnityEngine;
using UnityEngine.UI;
 
 
public class GameMananger : MonoBehaviour
{
    public GameObject player;
    public GameObject playerGirl;
    public GameObject[] bosses;
    public GameObject wizard;  //魔法师召唤僵尸
    public GameObject friend; //友军
    public GameObject bloodPag;//补血红包
    public GameObject friendPag;//友军红包
    public static GameMananger instance;
    public bool isPause = false;
    public static bool hideContorller = false;
    public Texture pauseBtn;
    public Texture backBtn;
    public Texture restartBtn;
    public Texture resumeBtn;
    /// <summary>
    /// enemyCount counts live spawned enemies, count is the level's remaining total shown in the
    /// label, and createCount is how many of the current wave are still to spawn.
    /// </summary>
    private int enemyCount = 0;
    private int count;
    private ScBitNumber scoreView;//point text.
    private ScNextScence nextWin;
    private EnemyPlace enemyPlace;
    private GUIStyle btnStyle;
    private Text goldLabel;
    private Text enemyCountLabel;
    private int createCount = 0;
 
    private GameObject Myjoystick;
    private GameObject Firebutton;
    private GameObject Jumpbutton;
    // Use this for initialization
    void Start()
    {
        AchieveManager.instance.loadAchieve();
        btnStyle = new GUIStyle();
        btnStyle.normal.background = null;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        instance = this;
        // Data must be initialised before getCurTotalEnemy. Resetting level to 0 makes the first
        // createNext ask for wave 0.
        Data.init();
        count = Data.getCurTotalEnemy();
        Data.level = 0;
        Debug.Log(Application.loadedLevelName);
        // dropOut runs first at 12 s and then every 18 s; nextEnemy runs first at 1 s and then
        // every 2 s.
        InvokeRepeating("dropOut", 12f, 18f);
        InvokeRepeating("nextEnemy", 1f, 2f);
        // The wizard first comes after 20 s, then every 20 s while none is alive.
        InvokeRepeating("createFly", 20f, 20f);
        scoreView = gameObject.GetComponent<ScBitNumber>();
        scoreView.offset.Set(0.5f, 0.05f, 0.6f, 0.6f);
        goldLabel = GameObject.Find("UICanvas/GoldLabel").GetComponent<Text>();
        enemyCountLabel = GameObject.Find("UICanvas/InfoLabel").GetComponent<Text>();
        nextWin = GameObject.Find("UICanvas/NextPanel").GetComponent<ScNextScence>();
        nextWin.gameObject.SetActive(false);
        initWell();
        createPlayer();
        // This sets enemyPlace, which nextEnemy reads on its first call at 1 s.
        createNext();
    }
 
    /// <summary>
    /// 找到井盖的位置
    /// </summary>
    void initWell()
    {
        GameObject[] wells = GameObject.FindGameObjectsWithTag("well");
        Data.wells = new Rect[wells.Length];
        for (int i = 0; i < wells.Length; i++)
        {
            Vector3 pos = wells[i].transform.position;
            float x = wells[i].transform.localScale.x;
            float y = wells[i].transform.localScale.y;
            // The Rect fields are used as edges: x is left, y is top, width is right. A well at
            // (2,-3) with scale (1,0.4) gives x 1.5, y -2.8, width 2.5; dropOut reads these.
            Rect r = new Rect(pos.x - x / 2, pos.y + y / 2, pos.x + x / 2, pos.y + y / 2);
            Data.wells[i] = r;
            Debug.Log(Data.wells[i]);
        }
    }
 
    /// <summary>
    /// 创建主角
    /// </summary>
    void createPlayer()
    {
        GameObject p = null;
        if (Data.heroSex == Player.Sex.boy)
        {
            p = (GameObject)Instantiate(player);
        }
        else
        {
            p = (GameObject)Instantiate(playerGirl);
        }
        p.transform.localPosition = new Vector3(-2f, -3f, 0);
        Data.player = p.GetComponent<Player>();
        // The player field now holds the instance, so dropOut parents pickups to the hero's
        // parent.
        player = p;
    }
 
    void createFly()
    {
        // No new wizard is created while Data.fly is set.
        if (Data.fly)
        {
            return;
        }
 
        GameObject wi = (GameObject)Instantiate(wizard);
        wi.transform.position = new Vector3(-3f, 2f, 0);
    }
 
    /// <summary>
    /// 创建boss
    /// </summary>
    GameObject createBoss()
    {
        // The int Random.Range excludes its max, so any prefab in bosses can be picked.
        GameObject bp = bosses[Random.Range(0, bosses.Length)];
        GameObject boss = (GameObject)Instantiate(bp);
 
        // 设置属性
        EnemyPlace p = enemyPlace;
        Enemy en = boss.GetComponent<Enemy>();
        en.atk = p.damage;
        // hp and hp_max get the same value so the bar starts full. This runs before the enemy's
        // Start, so only the field is stored.
        en.hp = p.hp;
        en.hp_max = p.hp;
 
        // Example: a wave speed of -1 gives a speed between -1.5 and -0.5.
        en.speed = p.speed + Random.Range(-0.5f, 0.5f);
        en.atkGap = p.atkGap;
        createCount--;
        enemyCount++;
        return boss;
    }
 
    public void createFriend()
    {
        GameObject f = (GameObject)Instantiate(friend);
 
        // randomRect picks x from -9 to 9 and y from -4.5 to -2.7.
        f.transform.localPosition = randomRect();
        Data.friend = f.transform.GetComponent<FriendSc>();
    }
 
 
    /// <summary>
    /// 掉落物体
    /// </summary>
    public void dropOut()
    {
        GameObject pag = bloodPag;
        if (pag == null)
            return;
 
        GameObject p = (GameObject)Instantiate(pag);
        // The pickup starts at y 11 and a random x inside Data.runAble.
        p.transform.position = new Vector3(Random.Range(Data.runAble.x,Data.runAble.width), 11f, 0);
        p.transform.parent = player.transform.parent;
        float height = Data.runAble.height;
        if (Data.wells != null)
        {
            for (int i = 0; i < Data.wells.Length; i++)
            {
                if (p.transform.position.x > Data.wells[i].x && p.transform.position.x < Data.wells[i].width)
                {
                    // It lands on the top of the first well whose span contains x; otherwise it
                    // falls to runAble.height. It is destroyed after 8 s.
                    height = Data .wells [i].y;
                    break;
                }
            }
        }
        iTween.MoveTo(p, new Vector3(p.transform.position.x,height, 0), 1f);
        Destroy(p, 8);
    }
 
    public void enemyDeathHandler(Enemy enemy)
    {
        // Data.count counts the current wave, count counts the level, and enemyCount counts live
        // enemies.
        Data.killTotal++;
        Data.count--;
        enemyCount--;
        count--;
        AchieveManager.instance.addAchieveValue(enemy.getAchieveType(), 1);
        AchieveManager.instance.addAchieveValue(VoAchieveItem.Type.Kill_EnemyAll, 1);
        Data.enemys.Remove(enemy.transform);
        Debug.Log("enemyDeathHandler" + Data.count);
        // The next wave starts 2 s after the last enemy of this wave dies.
        if (Data.count == 0)
        {
            Invoke("createNext", 2f);
        }
    }
 
    private void nextEnemy()
    {
 
        EnemyPlace p = enemyPlace;
        // createCount 0 means the whole wave has spawned; max_count caps how many are alive at
        // once.
        if (createCount == 0 || enemyCount >= p.max_count)
        {
            return;
        }
 
 
        GameObject boss = createBoss();
        switch (p.place)
        {
            // Enemies spawn off the ground edges: left x ±4 or right width ±4, with y at height
            // ±2. Enemy.checkRun pulls them back once they walk.
            case Data.EP_L://left
                boss.transform.position = new Vector3(Data.groundSize.x + Random.Range(-4f, 4f), Data.groundSize.height + Random.Range(-2f, 2f), 0);
                break;
            case Data.EP_R: //right
                boss.transform.position = new Vector3(Data.groundSize.width + Random.Range(-4f, 4f), Data.groundSize.height + Random.Range(-2f, 2f), 0);
                break;
            case Data.EP_RL:// cross
                // Random.Range(0, 2) returns 0 or 1, so each side gets about half the spawns.
                if (Random.Range(0, 2) == 1)// left
                {
                    boss.transform.position = new Vector3(Data.groundSize.x + Random.Range(-4f, 4f), Data.groundSize.height + Random.Range(-2f, 2f), 0);
                }
                else
                {
                    boss.transform.position = new Vector3(Data.groundSize.width + Random.Range(-4f, 4f), Data.groundSize.height + Random.Range(-2f, 2f), 0);
                }
                break;
        }
 
    }
 
    /// <summary>
    /// 创建下一个场景
    /// </summary>
    private void createNext()
    {
 
        if (Data.hasEnemys())
        {
            enemyPlace = Data.getEnemyPlace(Data.level);
 
            // Both sides spawn the count, so count 5 on EP_RL gives 10 enemies.
            Data.count = enemyPlace.place == Data.EP_RL ? enemyPlace.count * 2 : enemyPlace.count;
            createCount = Data.count;
        }
        else
        {
            // Data.scence is advanced here, and nextScence later loads that index. Data.level is
            // incremented on both paths.
            Data.scence++;
            AchieveManager.instance.addAchieveValue(VoAchieveItem.Type.Level_Pass, 1);
            if (Data.isWin())
            {
                Data.loadName = "menu";
                Application.LoadLevel("gamewin");
            }
            else
            {
                nextWin.show();
            }
        }
        Data.level++;
    }
 
    public void nextScence()
    {
        Application.LoadLevel(Data.scenceName[Data.scence]);
    }
 
    // Update is called once per frame
    void Update()
    {
        // Both labels are refreshed every frame.
        goldLabel.text = string.Empty + Data.gold;
        enemyCountLabel.text = "剩余:" + count;
    }
 
 
    void OnGUI()
    {
        if (isPause)
        {
            Vector2 size = GUI.skin.button.CalcSize(new GUIContent(resumeBtn));
            // Centres the column of buttons, each Screen.width/4 wide.
            float x = (Screen.width - Screen.width / 4) / 2;
            // Example on 1280x720: each button is 320 wide at x 480, the middle one at y 360, with
            // a gap of 72. The resume image's aspect ratio sets the height of all three.
            float y = Screen.height / 2;
            float width = Screen.width / 4;
            float height = size.y / size.x * width;
            float gap = Screen.height / 10;
            if (GUI.Button(new Rect(x, y - height - gap, width, height), resumeBtn, btnStyle))
            {
                pause(false);
                hideMenu();
            }
            size = GUI.skin.button.CalcSize(new GUIContent(restartBtn));
            if (GUI.Button(new Rect(x, y, width, height), restartBtn, btnStyle))
            {
                // Time.timeScale carries across scene loads, so pause(false) restores normal time
                // for the loaded scene.
                Data.reset();
                Data.loadName = Data.scenceName[0]; ;
                Application.LoadLevel("loading");
                pause(false);
            }
            size = GUI.skin.button.CalcSize(new GUIContent(backBtn));
            if (GUI.Button(new Rect(x, y + height + gap, width, height), backBtn, btnStyle))
            {
                Data.reset();
                Data.loadName = "menu";
                Application.LoadLevel("loading");
                pause(false);
            }
        }
        else
        {
            Vector2 size = GUI.skin.button.CalcSize(new GUIContent(pauseBtn));
            // The pause button is 1/15 of the screen width, inset one button width from the right
            // and 1/15 of the height from the top.
            float width = Screen.width / 15;
            float height = size.y / size.x * width;
            if (GUI.Button(new Rect(Screen.width - width - Screen.width / 15, Screen.height / 15, width, height), pauseBtn, btnStyle))
            {
                pause(true);
                showMenu();
            }
        }
        scoreView.number = Data.getScore();
    }
 
    private void showMenu()
    {
 
    }
 
    private void hideMenu()
    {
 
    }
 
 
    public void touchHandlerVisible(bool v)
    {
        // GameObject.Find only finds active objects, so the first call must come while the
        // controls are still active. Later calls reuse the cached references.
        if (Myjoystick == null)
        {
            Myjoystick = GameObject.Find("Myjoystick");
        }
 
        if (Firebutton == null)
        {
            Firebutton = GameObject.Find("Firebutton");
        }
 
 
        if (Jumpbutton == null)
        {
            Jumpbutton = GameObject.Find("Jumpbutton");
        }
        Myjoystick.SetActive(v);
        Firebutton.SetActive(v);
        Jumpbutton.SetActive(v);
    }
    public void pause(bool value)
    {
        // At 0, Time.deltaTime is 0 and Invoke/InvokeRepeating timers stop; Enemy.Update also
        // checks isPause.
        Time.timeScale = value ? 0 : 1;
        isPause = value;
    }
 
    private Vector3 randomRect()
    {
        return new Vector3(Random.Range(-9f, 9f), Random.Range(-4.5f, -2.7f));
    }
}
