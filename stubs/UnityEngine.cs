// Stand-in for the Unity engine: the part of UnityEngine's API that the game's scripts and the
// example call, run as the engine runs them. It is not Unity. The class Engine at the end is the
// host's side (frames, key presses, scene loads, reset), not Unity's API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		/// <summary>Destroys the object after t seconds of game time, a GameObject with its children.</summary>
		public static void Destroy (Object obj, float t = 0f) { Engine.destroys.Add ((obj, Engine.clock + t)); }

		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType (c)) return c;
			return null;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default (T);
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour b) Engine.behaviours.Add (b);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Calls the named method after time seconds of game time.</summary>
		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Call { target = this, method = methodName, due = Engine.clock + time, repeat = repeatRate, seq = Engine.seq++ });
		}

		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll (c => c.target == this && c.method == methodName); }

		public static void print (object message) { Debug.Log (message); }
	}

	/// <summary>Position in world space; a child moves with its parent. No rotation but a forward.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		Vector3 localPosition;
		public Vector3 forward = new Vector3 (0, 0, 1);

		public Transform parent {
			get { return parentTransform; }
			set { Vector3 p = position; parentTransform = value; position = p; }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void LookAt (Transform target) { forward = (target.position - position).normalized; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this * (1 / m) : this; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape, Delete, Q }

	/// <summary>A key pressed by the host is down and up in the next frame.</summary>
	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) { return Engine.keys.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return Engine.keys.Contains (key); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void Break () { Console.WriteLine ("Debug.Break: the editor would pause here"); }
	}

	/// <summary>Kept in memory; Save writes them to the file that the host names, if any.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) { return ints.TryGetValue (key, out int v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }

		public static void Save ()
		{
			if (Engine.prefsFile != null)
				File.WriteAllLines (Engine.prefsFile, ints.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel (string name) { Engine.LoadScene (name); }
		public static void OpenURL (string url) { Debug.Log ("OpenURL: " + url + " (no browser here)"); }
		public static void Quit () { Debug.Log ("Application.Quit"); Engine.quitRequested = true; }
	}

	public class AudioClip : Object { }

	/// <summary>Has no sound: keeps only whether it plays, is paused or is muted.</summary>
	public class AudioSource : Behaviour
	{
		bool playing, paused;
		public bool mute;
		public bool isPlaying { get { return playing && !paused; } }
		public void Play () { playing = true; paused = false; }
		public void Pause () { paused = true; }
		public void UnPause () { paused = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest active SphereCollider that the ray passes through.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (GameObject go in Engine.objects.Where (o => o.activeInHierarchy))
				foreach (SphereCollider s in go.components.OfType<SphereCollider> ()) {
					Vector3 m = origin - s.transform.position;
					float b = Vector3.Dot (m, d), disc = b * b - Vector3.Dot (m, m) + s.radius * s.radius;
					if (disc < 0) continue;
					float t = -b - (float)Math.Sqrt (disc);
					if (t < 0) t = -b + (float)Math.Sqrt (disc);
					if (t >= 0 && t < hitInfo.distance) {
						hitInfo.collider = s;
						hitInfo.distance = t;
					}
				}
			return hitInfo.collider != null;
		}
	}

	/// <summary>
	/// The host's side of the stand-in, not Unity's API: runs frames, presses keys, reports scene
	/// loads, names the prefs file and resets everything for tests.
	/// </summary>
	public static class Engine
	{
		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
			public long seq;
		}

		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Call> invokes = new List<Call> ();
		internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)> ();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> (), pressed = new HashSet<KeyCode> ();
		internal static double clock;
		internal static long seq;
		internal static string prefsFile;
		const double Epsilon = 1e-4;

		/// <summary>Told the name of each scene that the game loads (an index as its number).</summary>
		public static Action<string> SceneLoading;
		public static bool quitRequested;

		public static void Press (KeyCode key) { pressed.Add (key); }

		/// <summary>Reads the prefs from this file if it is there; PlayerPrefs.Save writes them to it.</summary>
		public static void UsePrefsFile (string path)
		{
			prefsFile = path;
			if (File.Exists (path))
				foreach (string line in File.ReadAllLines (path)) {
					string[] kv = line.Split ('=');
					PlayerPrefs.ints [kv [0]] = int.Parse (kv [1]);
				}
		}

		internal static void LoadScene (string name)
		{
			Application.loadedLevelName = name;
			SceneLoading?.Invoke (name);
		}

		/// <summary>
		/// One frame of the given seconds, scaled by Time.timeScale: Awake, Start, Update, then the
		/// Invoke calls and the destroys that are due.
		/// </summary>
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			keys = pressed;
			pressed = new HashSet<KeyCode> ();
			while (Run ("Awake", b => !b.awoken && b.gameObject.activeInHierarchy, b => b.awoken = true)) { }
			Run ("Start", b => b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy, b => b.started = true);
			Run ("Update", b => b.started && b.enabled && b.gameObject.activeInHierarchy, b => { });
			Call next;
			while ((next = invokes.Where (c => c.due <= clock + Epsilon).OrderBy (c => c.due).ThenBy (c => c.seq).FirstOrDefault ()) != null) {
				if (next.repeat < 0 || !next.target) invokes.Remove (next);
				else next.due += next.repeat;
				if (next.target) Send (next.target, next.method);
			}
			foreach (var d in destroys.Where (d => d.due <= clock + Epsilon).ToList ()) {
				destroys.Remove (d);
				Kill (d.obj);
			}
			keys.Clear ();
		}

		static bool Run (string method, Func<MonoBehaviour, bool> ready, Action<MonoBehaviour> mark)
		{
			bool any = false;
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b && ready (b)) {
					mark (b);
					Send (b, method);
					any = true;
				}
			return any;
		}

		/// <summary>Calls a method by name, private ones too; an exception is logged, as the engine does.</summary>
		static void Send (MonoBehaviour b, string method)
		{
			for (Type t = b.GetType (); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try {
					m.Invoke (b, null);
				} catch (TargetInvocationException e) {
					Debug.Log (e.InnerException.GetType ().Name + " in " + b.GetType ().Name + "." + method + ": " + e.InnerException.Message);
				}
				return;
			}
		}

		static void Kill (Object obj)
		{
			obj.destroyed = true;
			foreach (GameObject go in objects.ToArray ())
				for (Transform t = go.transform; t != null; t = t.parent)
					if (t.gameObject == obj) {
						go.destroyed = true;
						go.components.ForEach (c => c.destroyed = true);
						objects.Remove (go);
						break;
					}
			behaviours.RemoveAll (b => b.destroyed);
		}

		/// <summary>Clears every object, call, key, pref and setting, for a fresh scene.</summary>
		public static void Reset ()
		{
			objects.Clear ();
			behaviours.Clear ();
			invokes.Clear ();
			destroys.Clear ();
			keys.Clear ();
			pressed.Clear ();
			PlayerPrefs.ints.Clear ();
			clock = 0;
			prefsFile = null;
			SceneLoading = null;
			quitRequested = false;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			AudioListener.volume = 1;
			Application.loadedLevelName = "";
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Image : Behaviour
	{
		public float fillAmount;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex) { Engine.LoadScene (sceneBuildIndex.ToString ()); }
		public static void LoadScene (string sceneName) { Engine.LoadScene (sceneName); }
	}
}
