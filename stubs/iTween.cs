// Stand-in for the iTween tweening library, not the real one: MoveTo and ValueTo on scaled time,
// with the two easing curves the scripts name, calling back by SendMessage on the object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutCubic,
		easeInOutBack
	}

	bool move;
	Vector3 from, to;
	float fromValue, toValue;
	float time, elapsed;
	EaseType ease = EaseType.linear;
	string onupdate, oncomplete;
	bool done;

	/// <summary>
	/// Moves to "position", or to "x", "y" where given, over "time" seconds; a new move on
	/// the object replaces the one running.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 to = target.transform.position;
		if (args.ContainsKey("position"))
			to = (Vector3)args["position"];
		if (args.ContainsKey("x"))
			to.x = number(args["x"]);
		if (args.ContainsKey("y"))
			to.y = number(args["y"]);
		foreach (Component c in target.components.ToArray())
		{
			iTween old = c as iTween;
			if (old != null && old.move)
			{
				old.done = true;
				Destroy(old);
			}
		}
		iTween t = add(target, args);
		t.move = true;
		t.from = target.transform.position;
		t.to = to;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Hashtable args = new Hashtable();
		args.Add("position", position);
		args.Add("time", time);
		MoveTo(target, args);
	}

	/// <summary>
	/// Sends "onupdate" each frame with a value going from "from" to "to", and exactly "to" at the
	/// end.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = add(target, args);
		t.fromValue = number(args["from"]);
		t.toValue = number(args["to"]);
		t.onupdate = (string)args["onupdate"];
	}

	static iTween add(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.time = args.ContainsKey("time") ? number(args["time"]) : 1;
		if (args.ContainsKey("easeType"))
			t.ease = (EaseType)args["easeType"];
		t.oncomplete = (string)args["oncomplete"];
		return t;
	}

	static float number(object o)
	{
		return Convert.ToSingle(o);
	}

	static float curve(EaseType type, float p)
	{
		switch (type)
		{
			case EaseType.easeInOutCubic:
				return p < 0.5f ? 4 * p * p * p : 1 - (float)Math.Pow(-2 * p + 2, 3) / 2;
			case EaseType.easeInOutBack:
				const float s = 1.70158f * 1.525f;
				return p < 0.5f
					? (float)(Math.Pow(2 * p, 2) * ((s + 1) * 2 * p - s)) / 2
					: (float)(Math.Pow(2 * p - 2, 2) * ((s + 1) * (p * 2 - 2) + s) + 2) / 2;
		}
		return p;
	}

	void Update()
	{
		if (done)
			return;
		elapsed += Time.deltaTime;
		// Frames of 1/60 s add up with rounding; a ten-thousandth of a second short counts as done.
		float p = elapsed > time - 1e-4f ? 1 : elapsed / time;
		float e = p >= 1 ? 1 : curve(ease, p);
		if (move)
			transform.position = from + (to - from) * e;
		else if (onupdate != null)
		{
			SendMessage(onupdate, p >= 1 ? toValue : fromValue + (toValue - fromValue) * e);
		}
		if (p < 1)
			return;
		done = true;
		Destroy(this);
		if (oncomplete != null)
			gameObject.SendMessage(oncomplete);
	}
}
