using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a new run of the game: fresh PlayerPrefs file and static game state, a
/// fixed random seed, and the example's scenes.
/// </summary>
public static class World
{
	public static void fresh()
	{
		string prefs = Path.Combine(System.AppContext.BaseDirectory, "prefs.txt");
		File.Delete(prefs);
		PlayerPrefs.path = prefs;
		nextRun();
		Data.gold = 2000;
		Data.heroSex = Player.Sex.boy;
		Data.loadName = "menu";
		Data.reset();
		ScNextScence.killCount = new int[5];
		MyInput.Fire = MyInput.Jump = MyInput.Left = MyInput.Right = MyInput.Up = MyInput.Down = false;
		Time.timeScale = 1;
		foreach (KeyCode key in System.Enum.GetValues(typeof(KeyCode)))
			Input.hold(key, false);
		Input.mouseHeld = false;
		Engine.quit = false;
		Application.rethrow = true;
		UnityEngine.Random.seed = 7;
		Scenes.register();
	}

	/// <summary>
	/// What a new start of the program reads again: Data and the achievements load from
	/// PlayerPrefs anew.
	/// </summary>
	public static void nextRun()
	{
		typeof(Data).GetField("inited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(AchieveManager).GetField("_i", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Data.totalEnemy = new int[3];
		PlayerPrefs.path = PlayerPrefs.path;
	}

	public static void load(string scene)
	{
		fresh();
		Engine.loadScene(scene);
	}

	public static void run(params string[] commands)
	{
		foreach (string c in commands)
			Commands.run(c);
	}

	public static T find<T>(string path) where T : Component
	{
		return GameObject.Find(path).GetComponent<T>();
	}
}
