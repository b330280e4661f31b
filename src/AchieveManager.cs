/*
 * Keeps one lazily created set of achievement records, one per VoAchieveItem.Type slot, each
 * holding a display name, a current value, a star field and a target array. loadAchieve fills the
 * set once per run. It reads from PlayerPrefs when the "achieve" marker key exists, and otherwise
 * uses the defaults in init. saveAchieve writes the set back and sets the marker. The set and add
 * methods change only the in-memory current value, so progress lasts past a restart only if
 * saveAchieve runs afterwards. Every PlayerPrefs key is a record's name plus a suffix.
 */
using UnityEngine;

public class AchieveManager  {
	/// <summary>
	/// Created on the first read of instance and kept for the rest of the process.
	/// </summary>
	private static AchieveManager _i;
	private AchieveManager(){}
	//第二种方式  - 使用属性 (这个建议)
	public static AchieveManager instance {
		get {
			//如果属性没有被初始化，初始化之....
			if(_i==null){
				_i = new AchieveManager();
			}
			return _i;
		}
	}
	/// <summary>
	/// Indexed by (short)VoAchieveItem.Type and null until init runs through loadAchieve or
	/// saveAchieve, so the set and add methods need one of those called first.
	/// </summary>
	private VoAchieveItem[] achieves;
	void init(){
		// One slot exists for every Type below Max, each with its own target array of STAR_MAX
		// entries; the assignments below write indices 0 to 2, so STAR_MAX must be at least 3.
		achieves = new VoAchieveItem[(short)VoAchieveItem.Type.Max];
		for(int i=0;i<achieves.Length;i++){
			achieves[i] = new VoAchieveItem();
			achieves[i].target=new int[VoAchieveItem.STAR_MAX];
		}
		
		VoAchieveItem vo = null;
		vo = achieves[(short)VoAchieveItem.Type.Kill_Enemy0];
		vo.name ="击杀红角怪";
		vo.target[0] =10;
		vo.target[1] =100;
		vo.target[2] =500;
		
		
		vo = achieves[(short)VoAchieveItem.Type.Kill_Enemy1];
		vo.name ="击杀蓝兔精";
		vo.target[0] =10;
		vo.target[1] =100;
		vo.target[2] =500;
		
		
		
		vo = achieves[(short)VoAchieveItem.Type.Kill_Enemy2];
		vo.name ="击杀蓝象鼻虫";
		vo.target[0] =10;
		vo.target[1] =100;
		vo.target[2] =500;
		
		
		
		vo = achieves[(short)VoAchieveItem.Type.Kill_Enemy3];
		vo.name ="击杀毛线虫";
		vo.target[0] =10;
		vo.target[1] =100;
		vo.target[2] =500;
		
		vo = achieves[(short)VoAchieveItem.Type.Kill_Enemy4];
		vo.name ="击杀蛋花怪";
		vo.target[0] =10;
		vo.target[1] =100;
		vo.target[2] =500;
		
		
		vo = achieves[(short)VoAchieveItem.Type.Kill_EnemyAll];
		vo.name ="击杀总数";
		vo.target[0] =50;
		vo.target[1] =500;
		vo.target[2] =5000;
		
		
		vo = achieves[(short)VoAchieveItem.Type.Kill_FlyEnemy];
		vo.name ="击杀魔法师";
		vo.target[0] =10;
		vo.target[1] =50;
		vo.target[2] =200;
		
		vo = achieves[(short)VoAchieveItem.Type.Level_Boy];
		vo.name ="升级Lilei";
		vo.target[0] =5;
		vo.target[1] =10;
		vo.target[2] =20;
		
		
		vo = achieves[(short)VoAchieveItem.Type.Level_Girl];
		vo.name ="升级Hanmeimei";
		vo.target[0] =5;
		vo.target[1] =10;
		vo.target[2] =20;
		
		
		vo = achieves[(short)VoAchieveItem.Type.Level_Pass];
		vo.name ="过关";
		vo.target[0] =5;
		vo.target[1] =10;
		vo.target[2] =20;
		
		
		vo = achieves[(short)VoAchieveItem.Type.Gold];
		vo.name ="获得金币";
		vo.target[0] =3000;
		vo.target[1] =20000;
		vo.target[2] =100000;
		
		
		vo = achieves[(short)VoAchieveItem.Type.Score];
		vo.name ="获得积分";
		vo.target[0] =5000;
		vo.target[1] =20000;
		vo.target[2] =60000;
	}
	public void setAchieveValue(VoAchieveItem.Type type,int value){
		achieves[(short)type].current = value;
	}
	public void setAchieveValueMax(VoAchieveItem.Type type,int value){
		// Keeps the higher value: current 7 with value 5 stays 7, while value 9 raises it to 9.
		if(achieves[(short)type].current < value){
			achieves[(short)type].current = value;
		}
	}
	public void addAchieveValue(VoAchieveItem.Type type,int value){
		achieves[(short)type].current += value;
		setAchieveValue(type,achieves[(short)type].current);
	}
	public void setAchieve(int i,VoAchieveItem vo){
		// An empty slot takes the passed object itself; otherwise its fields are copied in, and
		// target then refers to the caller's array.
		if(achieves[i] == null){
			achieves[i]=vo;
		}else{
			achieves[i].name = vo.name;
			achieves[i].star = vo.star;
			achieves[i].current = vo.current;
			achieves[i].target =vo.target;
		}
	}
	public VoAchieveItem[] getAchieves(){
		return achieves;
	}
	private bool loaded;
	public VoAchieveItem[] loadAchieve(){
		// After the first call, later calls return the in-memory array without reading PlayerPrefs
		// again.
		if(!loaded){
			loaded = true;
			if(PlayerPrefs.HasKey("achieve")){
				if(achieves==null){
					//存档的键以名称为前缀，先初始化名称
					init();
				}
				for(int i=0;i<achieves.Length;i++){
					// The first key uses the default name from init; the name read here then
					// prefixes the remaining keys for this slot.
					achieves[i].name = PlayerPrefs.GetString(achieves[i].name+"name");
					
					achieves[i].current = PlayerPrefs.GetInt(achieves[i].name+"current");
					achieves[i].star = PlayerPrefs.GetInt(achieves[i].name+"star");
					for(int j=0;j<achieves[i].target.Length;j++){
						achieves[i].target[j] = PlayerPrefs.GetInt(achieves[i].name+"target"+j);
					}
					
				}
			}else{
				//没有读档.....初始化数据
				init();
			}
		}
		return achieves;
	}
	public void saveAchieve(){
		if(achieves==null){
			init();
		}
		// Only the presence of this key is checked in loadAchieve; its value is never read.
		PlayerPrefs.SetInt("achieve",0);
		for(int i=0;i<achieves.Length;i++){
			PlayerPrefs.SetString(achieves[i].name+"name",achieves[i].name);
			PlayerPrefs.SetInt(achieves[i].name+"current",achieves[i].current);
			PlayerPrefs.SetInt(achieves[i].name+"star",achieves[i].star);
			for(int j=0;j<achieves[i].target.Length;j++){
				PlayerPrefs.SetInt(achieves[i].name+"target"+j,achieves[i].target[j]);
			}
		}
	}
}
