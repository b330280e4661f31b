/*
 * Process-wide static game state: current scene, wave index and enemy count, gold, kill total,
 * links to the live player, friend and flying enemy, and the two hero stat records. init runs
 * once. It totals the enemies per scene from the wave table, sets default hero stats, then
 * overwrites them with any saved PlayerPrefs values. The hero getters, upgrade and saveData call
 * init themselves. Scene progress is read from the wave table through scence and level, and reset
 * clears the per-run counters.
 */
using UnityEngine;
using System.Collections;

public class Data{
	public const int UPGRADE_COST = 500;
	public const int MAX_SCENCE = 3;
	public static  int gold = 2000;
	public static  int scence;
	public static int[] totalEnemy = new int[MAX_SCENCE];
	public static ArrayList enemys = new ArrayList();
	public static int level;
	public static int count;
	public static int killTotal;
	public static HeroVo[] heroData = new HeroVo[2];
	public static FriendSc friend;
	public static FlyEnemySc fly;
	public static Player player;
	public static string loadName = "menu";
	public static Player.Sex heroSex;
	public static bool jingyin;
	public static Rect groundSize = new Rect(-11,-4.6f,11,-3.2f);
	public static Rect runAble = new Rect(-7.8f,-4.6f,7f,-3.2f);
	public static Rect[] wells = new Rect[0];
	public static string[] scenceName = new string[]{"level1","level2","level3"};
	public const float SCORE_TO_GOLD = 10f;//积分换金币
	
	/// <summary>
	/// Values for EnemyPlace.place; a wave with EP_RL is counted twice when init totals enemies.
	/// </summary>
	public const int EP_R	=0;
	public const int EP_L	=1;
	public const int EP_RL	=2;
	/// <summary>
	/// One row of waves per scene; the row count must match MAX_SCENCE, used in init, and scenceName.
	/// </summary>
	private static EnemyPlace[][] _enemysPlace = new EnemyPlace[][]{
		new EnemyPlace[]{
			new EnemyPlace (EP_RL, 3, 50, 10, 3,-1f,5),
			new EnemyPlace (EP_R, 5, 50, 10, 1,-1f,5),
			new EnemyPlace (EP_R, 5, 50, 10, 1,-1f,5)
		},
		new EnemyPlace[]{
			new EnemyPlace (EP_R, 10, 50, 10, 0.8f,-2f,6),
			new EnemyPlace (EP_R, 15, 50, 10, 0.8f,-2f,6),
			new EnemyPlace (EP_L, 15, 60, 10, 0.5f,-2.2f,7),
			new EnemyPlace (EP_L, 15, 60, 10, 0.5f,-2.3f,7),
			new EnemyPlace (EP_RL, 10, 60, 10, 0.5f,-2.3f,8)
		},
		new EnemyPlace[]{new EnemyPlace (EP_R, 1,300,10, 0.3f,-2.5f,8),
			new EnemyPlace (EP_R, 10,300,10, 0.3f,-2.5f,8),
			new EnemyPlace (EP_RL, 10,400,10, 0.3f,-2.5f,10)}
	};
	private static bool inited = false;
	public static void init(){
		if(inited)return;
		Debug.Log("Data init...");
		for(int i=0;i<MAX_SCENCE;i++){
			EnemyPlace[] eps = _enemysPlace[i];
			for(int j=0;j<eps.Length;j++){
				int count = eps[j].count;
				// A wave on both sides counts double, so a wave with count 3 adds 6 to the scene
				// total.
				if(eps[j].place == EP_RL){
					count*=2;
				}
				totalEnemy[i] += count;
				
			}
			Debug.Log("Scene total enemy:" + totalEnemy[i]);
		}
		
		HeroVo vo = new HeroVo();
		vo.level = 1;
		vo.attack = 10;
		vo.hp = 150;
		vo.hpMax =vo.hp;
		vo.shootSpeed = 0.2f;//攻击速度
		vo.speed = 2;//移动速度
		heroData[0] = vo;
		
		vo = new HeroVo();
		vo.level = 1;
		vo.attack = 8;
		vo.hp = 100;
		vo.hpMax = vo.hp;
		vo.shootSpeed = 0.15f;//攻击速度
		vo.speed = 2.5f;//移动速度
		heroData[1] = vo;
		
		loadData ();
		
		inited = true;
	}
	public static void upgrade (Player.Sex sex){
		init ();
		HeroVo vo = null;
		switch(sex){
		case Player.Sex.boy:
			vo = heroData[0];
			vo.level++;
			vo.attack +=3;
			vo.hpMax +=10;
			vo.hp = vo.hpMax;
			// shootSpeed drops on odd levels only and is floored at HeroVo.MAX_SHOOT. Speed gains
			// 0.2 when level mod 3 is 1 and 0.4 when it is 2. A boy reaching level 2 keeps his
			// shootSpeed and gains 0.4 speed.
			vo.shootSpeed -= (vo.level%2)*0.01f;
			vo.shootSpeed=vo.shootSpeed<HeroVo.MAX_SHOOT?HeroVo.MAX_SHOOT:vo.shootSpeed;
			vo.speed += (vo.level%3)*0.2f;
			break;
		case Player.Sex.girl:
			vo = heroData[1];
			vo.level++;
			vo.attack +=2;
			vo.hpMax +=8;
			vo.hp = vo.hpMax;
			vo.shootSpeed-=(vo.level%2)*0.015f;
			vo.shootSpeed=vo.shootSpeed<HeroVo.MAX_SHOOT?HeroVo.MAX_SHOOT:vo.shootSpeed;
			vo.speed+=(vo.level%3)*0.2f;
			break;
		}
	}
	public static int getCurTotalEnemy(){
		return totalEnemy[scence];
	}
	public static HeroVo getHeroBySex(Player.Sex sex){
		Data.init();
		switch(sex){
		case Player.Sex.boy:
			return heroData[0];
		case Player.Sex.girl:
			return heroData[1];
		}
		// Fallback for any Sex value other than boy or girl.
		return heroData[0];
	}
	public static HeroVo getHero(){
		Data.init();
		switch(heroSex){
		case Player.Sex.boy:
			return heroData[0];
		case Player.Sex.girl:
			return heroData[1];
		}
		return heroData[0];
	}
	public static int getUpgradeCost(){
		// Float division adds 20% of the base per level: level 1 costs 600 and level 5 costs 1000.
		return  (int)(UPGRADE_COST*(1+getHero().level/5f));
	}
	public static EnemyPlace getEnemyPlace(int level){
		return _enemysPlace[scence][level];
	}
	public static bool hasEnemys(){
		// True while the scene index is in range and either waves remain unplayed or count is
		// nonzero; once scence passes the last scene this is false and isWin reports true.
		return scence < _enemysPlace.Length ? (level != _enemysPlace[scence].Length || count!=0):false;
	}
	public static bool isWin(){
		return scence == _enemysPlace.Length;
	}
	public static void reset(){
		killTotal = 0;
		level = 0;
		scence = 0;
		count = 0;
		enemys.Clear();
	}
	public static int getScore(){
		return killTotal*20;
	}
	static GUIStyle style;
	
