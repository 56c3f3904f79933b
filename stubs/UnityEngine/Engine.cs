// Stand-in for the Unity player loop and its global services (UnityEngine): levels, fixed frames,
// time, the application, the screen, saved preferences and the log. No window and no rendering.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the host drives: level builders, the frame loop and prefabs.</summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static Action[] levels;
		static int pendingLevel = -1;
		internal static double now;
		static bool building;
		public static bool quit { get; internal set; }

		/// <summary>Starts the player afresh with these level builders and loads level 0.</summary>
		public static void Boot(params Action[] levelBuilders)
		{
			levels = levelBuilders;
			quit = false;
			Time.timeScale = 1;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Input.Reset();
			Load(0);
		}

		/// <summary>Takes a built hierarchy out of the level, to be used only by Instantiate.</summary>
		public static GameObject Prefab(GameObject root)
		{
			objects.Remove(root);
			foreach (Transform child in root.transform.children)
				Prefab(child.gameObject);
			return root;
		}

		/// <summary>
		/// Every frame lasts exactly 1/60 s times timeScale, unlike Unity's measured frame times;
		/// at timeScale 0 time stands still, so timed destroys and coroutine waits not yet due
		/// never come due.
		/// </summary>
		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			now += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b) && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			// Physics steps once per frame, between Start and Update, instead of in Unity's
			// separate fixed-timestep loop.
			Physics.Step();
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b) && b.started)
					Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.owner || !c.owner.gameObject.activeInHierarchy || (now + 1e-4 >= c.due && !c.Step()))
					coroutines.Remove(c);
			foreach (KeyValuePair<Object, double> d in doomed.ToArray())
				if (now + 1e-4 >= d.Value)
				{
					doomed.Remove(d);
					Remove(d.Key);
				}
			Input.EndFrame();
			if (pendingLevel >= 0)
				Load(pendingLevel);
		}

		static void Load(int level)
		{
			foreach (GameObject o in objects.ToArray())
				Remove(o);
			coroutines.Clear();
			doomed.Clear();
			Physics.Clear();
			pendingLevel = -1;
			Application.loadedLevel = level;
			building = true;
			levels[level]();
			building = false;
			foreach (GameObject o in objects.ToArray())
				WakeOne(o);
		}

		internal static void LoadAtEndOfFrame(int level) { pendingLevel = level; }

		static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject o in objects)
				foreach (Component c in o.components)
					if (c is MonoBehaviour)
						all.Add((MonoBehaviour)c);
			return all;
		}

		/// <summary>Awake for the behaviours of an object and its children that are active now.</summary>
		internal static void Wake(GameObject g)
		{
			WakeOne(g);
			foreach (Transform child in g.transform.children.ToArray())
				Wake(child.gameObject);
		}

		/// <summary>While a level is built no behaviour wakes: all of it exists before any Awake.</summary>
		internal static void WakeOne(GameObject g)
		{
			if (building)
				return;
			foreach (Component c in g.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken && g.activeInHierarchy)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			}
		}

		/// <summary>Calls a method of a behaviour by name, as Unity's messages do; like the player, it logs what the method throws and goes on.</summary>
		internal static void Call(Component target, string method, object arg = null)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, double>(obj, now + delay));
		}

		static void Remove(Object obj)
		{
			GameObject g = obj as GameObject;
			if (g == null)
			{
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove((Component)obj);
				return;
			}
			foreach (Transform child in g.transform.children.ToArray())
				Remove(child.gameObject);
			g.transform.SetParentKeepLocal(null);
			foreach (Component c in g.components)
				c.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
		}

		/// <summary>Instantiate's deep copy: references inside the hierarchy point at the copies.</summary>
		internal static GameObject Copy(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			foreach (Object copy in map.Values)
				for (Type t = copy.GetType(); copy is Component && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = f.GetValue(copy) as Object, replacement;
						if (!ReferenceEquals(value, null) && map.TryGetValue(value, out replacement))
							f.SetValue(copy, replacement);
					}
			root.name = source.name + "(Clone)";
			return root;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name);
			g.activeSelf = source.activeSelf;
			g.layer = source.layer;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			g.transform.SetParentKeepLocal(parent);
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component copy = (Component)c.ShallowCopy();
					copy.Copied();
					map[c] = g.Add(copy);
				}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		/// <summary>Every object of the level, in the order it was made.</summary>
		public static List<GameObject> Objects() { return new List<GameObject>(objects); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; }
	}

	public static class Application
	{
		/// <summary>
		/// Always false here, unlike Unity running in its editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Engine.LoadAtEndOfFrame(index); }
		/// <summary>
		/// Prints the URL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.quit = true;
		}
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 landscape screen, where Unity reports the device's own size and
		/// orientation.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static ScreenOrientation orientation { get { return ScreenOrientation.LandscapeLeft; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working directory, written on every change.</summary>
	public static class PlayerPrefs
	{
		const string File = "PlayerPrefs.txt";
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static PlayerPrefs()
		{
			if (System.IO.File.Exists(File))
				foreach (string line in System.IO.File.ReadAllLines(File))
				{
					string[] f = line.Split('\t');
					values[f[0]] = f[1] == "i" ? (object)int.Parse(f[2]) : f[2];
				}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) ? v as string ?? "" : ""; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			Save();
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> v in values)
				lines.Add(v.Key + "\t" + (v.Value is int ? "i" : "s") + "\t" + v.Value);
			System.IO.File.WriteAllLines(File, lines);
		}
	}
}
