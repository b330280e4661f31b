// Stand-in for the Unity engine (Unity 4 API), not the real engine: objects, components, the
// frame loop and scene loading, as far as the game's scripts and the example call them.
// No rendering and no audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// The engine's own part: the scenes the example registers, the frame loop and the queues that
	/// the frame's end works through.
	/// </summary>
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static Action<string> sceneLoaded;
		public static bool quit;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> dying = new List<KeyValuePair<Object, float>>();
		internal static List<AsyncOperation> operations = new List<AsyncOperation>();
		internal static string nextLevel;
		static bool building;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Destroys every scene object at once and builds the named scene, whose scripts start at
		/// once; prefabs stay.
		/// </summary>
		public static void loadScene(string name)
		{
			foreach (GameObject go in roots.ToArray())
				go.destroyNow();
			roots.Clear();
			dying.Clear();
			operations.Clear();
			Physics2D.clear();
			nextLevel = null;
			Application.loadedLevelName = name;
			Action build;
			if (!scenes.TryGetValue(name, out build))
				throw new ArgumentException("no scene named " + name);
			// The scene's fields are all set before its scripts wake, as when Unity loads one.
			building = true;
			build();
			building = false;
			foreach (GameObject go in roots.ToArray())
				refresh(go);
			startAll();
			if (sceneLoaded != null)
				sceneLoaded(name);
		}

		/// <summary>
		/// Leaves the scene: the object and its children become a prefab, found by nothing and
		/// updated by nothing, kept across scene loads and copied by Instantiate.
		/// </summary>
		public static GameObject prefab(GameObject go)
		{
			go.transform.parent = null;
			roots.Remove(go);
			go.markPrefab();
			refresh(go);
			return go;
		}

		/// <summary>
		/// One frame of 1/60 s scaled game time.
		/// </summary>
		public static void step()
		{
			Time.frameCount++;
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			startAll();
			call("FixedUpdate");
			Physics2D.step();
			if (Input.GetMouseButtonDown(0) && Camera.main != null)
			{
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				if (hit)
					hit.collider.gameObject.SendMessage("OnMouseDown");
			}
			call("Update");
			foreach (Component c in live())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.started && m.isLive())
					m.stepTimers();
			}
			GUI.draws.Clear();
			call("OnGUI");
			foreach (AsyncOperation op in operations.ToArray())
				op.step();
			endFrame();
			Input.endFrame();
		}

		static void startAll()
		{
			List<Behaviour> pending;
			do
			{
				pending = new List<Behaviour>();
				foreach (Component c in live())
				{
					Behaviour b = c as Behaviour;
					if (b != null && !b.started)
						pending.Add(b);
				}
				foreach (Behaviour b in pending)
				{
					if (b.started || !b.isLive())
						continue;
					b.started = true;
					invoke(b, "Start", null, false);
				}
			} while (pending.Count > 0);
		}

		static void call(string name)
		{
			foreach (Component c in live())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.started && b.isLive())
					invoke(b, name, null, false);
			}
		}

		static void endFrame()
		{
			foreach (KeyValuePair<Object, float> d in dying.ToArray())
			{
				if (d.Value > Time.time + 1e-4f)
					continue;
				dying.Remove(d);
				GameObject go = d.Key as GameObject;
				if (go != null)
					go.destroyNow();
				else if (d.Key is Component)
					((Component)d.Key).destroyNow();
				else
					d.Key.destroyed = true;
			}
			if (nextLevel != null)
				loadScene(nextLevel);
		}

		/// <summary>
		/// Every component of the active scene objects, parents before children.
		/// </summary>
		internal static List<Component> live()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects())
				list.AddRange(go.components);
			return list;
		}

		/// <summary>
		/// The active scene objects, parents before children.
		/// </summary>
		public static List<GameObject> objects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray())
				go.collect(list);
			return list;
		}

		/// <summary>
		/// Sends Awake to each behaviour below go that is active for the first time, then OnEnable
		/// or OnDisable to each whose live state changed.
		/// </summary>
		internal static void refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null)
					continue;
				if (!building && !b.awoken && !b.destroyed && go.activeInHierarchy)
				{
					b.awoken = true;
					invoke(b, "Awake", null, false);
				}
				bool on = b.isLive();
				if (on != b.notified)
				{
					b.notified = on;
					invoke(b, on ? "OnEnable" : "OnDisable", null, false);
				}
			}
			foreach (Transform t in go.transform.children.ToArray())
				refresh(t.gameObject);
		}

		/// <summary>
		/// Calls the method of that name on the component's class or a base class, of any access,
		/// with no argument or one of its parameter's type; returns whether there was one.
		/// </summary>
		internal static bool invoke(Component target, string name, object arg, bool hasArg)
		{
			MethodInfo m = find(target.GetType(), name);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (!hasArg || arg == null)
					arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(arg))
				{
					// As in Unity, an argument of another type is not converted: the call fails.
					Console.Error.WriteLine("Failed to call " + name + " of " + target.GetType().Name + ": it takes " + pt.Name + ", not " + arg.GetType().Name);
					return true;
				}
				args = new object[] { arg };
			}
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				if (Application.rethrow)
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				Console.Error.WriteLine(e.InnerException);
			}
			return true;
		}

		static MethodInfo find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}
	}

	public class Object
	{
		internal bool destroyed;
		string _name = "";

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return name;
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = go.copy(map);
			copy.name = go.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (o is Component && !(o is Transform))
					((Component)o).remap(map);
			}
			Engine.roots.Add(copy);
			Engine.refresh(copy);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = (GameObject)Instantiate(original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		/// <summary>
		/// Destroyed at the end of the frame, or t seconds of scaled time later.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if ((object)obj != null)
				Engine.dying.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in Engine.live())
			{
				if (c is T)
					list.Add((T)c);
			}
			return list.ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new List<Component>();
		internal bool isPrefab;
		bool _active = true;

		public GameObject(string name) : this(name, true)
		{
		}

		GameObject(string name, bool inScene)
		{
			this.name = name;
			AddComponent<Transform>();
			if (inScene)
				Engine.roots.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform p = transform.parent;
				return _active && !destroyed && !isPrefab && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			_active = value;
			Engine.refresh(this);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
					return (T)c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.refresh(this);
			return c;
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				Engine.invoke(c, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				Engine.invoke(c, methodName, value, true);
		}

		/// <summary>
		/// An active scene object by name, or by a path of names such as "UICanvas/GoldLabel".
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.objects())
			{
				if (go.name != path[0])
					continue;
				Transform t = go.transform;
				for (int i = 1; t != null && i < path.Length; i++)
					t = t.Find(path[i]);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects().FindAll(go => go.tag == tag).ToArray();
		}

		internal void collect(List<GameObject> list)
		{
			if (!activeInHierarchy)
				return;
			list.Add(this);
			foreach (Transform t in transform.children.ToArray())
				t.gameObject.collect(list);
		}

		internal void markPrefab()
		{
			isPrefab = true;
			foreach (Transform t in transform.children)
				t.gameObject.markPrefab();
		}

		internal GameObject copy(Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(name, false);
			go.tag = tag;
			go.layer = layer;
			go._active = _active;
			map[this] = go;
			map[transform] = go.transform;
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			go.transform.rotation = transform.rotation;
			for (int i = 1; i < components.Count; i++)
			{
				Component c = components[i].clone();
				c.gameObject = go;
				go.components.Add(c);
				map[components[i]] = c;
			}
			foreach (Transform t in transform.children)
				t.gameObject.copy(map).transform.setParent(go.transform);
			return go;
		}

		internal void destroyNow()
		{
			if (destroyed)
				return;
			destroyed = true;
			Engine.refresh(this);
			foreach (Transform t in transform.children.ToArray())
				t.gameObject.destroyNow();
			foreach (Component c in components)
				c.destroyed = true;
			if (transform.parent != null)
				transform.parent.children.Remove(transform);
			Engine.roots.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value)
		{
			gameObject.SendMessage(methodName, value);
		}

		/// <summary>
		/// A field-by-field copy for Instantiate; subclasses copy what they must not share.
		/// </summary>
		internal virtual Component clone()
		{
			return (Component)MemberwiseClone();
		}

		/// <summary>
		/// Points the copy's references to objects of the copied hierarchy at their copies.
		/// </summary>
		internal void remap(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					Object o = v as Object;
					Object to;
					if ((object)o != null && map.TryGetValue(o, out to))
						f.SetValue(this, to);
					Array a = v as Array;
					if (a != null && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						a = (Array)a.Clone();
						for (int i = 0; i < a.Length; i++)
						{
							o = a.GetValue(i) as Object;
							if ((object)o != null && map.TryGetValue(o, out to))
								a.SetValue(to, i);
						}
						f.SetValue(this, a);
					}
				}
			}
		}

		internal virtual void destroyNow()
		{
			destroyed = true;
			Engine.refresh(gameObject);
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool started;
		internal bool notified;
		internal bool awoken;
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				Engine.refresh(gameObject);
			}
		}

		internal bool isLive()
		{
			return _enabled && !destroyed && gameObject.activeInHierarchy;
		}

		internal override Component clone()
		{
			Behaviour b = (Behaviour)base.clone();
			b.started = false;
			b.notified = false;
			b.awoken = false;
			return b;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		class Timer
		{
			public string method;
			public float left;
			public float repeat;
		}

		List<Timer> timers = new List<Timer>();
		List<IEnumerator> routines = new List<IEnumerator>();

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			timers.Add(new Timer { method = methodName, left = time, repeat = repeatRate });
		}

		/// <summary>
		/// Runs to the first yield now, then a step a frame; a yielded AsyncOperation is waited on.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add(routine);
		}

		internal void stepTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				t.left -= Time.deltaTime;
				if (t.left > 1e-4f)
					continue;
				if (t.repeat < 0)
					timers.Remove(t);
				else
					t.left += t.repeat;
				Engine.invoke(this, t.method, null, false);
			}
			foreach (IEnumerator r in routines.ToArray())
			{
				AsyncOperation op = r.Current as AsyncOperation;
				if ((op == null || op.isDone) && !r.MoveNext())
					routines.Remove(r);
			}
		}

		internal override Component clone()
		{
			MonoBehaviour m = (MonoBehaviour)base.clone();
			m.timers = new List<Timer>();
			m.routines = new List<IEnumerator>();
			return m;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				setParent(value);
				if (value == null && !gameObject.isPrefab && !Engine.roots.Contains(gameObject))
					Engine.roots.Add(gameObject);
				else if (value != null)
					Engine.roots.Remove(gameObject);
				position = world;
			}
		}

		internal void setParent(Transform value)
		{
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = value;
			if (value != null)
				value.children.Add(this);
		}

		/// <summary>
		/// The parent's position plus the local one; rotation and scale do not enter into it.
		/// </summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// A child by name or path, active or not.
		/// </summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
				t = t == null ? null : t.children.Find(c => c.name == part);
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void Translate(float x, float y, float z)
		{
			localPosition += new Vector3(x, y, z);
		}

		public void Rotate(float x, float y, float z)
		{
			rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(x, y, z));
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static int frameCount;
		internal static float time;
	}

	public enum KeyCode
	{
		A, D, J, K, S, W, Space
	}

	public enum TouchPhase
	{
		Began, Stationary
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// Holds what the example presses; a key or button is "down" in the first frame it is held
	/// after a release.
	/// </summary>
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> before = new HashSet<KeyCode>();
		static bool mouse, mouseBefore;
		public static Vector3 mousePosition;
		public static List<Touch> touches = new List<Touch>();

		public static void hold(KeyCode key, bool down)
		{
			if (down)
				held.Add(key);
			else
				held.Remove(key);
			before.Remove(key);
		}

		public static bool mouseHeld
		{
			get { return mouse; }
			set
			{
				mouse = value;
				mouseBefore = false;
			}
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return held.Contains(key) && !before.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouse && !mouseBefore;
		}

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		internal static void endFrame()
		{
			before = new HashSet<KeyCode>(held);
			mouseBefore = mouse;
		}
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 540;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static string loadedLevelName;
		/// <summary>
		/// Tests set this so that a script's exception fails them instead of being printed.
		/// </summary>
		public static bool rethrow;

		/// <summary>
		/// The level is loaded at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.nextLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation(name);
			Engine.operations.Add(op);
			return op;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	/// <summary>
	/// Progress rises by a twentieth a frame; when it is whole the level loads.
	/// </summary>
	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		string level;
		int frames;

		internal AsyncOperation(string level)
		{
			this.level = level;
		}

		internal void step()
		{
			progress = Mathf.Min(1, ++frames / 20f);
			if (frames == 20)
			{
				isDone = true;
				Application.LoadLevel(level);
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}
}
