// Stand-in for Unity's immediate-mode GUI (Unity 4 API), not the real engine: nothing is drawn;
// each frame's draws are kept for the example to print, and buttons answer the mouse.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;

		/// <summary>
		/// A texture's own size; text at about half the font size a character.
		/// </summary>
		public Vector2 CalcSize(GUIContent content)
		{
			if (content.image != null)
				return new Vector2(content.image.width, content.image.height);
			int size = fontSize > 0 ? fontSize : 12;
			return new Vector2(content.text.Length * size * 0.55f, size * 1.2f);
		}
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;

		public GUIContent(string text)
		{
			this.text = text;
		}

		public GUIContent(Texture image)
		{
			this.image = image;
		}
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
	}

	public static class GUI
	{
		/// <summary>
		/// One draw of the frame: what kind, where (GUI y from the top) and the text or texture's
		/// name.
		/// </summary>
		public struct Drawn
		{
			public string kind;
			public Rect rect;
			public string content;

			public override string ToString()
			{
				return kind + " " + rect + " " + content;
			}
		}

		public static GUISkin skin = new GUISkin();
		public static List<Drawn> draws = new List<Drawn>();

		static void draw(string kind, Rect rect, object content)
		{
			draws.Add(new Drawn { kind = kind, rect = rect, content = content == null ? "" : content.ToString() });
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			draw("Label", position, text);
		}

		public static void Label(Rect position, Texture image, GUIStyle style)
		{
			draw("Label", position, image);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			draw("DrawTexture", position, image);
		}

		/// <summary>
		/// True in the frame of a mouse press inside the button.
		/// </summary>
		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			draw("Button", position, image);
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}
}
