/*
 * Runs the achievement window. open shows it, pushes current gold (through setAchieveValueMax) and
 * each hero's level into AchieveManager, then hands child i of ItemsPanel the item for Type value
 * i. Save, load and delete buttons are hidden at Start but still wired: save stores through
 * AchieveManager, load hands out loaded items the same way, and delete wipes every PlayerPrefs
 * key, not only achievement data. Exit only hides the window.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScAchieveWin:MonoBehaviour
{
	private Button exitBtn;
	private Button saveBtn,loadBtn,delBtn;

	void Start(){
		exitBtn=transform.FindChild("ExitBtn").GetComponent<Button>();
		exitBtn.onClick.AddListener(onExitClick);
		saveBtn=transform.FindChild("SaveButton").GetComponent<Button>();
		saveBtn.gameObject.SetActive(false);

		saveBtn.onClick.AddListener(onSaveClick);
		loadBtn=transform.FindChild("LoadButton").GetComponent<Button>();
		loadBtn.gameObject.SetActive(false);
		loadBtn.onClick.AddListener(onLoadClick);
		delBtn=transform.FindChild("DelButton").GetComponent<Button>();
		delBtn.gameObject.SetActive(false);
		delBtn.onClick.AddListener(onDelClick);
	}
	void onExitClick(){
		gameObject.SetActive(false);
	}
	void onSaveClick(){
		//存储数据
		AchieveManager.instance.saveAchieve();
	}
	void onLoadClick(){
		VoAchieveItem[] items=AchieveManager.instance.loadAchieve();
		GameObject go=GameObject.Find("UICanvas/AchievePanel/ItemsPanel");
		// ItemsPanel needs at least Type.Max children in Type order, and items at least Type.Max
		// entries.
		for(int i=0;i<(short)VoAchieveItem.Type.Max;i++){
			Transform tra=go.transform.GetChild(i);
			ScAchieveItem item=tra.GetComponent<ScAchieveItem>();
			item.setData(items[i]);
		}
	}
	void onDelClick(){
		//删除本地配置信息
		PlayerPrefs.DeleteAll();
	}
	void Update(){

	}
	public void open(){
		//初始化成就数据
		gameObject.SetActive(true);
		AchieveManager.instance.setAchieveValueMax(VoAchieveItem.Type.Gold,Data.gold);
		AchieveManager.instance.setAchieveValue(VoAchieveItem.Type.Level_Boy,Data.getHeroBySex(Player.Sex.boy).level);
		AchieveManager.instance.setAchieveValue(VoAchieveItem.Type.Level_Girl,Data.getHeroBySex(Player.Sex.girl).level);
		VoAchieveItem[] items=AchieveManager.instance.getAchieves();
		GameObject go=GameObject.Find("UICanvas/AchievePanel/ItemsPanel");
		for(int i=0;i<(short)VoAchieveItem.Type.Max;i++){
			Transform tra=go.transform.GetChild(i);
			ScAchieveItem item=tra.GetComponent<ScAchieveItem>();
			item.setData(items[i]);
		}
	}
}
