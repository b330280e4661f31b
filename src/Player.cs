/*
 * Drives the hero: each unpaused frame Update picks run or idle, then handles movement, jumping,
 * shooting and camera follow in that order. Walking edits the cached m_localPosition and
 * m_localScale, which updatePosition copies to the transform; a jump moves jumpPos under a
 * per-frame pull until it lands on the ground or on a ledge from Data.wells. Damage and healing go
 * through the hp property, and frozenCount above zero blocks moving, jumping and firing.
 */
using UnityEngine;
using System;

public class Player : MonoBehaviour
{
		public  enum Sex
		{
				boy	,
				girl
		}

		/// <summary>
		/// These values index animName, so each must match its name's position there: RUN = 1
		/// selects "run".
		/// </summary>
		public const int IDLE = 0;
		public const int RUN = 1;
		public const int JUMP = 2;
		public const int UNATTACK = 3;
		public const int DEATH = 4;

		public GameObject bullet;
		public GameObject m_frozen;
		public GameObject backHp;
		public Texture JumpTexture;
		public Texture FireTexture;
		public Sex sex;

		private HeroVo hero;
		private PlayingUIManager pui;
		private GameObject v_frozen;
		private Vector2 cameraRange = new Vector2 (-3.3f, 3.3f);
		private Rect nullRect = new Rect ();

		public float speedX = 0.06f;
		public float speedY = 0.03f;
		public float SCALE = 1.0f;

		private Vector3 m_localScale;
		private Vector3 m_localPosition;
		private Vector3 cPos;
		private Animator anim;

		private int dir = 1;
		private bool isUnderAtk = false;
		private bool isJump = false;
		/// <summary>
		/// Ledge from Data.wells the hero is on, or nullRect when none; its x and width serve as
		/// left and right edges and y as its standing height.
		/// </summary>
		private Rect inWell;

		private string[] animName = new string[] {
		"idle",	"run","jump","unatk","death"
	};
	
	/// <summary>
	/// Counts overlapping freezes, so each frozen call needs its own unFrozen before the hero acts
	/// again.
	/// </summary>
	private uint frozenCount=0;//计数冰冻被冰冻的状态
	/// <summary>
	/// The setter clamps at zero, so hp 3 hit for 5 becomes 0, then pushes the value to the UI bar
	/// and the animator's "hp" integer.
	/// </summary>
	public int hp{
		get{
			return hero.hp;
		}
		set{
			hero.hp=value;
			if(hero.hp<0){
				hero.hp=0;
			}
			updateBloodBar();
			if(anim!=null){
				anim.SetInteger("hp",hero.hp);
			}
		}
	}
	
	private float shootTime;//射击时间记次
	/// <summary>
	/// While positive, Update keeps the current animation and onMoveHandler ignores input; damage
	/// sets it to 0.25 seconds.
	/// </summary>
	protected float animationDelay = 0;//动画播放时间计次
	private Vector3 jumpPos = Vector3.zero;

	private GameObject shadow;
	public int state = 0;
	private Vector3 lastPosition;
	private bool downing;
	private float jumpSpeed;
	private float jumpForce;
	private float hight;
	private Vector3 shadowScale = Vector3.zero;
	private float shadowStep;
	public Vector3 gunPos=new Vector3(0.4f,0.4f,0);
	private int jumpdir;
	private Vector3 resetPosition;
	private bool onWellJump;
	
	/// <summary>
	/// Steps are per frame, not per second: speed after n frames is 0.15 - 0.004n, so a ground jump
	/// peaks near 2.7 units at frame 37 and hight returns to zero at frame 74.
	/// </summary>
	private const float START_SPEED = 0.15f;
	private const float FORCE_JUMP = -0.004f;
	private const float SCALE_ADD = -0.015f;
	
	void Start ()
	{
			hero=Data.getHero();
			hero.hp=hero.hpMax;
			shadow = GameObject.Find ("playerShader");
			pui = GameObject.Find ("UICanvas").GetComponent<PlayingUIManager> ();
			pui.setSex (sex);
			cPos = Camera.main.transform.localPosition;
			m_localScale = transform.localScale;
			m_localPosition = transform.localPosition;
			anim = GetComponent<Animator> ();
			updateBloodBar ();
	}

