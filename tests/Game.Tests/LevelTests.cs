/*
 * Plays whole levels frame by frame through World.run scripts ("wait N", "hold KEY N", "stick X Y
 * N", "button", "tap", "click"), then checks positions, HP, UI text, gold, achievements and the
 * loaded scene. Each test begins with World.load or World.fresh, because the game keeps its state
 * in statics such as Data, ScNextScence.killCount and AchieveManager.instance. Helpers kill every
 * living enemy in 10-frame steps, poll for a spawned object, or fetch the first enemy and pin it
 * at (0, -3).
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
	static Vector3 hero()
	{
		return Data.player.transform.position;
	}

	/// <summary>
	/// Runs the frames, killing each living enemy within ten frames of its start, so none
	/// reaches the hero.
	/// </summary>
	static void waitKilling(int frames)
	{
		// Runs in 10-frame steps, so a count is rounded up: 15 runs 20 frames, and 790 runs 79
		// steps.
		for (int i = 0; i < frames; i += 10)
		{
			World.run("wait 10");
			killLiving();
		}
	}

	static void killLiving()
	{
		// Loops over a copy, so enemies that drop out of Data.enemys as they die do not disturb
		// the loop.
		foreach (Transform t in new System.Collections.ArrayList(Data.enemys))
		{
			Enemy e = t.GetComponent<Enemy>();
			// Skips enemies already at zero HP, so a dying enemy is not hit again.
			if (e.hp > 0)
				e.damage(1000);
		}
	}

	/// <summary>
	/// Runs frames one at a time, up to two seconds, until the named object is on screen.
	/// </summary>
	static GameObject waitFor(string name)
	{
		GameObject found = null;
		// Stops at the first frame the object exists, or after 120 frames, in which case it
		// returns null.
		for (int i = 0; i < 120 && found == null; i++)
		{
			World.run("wait 1");
			found = GameObject.Find(name);
		}
		return found;
	}

	static Enemy firstEnemy()
	{
		// After 70 frames the first wave has spawned; moving one enemy to (0, -3) gives the tests
		// a known target.
		World.run("wait 70");
		Enemy e = Object.FindObjectOfType<Enemy>();
		e.transform.position = new Vector3(0, -3, 0);
		return e;
	}

	[Fact]
	public void heroAppearsAndWalksInsideTheStrip()
	{
		World.fresh();
		Data.heroSex = Player.Sex.girl;
		Engine.loadScene("level1");
		World.run("wait 120");
		Assert.NotNull(GameObject.Find("HanMeiMei(Clone)"));
		Assert.NotNull(GameObject.Find("UICanvas/BloodBar/HeadIcon_Girl"));
		Assert.Null(GameObject.Find("UICanvas/BloodBar/HeadIcon_Boy"));
		Assert.Equal("100/100", World.find<Text>("UICanvas/BloodBar/BarLabel").text);

		World.run("hold D 60");
		// The camera maps hero x from -7.8..7 onto -3.3..3.3: at x 1.6, -3.3 + 6.6 * 9.4 / 14.8 ≈
		// 0.89. NearLayer maps the same range onto 0..2.
		Assert.Equal(1.6f, hero().x, 3);
		Assert.Equal(-3.3f + 6.6f * (1.6f + 7.8f) / 14.8f, Camera.main.transform.position.x, 2);
		Assert.Equal(2 * (1.6f + 7.8f) / 14.8f, GameObject.Find("NearLayer").transform.position.x, 1);
		// The half-left stick moves the hero from 1.6 to -0.2 in 30 frames; a straight-up stick
		// leaves x unchanged.
		World.run("stick -1 0.5 30");
		Assert.Equal(-0.2f, hero().x, 3);
		World.run("stick 0 1 20");
		Assert.Equal(-0.2f, hero().x, 3);
		// Holding down stops the hero at the lower edge, y -4.6, and a sideways stick keeps that
		// y.
		World.run("hold S 60");
		Assert.Equal(-4.6f, hero().y, 3);
		World.run("stick 1 0 10");
		Assert.Equal(-4.6f, hero().y, 3);
		Assert.Equal(hero(), GameObject.Find("playerShader").transform.position);
	}

	[Fact]
	public void shotsFlyTheWayTheHeroFacesAndHurtOnlyLivingEnemies()
	{
		World.load("level1");
		Enemy enemy = firstEnemy();
		int hp = enemy.hp;
		World.run("hold J 1", "wait 20");
		// One shot costs 10 HP, and the bar's fill follows hp / hp_max.
		Assert.Equal(hp - 10, enemy.hp);
		Assert.NotNull(GameObject.Find("HitEffect(Clone)"));
		Assert.Equal((float)enemy.hp / enemy.hp_max, GameObject.Find("Canvas/HpBar(Clone)/fg").GetComponent<Image>().fillAmount, 3);
		Assert.Null(GameObject.Find("Shot(Clone)"));

		// With HP at 0 the shot passes through the enemy and is still flying past x 1.
		enemy.hp = 0;
		World.run("button Firebutton 1", "wait 20");
		Assert.Equal(0, enemy.hp);
		Assert.True(GameObject.Find("Shot(Clone)").transform.position.x > 1);

		World.run("hold A 1", "wait 60", "hold J 1");
		Fire[] shots = Object.FindObjectsOfType<Fire>();
		Assert.True(shots[shots.Length - 1].GetComponent<MoveScript>().speedVector.x < 0);
	}

	[Fact]
	public void jumpShrinksTheShadowAndLandsOnAWell()
	{
		World.load("level3");
		// Twenty frames into a jump the hero is above -1.5 and the shadow is under 0.75 scale. By
		// 100 frames the hero is back at y -3 with the shadow at full size.
		World.run("hold K 1", "wait 20");
		Assert.True(hero().y > -1.5f);
		Assert.True(GameObject.Find("playerShader").transform.localScale.x < 0.75f);
		World.run("wait 80");
		Assert.Equal(-3, hero().y, 3);
		Assert.Equal(Vector3.one, GameObject.Find("playerShader").transform.localScale);

		// After 84 frames of walking right, a jump lands on the well at y -2, and a jump from
		// there keeps the shadow at y -2.
		World.run("hold D 84", "button Jumpbutton 1", "wait 100");
		Assert.Equal(-2, hero().y, 3);
		World.run("button Jumpbutton 1", "wait 20");
		Assert.Equal(-2, GameObject.Find("playerShader").transform.position.y, 3);
	}

	[Fact]
	public void wavesSpawnOnTheirSidesUpToTheCapAndFollowOneAnother()
	{
		World.load("level1");
		int most = 0;
		var seen = new System.Collections.Generic.HashSet<Enemy>();
		for (int i = 0; i < 720; i++)
		{
			World.run("wait 1");
			Enemy[] alive = Object.FindObjectsOfType<Enemy>();
			most = Math.Max(most, alive.Length);
			foreach (Enemy e in alive)
			{
				if (seen.Add(e))
					Assert.InRange(Math.Abs(Math.Abs(e.transform.position.x) - 11), 0, 4.1f);
			}
		}
		// The peak number of enemies alive equals the first spawn place's max_count.
		Assert.Equal(Data.getEnemyPlace(0).max_count, most);
		Enemy first = Object.FindObjectOfType<Enemy>();
		first.damage(1000);
		World.run("wait 61");
		Assert.Equal("剩余:15", World.find<Text>("UICanvas/InfoLabel").text);
		// One kill is worth 20 points.
		Assert.Equal(20, Data.getScore());
		Assert.Equal(1, ScNextScence.killCount[(int)first.type]);
		Assert.Equal(1, AchieveManager.instance.getAchieves()[(int)first.getAchieveType()].current);
		Assert.Equal(1, AchieveManager.instance.getAchieves()[(int)VoAchieveItem.Type.Kill_EnemyAll].current);

		// Kills in 10-frame steps, for up to 600 frames, until the level counter moves from 1 to
		// 2.
		for (int i = 0; i < 60 && Data.level == 1; i++)
			waitKilling(10);
		Assert.Equal(2, Data.level);
		Assert.Equal(5, Data.count);
		World.run("wait 60");
		Assert.Empty(Object.FindObjectsOfType<Enemy>());
		World.run("wait 60");
		Assert.True(Object.FindObjectOfType<Enemy>().transform.position.x > 6);

		killLiving();
		// A ranged enemy 4 units left of the hero with atk 10 does no harm in 26 frames and costs
		// 5 HP by frame 56.
		Enemy ranged = ((GameObject)Object.Instantiate(Prefabs.enemies[2], hero() - new Vector3(4, 0, 0), Quaternion.identity)).GetComponent<Enemy>();
		ranged.hp = ranged.hp_max = ranged.atk = 10;
		int hp = Data.player.hp;
		World.run("wait 26");
		Assert.Equal(hp, Data.player.hp);
		World.run("wait 30");
		Assert.Equal(hp - 5, Data.player.hp);
		// The next shot also leaves from the side facing the hero.
		GameObject shot = waitFor("EnemyShot(Clone)");
		Assert.True(shot.transform.position.x > ranged.transform.position.x);
	}

	[Fact]
	public void coinsGiveGoldAndPacksFallAndHeal()
	{
		World.load("level2");
		World.run("wait 1");
		// A coin touching the hero raises gold to 2010 within two frames, and a blood pack
		// restores HP to hpMax.
		Object.Instantiate(Prefabs.enemies[0].GetComponent<Enemy>().goldIcon, hero(), Quaternion.identity);
		Object.Instantiate(Prefabs.bloodPag, hero(), Quaternion.identity);
		World.run("wait 2");
		Assert.Equal(2010, Data.gold);
		Assert.Equal(Data.getHero().hpMax, Data.player.hp);
		Assert.Null(GameObject.Find("Coin(Clone)"));

		waitKilling(790);
		GameObject pack = GameObject.Find("BloodPag(Clone)");
		float x = pack.transform.position.x;
		World.run("wait 60");
		// A falling pack stops at y -2 when x is between 1.5 and 4.5, and at -3.2 elsewhere.
		Assert.Equal(x > 1.5f && x < 4.5f ? -2 : -3.2f, pack.transform.position.y, 3);

		// After 100 damage, one pack heals the hero to between 70 and 89 HP.
		Data.player.damage(100);
		Object.Instantiate(Prefabs.bloodPag, hero(), Quaternion.identity);
		World.run("wait 2");
		Assert.InRange(Data.player.hp, 70, 89);
	}

	[Fact]
	public void wizardFreezesTheHeroUntilTheIceEndsAndDropsAPack()
	{
		World.load("level1");
		// The wizard is absent after 1190 frames and present 20 frames later; Data.fly tests true
		// through UnityEngine.Object's bool conversion.
		waitKilling(1190);
		Assert.False(Data.fly);
		waitKilling(20);
		Assert.True(Data.fly);
		int hp = Data.player.hp;
		GameObject shot = waitFor("WizardShot(Clone)");
		// The shot's up side points at the hero.
		double turn = shot.transform.rotation.eulerAngles.z * Math.PI / 180;
		Vector3 way = (hero() - shot.transform.position).normalized;
		// In radians, turn gives the shot a local up of (-sin, cos); its dot product with the unit
		// vector to the hero must be about 1.
		Assert.InRange(-Math.Sin(turn) * way.x + Math.Cos(turn) * way.y, 0.99, 1.01);
		waitFor("Ice(Clone)");
		// The ice costs 5 HP and keeps the hero at x -2 through 30 frames of walking; 45 frames
		// later the hero walks again.
		Assert.Equal(hp - 5, Data.player.hp);
		World.run("hold D 30");
		Assert.Equal(-2, hero().x, 3);
		World.run("wait 45", "hold D 10");
		Assert.True(hero().x > -1.5f);

		Data.fly.damage(1000);
		World.run("wait 1");
		Assert.False(Data.fly);
		Assert.True(GameObject.Find("BloodPag(Clone)") != null || GameObject.Find("FriendPag(Clone)") != null);
		Assert.Equal(1, AchieveManager.instance.getAchieves()[(int)VoAchieveItem.Type.Kill_FlyEnemy].current);
	}

	[Fact]
	public void friendPackBringsTheFriendToTheEnemies()
	{
		World.load("level1");
		// Pausing and restarting first checks that a restarted level still spawns enemies and
		// takes a friend pack.
		World.run("wait 70", "tap pause", "wait 1", "tap restart", "wait 20");
		Enemy enemy = firstEnemy();
		Object.Instantiate(Prefabs.friendPag, hero(), Quaternion.identity);
		World.run("wait 2");
		Assert.True(Data.friend);
		Assert.Null(GameObject.Find("FriendPag(Clone)"));
		int hp = enemy.hp;
		World.run("wait 240");
		Assert.True(Vector3.Distance(Data.friend.transform.position, enemy.transform.position) < 1);
		Assert.True(enemy.hp < hp);
	}

	[Fact]
	public void scoreIsDrawnInDigits()
	{
		World.load("level1");
		Data.killTotal = 12;
		World.run("wait 2");
		// 12 kills at 20 points make 240, drawn as three labels with the most significant digit
		// first.
		Assert.Equal(new[] { "2", "4", "0" }, GUI.draws.FindAll(d => d.kind == "Label").ConvertAll(d => d.content).ToArray());
	}

	[Fact]
	public void pauseStopsTimeAndItsButtonsWork()
	{
		World.load("level1");
		World.run("wait 70", "tap pause");
		Assert.True(GameMananger.instance.isPause);
		Vector3 enemy = Object.FindObjectOfType<Enemy>().transform.position;
		World.run("wait 120");
		// While paused, frames pass with zero deltaTime and enemies hold still; resume puts
		// timeScale back to 1.
		Assert.Equal(0, Time.deltaTime);
		Assert.Equal(enemy, Object.FindObjectOfType<Enemy>().transform.position);
		World.run("tap resume");
		Assert.Equal(1, Time.timeScale);

		// Restart goes through the "loading" scene and reaches level1 within 20 frames; back goes
		// to the menu with timeScale 1.
		World.run("tap ScPause", "tap restart");
		Assert.Equal("loading", Application.loadedLevelName);
		World.run("wait 20");
		Assert.Equal("level1", Application.loadedLevelName);
		World.run("tap ScPause", "wait 1", "tap back", "wait 20");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void clearedLevelShowsTheNextPanelAndGoesOn()
	{
		World.load("level1");
		// Kills in 10-frame steps, for up to 3000 frames, until no enemies are left.
		for (int i = 0; i < 300 && Data.hasEnemys(); i++)
			waitKilling(10);
		// Kill counts of 3 for type 1 and 2 for type 3 give two panel rows, "x3" enemy1 and "x2"
		// enemy3; types with no kills get no row.
		ScNextScence.killCount = new[] { 0, 3, 0, 2, 0 };
		World.run("wait 125");
		// After 125 frames the joystick and jump button are gone.
		Assert.Null(GameObject.Find("Myjoystick"));
		Assert.Null(GameObject.Find("Jumpbutton"));
		int gold = Data.gold;
		World.run("wait 1");
		Assert.Equal(16, PlayerPrefs.GetInt("击杀总数current"));
		Assert.Equal(1, PlayerPrefs.GetInt("过关current"));
		Assert.Equal("x3", World.find<Text>("UICanvas/NextPanel/Kill0/CountLabel").text);
		Assert.Equal("enemy1", World.find<RawImage>("UICanvas/NextPanel/Kill0/Icon").texture.name);
		Assert.Equal("x2", World.find<Text>("UICanvas/NextPanel/Kill1/CountLabel").text);
		Assert.Equal("enemy3", World.find<RawImage>("UICanvas/NextPanel/Kill1/Icon").texture.name);
		Assert.Null(GameObject.Find("UICanvas/NextPanel/Kill2"));
		World.run("wait 250");
		// The reward arrives over the next 250 frames: 32 gold.
		Assert.Equal(gold + 32, Data.gold);
		World.run("click NextBtn", "wait 20");
		Assert.Equal("level2", Application.loadedLevelName);
	}

	[Fact]
	public void afterLevelThreeTheGameIsWon()
	{
		World.fresh();
		// Setting Data.scence to 2 makes level3 the last stage, so clearing it loads "gamewin" and
		// sets the next load to the menu.
		Data.scence = 2;
		Engine.loadScene("level3");
		for (int i = 0; i < 800 && Application.loadedLevelName == "level3"; i++)
			waitKilling(10);
		Assert.Equal("gamewin", Application.loadedLevelName);
		Assert.Equal("menu", Data.loadName);
	}

	[Fact]
	public void deathOpensGameOver()
	{
		World.load("level1");
		World.run("wait 1");
		Data.player.damage(1000);
		// Damage beyond the remaining HP leaves hp at 0, and 50 frames later "gameover" loads with
		// level1 kept as the scene to return to.
		Assert.Equal(0, Data.player.hp);
		World.run("wait 50");
		Assert.Equal("gameover", Application.loadedLevelName);
		Assert.Equal("level1", Data.loadName);
	}
}
