/*
 * Builds each named scene for Engine.loadScene: register maps names to builder methods, and every
 * builder makes a camera plus the named objects and components the scripts look up, setting their
 * inspector fields directly. The helpers node, with, texture and collider are shared by all
 * builders. Because a builder runs inside loadScene, every field set here is in place before the
 * scene's scripts get Awake and Start.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene the scripts load, holding what they look up, with blank art and the
/// inspector values they read.
/// </summary>
public static class Scenes
{
	public static void register()
	{
		Engine.scenes["menu"] = menu;
		Engine.scenes["loading"] = loading;
		// The three levels share one builder, and n is used only to decide how many wells it adds
		// (n − 1).
		Engine.scenes["level1"] = () => level(1);
		Engine.scenes["level2"] = () => level(2);
		Engine.scenes["level3"] = () => level(3);
		Engine.scenes["gameover"] = gameover;
		Engine.scenes["gamewin"] = gamewin;
		Engine.scenes["newScene"] = newScene;
	}

	public static GameObject node(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		// The parent setter keeps the world position, so localPosition is set after parenting to
		// make x and y offsets from the parent; a child at x 20 under a parent at x 5 ends at
		// world x 25.
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Returns the new component, not its object; a null parent leaves the new object at the scene
	/// root.
	/// </summary>
	public static T with<T>(string name, Component parent = null, float x = 0, float y = 0) where T : Component, new()
	{
		return node(name, parent == null ? null : parent.gameObject, x, y).AddComponent<T>();
	}

	public static Texture2D texture(string name, int width = 64, int height = 64)
	{
		Texture2D t = new Texture2D(width, height);
		t.name = name;
		return t;
	}

	/// <summary>
	/// A collider lets Engine.step's mouse raycast hit this object, which is how the tap command
	/// reaches OnMouseDown on it.
	/// </summary>
	public static Collider2D collider(GameObject go, float width, float height, bool trigger = false)
	{
		Collider2D c = go.AddComponent<Collider2D>();
		c.size = new Vector2(width, height);
		c.isTrigger = trigger;
		return c;
	}

	static Camera camera()
	{
		GameObject go = new GameObject("Main Camera");
		// The MainCamera tag is what Camera.main looks up, and both tap and the mouse raycast go
		// through Camera.main.
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		return go.AddComponent<Camera>();
	}

	static void menu()
	{
		camera();
		Transform ui = node("UICanvas").transform;
		foreach (string name in new[] { "AdiouOnBtn", "AdiouOffBtn", "AchieveBtn", "AboutBtn", "EnterBtn", "QuitBtn", "UpgradeBtn" })
			with<Button>(name, ui);
		foreach (string name in new[] { "GoldLabel", "UpgradeGoldLabel", "NameLabel" })
			with<Text>(name, ui);
		with<Text>("MsgLabel", with<ScMsgPanel>("MsgPanel", ui));
		ScAchieveWin achieve = with<ScAchieveWin>("AchievePanel", ui);
		foreach (string name in new[] { "ExitBtn", "SaveButton", "LoadButton", "DelButton" })
			with<Button>(name, achieve);
		GameObject items = node("ItemsPanel", achieve.gameObject);
		for (int i = 0; i < 12; i++)
		{
			// Each row sits 40 below the last, so Item3 is at y −120 in ItemsPanel; its three
			// stars sit at x 0, 20 and 40.
			ScAchieveItem row = with<ScAchieveItem>("Item" + i, items.transform, 0, -40 * i);
			with<Text>("NameLabel", row);
			with<Text>("ProLabel", row);
			ScStarList stars = with<ScStarList>("StarList", row);
			stars.starList = new GameObject[3];
			for (int j = 0; j < 3; j++)
				stars.starList[j] = node("Star" + j, stars.gameObject, 20 * j);
		}
		ScAboutPanel about = with<ScAboutPanel>("AboutPanel", ui);
		about.scrollContent = with<Text>("Content", about);
		Transform info = node("InfoPanel", ui.gameObject).transform;
		foreach (string name in new[] { "Text_Level", "Text_Attack", "Text_Hp", "Text_Speed", "Text_ShootSpeed" })
			with<Text>(name, info);
		GameObject selecter = node("Selecter");
		foreach (GameObject hero in new[] { node("Meizi", selecter, -4), node("Hanzi", selecter, 4) })
		{
			hero.AddComponent<SpriteRenderer>();
			collider(hero, 2, 3);
		}
		// Item_0 and Item_1 are separate root objects at x 15, apart from the achievement rows
		// Item0 to Item11.
		with<ScMenuPlayerMove>("Item_0", null, 15);
		with<ScMenuPlayerMove>("Item_1", null, 15);
		with<Menu>("Menu");
		with<ScPlayerSelector>("PlayerSelector");
	}

	static void loading()
	{
		camera();
		with<Text>("Loading", with<ScLoading>("LoadingPanel"));
		with<RoteThisScript>("Spinner");
	}

	static void level(int n)
	{
		Camera cam = camera();
		// ScPause is a child of the camera, so its world position is (8, 4.3, −10); the 1×1
		// collider makes it tappable.
		collider(with<ScPause>("ScPause", cam, 8, 4.3f).gameObject, 1, 1);
		GameMananger gm = with<GameMananger>("GameMananger");
		ScBitNumber digits = gm.gameObject.AddComponent<ScBitNumber>();
		digits.bitChars = new Texture[10];
		for (int i = 0; i < 10; i++)
			digits.bitChars[i] = texture("" + i, 32, 48);
		gm.pauseBtn = texture("pause");
		gm.resumeBtn = texture("resume", 240, 80);
		gm.restartBtn = texture("restart", 240, 80);
		gm.backBtn = texture("back", 240, 80);
		Prefabs.build();
		gm.player = Prefabs.boy;
		gm.playerGirl = Prefabs.girl;
		gm.bosses = Prefabs.enemies;
		gm.wizard = Prefabs.wizard;
		gm.friend = Prefabs.friend;
		gm.bloodPag = Prefabs.bloodPag;
		gm.friendPag = Prefabs.friendPag;

		PlayingUIManager ui = with<PlayingUIManager>("UICanvas");
		with<Text>("GoldLabel", ui);
		with<Text>("InfoLabel", ui);
		ScNextScence next = with<ScNextScence>("NextPanel", ui, 480, 900);
		with<Text>("ScoreLabel", next);
		// There are two GoldLabel objects; GameObject.Find("GoldLabel") returns the child of
		// UICanvas, which comes earlier in its parent-before-child walk, and only a path such as
		// "UICanvas/NextPanel/GoldLabel" reaches this one.
		with<Text>("GoldLabel", next);
		with<Button>("NextBtn", next);
		next.items = new GameObject[5];
		next.enmeyIcons = new Texture[5];
		for (int i = 0; i < 5; i++)
		{
			// Rows step 60 down, so Kill4 is at y −240 in NextPanel; each row also gets its own
			// blank enemy icon texture.
			next.items[i] = node("Kill" + i, next.gameObject, 0, -60 * i);
			with<RawImage>("Icon", next.items[i].transform);
			with<Text>("CountLabel", next.items[i].transform);
			next.enmeyIcons[i] = texture("enemy" + i);
		}
		PlayerBlooder blood = with<PlayerBlooder>("BloodBar", ui);
		node("HeadIcon_Girl", blood.gameObject);
		node("HeadIcon_Boy", blood.gameObject);
		with<Image>("Bar", blood);
		with<Text>("BarLabel", blood);

		node("Canvas");
		node("playerShader", null, -2, -3);
		with<EasyJoystick>("Myjoystick");
		with<EasyButton>("Firebutton");
		with<EasyButton>("Jumpbutton");
		with<MoveController>("TouchController");
		with<ScLayer>("FarLayer", null, 0, 10).depth = 1;
		with<ScLayer>("NearLayer", null, 0, -10).depth = 2;
		// level1 gets no well, level2 gets Well1 at x 3, and level3 also gets Well2 at x −4; all
		// sit at y −2.5, carry the tag "well" and are scaled to width 3.
		for (int i = 1; i < n; i++)
		{
			GameObject well = node("Well" + i, null, i == 1 ? 3 : -4, -2.5f);
			well.tag = "well";
			well.transform.localScale = new Vector3(3, 1, 1);
		}
	}

	static void gameover()
	{
		camera();
		with<Text>("ScoreLabel", node("Canvas").transform);
		with<GameOverSc>("GameOver");
		with<ScLosewindow>("LoseWindow");
		// restart and back are plain objects with colliders rather than UI Buttons, so they are
		// reached by tap through the mouse raycast, not by click.
		collider(node("restart", null, -2, -2), 3, 1);
		collider(node("back", null, 2, -2), 3, 1);
	}

	static void gamewin()
	{
		GameObject window = node("WinWindow", null, 0, 10);
		window.AddComponent<WindowMove>();
		window.AddComponent<ScWin>();
		// As a child of WinWindow at local (0, −2), restartBtn's world y is 8, and its position
		// follows the window's because position adds the parent's.
		collider(node("restartBtn", window, 0, -2), 3, 1);
		camera();
		with<ScRestart>("Restart");
	}

	static void newScene()
	{
		Camera cam = camera();
		BoundaryManger bounds = with<BoundaryManger>("Body1", null, -2);
		bounds.gameObject.AddComponent<GamerMove>();
		bounds.camera = cam.gameObject;
		// gm1 is Body1 itself, so the object holding BoundaryManger is also one of the two bodies
		// it manages.
		bounds.gm1 = bounds.gameObject;
		bounds.gm2 = node("Body2", null, 2, 1);
		foreach (GameObject body in new[] { bounds.gm1, bounds.gm2 })
		{
			body.AddComponent<Rigidbody2D>();
			body.AddComponent<SpriteRenderer>();
		}
		PlayerController hero = with<PlayerController>("Hero", null, 0, -2);
		hero.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
		collider(hero.gameObject, 1, 1);
		GameObject ground = node("ground", null, 0, -4.5f);
		ground.layer = LayerMask.NameToLayer("groundLayer");
		collider(ground, 18, 1);
		PlayerLifebar bar = with<PlayerLifebar>("Lifebar");
		bar.blood_red = texture("blood_red");
		bar.blood_black = texture("blood_black");
	}
}
