// Stand-in for Unity's Animator (Unity 4 API), not the real engine: parameters, and the clips
// that the example gives each animated prefab, as a controller asset would.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A clip plays while its parameter has its value (a clip with no parameter plays from the
	/// start), sending its events with SendMessage as its time passes them. A looping clip repeats
	/// while the value holds and stops when it changes; any other plays to its end once begun.
	/// </summary>
	public class Animator : Behaviour
	{
		class Clip
		{
			public string parameter;
			public int value;
			public float length;
			public bool loop;
			public KeyValuePair<float, string>[] events;
			public bool playing, finished;
			public float time;
		}

		Dictionary<string, int> values = new Dictionary<string, int>();
		List<Clip> clips = new List<Clip>();

		public void SetBool(string name, bool value)
		{
			values[name] = value ? 1 : 0;
		}

		public void SetInteger(string name, int value)
		{
			values[name] = value;
		}

		/// <summary>
		/// events: time and method name pairs, e.g. 0.3f, "onHitPlayer".
		/// </summary>
		public void addClip(string parameter, int value, float length, bool loop, params object[] events)
		{
			Clip c = new Clip { parameter = parameter, value = value, length = length, loop = loop };
			c.events = new KeyValuePair<float, string>[events.Length / 2];
			for (int i = 0; i < c.events.Length; i++)
				c.events[i] = new KeyValuePair<float, string>(System.Convert.ToSingle(events[2 * i]), (string)events[2 * i + 1]);
			clips.Add(c);
		}

		bool holds(Clip c)
		{
			int v;
			return c.parameter == null || (values.TryGetValue(c.parameter, out v) ? v : 0) == c.value;
		}

		void Update()
		{
			foreach (Clip c in clips)
			{
				bool on = holds(c);
				if (!c.playing)
				{
					if (!on)
						c.finished = false;
					if (!on || c.finished)
						continue;
					c.playing = true;
					c.time = 0;
				}
				else if (c.loop && !on)
				{
					c.playing = false;
					continue;
				}
				float from = c.time;
				c.time += Time.deltaTime;
				send(c, from, c.time);
				if (c.time < c.length)
					continue;
				if (c.loop)
				{
					c.time -= c.length;
					send(c, 0, c.time);
				}
				else
				{
					c.playing = false;
					c.finished = true;
				}
			}
		}

		void send(Clip c, float from, float to)
		{
			foreach (KeyValuePair<float, string> e in c.events)
			{
				if (e.Key >= from && e.Key < to && !destroyed)
					gameObject.SendMessage(e.Value);
			}
		}

		internal override Component clone()
		{
			Animator a = (Animator)base.clone();
			a.values = new Dictionary<string, int>(values);
			a.clips = clips.ConvertAll(c => new Clip { parameter = c.parameter, value = c.value, length = c.length, loop = c.loop, events = c.events });
			return a;
		}
	}
}
