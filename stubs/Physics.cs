// Stand-in for Unity's 2D physics (Unity 4 API), not the real engine: box colliders, triggers,
// ray and line casts, and bodies moved by their velocity under gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An axis-aligned box of size centred on the object; rotation and scale are not applied.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		internal bool contains(Vector2 p)
		{
			Vector3 c = transform.position;
			return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2;
		}

		internal bool overlaps(Collider2D o)
		{
			Vector3 a = transform.position, b = o.transform.position;
			return Math.Abs(a.x - b.x) <= (size.x + o.size.x) / 2 && Math.Abs(a.y - b.y) <= (size.y + o.size.y) / 2;
		}

		/// <summary>
		/// Whether the segment from p to q passes through the box (slab test).
		/// </summary>
		internal bool crosses(Vector2 p, Vector2 q)
		{
			Vector3 c = transform.position;
			float enter = 0, leave = 1;
			float[] from = { p.x, p.y }, d = { q.x - p.x, q.y - p.y }, lo = { c.x - size.x / 2, c.y - size.y / 2 }, hi = { c.x + size.x / 2, c.y + size.y / 2 };
			for (int i = 0; i < 2; i++)
			{
				if (d[i] == 0)
				{
					if (from[i] < lo[i] || from[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - from[i]) / d[i], t2 = (hi[i] - from[i]) / d[i];
				enter = Math.Max(enter, Math.Min(t1, t2));
				leave = Math.Min(leave, Math.Max(t1, t2));
			}
			return enter <= leave;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		Vector2 force;

		public void AddForce(Vector2 f)
		{
			force += f;
		}

		internal void step()
		{
			velocity += (new Vector2(0, -9.81f) * gravityScale + force) * Time.deltaTime;
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * Time.deltaTime);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class LayerMask
	{
		static List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		/// <summary>
		/// The layer's number; a name not seen yet gets the next free one, as the project's
		/// settings would list it.
		/// </summary>
		public static int NameToLayer(string name)
		{
			if (!names.Contains(name))
				names.Add(name);
			return names.IndexOf(name);
		}
	}

	public static class Physics2D
	{
		static HashSet<Tuple<Collider2D, Collider2D>> ignored = new HashSet<Tuple<Collider2D, Collider2D>>();
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
		{
			ignored.Add(Tuple.Create(a, b));
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return new RaycastHit2D { collider = colliders().Find(c => c.contains(origin)) };
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			return new RaycastHit2D { collider = colliders().Find(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.crosses(start, end)) };
		}

		internal static List<Collider2D> colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Component c in Engine.live())
			{
				Collider2D col = c as Collider2D;
				if (col != null && col.enabled)
					list.Add(col);
			}
			return list;
		}

		internal static void clear()
		{
			ignored.Clear();
			touching.Clear();
		}

		/// <summary>
		/// Moves the bodies, then sends OnTriggerEnter2D to both objects of each pair that began
		/// to overlap, where one of the two is a trigger.
		/// </summary>
		internal static void step()
		{
			foreach (Component c in Engine.live())
			{
				if (c is Rigidbody2D)
					((Rigidbody2D)c).step();
			}
			List<Collider2D> all = colliders();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			List<Tuple<Collider2D, Collider2D>> began = new List<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.overlaps(b))
						continue;
					if (ignored.Contains(Tuple.Create(a, b)) || ignored.Contains(Tuple.Create(b, a)))
						continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!touching.Contains(pair))
						began.Add(pair);
				}
			}
			touching = now;
			foreach (Tuple<Collider2D, Collider2D> pair in began)
			{
				pair.Item1.gameObject.SendMessage("OnTriggerEnter2D", pair.Item2);
				pair.Item2.gameObject.SendMessage("OnTriggerEnter2D", pair.Item1);
			}
		}
	}
}
