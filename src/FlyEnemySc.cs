/*
 * A ranged enemy that, on each unpaused frame, turns to face Data.player and walks straight toward
 * it until within atkRange. Once in range, it starts its attack animation every atkGap seconds. It
 * also keeps a health bar on the scene's Canvas positioned above itself. Nothing in this class
 * calls fire or fireEnd: fire spawns a Bullet3Sc aimed at the player, and fireEnd lets the idle
 * animation resume. On death it records a kill achievement, may drop a pickup and clears Data.fly.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyEnemySc : MonoBehaviour
{
	/// <summary>
	/// Multiplied by the enemy-minus-player offset, this negative value steps 0.01 local units
	/// toward the player each frame.
	/// </summary>
	private float speed = -0.01f;//每次移动时间的移动量
	/// <summary>
	/// The sign sets facing: positive x scale when the player is to the left, negative when to the
	/// right.
	/// </summary>
	private const float SCALE = -1.8f;
	private const int IDLE = 0;
	private const int RUN = 1;
	private const int ATTACK = 2;
	public GameObject bullet;
	public GameObject bloodPag;
	public GameObject friendPag;

	public GameObject hit;
	public GameObject blood;//血条
	string[] animName = new string[]{"idle","run","atk"};
	private float atkGapTime;//攻击间隔时间
	private bool isDeath;//怪物死亡
	public float atkGap=2;//攻击间隔
	public float coolEye = 0;	//视野
	public float atkRange = 0;	//对怪物的攻击范围
	Animator anim;
	GameObject root;
	//	p血量
	public int hp_max;
	public int hp;
	
	//	血条
	private Image hpBar;          //血条图片源        	
	private Transform m_lifibarObj;
	/// <summary>
	/// Shared by all instances, so the Canvas search happens only once.
	/// </summary>
	private static GameObject canvas;
	
	//	攻击
	private bool isAtking;
	void Start ()
	{
		anim = GetComponent<Animator>();//得到Animator动画
		localPosition = transform.localPosition;//得到坐标
		hp_max = 100;
		hp=hp_max;
		
		Data.fly=this;
		coolEye=15;
		atkRange=8.3f;
		//血条
		GameObject _lifibarObj = (GameObject)Instantiate(blood);
		if(canvas==null){
			canvas=GameObject.Find("Canvas");
		}
		m_lifibarObj = _lifibarObj.transform;
		m_lifibarObj.parent = canvas.transform;
		m_lifibarObj.localScale = new Vector3(0.05f,0.06f,0);
		hpBar=m_lifibarObj.Find("fg").GetComponent<Image>();
		updateBloodBar();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isDeath) return;
		// While paused, both the AI and the bar update stop.
		if(GameMananger.instance.isPause) return;
		ai ();
		updateBloodBar();
	}
	
	/************* 个性化设置  *************/
	private Vector3 localPosition;
	void ai(){
		//1.没有玩家时静止
		if(Data.player==null){
			stopAndPlayNew(IDLE);
			return;
		}
		//2.玩家角色的方位对怪物方向的影响    
		Transform t2 = Data.player.transform;
		Vector3 s = transform.localScale;
		s.x =  t2.position.x > transform.position.x ? -SCALE : SCALE;
		transform.localScale = s;
		
		float d=Vector3.Distance(t2.position,transform.position);
		//3.距离>=攻击范围时向玩家身边走，否则攻击
		if(d>=atkRange){
			//求两者之间的坐标差
			Vector3 l=transform.localPosition;
			Vector3 r=t2.localPosition;
			float x0=l.x-r.x;
			float y0=l.y-r.y;
			//求两者之间的距离
			float d0=Mathf.Sqrt((l.x-r.x)*(l.x-r.x)+(l.y-r.y)*(l.y-r.y));
			//求单位向量
			float x1=x0*speed/d0;
			float y1=y0*speed/d0;
			//贴近玩家
			l.x+=x1;
			l.y+=y1;
			//移动
			localPosition=l;
			transform.localPosition=localPosition;
			
			stopAndPlayNew(RUN);
		}else{
			//满足
			//4.进入攻击状态  满足间隔时间发子弹
			atkGapTime-=Time.deltaTime;
			if(atkGapTime<=0){
				atkGapTime=atkGap;
				isAtking=true;
				stopAndPlayNew(ATTACK);
			}else if(!isAtking){
				stopAndPlayNew(IDLE);
			}
		}
	}
	
	
	
	/************* 血量设置，受伤把控，死亡把控  *************/
	void updateBloodBar(){
		hpBar.fillAmount=(float)hp/hp_max;
		Vector3 screenPosition =transform.position;
		screenPosition.y+=2.5f;
		m_lifibarObj.transform.position = screenPosition;
	}
	//敌方状态
	public int damage(int value){
		// An enemy already at zero or below ignores the hit and returns 0. The killing hit runs
		// death, which destroys the object, and still spawns the hit effect afterwards.
		if(hp<=0) return 0;
		hp-=value;
		if(hp<=0){
			death();
		}
		//受伤害
		playHitAnim();
		updateBloodBar();
		return hp;
	}
	void dropOut(){
		//掉落道具
		GameObject pag = null;
		// Values above 5 out of 0 to 9 give roughly a 4 in 9 chance of a blood pack; otherwise a
		// friend pickup drops only if no friend exists.
		if(Random.Range(0f,9f)>5f){
			//掉落血
			pag = bloodPag;
		}else if(Data.friend==null){
			pag = friendPag;
		}
		if(pag==null) return;
		GameObject go = (GameObject)Instantiate(pag);
		go.transform.position = transform.position;
		go.transform.parent = transform.parent;
		Destroy(go,4);
	}
	void playHitAnim (){
		GameObject go = (GameObject)Instantiate(hit);
		go.transform.position = transform.position;
		// Parenting the effect to the enemy makes it follow the enemy's movement.
		go.transform.parent = transform;
		Destroy(go,1.5f);
	}
	void death (){
		//死亡
		isDeath = true;			
		dropOut();
		Data.fly=null;
		AchieveManager.instance.addAchieveValue(VoAchieveItem.Type.Kill_FlyEnemy,1);
		Destroy(m_lifibarObj.gameObject);
		Destroy (gameObject);
	}
	Vector3 randomRect (){
		//返回相对坐标
		return new Vector3(
			Random.Range(-9f,9),
			Random.Range(-4.5f,-2.7f),0f);
	}
	void stopAndPlayNew(int state){
		// Clears the old state's bool before setting the new one, so at most one of the three
		// flags is true; asking for the current state does nothing.
		if(this.state==state) return;
		anim.SetBool(animName[this.state],false);
		anim.SetBool(animName[state],true);
		this.state=state;
	}
	int state = 0;
	/************* 子弹相关操作  *************/
	void fire (){
		var origin = transform.position;
		Vector3 pos = Data.player.transform.localPosition;
		
		
		// Converting to Vector2 drops z, so only the offset in the 2D plane is measured.
		Vector2 v1 = pos - origin;
		// Vector2.Angle is unsigned, 0 to 180 degrees from up; negating it when the player is to
		// the right gives the z rotation, so a player straight to the right gives −90.
		float angle = Vector2.Angle(v1,Vector2.up);
		if(pos.x>origin.x){
			angle = -angle;
		}
		
		Bullet3Sc.Create(transform.position, new Vector3(0,0,(angle)),bullet);
	}
	void fireEnd(){
		isAtking = false;
	}
}
