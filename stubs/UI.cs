// Stand-in for Unity's UI library (UnityEngine.UI, UnityEngine.Events), not the real one: the
// components hold what the scripts set; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class CanvasRenderer
	{
		public bool hideIfInvisible;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction a in listeners.ToArray())
				a();
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public CanvasRenderer canvasRenderer = new CanvasRenderer();
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		float _fill = 1;

		public float fillAmount
		{
			get { return _fill; }
			set { _fill = Mathf.Clamp(value, 0, 1); }
		}
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	/// <summary>
	/// Nothing in this stub calls onClick on a click, unlike Unity's Button; only code that calls
	/// Invoke fires it.
	/// </summary>
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
