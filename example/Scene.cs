// The host's part, for the example and the tests: builds the menu scene and the map as the editor's
// scenes would hold them, runs the player's commands, and tells what each one changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scene
{
	/// <summary>The sizes of the arrays that the inspector fills with objects.</summary>
	static readonly Dictionary<string, int> sizes = new Dictionary<string, int> {
		{ "chaptersObjs", 3 }, { "btnLockedObjs", 11 }, { "btnDoneObjs", 11 }, { "ticks", 3 }, { "cross", 3 },
		{ "weaponObjs", 5 }, { "weaponsAttributes", 5 }, { "gamePlayTexts", 0 },
	};
	static GameObject map;
	static Dictionary<GameObject, bool> shown;
	static Dictionary<Text, string> texts;

	/// <summary>Resets the engine and builds the menu scene "main menui"; the first frame starts it.</summary>
	public static void Build ()
	{
		Engine.Reset ();
		Application.LoadLevel ("main menui");
		Engine.SceneLoading = OnSceneLoading;
		Manager<GameManager> ();
		GUIManager gui = Manager<GUIManager> ();
		SoundManager sound = Manager<SoundManager> ();
		sound.s1 = Enumerable.Range (0, 13).Select (i => new GameObject ("s1[" + i + "]").AddComponent<AudioSource> ()).ToArray ();
		Manager<ScoreManager> ();
		LevelManager level = Manager<LevelManager> ();
		gui.gamePlayTexts = new[] { level.killsTxt, level.timerTxt };
		Manager<MissionsManager> ();
		WeaponManager weapons = Manager<WeaponManager> ();
		weapons.clipSizeGuns = new[] { 5, 6, 8, 10, 10 };
		weapons.clipPriceGuns = new[] { 100, 150, 200, 250, 300 };
		weapons.totalAmmoGuns = new[] { 20, 24, 32, 40, 50 };
		Manager<AdsManager> ();
		Snapshot ();
	}

	/// <summary>An object holding the manager; each GameObject, Text, Slider and Image field gets one named after it.</summary>
	static T Manager<T> () where T : MonoBehaviour
	{
		T manager = new GameObject (typeof (T).Name).AddComponent<T> ();
		foreach (FieldInfo f in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType () : f.FieldType;
			if (type != typeof (GameObject) && type != typeof (Text) && type != typeof (Slider) && type != typeof (Image))
				continue;
			if (!f.FieldType.IsArray) {
				f.SetValue (manager, Make (f.Name, type));
				continue;
			}
			Array items = Array.CreateInstance (type, sizes [f.Name]);
			for (int i = 0; i < items.Length; i++)
				items.SetValue (Make (f.Name + "[" + i + "]", type), i);
			f.SetValue (manager, items);
		}
		return manager;
	}

	/// <summary>A GameObject field gets an object hidden at first, as a scene's panels are.</summary>
	static object Make (string name, Type type)
	{
		GameObject go = new GameObject (name);
		if (type != typeof (GameObject))
			return go.AddComponent (type);
		go.SetActive (false);
		return go;
	}

	/// <summary>A scene whose name starts with "Map" replaces the map; any other removes it.</summary>
	static void OnSceneLoading (string name)
	{
		Console.WriteLine ("scene: " + name);
		if (map)
			Object.Destroy (map);
		map = null;
		if (!name.StartsWith ("Map"))
			return;
		bool bronto = MissionsManager.Instance.indexChp > 0;
		map = new GameObject ("Map");
		SetMap setMap = map.AddComponent<SetMap> ();
		setMap.levels = new GameObject [11];
		for (int l = 0; l < 11; l++) {
			setMap.levels [l] = Child ("Level" + (l + 1), map, 0, 0, 0);
			setMap.levels [l].SetActive (false);
			for (int n = 1; n <= 15; n++) {
				float x = (n - 8) * 4;
				GameObject animal = Child ("Animal" + n, setMap.levels [l], x, 0, 30);
				if (bronto)
					animal.AddComponent<BrontoScript> ();
				Target head = Zone ("Animal" + n + "Head", animal, x, 1.8f, 0.3f, animal, bronto);
				head.isMainTarget = true;
				head.health = 100;
				Zone ("Animal" + n + "Body", head.gameObject, x, 1f, 0.6f, animal, bronto).isInner = true;
				if (n == 1) {
					Target hostage = Zone ("Hostage", head.gameObject, x + 1.5f, 1f, 0.4f, animal, bronto);
					hostage.isInner = hostage.isHostage = true;
				}
			}
		}
		GameObject player = Child ("Player", map, 0, 1, 0);
		GunHanddle gunHanddle = player.AddComponent<GunHanddle> ();
		float[] damage = { 50, 60, 70, 80, 100 };
		gunHanddle.guns = new Gun [damage.Length];
		for (int i = 0; i < damage.Length; i++) {
			gunHanddle.guns [i] = Child ("guns[" + i + "]", player, 0, 1, 0).AddComponent<Gun> ();
			gunHanddle.guns [i].damage = damage [i];
			gunHanddle.guns [i].weaponIndex = i;
		}
		player.AddComponent<AS_ActionCamera> ();
		Guns guns = player.AddComponent<Guns> ();
		guns.gun1 = Child ("gun1", player, 0, 1, 0);
		guns.gun2 = Child ("gun2", player, 0, 1, 0);
		guns.gun3 = Child ("gun3", player, 0, 1, 0);
	}

	static GameObject Child (string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		go.transform.position = new Vector3 (x, y, z);
		return go;
	}

	/// <summary>A hit zone of an animal: a sphere collider, a Movement and a Target.</summary>
	static Target Zone (string name, GameObject parent, float x, float y, float radius, GameObject animal, bool bronto)
	{
		GameObject go = Child (name, parent, x, y, 30);
		go.AddComponent<SphereCollider> ().radius = radius;
		go.AddComponent<Movement> ();
		Target target = go.AddComponent<Target> ();
		target.parentObj = animal;
		target.onBronto = bronto;
		return target;
	}

	/// <summary>
	/// Runs one command, then one frame, and tells what changed: `Type.Method [number]` presses a
	/// button, `key Escape|Delete|Q` a key, `wait SECONDS` runs frames of 1/30 s instead, and
	/// `aim NAME` turns the gun toward that object. A wrong command is told and changes nothing.
	/// </summary>
	public static string Run (string command)
	{
		string[] words = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		try {
			if (words.Length == 0) {
			} else if (words [0] == "key") {
				Engine.Press (Enum.Parse<KeyCode> (words [1]));
			} else if (words [0] == "wait") {
				frames = Math.Max (1, (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) * 30));
			} else if (words [0] == "aim") {
				GameObject target = GameObject.Find (words [1]) ?? throw new ArgumentException ("nothing named " + words [1] + " is in sight");
				if (!GunHanddle.instance)
					throw new InvalidOperationException ("no map is loaded");
				GunHanddle.instance.transform.LookAt (target.transform);
			} else {
				Press (words);
			}
		} catch (Exception e) {
			Console.WriteLine ("? " + (e.InnerException ?? e).Message);
		}
		for (int i = 0; i < frames; i++)
			Engine.Frame (1 / 30f);
		return Report ();
	}

	/// <summary>Calls a public method of the scene's component of that type, as its button does.</summary>
	static void Press (string[] words)
	{
		string[] parts = words [0].Split ('.');
		Type type = parts.Length == 2 ? typeof (GameManager).Assembly.GetType (parts [0]) : null;
		MethodInfo method = type?.GetMethod (parts [1]) ?? throw new ArgumentException ("unknown command " + words [0]);
		Object component = Object.FindObjectOfType (type) ?? throw new ArgumentException ("no " + parts [0] + " in the scene");
		ParameterInfo[] parameters = method.GetParameters ();
		if (parameters.Length != words.Length - 1)
			throw new ArgumentException (words [0] + " takes " + parameters.Length + " number(s)");
		method.Invoke (component, parameters.Select ((p, i) => Convert.ChangeType (words [i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ());
	}

	/// <summary>The state, what was shown, hidden or removed, and each text that changed since the last report.</summary>
	static string Report ()
	{
		List<string> on = new List<string> (), off = new List<string> (), gone = new List<string> ();
		foreach (KeyValuePair<GameObject, bool> p in shown) {
			Transform parent = p.Key.transform.parent;
			if (!p.Key && (parent == null || parent.gameObject))
				gone.Add (p.Key.name);
			else if (p.Key && p.Key.activeSelf != p.Value)
				(p.Value ? off : on).Add (p.Key.name);
		}
		StringBuilder s = new StringBuilder ("state: " + GameManager.Instance.mainstate + "\n");
		if (on.Count > 0)
			s.Append ("shown: " + string.Join (", ", on) + "\n");
		if (off.Count > 0)
			s.Append ("hidden: " + string.Join (", ", off) + "\n");
		if (gone.Count > 0)
			s.Append ("gone: " + string.Join (", ", gone) + "\n");
		foreach (KeyValuePair<Text, string> t in texts)
			if (t.Key.text != t.Value)
				s.Append (t.Key.gameObject.name + ": " + t.Key.text + "\n");
		Snapshot ();
		return s.ToString ();
	}

	static void Snapshot ()
	{
		shown = Engine.objects.ToDictionary (go => go, go => go.activeSelf);
		texts = Engine.objects.Select (go => go.GetComponent<Text> ()).Where (t => t != null).ToDictionary (t => t, t => t.text);
	}
}
