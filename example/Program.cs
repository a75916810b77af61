// The host: plays Unity's part for the game's scripts. It registers the scenes of Scenes.cs, loads
// "Loading_Start", runs frames until the menu is up, then reads one command a line and prints what
// changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host {

	// Contacts the player's vehicle is in: each frame of a wait sends OnTriggerStay for them.
	readonly List<GameObject> contacts = new List<GameObject> ();
	Dictionary<string, string> screen = new Dictionary<string, string> ();
	readonly Dictionary<Animation, int> played = new Dictionary<Animation, int> ();
	string scene;

	/// <summary>
	/// Registers the scenes, loads Loading_Start and runs frames until the menu is up, printing the
	/// changes of every frame (the loading count).
	/// </summary>
	public void Start () {
		Scenes.Register ();
		Engine.LoadScene ("Loading_Start");
		for (int i = 0; i < 60 * 30 && Engine.ActiveScene != "Splash"; i++) {
			Engine.Frame ();
			if (Engine.ActiveScene != "Splash")
				PrintChanges ();
		}
		Engine.Run (0.5f);
		PrintChanges ();
	}

	public GameObject Player {
		get { return PlayArea.instance ? PlayArea.instance.PlayerBus : null; }
	}

	/// <summary>
	/// Runs one command; returns false on quit.
	/// </summary>
	public bool Execute (string line) {
		string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w [0].StartsWith ("#"))
			return true;
		switch (w [0]) {
		case "wait":
			Wait (Float (w [1]));
			break;
		case "click":
			Click (w [1], w.Length > 2 ? string.Join (" ", w.Skip (2)) : null);
			Wait (0);
			break;
		case "set":
			Set (w [1], string.Join (" ", w.Skip (2)));
			break;
		case "touch":
			Touch (w [1], w [2]);
			break;
		case "hit":
			// hit OBJECT: the player's vehicle collides with it; hit OBJECT OTHER: the two collide.
			Engine.Collide (w.Length > 2 ? Find (w [1]) : Player, Find (w [w.Length - 1]));
			Wait (0);
			break;
		case "type":
			// Typing into a text field: its label takes the text.
			Find (w [1]).GetComponent<UILabel> ().text = string.Join (" ", w.Skip (2));
			break;
		case "key":
			KeyCode key = (KeyCode)Enum.Parse (typeof(KeyCode), w [1]);
			if (w [2] == "down")
				Engine.HeldKeys.Add (key);
			else
				Engine.HeldKeys.Remove (key);
			break;
		case "online":
			Engine.Online = w [1] == "yes";
			break;
		case "saves":
			if (w [1] == "new")
				GooglePlaySavedGamesManager.HostNewSave ();
			else if (w [1] == "pick")
				GooglePlaySavedGamesManager.HostPickSave (int.Parse (w [2]));
			else
				GooglePlaySavedGamesManager.HostClose ();
			Wait (0);
			break;
		case "show":
			foreach (var item in Screen ())
				Engine.Print (item.Key + ": " + item.Value);
			return true;
		case "prefs":
			Engine.Print (Engine.DumpPrefs ());
			return true;
		case "load":
			Engine.LoadScene (w [1]);
			Wait (0);
			break;
		case "quit":
			return false;
		default:
			Engine.Print ("unknown command: " + w [0]);
			return true;
		}
		PrintChanges ();
		return true;
	}

	/// <summary>
	/// Runs the frames of so many seconds (at least one frame), keeping the vehicle's contacts.
	/// </summary>
	public void Wait (float seconds) {
		int frames = Math.Max (1, (int)Math.Round (seconds * 60));
		for (int i = 0; i < frames; i++) {
			Engine.Frame ();
			foreach (GameObject c in contacts.ToList ()) {
				if (c && Player)
					Engine.Trigger (Player, c, "Stay");
				else
					contacts.Remove (c);
			}
		}
	}

	static float Float (string s) {
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	static GameObject Find (string name) {
		GameObject go = GameObject.Find (name);
		if (!go)
			throw new ArgumentException ("no active object named " + name);
		return go;
	}

	/// <summary>
	/// A tap on a button wired to OBJECT's handler: the first component on the object that has
	/// the method gets the call, with the argument converted to its parameter.
	/// </summary>
	public void Click (string target, string arg) {
		int dot = target.LastIndexOf ('.');
		GameObject go = Find (target.Substring (0, dot));
		string method = target.Substring (dot + 1);
		foreach (Component c in go.GetComponents<Component> ()) {
			MethodInfo m = c.GetType ().GetMethods (BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == (arg == null ? 0 : 1));
			if (m == null)
				continue;
			object[] args = arg == null ? null : new[] { Convert (arg, m.GetParameters () [0].ParameterType) };
			try {
				m.Invoke (c, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return;
		}
		throw new ArgumentException ("no handler " + method + " on " + go.name);
	}

	/// <summary>
	/// Sets a field or property of the first such component in the scene (driving input).
	/// </summary>
	public void Set (string target, string value) {
		int dot = target.LastIndexOf ('.');
		string typeName = target.Substring (0, dot), member = target.Substring (dot + 1);
		Type type = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (typeName)).FirstOrDefault (t => t != null);
		if (type == null)
			throw new ArgumentException ("no type " + typeName);
		UnityEngine.Object c = UnityEngine.Object.FindObjectOfType (type);
		if (!c)
			throw new ArgumentException ("no " + typeName + " in the scene");
		FieldInfo f = type.GetField (member);
		if (f != null)
			f.SetValue (c, Convert (value, f.FieldType));
		else
			type.GetProperty (member).SetValue (c, Convert (value, type.GetProperty (member).PropertyType));
	}

	static object Convert (string s, Type t) {
		if (t.IsEnum)
			return Enum.Parse (t, s);
		if (t == typeof(string))
			return s;
		return System.Convert.ChangeType (s, t, CultureInfo.InvariantCulture);
	}

	public void Touch (string name, string phase) {
		GameObject zone = Find (name);
		if (phase == "enter") {
			Engine.Trigger (Player, zone, "Enter");
			contacts.Add (zone);
		} else if (phase == "exit") {
			Engine.Trigger (Player, zone, "Exit");
			contacts.Remove (zone);
		} else {
			Engine.Trigger (Player, zone, "Stay");
		}
		Wait (0);
	}

	/// <summary>
	/// What is on screen: the active labels' texts and the panels shown (a TweenScale panel is shown
	/// above half size, a TweenPosition panel at its end).
	/// </summary>
	public static SortedDictionary<string, string> Screen () {
		var s = new SortedDictionary<string, string> (StringComparer.Ordinal);
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel> ())
			if (l.enabled && l.alpha > 0)
				s [Key (s, l.name)] = l.text;
		foreach (UnityEngine.UI.Text t in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text> ())
			s [Key (s, t.name)] = t.text;
		foreach (TweenScale t in UnityEngine.Object.FindObjectsOfType<TweenScale> ())
			if (t.from.x < 0.5f && t.transform.localScale.x > 0.5f)
				s [Key (s, "panel " + t.name)] = "shown";
		foreach (TweenPosition t in UnityEngine.Object.FindObjectsOfType<TweenPosition> ())
			if (t.from != t.to && Vector3.Distance (t.transform.localPosition, t.to) < 0.5f)
				s [Key (s, "panel " + t.name)] = "shown";
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource> ())
			if (a.loop)
				s [Key (s, "sound " + a.name)] = a.isPlaying ? "playing" : "stopped";
		return s;
	}

	static string Key (SortedDictionary<string, string> s, string name) {
		string key = name;
		for (int i = 2; s.ContainsKey (key); i++)
			key = name + "#" + i;
		return key;
	}

	/// <summary>
	/// Prints the scene loaded and every label or panel that changed since the last print.
	/// </summary>
	public void PrintChanges () {
		if (Engine.ActiveScene != scene) {
			scene = Engine.ActiveScene;
			Engine.Print ("scene " + scene);
		}
		var now = Screen ();
		foreach (var item in now)
			if (!screen.TryGetValue (item.Key, out string old) || old != item.Value)
				Engine.Print (item.Key + ": " + item.Value);
		foreach (var item in screen)
			if (item.Key.StartsWith ("panel ") && !now.ContainsKey (item.Key))
				Engine.Print (item.Key + ": closed");
		screen = new Dictionary<string, string> (now);
		// A message label shows while its Animation plays.
		foreach (Animation a in UnityEngine.Object.FindObjectsOfType<Animation> ()) {
			played.TryGetValue (a, out int seen);
			UILabel label = a.GetComponent<UILabel> ();
			for (int i = seen; i < a.Played.Count; i++)
				Engine.Print (label ? "message: " + label.text : a.name + " plays " + a.Played [i]);
			played [a] = a.Played.Count;
		}
	}
}

public static class Program {

	/// <summary>
	/// dotnet run --project example [prefs file] &lt; commands: the prefs file, if given, is read at
	/// the start and written at the end, so progress is kept between runs.
	/// </summary>
	public static int Main (string[] args) {
		string prefs = args.Length > 0 ? args [0] : null;
		Engine.Out = Console.Out;
		Host host = new Host ();
		if (prefs != null && File.Exists (prefs))
			Engine.LoadPrefs (prefs);
		host.Start ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				if (!host.Execute (line) || Engine.QuitCalled)
					break;
			} catch (Exception e) {
				Engine.Print ("error: " + e.Message);
			}
		}
		if (prefs != null)
			Engine.SavePrefs (prefs);
		return 0;
	}
}
