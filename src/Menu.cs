/*
 * Drives the main menu. Start loads achievements, saves Data and finds the UI under UICanvas by
 * path. It hides the about button and the message, achievement and about panels, then hooks the
 * buttons to one handler keyed by button name. The handler enters the saved scene through the
 * loading scene, quits, toggles sound, buys upgrades or opens panels. Update keeps the gold and
 * upgrade-cost labels current.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
 
public class Menu : MonoBehaviour
{
    private GameObject AdiouOnBtn;
    private GameObject AdiouOffBtn;
    private Button AboutBtn;
    private Button achieveBtn;
    private Text GoldLabel;
    private Text UpgradeGoldLabel;
    private ScMsgPanel msg;
    private ScAchieveWin achieve;
    private ScAboutPanel about;
    // Use this for initialization
    void Start()
    {
        AchieveManager.instance.loadAchieve();
        Data.saveData();
        AdiouOnBtn = GameObject.Find("UICanvas/AdiouOnBtn");
        AdiouOffBtn = GameObject.Find("UICanvas/AdiouOffBtn");
        achieveBtn = GameObject.Find("UICanvas/AchieveBtn").GetComponent<Button>();
        AboutBtn = GameObject.Find("UICanvas/AboutBtn").GetComponent<Button>();
        AboutBtn.gameObject.SetActive(false);
        GoldLabel = GameObject.Find("UICanvas/GoldLabel").GetComponent<Text>();
 
        UpgradeGoldLabel = GameObject.Find("UICanvas/UpgradeGoldLabel").GetComponent<Text>();
 
        msg = GameObject.Find("UICanvas/MsgPanel").GetComponent<ScMsgPanel>();
        msg.gameObject.SetActive(false);
        achieve = GameObject.Find("UICanvas/AchievePanel").GetComponent<ScAchieveWin>();
        achieve.gameObject.SetActive(false);
        about = GameObject.Find("UICanvas/AboutPanel").GetComponent<ScAboutPanel>();
        about.gameObject.SetActive(false);
        initButton();
    }
 
    void initButton()
    {
        // FindObjectsOfType returns only active objects, so this runs after Start has deactivated
        // the panels and the about button, and those buttons get no listener here.
        Button[] all = FindObjectsOfType<Button>();
        for (int i = 0; i < all.Length; i++)
        {
            Button btn = all[i];
            // btn is declared inside the loop body, so each lambda captures its own button.
            btn.onClick.AddListener(() => { buttonClickHandler(btn); });
        }
    }
    /// <summary>
    /// 按钮点击函数
    /// </summary>
    /// <param name="btn"></param>
    private void buttonClickHandler(Button btn)
    {
        switch (btn.name)
        {
            case "EnterBtn":
                // The loading scene reads Data.loadName to know which scene to open.
                Data.loadName = Data.scenceName[Data.scence];
                Application.LoadLevel("loading");
                Data.saveData();
                break;
            case "QuitBtn":
                Data.saveData();
                Application.Quit();
                break;
            case "AdiouOnBtn":
                btn.gameObject.SetActive(false);
                AdiouOffBtn.SetActive(true);
                // Data.jingyin true pauses all audio through AudioListener.pause. Each button
                // hides itself and shows the other.
                Data.jingyin = false;
                AudioListener.pause = Data.jingyin;
                break;
            case "AdiouOffBtn":
                btn.gameObject.SetActive(false);
                AdiouOnBtn.SetActive(true);
                Data.jingyin = true;
                AudioListener.pause = Data.jingyin;
                break;
            case "UpgradeBtn":
                int cost = Data.getUpgradeCost();
                // Gold is deducted and the upgrade saved only when gold covers the cost; otherwise
                // the message panel shows.
                if (Data.gold >= cost)
                {
                    Data.gold -= cost;
                    Data.upgrade(Data.heroSex);
 
                    Data.saveData();
 
                }
                else
                {
                    msg.show("金币不足以升级");
                }
                break;
            case "AchieveBtn":
                achieve.open();
                break;
            case "AboutBtn":
                about.open();
                break;
        }
    }
 
	// Update is called once per frame
	void Update () {
        GoldLabel.text = string.Empty + Data.gold;
        UpgradeGoldLabel.text = string.Empty + Data.getUpgradeCost();
	}
 
 
 
    void OnGUI()
    {
 
    }
    private static Dictionary<string, int> m;
}