	void OnTriggerEnter2D (Collider2D other)
	{
			if(hp<=0){
			return;
		}
		if (other.tag == "BloodPag") {//吃到补血包
			playRestore ();
			Destroy (other.gameObject);
		} else if (other.tag == "FriendPag") {//吃到友军包
			GameMananger.instance.createFriend ();
			Destroy (other.gameObject);
		} else if (other.tag == "enemyBullet") {//被敌方子弹击中
			damage (5);
			Destroy (other.gameObject);
		} else if (other.tag == "gold") {//捡到金币
			Destroy (other.gameObject);
			Data.gold += 10;
		} else if (other.tag == "DEnemy") {//被怪物碰撞
			Enemy e = other.GetComponent<Enemy> ();
			damage (e.atk);
		}
	}

	private void playRestore ()
	{
			//播放补血效果
		GameObject go = (GameObject)Instantiate (backHp);
		Vector3 pos = transform.position;
		pos.y += 0.8f;
		go.transform.position = pos;
		go.transform.parent = transform;
		Destroy (go, 1.5f);
		//补了多少血
		int n = UnityEngine.Random.Range (20, 40);
		// Heals only while the whole roll fits under hpMax, so health never exceeds hpMax.
		if (hp <= hero.hpMax - n) {
				hp += n;
		}
		updateBloodBar ();
	}

	void Update ()
	{
			if(GameMananger.instance.isPause){
			return;
		}
		//更新每一帧
		if ((animationDelay -= Time.deltaTime) <= 0) {//动作播放完毕
			if (hp > 0) {
				if (Vector3.Distance (lastPosition, transform.position) > 0) {//位置移动,播放奔跑动作
						stopAndPlayNew (RUN);
				} else {
						stopAndPlayNew (IDLE);//播放待机动作
			}
				}
		}
		lastPosition = transform.position;
		
		onMoveHandler ();
		onJumpHandler ();
		onAtkHandler ();
		updateCamera ();
		//更新摄像头位置
	}
	private void jumpTop ()
	{
		shadowStep = 0.015f;
		downing = true;
	}
	private void jumpEnd ()
	{
		stopAndPlayNew (IDLE);
	}

	void onJumpHandler ()
	{
		// Clearing Jump makes one touch press start one jump; a held K key still starts another
		// jump after landing.
		if (isJump == false && MyInput.getJump ()) {
				MyInput.Jump=false;
				if (frozenCount > 0)
						return;//被冰冻了
		jumpdir=0;
				//无操作
				if (MyInput.getRight ()) {
						jumpdir = 1;
				} else if (MyInput.getLeft ()) {
						jumpdir = -1;
				}
				jumpForce = FORCE_JUMP;
				jumpSpeed = START_SPEED;

				// A ground jump counts height from zero; a ledge jump keeps hight and sets
				// onWellJump so the shadow looks for ledges below.
				if (inWell == nullRect) {
						hight = 0;
			onWellJump=false;
				}else{
			onWellJump=true;
		}

		downing = false;
		shadowStep = SCALE_ADD;

		jumpPos = m_localPosition;
		resetPosition=m_localPosition;
		shadowScale = shadow.transform.localScale;
		isJump = true;
		stopAndPlayNew(JUMP);
	}
	
		if (isJump) {
				//player横向移动
				if (MyInput.getRight()) {
						dir=1;
				}else if(MyInput.getLeft()){
						dir=-1;
				}
				m_localScale.x = -SCALE*dir;
				transform.localScale = m_localScale;
				//player跳跃操作
				jumpSpeed += jumpForce;
				hight += jumpSpeed;
				jumpPos.x+=speedX*jumpdir;
				jumpPos.y += jumpSpeed;
				if (inWell != nullRect) {
						jumpPos.x = Mathf.Clamp (jumpPos.x, Data.groundSize.x, Data.groundSize.width);
				} else {
						jumpPos.x = Mathf.Clamp (jumpPos.x, Data.runAble.x, Data.runAble.width);
				}
				transform.localPosition = jumpPos;
				
				//更新阴影
				shadowScale.x += shadowStep;
				shadowScale.y += shadowStep;
				shadow.transform.localScale = shadowScale;
				updateShadow();
				hitWell ();
				// Lands when height falls back to zero, or as soon as it is descending with a
				// ledge under it, snapping y to that ledge or to the takeoff y.
				if (hight <= 0 ||(downing && inWell!=nullRect)) {//落地时
			if(inWell!=nullRect){
				jumpPos.y=inWell.y;
			}else{
				jumpPos.y=resetPosition.y;
			}
						m_localPosition=jumpPos;
						shadow.transform.localScale = Vector3.one;
						isJump = false;
				}
		}
	}
	void updateShadow(){
		Vector3 pos=new Vector3();
		pos.x=jumpPos.x;
		if(onWellJump){
			// The first ledge under the hero decides; with none, the shadow stays on the ground.
			for (int i=0;i<Data.wells.Length;i++){
				if(jumpPos.x>Data.wells[i].x&&jumpPos.x<Data.wells[i].width){
					pos.y=Data.wells[i].y;
					break;
				}else{
					pos.y=Data.runAble.height;
				}
			}
		}else{
			pos.y=shadow.transform.position.y;
		}
		shadow.transform.position=pos;
	}
	/// <summary>
	/// The first ledge whose x and width bracket the hero's x, strictly, with y within 0.25 wins: x
	/// 1, width 3, y 2 catches a hero at (2, 2.1). Stores it in inWell and returns whether one was
	/// found.
	/// </summary>
	bool hitWell(){
			Vector3 pos = transform.position;
			float DIST=0.25f;
			for (int i=0;i<Data.wells.Length;i++){
				if (Data.wells [i].x < pos.x && Data.wells [i].width > pos.x && Mathf.Abs (Data.wells [i].y - pos.y) < DIST) {
						inWell = Data.wells [i];
						return true;
				}
			}
			inWell = nullRect;
			return false;
	}

