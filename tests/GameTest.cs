using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine with the host's scenes registered, and plays through the
/// host as a player would.
/// </summary>
public abstract class GameTest {

	protected readonly Host Host = new Host ();

	protected GameTest () {
		Engine.Reset ();
		Scenes.Register ();
	}

	/// <summary>
	/// Startup loading, then the menu.
	/// </summary>
	protected void StartGame () {
		Host.Start ();
	}

	/// <summary>
	/// A new run of the game on the prefs that this one leaves, as the host's prefs file keeps them.
	/// </summary>
	protected void Restart () {
		string file = Path.GetTempFileName ();
		Engine.SavePrefs (file);
		Engine.Reset ();
		Engine.LoadPrefs (file);
		File.Delete (file);
		Host.Start ();
	}

	protected void Run (params string[] commands) {
		foreach (string c in commands)
			Host.Execute (c);
	}

	protected static string Text (string name) {
		GameObject go = GameObject.Find (name);
		Assert.True (go, "no active " + name);
		UILabel label = go.GetComponent<UILabel> ();
		return label ? label.text : go.GetComponent<UnityEngine.UI.Text> ().text;
	}

	protected static bool Shown (string panel) {
		return Host.Screen ().TryGetValue ("panel " + panel, out string v) && v == "shown";
	}

	protected static int Pref (string key) {
		return PlayerPrefs.GetInt (key);
	}
}
