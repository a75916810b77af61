/*
 * Checks the startup loading scene and the home screen by stepping the engine frame by frame:
 * loading counts up and hands over to Splash while keeping the sound and ads objects, and Splash
 * shows stored progress.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest {

	// The startup count, the tip, and what outlives the change to Splash.
	[Fact]
	public void LoadingCountsToSplashKeepingSoundAndAds () {
		Engine.LoadScene ("Loading_Start");
		Engine.Frame ();
		Host.Click ("Loading_Start.Print_Msg", null);
		Assert.NotEqual ("", Text ("Tip"));
		var counts = new List<string> ();
		float fill = 0;
		// Each distinct LevelText value is recorded once, polling every frame; fill is read before
		// each step, so it keeps the last value seen in Loading_Start.
		while (Engine.ActiveScene == "Loading_Start") {
			string count = Text ("LevelText");
			if (counts.LastOrDefault () != count)
				counts.Add (count);
			fill = GameObject.Find ("LevelSCR").GetComponent<UnityEngine.UI.Image> ().fillAmount;
			Engine.Frame ();
		}
		Assert.Equal (0.98f, fill, 3);
		// Index 0 holds the first value shown, so index 1 is the first change.
		Assert.Equal ("2%", counts [1]);
		Assert.Equal ("99%", counts.Last ());
		Assert.Equal ("Splash", Engine.ActiveScene);
		Assert.True (GameObject.Find ("forSound").GetComponent<BGSound> ());
		Assert.True (Object.FindObjectOfType<GoogleMobileAdsDemoScript> ());
	}

	// The home screen from a player's prefs; a first run owns the first car and bus.
	[Fact]
	public void HomeScreenShowsTheProgress () {
		PlayerPrefs.SetInt ("School_Total_XP", 12345);
		PlayerPrefs.SetInt ("School_Total_KM", 123456);
		PlayerPrefs.SetInt ("School_Total_HR", 135);
		PlayerPrefs.SetInt ("Level_XP", 7500);
		PlayerPrefs.SetString ("UserName", "Ann");
		StartGame ();
		// The stored integers appear converted, e.g. 123456 as "12.35 KM" and 135 as "2.15 HR".
		Assert.Equal (new[] { "12,345", "0", "12.35 KM", "2.15 HR", "3", "Ann" },
			new[] { "XP", "Coins", "KM", "HR", "Level", "PlayerName" }.Select (Text));
		Assert.True (GameObject.Find ("forSound").GetComponent<BGSound> ().BackGroundSound.isPlaying);
		Assert.Equal (1, Pref ("Car_0Lock"));
		Assert.Equal (1, Pref ("Bus_0Lock"));
		Assert.True (GameObject.Find ("Select"));
	}
}