	/// <summary>
	/// Steps speedX toward _dir and faces that way. On the ground the step is clamped to runAble;
	/// if no ledge is under the new spot while hight is above zero, the hero starts a fall from
	/// there, drifting the same way.
	/// </summary>
	void swapDir(int _dir){
				dir=_dir;
				//swap dir
				m_localScale.x = -SCALE*dir;
				m_localScale.y = SCALE;
				m_localPosition.x += speedX*dir;
				hitWell ();
				
				if (inWell == nullRect && hight <= 0) {//地上
						checkRun();
				} else if(hitWell()==false) {
					jumpdir=dir;
					isJump=true;
					downing=true;
					jumpPos=m_localPosition;
					shadowScale=shadow.transform.localScale;
					jumpForce=FORCE_JUMP;
				}
	}
	void onMoveHandler ()
	{
		if (isJump) {//跳跃时就不移动
			return;
		}
		if (frozenCount > 0)//被冰冻中就不移动
			return;
		// Left and Right are both applied when both are held, Right last; Up and Down move only
		// off ledges and are clamped to runAble.
		if (animationDelay <= 0) {
			if(hp>0){
				if(MyInput.getLeft()){
						dir=-1;
						swapDir(dir);
				}if(MyInput.getRight()){
						dir=1;
						swapDir(dir);
				}if (MyInput.getUp() && inWell == nullRect) {
						m_localPosition.y += speedY;
						checkRun();
				}if (MyInput.getDown() && inWell == nullRect) {
						m_localPosition.y -= speedY;
						checkRun();
				}
			}
		}
		updatePosition ();
	}
	
	void checkRun(){
		if (m_localPosition.y > Data.runAble.height) {
				m_localPosition.y = Data.runAble.height;
		}
		if (m_localPosition.y < Data.runAble.y) {
				m_localPosition.y = Data.runAble.y;
		}
		if (m_localPosition.x < Data.runAble.x) {
				m_localPosition.x = Data.runAble.x;
		}
		if (m_localPosition.x > Data.runAble.width) {
				m_localPosition.x = Data.runAble.width;
		}
	}

	private void updatePosition ()
	{
			transform.localPosition = m_localPosition;
			transform.localScale = m_localScale;
			shadow.transform.position = m_localPosition;
	}

