/*
 * Handles the level-end panel. markKill counts kills per enemy type in a static array. show fills
 * the item slots from those counts and tweens the panel to the screen centre. When that tween
 * ends, a three-second score countdown drives the labels, then credits gold and reveals the next
 * button, which clears the counts and loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScNextScence : MonoBehaviour {

	/// <summary>
	/// Static and sized to the enemy type count, so counts persist across scene loads until the
	/// next button clears them.
	/// </summary>
	public static int[] killCount = new int[(short)Enemy.Type.Enemy_Max];

	private Text scoreLabel;
	private Text goldLabel;
	private Button nextBtn;
	private int gold;

	public GameObject[] items;
	public Texture[] enmeyIcons;

	// Use this for initialization
	void Start () {
		scoreLabel = transform.FindChild("ScoreLabel").GetComponent<Text>();
		goldLabel = transform.FindChild("GoldLabel").GetComponent<Text>();
		nextBtn = transform.FindChild("NextBtn").gameObject.GetComponent<Button>();
		nextBtn.onClick.AddListener(onNextClick);
		// Kept hidden until the score countdown finishes in onScoreComplete.
		nextBtn.gameObject.SetActive(false);

		// Records the gold and score reached as achievement values and saves them before the panel
		// is shown.
		AchieveManager.instance.setAchieveValueMax(VoAchieveItem.Type.Gold, Data.gold);
		AchieveManager.instance.setAchieveValueMax(VoAchieveItem.Type.Score, Data.getScore());
		AchieveManager.instance.saveAchieve();
	}

	private void onNextClick() {
		Debug.Log("onNextClick");
		resetKillCount();
		Data.loadName = Data.scenceName[Data.scence];
		Application.LoadLevel("loading");
	}

	public void show() {
		this.gameObject.SetActive(true);
		
		int key = -1;
		// Item i shows the next type with kills after the one item i-1 showed, so with counts
		// [0,3,0,2,0] item 0 shows type 1, item 1 shows type 3 and the rest are hidden.
		for(int i=0; i<items.Length; i++) {
			int count = 0;
			for(int j=key+1; j<killCount.Length; j++) {
				if(killCount[j] > 0) {
					count = killCount[j];
					key = j;
					break;
				}
			}
			items[i].SetActive(false);
			if(count > 0) {
				items[i].SetActive(true);
				RawImage icon = items[i].transform.FindChild("Icon").GetComponent<RawImage>();
				// enmeyIcons is indexed by enemy type, so it needs an entry for every type that
				// can have kills.
				icon.texture = enmeyIcons[key];
				Text label = items[i].transform.FindChild("CountLabel").GetComponent<Text>();
				label.text = "x" + count;
			}
		}

		GameMananger.instance.touchHandlerVisible(false);
		Hashtable ht = new Hashtable();
		ht.Add("easeType", iTween.EaseType.easeInOutBack);
		ht.Add("time", 1);
		// iTween calls onShowComplete, onScoreUpdate and onScoreComplete by name on this object.
		ht.Add("oncomplete", "onShowComplete");
		ht.Add("x", Screen.width/2);
		ht.Add("y", Screen.height/2);
		
		iTween.MoveTo(this.gameObject, ht);
	}

	private void onScoreUpdate(float value) {
		scoreLabel.text = "Score:" + (int)value;
		// Gold is the score already counted down divided by SCORE_TO_GOLD: with score 1000, value
		// 400 and a rate of 10, gold reads 60.
		gold = (int)((Data.getScore() - value)/Data.SCORE_TO_GOLD);
		goldLabel.text = ":" + gold;
	}

	private void onScoreComplete() {
		nextBtn.gameObject.SetActive(true);
		// Credited once, using the last gold value onScoreUpdate computed.
		Data.gold += gold;
	}
	
	private void onShowComplete() {
		Hashtable ht = new Hashtable();
		ht.Add("time", 3f);
		ht.Add("from", (float)Data.getScore());
		ht.Add("to", 0f);
		ht.Add("onupdate", "onScoreUpdate");
		ht.Add("oncomplete", "onScoreComplete");
		
		iTween.ValueTo (this.gameObject, ht);
	}

	public static void markKill(Enemy.Type type) {
		killCount[(short)type] ++;
	}

	private static void resetKillCount() {
		for(int i=0; i<killCount.Length; i++) {
			killCount[i] = 0;
		}

	}
}
