/*
 * Character selection: tapping or clicking the Meizi or Hanzi collider selects that hero. The
 * chosen sprite is tinted white and the other grey. Their Item_0 and Item_1 objects slide in or
 * out through ScMenuPlayerMove, and the choice is stored in Data.heroSex. Every frame the info
 * labels are refreshed from Data.getHero, so the stats shown follow whatever Data reports at that
 * moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScPlayerSelector : MonoBehaviour {

	/// <summary>
	/// -1 means nothing is selected yet, so the first selectItem call in Start never takes the
	/// early return.
	/// </summary>
	private int select = -1;
	private Vector3 touchPos;
	private GameObject Meizi;
	private GameObject Hanzi;
	private SpriteRenderer MeiziSR;
	private SpriteRenderer HanziSR;
	private ScMenuPlayerMove MeiziSc;
	private ScMenuPlayerMove HanziSc;
	private Text nameLabel;
	private Text leveLabel;
	private Text hpLabel;
	private Text attackLabel;
	private Text speedLabel;
	private Text shootSpeedLabel;
	/// <summary>
	/// color1 is full white for the selected sprite; color2 is a half-brightness grey for the
	/// other.
	/// </summary>
	private Color color1;
	private Color color2;
	private GUIStyle style;
	/// <summary>
	/// Indexed by select: entry 0 is shown for Meizi and entry 1 for Hanzi.
	/// </summary>
	private string[] names = {
		"HanMeiMei", "LiLei"
	};

	// Use this for initialization
	void Start () {
		touchPos = Vector3.zero;

		nameLabel = GameObject.Find("UICanvas/NameLabel").GetComponent<Text>();
		leveLabel = GameObject.Find("UICanvas/InfoPanel/Text_Level").GetComponent<Text>();
		attackLabel = GameObject.Find("UICanvas/InfoPanel/Text_Attack").GetComponent<Text>();
		hpLabel = GameObject.Find("UICanvas/InfoPanel/Text_Hp").GetComponent<Text>();
		speedLabel = GameObject.Find("UICanvas/InfoPanel/Text_Speed").GetComponent<Text>();
		shootSpeedLabel = GameObject.Find("UICanvas/InfoPanel/Text_ShootSpeed").GetComponent<Text>();
		Meizi = GameObject.Find("Selecter/Meizi");
		Hanzi = GameObject.Find("Selecter/Hanzi");
		MeiziSR = Meizi.GetComponent<SpriteRenderer>();
		HanziSR = Hanzi.GetComponent<SpriteRenderer>();
		MeiziSc = GameObject.Find("Item_0").GetComponent<ScMenuPlayerMove>();
		HanziSc = GameObject.Find("Item_1").GetComponent<ScMenuPlayerMove>();
		color1 = new Color(1,1,1,1);
		color2 = new Color(0.5f,0.5f,0.5f,1);
		// Hanzi (index 1) starts selected, which also sets Data.heroSex to boy before any input.
		selectItem(1);

		style = new GUIStyle ();
		style.normal.background = null;  
		style.normal.textColor = new Color (1, 1, 1);  
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			touchPos = Input.mousePosition;
		} else if(Input.touchCount > 0) {
			touchPos = Input.GetTouch(0).position;
		}
		
		if(touchPos != Vector3.zero) {
			Vector3 pos = Camera.main.ScreenToWorldPoint(touchPos);
			Vector2 touchPos2 = new Vector2(pos.x, pos.y);
			// Cleared before the ray-cast so each press is handled once; a held touch sets it
			// again on the next frame.
			touchPos = Vector3.zero;
			
			RaycastHit2D rch = Physics2D.Raycast(touchPos2, Vector2.zero);
			if(rch.collider != null) {
				switch(rch.collider.name) {
					case "Meizi":
						selectItem(0);
						break;
					case "Hanzi":
						selectItem(1);
						break;
				}
			}
			
		}

		// Read every frame, not only on selection, so the labels track whatever hero Data
		// currently returns.
		HeroVo hero = Data.getHero();
		leveLabel.text = "<color=cyan>Level:</color>" + hero.level;
		hpLabel.text = "<color=cyan>Hp:</color>" + hero.hpMax;
		attackLabel.text = "<color=cyan>Attack:</color>" + hero.attack;
		speedLabel.text = "<color=cyan>Speed:</color>" + hero.speed;
		shootSpeedLabel.text = "<color=cyan>Shoot:</color>" + hero.shootSpeed;
	}

	private void selectItem(int index) {
		// Reselecting the current hero does nothing, so repeated taps do not restart the slide
		// tweens.
		if(index == select) {
			return;
		}
		select = index;
		nameLabel.text = names[select];
		switch(index) {
		case 0:
			MeiziSR.color = color1;
			MeiziSc.show();
			
			HanziSR.color = color2;
			HanziSc.hide();

			Data.heroSex = Player.Sex.girl;
			break;
		case 1:
			MeiziSR.color = color2;
			MeiziSc.hide();

			HanziSR.color = color1;
			HanziSc.show();
			Data.heroSex = Player.Sex.boy;
			break;
		}
		
	
	}
}
