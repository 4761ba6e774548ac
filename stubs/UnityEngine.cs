// Stand-in for the Unity engine, which is not rebuilt here: only the members the game's scripts
// call, and the frame loop that the engine host runs (Engine.Frame), simulated without sleeping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI
{
}

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		static List<IEnumerator> coroutines = new List<IEnumerator> ();

		// One frame of 1/60 s: Awake, Start, Update, then one step of each coroutine.
		public static void Frame (KeyCode pressed = KeyCode.None)
		{
			Time.frameCount++;
			Time.deltaTime = Time.timeScale / 60f;
			Input.pressed = pressed;
			IEnumerator[] running = coroutines.ToArray ();
			foreach (Component c in Live ()) {
				if (!c.awake) {
					c.awake = true;
					Call (c, "Awake", null);
				}
			}
			foreach (Component c in Live ()) {
				if (c.enabled && !c.started) {
					c.started = true;
					Call (c, "Start", null);
				}
			}
			foreach (Component c in Live ())
				if (c.enabled)
					Call (c, "Update", null);
			foreach (IEnumerator e in running)
				if (!(e.Current is YieldInstruction y && y.KeepWaiting ()) && !e.MoveNext ())
					coroutines.Remove (e);
			Input.pressed = KeyCode.None;
		}

		public static void Reset ()
		{
			objects.Clear ();
			coroutines.Clear ();
			PlayerPrefs.prefs.Clear ();
			Time.timeScale = 1f;
			Application.loadedLevelName = "StartScene";
			Application.quitRequested = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		static List<Component> Live ()
		{
			List<Component> live = new List<Component> ();
			foreach (GameObject g in objects.ToArray ())
				if (g.activeInHierarchy)
					live.AddRange (g.components);
			return live;
		}

		internal static void Call (object target, string method, object arg)
		{
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			object result = m.Invoke (target, m.GetParameters ().Length == 0 ? null : new[] { arg });
			if (result is IEnumerator e)
				StartCoroutine (e);
		}

		// Runs to the first yield at once, as the engine does, then a step a frame.
		internal static void StartCoroutine (IEnumerator e)
		{
			if (e.MoveNext ())
				coroutines.Add (e);
		}
	}

	public class GameObject
	{
		public string name, tag;
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return null;
		}

		public void SendMessage (string method, object value = null)
		{
			foreach (Component c in components.ToArray ())
				Engine.Call (c, method, value);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// An unknown tag gives null in this stub; Unity throws a UnityException for a tag that
			// is not defined in its tag list.
			return Engine.objects.Find (g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component
	{
		public GameObject gameObject;
		internal bool awake, started;
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		/// <summary>
		/// Every Component in this stub reports enabled as true and drops sets; in Unity, enabled
		/// is declared on Behaviour, and a plain Component has none.
		/// </summary>
		public virtual bool enabled { get { return true; } set { } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public void SendMessage (string method, object value = null) { gameObject.SendMessage (method, value); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public override bool enabled { get { return on; } set { on = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (string method) { Engine.Call (this, method, null); }
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (routine); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			// Setting a parent in this stub never removes the child from its old parent's list,
			// and null throws; Unity moves the child and treats null as unparenting.
			set { parentTransform = value; value.children.Add (this); }
		}

		public Vector3 position {
			// World position in this stub is the sum of local positions; Unity also applies each
			// parent's rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform GetChild (int index) { return children [index]; }
	}

	// No speaker here: a sound that starts (or starts again) is printed.
	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying in this stub stays true until Stop; in Unity it turns false once the clip
		/// finishes.
		/// </summary>
		public void Play () { isPlaying = true; Debug.Log (name + " plays"); }
		public void Stop () { isPlaying = false; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero { get { return new Vector3 (); } }
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class YieldInstruction
	{
		internal virtual bool KeepWaiting () { return false; }
	}

	// Waits scaled time.
	public class WaitForSeconds : YieldInstruction
	{
		float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
		internal override bool KeepWaiting () { return (seconds -= Time.deltaTime) > 0; }
	}

	// Scenes load at once here, so the operation is done when it is returned.
	public class AsyncOperation : YieldInstruction
	{
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1f;
		public static int frameCount;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static KeyCode pressed;
		public static bool GetKeyDown (KeyCode key) { return key == pressed; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public enum RuntimePlatform { OSXEditor, LinuxPlayer }

	public static class Application
	{
		public static int targetFrameRate;
		public static string[] scenes = { "StartScene" };
		public static string loadedLevelName = "StartScene";
		public static bool quitRequested;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get { return Array.IndexOf (scenes, loadedLevelName); } }
		/// <summary>
		/// Loading in this stub only changes the name, and every object stays in Engine.objects;
		/// Unity also replaces the scene's objects.
		/// </summary>
		public static void LoadLevel (int index) { loadedLevelName = scenes [index]; }
		public static void LoadLevel (string name) { loadedLevelName = name; }
		public static AsyncOperation LoadLevelAsync (string name) { LoadLevel (name); return new AsyncOperation (); }
		public static void Quit () { quitRequested = true; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static int GetInt (string key) { return prefs.TryGetValue (key, out object v) ? (int)v : 0; }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static string GetString (string key) { return prefs.TryGetValue (key, out object v) ? (string)v : ""; }
		public static void SetString (string key, string value) { prefs [key] = value; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
	}
}
