// Stand-in for the Unity engine's value types, maths, camera, renderers, textures and player
// preferences (Unity 4 API), not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }

		public static float Angle(Vector2 from, Vector2 to)
		{
			float d = from.magnitude * to.magnitude;
			if (d == 0)
				return 0;
			return (float)(Math.Acos(Mathf.Clamp((from.x * to.x + from.y * to.y) / d, -1, 1)) * 180 / Math.PI);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 0 ? this / m : zero;
			}
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		/// <summary>
		/// Compares each part exactly, whereas Unity's Vector3 == also counts vectors a tiny
		/// distance apart as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	/// <summary>
	/// Keeps the Euler angles only: the scripts build rotations and turn them, nothing more.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(Vector3 euler)
		{
			// Angles are only reduced with %, so a negative angle stays negative (-30 stays -30,
			// 370 becomes 10). Unity keeps a real rotation and reads eulerAngles back in the range
			// 0 to 360.
			return new Quaternion { eulerAngles = new Vector3(euler.x % 360, euler.y % 360, euler.z % 360) };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public void Set(float x, float y, float width, float height)
		{
			this = new Rect(x, y, width, height);
		}

		public bool Contains(Vector2 p)
		{
			return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		}

		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:0.00}, y:{1:0.00}, width:{2:0.00}, height:{3:0.00})", x, y, width, height);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
		}
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int seed
		{
			set { random = new System.Random(value); }
		}

		/// <summary>
		/// Both ends included.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)(random.Next(0, 1000001) / 1000000.0) * (max - min);
		}

		/// <summary>
		/// max left out.
		/// </summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : random.Next(min, max);
		}
	}

	public class Texture : Object
	{
		public int width = 64;
		public int height = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Renderer : Component
	{
		/// <summary>
		/// The drawn size in world units.
		/// </summary>
		public Vector3 size = Vector3.one;

		public Bounds bounds
		{
			get { return new Bounds { size = size }; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1, 1, 1);
	}

	public class Animation : Component
	{
	}

	/// <summary>
	/// An orthographic camera looking down -z; the screen's centre is the camera's position.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					if (go.camera != null)
						return go.camera;
				}
				return null;
			}
		}

		float unit
		{
			get { return Screen.height / 2f / orthographicSize; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// Uses only the position; Unity's conversion also applies the camera's rotation.
			return new Vector3(c.x + (p.x - Screen.width / 2f) / unit, c.y + (p.y - Screen.height / 2f) / unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * unit + Screen.width / 2f, (p.y - c.y) * unit + Screen.height / 2f, p.z - c.z);
		}
	}

	/// <summary>
	/// Kept in a file at path, written on every change; the example or a test sets the path.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string _path;

		public static string path
		{
			get { return _path; }
			set
			{
				_path = value;
				values.Clear();
				if (!File.Exists(value))
					return;
				foreach (string line in File.ReadAllLines(value))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3)
						continue;
					if (p[0] == "i")
						values[p[1]] = int.Parse(p[2], CultureInfo.InvariantCulture);
					else if (p[0] == "f")
						values[p[1]] = float.Parse(p[2], CultureInfo.InvariantCulture);
					else
						values[p[1]] = p[2];
				}
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return get(key, 0); }
		public static float GetFloat(string key) { return get(key, 0f); }
		public static string GetString(string key) { return get(key, ""); }
		public static void SetInt(string key, int value) { set(key, value); }
		public static void SetFloat(string key, float value) { set(key, value); }
		public static void SetString(string key, string value) { set(key, value); }

		public static void DeleteAll()
		{
			values.Clear();
			save();
		}

		static T get<T>(string key, T otherwise)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : otherwise;
		}

		static void set(string key, object value)
		{
			values[key] = value;
			save();
		}

		/// <summary>
		/// Rewrites the whole file on each set or DeleteAll, while Unity writes preferences to disk
		/// only on quit or on PlayerPrefs.Save. With no path nothing is written, but values still
		/// live in memory.
		/// </summary>
		static void save()
		{
			if (_path == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				lines.Add(type + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(_path, lines);
		}
	}
}