	public static void DrawScore(float offsety){
		if(style == null){
			style = new GUIStyle();
			style.normal.background = null;
			const float red = 1;
			const float green = 1;
			const float blue = 1;
			style.normal.textColor = new Color(red,green,blue);
			// Font size is 7% of the screen height and is fixed when the style is first built.
			style.fontSize = Screen.height * 7 / 100;
		}
		string text = "Score: "+getScore();
		Vector2 textSize = style.CalcSize(new GUIContent(text));
		// Centres the text; offsety lifts it by that fraction of half the screen height, so 0.5 on
		// a 1000-pixel screen moves it up 250 pixels.
		GUI.Label (new Rect((Screen.width-textSize.x)/2,(Screen.height-textSize.y)/2-Screen.height/2*offsety,textSize.x,textSize.y),text,style);
	}
	public static void saveData(){
		Data.init();
		PlayerPrefs.SetInt("b_level",heroData[0].level);
		PlayerPrefs.SetInt("b_attack",heroData[0].attack);
		PlayerPrefs.SetFloat("b_shootspeed",heroData[0].shootSpeed);
		PlayerPrefs.SetFloat("b_speed",heroData[0].speed);
		// The boy's hp key stores hpMax, so he reloads at full health.
		PlayerPrefs.SetInt("b_hp",heroData[0].hpMax);
		PlayerPrefs.SetInt("b_hpmax",heroData[0].hpMax);
		PlayerPrefs.SetInt("g_level",heroData[1].level);
		PlayerPrefs.SetInt("g_attack",heroData[1].attack);
		PlayerPrefs.SetFloat("g_shootspeed",heroData[1].shootSpeed);
		PlayerPrefs.SetFloat("g_speed",heroData[1].speed);
		PlayerPrefs.SetInt("g_hp",heroData[1].hp);
		PlayerPrefs.SetInt("g_hpmax",heroData[1].hpMax);
		PlayerPrefs.SetInt("gold",gold);
	}
	static void loadData(){
		// The "gold" key shows that saveData has run at least once; without it the defaults set in
		// init remain.
		if(PlayerPrefs.HasKey("gold")){
			heroData[0].level = PlayerPrefs.GetInt("b_level");
			heroData[0].attack = PlayerPrefs.GetInt("b_attack");
			heroData[0].shootSpeed = PlayerPrefs.GetFloat("b_shootspeed");
			heroData[0].speed = PlayerPrefs.GetFloat("b_speed");
			heroData[0].hp = PlayerPrefs.GetInt("b_hp");
			heroData[0].hpMax = PlayerPrefs.GetInt("b_hpmax");
			heroData[1].level = PlayerPrefs.GetInt("g_level");
			heroData[1].attack = PlayerPrefs.GetInt("g_attack");
			heroData[1].shootSpeed = PlayerPrefs.GetFloat("g_shootspeed");
			heroData[1].speed = PlayerPrefs.GetFloat("g_speed");
			heroData[1].hp = PlayerPrefs.GetInt("g_hp");
			heroData[1].hpMax = PlayerPrefs.GetInt("g_hpmax");
			gold = PlayerPrefs.GetInt("gold");
		}
	}
}
