// Stand-in for the Unity engine's core (UnityEngine), in plain form: game objects and components,
// the frame loop with coroutines and Invoke, scenes, time, input, PlayerPrefs and the console log.
// Engine is the host's side of it: the example registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public bool active = true;
		public GameObject parent;
		internal List<Component> components = new List<Component>();

		public GameObject(string name, GameObject parent = null) {
			this.name = name;
			this.parent = parent;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public bool activeInHierarchy { get { return active && (parent == null || parent.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public static GameObject FindWithTag(string tag) { return Engine.Objects.FirstOrDefault(o => o.tag == tag); }

		// Sends a message to every script on the object, as Unity does by the method's name.
		internal void Send(string message, object arg) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(message, arg);
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public static void Destroy(GameObject o) { Engine.destroyed.Add(o); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) Engine.coroutines.Add(routine);
		}
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
		}
		internal void Call(string message, params object[] args) {
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
		}
	}

	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<IEnumerator> coroutines = new List<IEnumerator>();
		internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
		internal static List<Tuple<string, Action>> scenes = new List<Tuple<string, Action>>();
		internal static int next = -1;
		public static bool quit;

		public static string scene { get { return scenes[Application.loadedLevel].Item1; } }
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.activeInHierarchy); } }
		public static void AddScene(string name, Action build) { scenes.Add(Tuple.Create(name, build)); }

		static IEnumerable<MonoBehaviour> Behaviours() {
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList().Where(b => b.gameObject.activeInHierarchy);
		}

		// One frame: a pending load, Awake and Start of the scripts active for the first time, Update,
		// coroutines, due Invokes and Destroy. A load asked for in the frame runs the new scene's first
		// frame at once.
		public static void Frame() {
			if (next >= 0) {
				objects.Clear();
				coroutines.Clear();
				invokes.Clear();
				Application.loadedLevel = next;
				next = -1;
				scenes[Application.loadedLevel].Item2();
			}
			// Each script gets Awake and then Start before the next script's Awake, unlike Unity,
			// which runs every Awake in the scene before any Start.
			foreach (MonoBehaviour b in Behaviours()) if (!b.started) {
				b.started = true;
				b.Call("Awake");
				b.Call("Start");
			}
			foreach (MonoBehaviour b in Behaviours()) if (b.started) b.Call("Update");
			// Every yielded value resumes the routine on the next frame, unlike Unity, where the
			// yielded instruction sets the wait (a WaitForSeconds holds it for that time).
			foreach (IEnumerator c in coroutines.ToList()) if (!c.MoveNext()) coroutines.Remove(c);
			Time.time += Time.deltaTime;
			foreach (var i in invokes.Where(i => i.Item3 <= Time.time).ToList()) {
				invokes.Remove(i);
				i.Item1.Call(i.Item2);
			}
			Input.keys.Clear();
			Input.mouseUp = false;
			objects.RemoveAll(destroyed.Contains);
			destroyed.Clear();
			if (next >= 0) Frame();
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 s step scaled by timeScale, unlike Unity, where deltaTime follows the real
		/// frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		internal static float time;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static int loadedLevel;
		/// <summary>
		/// Always LinuxPlayer, unlike Unity, which reports the platform the player runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(int index) {
			if (index >= 0 && index < Engine.scenes.Count) Engine.next = index;
			else Debug.Log("Scene " + index + " is not in the build list");
		}
		public static void LoadLevel(string name) {
			int index = Engine.scenes.FindIndex(s => s.Item1 == name);
			if (index >= 0) LoadLevel(index);
			else Debug.Log("Scene '" + name + "' is not in the build list");
		}
		public static void Quit() {
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public enum KeyCode { Escape, LeftArrow, RightArrow }

	// The host sets the keys and the mouse release for one frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseUp;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// The same as GetKey, since a key is set only for the frame the host sends it; in Unity,
		/// GetKey stays true while the key is held and GetKeyDown only on the frame it goes down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	// Ints kept in a plain file, key=value a line; the PLAYERPREFS variable points it elsewhere.
	public static class PlayerPrefs {
		static string file {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity-standin", "playerprefs.txt"); }
		}
		static Dictionary<string, int> Read() {
			if (!File.Exists(file)) return new Dictionary<string, int>();
			return File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}
		public static int GetInt(string key) {
			int value;
			Read().TryGetValue(key, out value);
			return value;
		}
		public static void SetInt(string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
