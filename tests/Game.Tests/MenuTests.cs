/*
 * Drives the menu and loading scenes through World.run commands and direct calls, and checks the
 * Text labels, sprite colours, positions, saved preferences and the scene loaded. The tests cover
 * upgrading with enough and too little gold, choosing a hero, sound on and off, the achievement
 * window, the Enter, Quit and About paths, the loading screen, and reading progress back on the
 * next start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static string text(string path)
	{
		return World.find<Text>(path).text;
	}

	[Fact]
	public void goldAndUpgradeCostAreShown()
	{
		World.load("menu");
		World.run("wait 1");
		Assert.Equal("2000", text("UICanvas/GoldLabel"));
		Assert.Equal("600", text("UICanvas/UpgradeGoldLabel"));
	}

	[Fact]
	public void upgradePaysAndSavesOrSaysThereIsTooLittleGold()
	{
		World.load("level1");
		World.run("wait 1");
		Data.player.damage(1000);
		World.run("wait 50", "tap back", "wait 21");
		// The boy is the hero here, at level 1 with 150 hp.
		Assert.Equal("<color=cyan>Hp:</color>150", text("UICanvas/InfoPanel/Text_Hp"));
		World.run("click UpgradeBtn");
		// One upgrade costs 600, the cost the menu shows: 2000 - 600 = 1400. The level goes to 2
		// and hp to 160, and both level and gold are found saved.
		Assert.Equal(1400, Data.gold);
		Assert.Equal("<color=cyan>Level:</color>2", text("UICanvas/InfoPanel/Text_Level"));
		Assert.Equal("<color=cyan>Hp:</color>160", text("UICanvas/InfoPanel/Text_Hp"));
		Assert.Equal(2, PlayerPrefs.GetInt("b_level"));
		Assert.Equal(1400, PlayerPrefs.GetInt("gold"));
		Assert.Null(GameObject.Find("UICanvas/MsgPanel"));

		World.run("click UpgradeBtn", "click UpgradeBtn");
		// The first of these two clicks pays 700 (1400 - 700 = 700), and the second is refused
		// with a message, leaving the hero at level 3.
		Assert.Equal(700, Data.gold);
		Assert.Equal("金币不足以升级", text("UICanvas/MsgPanel/MsgLabel"));
		World.run("wait 88");
		// The message panel is still there after 88 frames and gone after 90.
		Assert.NotNull(GameObject.Find("UICanvas/MsgPanel"));
		World.run("wait 2");
		Assert.Null(GameObject.Find("UICanvas/MsgPanel"));
		Assert.Equal(3, Data.getHero().level);
	}

	[Fact]
	public void tappingAHeroChoosesIt()
	{
		World.load("menu");
		World.run("tap Meizi", "wait 60");
		Assert.Equal(Player.Sex.girl, Data.heroSex);
		Assert.Equal("HanMeiMei", text("UICanvas/NameLabel"));
		Assert.Equal("<color=cyan>Hp:</color>100", text("UICanvas/InfoPanel/Text_Hp"));
		Assert.Equal("<color=cyan>Attack:</color>8", text("UICanvas/InfoPanel/Text_Attack"));
		// The chosen hero's sprite keeps full red and the other is dimmed to 0.5; choosing the
		// girl puts Item_0 at x -2 and Item_1 at 15.
		Assert.Equal(1f, World.find<SpriteRenderer>("Selecter/Meizi").color.r);
		Assert.Equal(0.5f, World.find<SpriteRenderer>("Selecter/Hanzi").color.r);
		Assert.Equal(-2, GameObject.Find("Item_0").transform.position.x, 3);
		Assert.Equal(15, GameObject.Find("Item_1").transform.position.x, 3);

		World.run("tap Hanzi", "wait 60");
		Assert.Equal(Player.Sex.boy, Data.heroSex);
		Assert.Equal("LiLei", text("UICanvas/NameLabel"));
		Assert.Equal("<color=cyan>Hp:</color>150", text("UICanvas/InfoPanel/Text_Hp"));
		Assert.Equal(0.5f, World.find<SpriteRenderer>("Selecter/Meizi").color.r);
		// Choosing the boy swaps them: Item_1 is now at x -2.
		Assert.Equal(-2, GameObject.Find("Item_1").transform.position.x, 3);
	}

	[Fact]
	public void soundGoesOffAndOn()
	{
		World.load("menu");
		World.run("click AdiouOffBtn");
		Assert.True(AudioListener.pause);
		Assert.Null(GameObject.Find("UICanvas/AdiouOffBtn"));
		World.run("click AdiouOnBtn");
		Assert.False(AudioListener.pause);
		Assert.Null(GameObject.Find("UICanvas/AdiouOnBtn"));
		Assert.NotNull(GameObject.Find("UICanvas/AdiouOffBtn"));
	}

	[Fact]
	public void achievementWindowShowsStarsAndProgressAndItsHandlersWork()
	{
		World.load("menu");
		Data.gold = 3500;
		World.run("click AchieveBtn", "wait 10");
		// Gold of 3500 passes the first target, 3000, so the item shows (1) and one star, and
		// progress is shown against the next target: 3500/20000.
		Assert.Equal("获得金币(1)", text("UICanvas/AchievePanel/ItemsPanel/Item8/NameLabel"));
		Assert.Equal("3500/20000", text("UICanvas/AchievePanel/ItemsPanel/Item8/ProLabel"));
		Assert.NotNull(GameObject.Find("UICanvas/AchievePanel/ItemsPanel/Item8/StarList/Star0"));
		Assert.Null(GameObject.Find("UICanvas/AchievePanel/ItemsPanel/Item8/StarList/Star1"));
		Assert.Equal("0/10", text("UICanvas/AchievePanel/ItemsPanel/Item0/ProLabel"));

		Transform panel = GameObject.Find("UICanvas/AchievePanel").transform;
		panel.Find("SaveButton").GetComponent<Button>().onClick.Invoke();
		// Saving stores each achievement's value under its name followed by "current".
		Assert.Equal(3500, PlayerPrefs.GetInt("获得金币current"));
		panel.Find("DelButton").GetComponent<Button>().onClick.Invoke();
		Assert.False(PlayerPrefs.HasKey("achieve"));

		World.run("click ExitBtn");
		Assert.Null(GameObject.Find("UICanvas/AchievePanel"));
	}

	[Fact]
	public void enterGoesThroughLoadingToTheSavedLevel()
	{
		World.load("menu");
		Data.scence = 1;
		World.run("click EnterBtn");
		Assert.Equal("loading", Application.loadedLevelName);
		World.run("wait 25");
		Assert.Equal("level2", Application.loadedLevelName);
	}

	[Fact]
	public void quitSavesAndEnds()
	{
		World.load("menu");
		Data.gold = 321;
		// Commands.run is expected to return false once the Quit button has ended the game, and
		// the gold set just before must be saved by then.
		Assert.False(Commands.run("click QuitBtn"));
		Assert.True(Engine.quit);
		Assert.Equal(321, PlayerPrefs.GetInt("gold"));
	}

	[Fact]
	public void aboutPanelScrollsForEightSeconds()
	{
		World.load("menu");
		// The menu has no About button, so the panel is opened by calling open() directly.
		Assert.Null(GameObject.Find("UICanvas/AboutBtn"));
		Transform ui = GameObject.Find("UICanvas").transform;
		ui.Find("AboutPanel").GetComponent<ScAboutPanel>().open();
		World.run("wait 240");
		Transform content = GameObject.Find("UICanvas/AboutPanel/Content").transform;
		// At 1/60 s a frame, 240 frames are 4 s and y is near 400. 540 frames are 9 s, yet y is
		// only near 800, so the content, moving about 100 a second, has stopped at eight seconds.
		Assert.InRange(content.localPosition.y, 395, 400);
		World.run("wait 300");
		Assert.InRange(content.localPosition.y, 795, 801);
	}

	[Fact]
	public void loadingShowsItsPercentAndLoadsTheNamedScene()
	{
		World.fresh();
		Data.loadName = "gameover";
		Engine.loadScene("loading");
		World.run("wait 10");
		// After 10 frames the label shows 45.0% and the spinner has turned 20 degrees. By 20
		// frames the scene named in Data.loadName has been loaded.
		Assert.Equal("45.0%", text("LoadingPanel/Loading"));
		Assert.Equal(20, GameObject.Find("Spinner").transform.rotation.eulerAngles.z, 3);
		World.run("wait 10");
		Assert.Equal("gameover", Application.loadedLevelName);
	}

	[Fact]
	public void progressIsReadBackOnTheNextStart()
	{
		World.load("menu");
		World.run("tap Meizi", "click UpgradeBtn");
		World.nextRun();
		// Gold is zeroed in memory before the menu loads again, so the 1400 shown must come from
		// what the upgrade saved. Only the girl, who was upgraded, is at level 2.
		Data.gold = 0;
		Engine.loadScene("menu");
		World.run("wait 1");
		Assert.Equal("1400", text("UICanvas/GoldLabel"));
		Assert.Equal(2, Data.getHeroBySex(Player.Sex.girl).level);
		Assert.Equal(1, Data.getHeroBySex(Player.Sex.boy).level);
	}
}