	private void updateCamera ()
	{
			// rate is the hero's way across runAble, from its left edge x to its right edge width.
			float rate = (transform.position.x - Data.runAble.x) / (Data.runAble.width - Data.runAble.x);
			// Mathf.Lerp clamps rate to 0..1; with runAble x -5 and width 5, a hero at x 0 gives
			// rate 0.5 and camera x 0.
			cPos.x = Mathf.Lerp (cameraRange.x, cameraRange.y, rate);
			Camera.main.transform.localPosition = cPos;
	}

	void onAtkHandler ()
	{
			// The cooldown runs down every frame, frozen or not, and each shot resets it to
			// hero.shootSpeed seconds.
			shootTime -= Time.deltaTime;
			//攻击
			if (frozenCount > 0)//被冰冻中就不攻击
				return;
		if (MyInput.getFire () && shootTime <= 0) {
				shootTime = hero.shootSpeed;
		GameObject g = (GameObject)Instantiate (bullet);
				

				if(dir==1){
					gunPos.x=0.4f;
				}else{
					gunPos.x=-0.4f;
				}

				g.transform.localPosition=transform.localPosition+gunPos;
				g.transform.localScale *= dir;
				Fire fire = g.GetComponent<Fire> ();
				fire.setAttack (hero.attack);
				MoveScript mover = g.GetComponent<MoveScript> ();
				mover.speedVector.x *= dir;
				Destroy (g, 3);
				//忽略与player的碰撞
				Collider2D c = transform.collider2D;
				Collider2D c2 = g.collider2D;
				Physics2D.IgnoreCollision (c, c2, true);
		}
	}
	/// <summary>
	/// Clears the current state's animator bool and sets the new one; asking for the current state
	/// does nothing.
	/// </summary>
	private void stopAndPlayNew (int state)
	{
		if (this.state == state)
						return;
			anim.SetBool (animName [this.state], false);
			anim.SetBool (animName [state], true);
			this.state = state;
	}

	void onUnatkEnd (int type)
	{
			//被激怒动作完毕
			isUnderAtk = false;
			stopAndPlayNew (IDLE);
	}
	private void updateBloodBar(){
		pui.setHp (hp, hero.hpMax);
	}
	public int damage (int value)
	{
			hp -= value;

			isUnderAtk = true;
			stopAndPlayNew (UNATTACK);
			animationDelay = 0.25f;
		
		return hp;
	}
	
	//游戏结束
	private void onGameOver(){
			Data.loadName = Data.scenceName [Data.scence];//下一关就开始    
			Application.LoadLevel ("gameover");
	}
	
	public void frozen(){
		if (v_frozen) {
				Destroy (v_frozen);
		}
		v_frozen = (GameObject)Instantiate (m_frozen);//创建冰冻效果
		v_frozen.transform.localPosition = transform.localPosition;
		v_frozen.transform.parent = transform;
			frozenCount++;			
	}
	/// <summary>
	/// Only the call that brings the count to zero removes the ice effect and returns to idle.
	/// </summary>
	public void unFrozen(){
			frozenCount--;
			if (frozenCount == 0) {
					//解除冰冻
					if (v_frozen) {
							Destroy (v_frozen);
					}
			stopAndPlayNew(IDLE);
			}
	}

		//处理ui控制
		void OnEnable ()
		{
				EasyButton.On_ButtonDown += On_ButtonDown;
				EasyButton.On_ButtonUp += On_ButtonUp;
		}
		void OnDisable ()
		{
				EasyButton.On_ButtonDown -= On_ButtonDown;
				EasyButton.On_ButtonUp -= On_ButtonUp;
		}
		void On_ButtonDown (string buttonName)
		{
				// Fire shoots at once and keeps Fire set for held fire; each button clears the
				// other's flag.
				if (buttonName == "Firebutton") {
						onAtkHandler ();
						MyInput.Fire = true;
						MyInput.Jump = false;
				} else if (buttonName == "Jumpbutton") {
						MyInput.Fire = false;
						MyInput.Jump = true;
				}
	
		}
		void On_ButtonUp (string buttonName)
		{
				MyInput.Fire = false;
				MyInput.Jump = false;
		}
}
