using System.Linq;
using UnityEngine;
using Xunit;

public class CloudTests : GameTest {

	static readonly string[] Keys = { "School_Total_XP", "School_Total_Coins", "School_Total_KM", "School_Total_HR", "Level_XP",
		"1_UnlockLevel", "4_UnlockLevel", "Car_0Lock", "Car_4Lock", "Bus_2Lock" };
	static readonly int[] Values = { 20000, 40, 3200000, 6000, 9000, 3, 2, 1, 1, 1 };

	// A player with progress in every field a cloud save keeps.
	void StartWithProgress () {
		for (int i = 0; i < Keys.Length; i++)
			PlayerPrefs.SetInt (Keys [i], Values [i]);
		StartGame ();
	}

	// A new save keeps the progress; picking it on a fresh profile puts it all back.
	[Fact]
	public void SavedGameComesBackOnAFreshProfile () {
		StartWithProgress ();
		Run ("click Splash.ShowSavedGamesUI", "saves new", "wait 1");
		Assert.Single (GooglePlaySavedGamesManager.Saves);
		PlayerPrefs.DeleteAll ();
		Run ("load Splash", "wait 1", "click Splash.ShowSavedGamesUI", "saves pick 1", "wait 1");
		Assert.Equal (Values, Keys.Select (Pref));
		Assert.Equal (new[] { "20,000", "40", "320.00 KM", "100.00 HR", "4" },
			new[] { "XP", "Coins", "KM", "HR", "Level" }.Select (Text));
	}

	// Not signed in, the saved-games button shows the not-connected popup.
	[Fact]
	public void SavedGamesNeedSignIn () {
		Engine.Online = false;
		StartGame ();
		Run ("click Splash.ShowSavedGamesUI", "wait 1");
		Assert.True (Shown ("NotConnected"));
	}

	// A save that fails (signed out while it is made) shows no saved message.
	[Fact]
	public void FailedSaveShowsNoSavedMessage () {
		StartWithProgress ();
		Run ("click Splash.ShowSavedGamesUI");
		GooglePlaySavedGamesManager.HostNewSave ();
		Run ("click Splash.clearDefaultAccount", "wait 1");
		Assert.Empty (GooglePlaySavedGamesManager.Saves);
		Assert.False (Shown ("GameSaved"));
	}

	// Each value on its own board, achievements at their thresholds; clearing the
	// account signs out and the advertising id is answered.
	[Fact]
	public void BoardsAndAchievements () {
		StartWithProgress ();
		Run ("click Splash.showLeaderBoardsUI", "click Splash.showAchievementsUI");
		GooglePlayManager play = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance;
		Assert.Equal (new long[] { 9000, 320, 100 }, new[] { "CgkI-fPZjKoVEAIQCQ", "CgkI-fPZjKoVEAIQCg", "CgkI-fPZjKoVEAIQCw" }
			.Select (id => play.GetLeaderBoard (id).GetCurrentPlayerScore (GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).LongScore));
		Assert.Equal (new[] { true, true, false, true, true }, new[] { "AQ", "Ag", "Aw", "Bw", "CA" }
			.Select (id => play.GetAchievement ("CgkI-fPZjKoVEAIQ" + id)?.State == GPAchievementState.STATE_UNLOCKED));
		GP_AdvertisingIdLoadResult answer = null;
		GooglePlayUtils.ActionAdvertisingIdLoaded += r => answer = r;
		Run ("click Splash.clearDefaultAccount", "click Splash.RequestAdvertisingId");
		Assert.Equal (GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.State);
		Assert.True (answer.IsSucceeded);
	}
}
