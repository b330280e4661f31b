using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads a scene, runs the frames and turns typed commands into a
/// player's keys, clicks and taps. Progress is kept in prefs.txt where it runs.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		PlayerPrefs.path = "prefs.txt";
		Scenes.register();
		Engine.sceneLoaded = name => Console.WriteLine("scene: " + name);
		Engine.loadScene(args.Length > 0 ? args[0] : "menu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (!Commands.run(line))
				break;
		}
	}
}

public static class Commands
{
	/// <summary>
	/// Runs one command line; false once it is quit.
	/// </summary>
	public static bool run(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		switch (w[0])
		{
			case "wait":
				frames(int.Parse(w[1]));
				break;
			case "hold":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
				Input.hold(key, true);
				frames(int.Parse(w[2]));
				Input.hold(key, false);
				break;
			case "click":
				Button button = Array.Find(UnityEngine.Object.FindObjectsOfType<Button>(), b => b.name == w[1]);
				if (button == null)
					Console.WriteLine("no button " + w[1]);
				else
				{
					button.onClick.Invoke();
					frames(1);
				}
				break;
			case "tap":
				tap(w[1]);
				break;
			case "stick":
				EasyJoystick stick = control<EasyJoystick>("Myjoystick");
				for (int i = int.Parse(w[3]); stick != null && i > 0; i--)
				{
					stick.push(new Vector2(number(w[1]), number(w[2])));
					frames(1);
				}
				if (stick != null)
					stick.release();
				break;
			case "button":
				EasyButton pressed = control<EasyButton>(w[1]);
				if (pressed == null)
					break;
				pressed.press();
				frames(int.Parse(w[2]));
				pressed.release();
				break;
			case "look":
				look();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
		}
		return !Engine.quit;
	}

	public static void frames(int n)
	{
		for (int i = 0; i < n && !Engine.quit; i++)
			Engine.step();
	}

	static float number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static T control<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		if (go == null || go.GetComponent<T>() == null)
		{
			Console.WriteLine("no " + name + " on screen");
			return null;
		}
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Presses the mouse for a frame over a world object, or over an OnGUI button drawn with a
	/// texture of that name.
	/// </summary>
	static void tap(string name)
	{
		GameObject go = GameObject.Find(name);
		Vector3 at;
		if (go != null)
			at = Camera.main.WorldToScreenPoint(go.transform.position);
		else
		{
			GUI.Drawn drawn = GUI.draws.Find(d => d.kind == "Button" && d.content == name);
			if (drawn.kind == null)
			{
				Console.WriteLine("nothing named " + name);
				return;
			}
			Rect r = drawn.rect;
			at = new Vector3(r.x + r.width / 2, Screen.height - (r.y + r.height / 2), 0);
		}
		Input.mousePosition = at;
		Input.mouseHeld = true;
		frames(1);
		Input.mouseHeld = false;
	}

	/// <summary>
	/// Each active object by path with its position, text, fill and colour, then the last
	/// frame's GUI draws.
	/// </summary>
	static void look()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", frame " + Time.frameCount);
		foreach (GameObject go in Engine.objects())
		{
			string path = go.name;
			for (Transform p = go.transform.parent; p != null; p = p.parent)
				path = p.name + "/" + path;
			StringBuilder s = new StringBuilder(path + " " + go.transform.position);
			Text text = go.GetComponent<Text>();
			if (text != null)
				s.Append(" text \"" + text.text + "\"");
			Image image = go.GetComponent<Image>();
			if (image != null)
				s.Append(" fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null)
				s.Append(" colour " + sprite.color);
			Console.WriteLine(s);
		}
		foreach (GUI.Drawn d in GUI.draws)
			Console.WriteLine("GUI " + d);
	}
}
