/*
 * Connects a Unity scene to Google Play Games: Start starts the connection and subscribes handlers
 * to connection, leaderboard, achievement, gift, account and saved-game events, and OnDestroy
 * removes them again. Leaderboard scores and achievement unlocks are computed from counters kept
 * in PlayerPrefs. A cloud save runs as a coroutine that serializes the CloudVariables fields to
 * JSON and creates a snapshot. A loaded snapshot is parsed back into CloudVariables and copied
 * into PlayerPrefs. The tween fields play progress and result messages, and the loadedSavedGame
 * flag ties the saved-games screen to later connection results.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ANMiniJSON;
using System.Linq;
using System.Collections.Generic;



/// <summary>
/// Expects to sit on a GameObject that also carries a Splash component, because
/// ActionGameSaveLoaded fetches one with GetComponent.
/// </summary>
public class PlayServiceExample : AndroidNativeExampleBase {

	/// <summary>
	/// Prefix for every cloud save name; MakeScreenshotAndSaveGameData appends a random number to
	/// it.
	/// </summary>
	public string GameName;

	/// <summary>
	/// The name constants are used only by submitScore, which submits by leaderboard name; every
	/// other leaderboard call goes by the ID constants below.
	/// </summary>
	private const string LEADERBOARD_NAME_1 = "Total_XP";
	private const string LEADERBOARD_NAME_2 = "Total_KM";
	private const string LEADERBOARD_NAME_3 = "Total_Hours";
	private const string PIE_GIFT_ID = "Pie";

	//Generated IDs
	private const string LEADERBOARD_ID_1 = "CgkI-fPZjKoVEAIQCQ";
	private const string LEADERBOARD_ID_2 = "CgkI-fPZjKoVEAIQCg";
	private const string LEADERBOARD_ID_3 = "CgkI-fPZjKoVEAIQCw";

	/// <summary>
	/// UnlockAchievements pairs ID n with the PlayerPrefs flag key "nAchievement", for n from 1 to
	/// 8.
	/// </summary>
	private const string ACHIEVEMENT_ID_1 = "CgkI-fPZjKoVEAIQAQ";
	private const string ACHIEVEMENT_ID_2 = "CgkI-fPZjKoVEAIQAg";
	private const string ACHIEVEMENT_ID_3 = "CgkI-fPZjKoVEAIQAw";
	private const string ACHIEVEMENT_ID_4 = "CgkI-fPZjKoVEAIQBA";
	private const string ACHIEVEMENT_ID_5 = "CgkI-fPZjKoVEAIQBQ";
	private const string ACHIEVEMENT_ID_6 = "CgkI-fPZjKoVEAIQBg";
	private const string ACHIEVEMENT_ID_7 = "CgkI-fPZjKoVEAIQBw";
	private const string ACHIEVEMENT_ID_8 = "CgkI-fPZjKoVEAIQCA";

	/// <summary>
	/// Each message is a pair: the alpha tween and the scale tween are played forward together.
	/// </summary>
	public TweenAlpha ScoreSumit;
	public TweenScale ScoreSumit_1;

	public TweenAlpha GameSaved;
	public TweenScale GameSaved_1;
	public TweenAlpha GameLoaded;
	public TweenScale GameLoaded_1;
	public TweenAlpha NotConnected;
	public TweenScale NotConnected_1;
	/// <summary>
	/// Loading and the Round object together form the busy indicator; the save and load handlers
	/// show and hide them as a pair.
	/// </summary>
	public TweenAlpha Loading;
	public TweenRotation Round;
	public Texture2D Icon;


	/// <summary>
	/// Set while the saved-games screen opened by ShowSavedGamesUI is in use; the screen-closed and
	/// save-loaded handlers clear it, and ActionConnectionResultReceived shows the busy indicator
	/// while it is true.
	/// </summary>
	private bool loadedSavedGame = false;


	/// <summary>
	/// Starts at 100, and submitScore increments it before each submission, so the first submission
	/// sends 101.
	/// </summary>
	private int score = 100;


	/// <summary>
	/// Subscribes nothing when the device reports no network, so none of the handlers below ever
	/// run in that session.
	/// </summary>
	void Start() {

		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return;
		}
		// Connect is started before the handlers are attached, so the connected check at the end
		// of the method catches a connection that is already up when the subscriptions are made.
		SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
	
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

		GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
		GooglePlayManager.ActionScoreSubmited +=           OnScoreSubmited;
		GooglePlayManager.ActionScoresListLoaded += OnScoreUpdated;

		GooglePlayManager.ActionSendGiftResultReceived += OnGiftResult;
		GooglePlayManager.ActionPendingGameRequestsDetected += OnPendingGiftsDetected;
		GooglePlayManager.ActionGameRequestsAccepted += OnGameRequestAccepted;

		GooglePlayManager.ActionOAuthTokenLoaded += ActionOAuthTokenLoaded;
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded += ActionAvailableDeviceAccountsLoaded;

		GooglePlayManager.ActionAchievementsLoaded += OnAchievmnetsLoadedInfoListner;

		GooglePlaySavedGamesManager.ActionNewGameSaveRequest += ActionNewGameSaveRequest;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionGameSaveUIClosed += GooglePlaySavedGamesManager_ActionGameSaveUIClosed;

		// Covers a connection made before this component started; in that case
		// ActionPlayerConnected has already fired and would not reach OnPlayerConnected.
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {

			OnPlayerConnected();
		}

	}

	/// <summary>
	/// Each group is removed only while its singleton still exists, so the static events are not
	/// reached through a destroyed instance during scene teardown. Removing a handler that was
	/// never added, as after Start returned early, does nothing in C#.
	/// </summary>
	private void OnDestroy() {
		if(!SA.Common.Pattern.Singleton<GooglePlayConnection>.IsDestroyed) {
			GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
			GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
			GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;

			GooglePlaySavedGamesManager.ActionNewGameSaveRequest -= ActionNewGameSaveRequest;
			GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
			GooglePlaySavedGamesManager.ActionGameSaveUIClosed -= GooglePlaySavedGamesManager_ActionGameSaveUIClosed;
			GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
		}

		if(!SA.Common.Pattern.Singleton<GooglePlayManager>.IsDestroyed) {
			GooglePlayManager.ActionAchievementUpdated -= OnAchievementUpdated;
			GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
			GooglePlayManager.ActionScoresListLoaded -= OnScoreUpdated;

			GooglePlayManager.ActionSendGiftResultReceived -= OnGiftResult;
			GooglePlayManager.ActionPendingGameRequestsDetected -= OnPendingGiftsDetected;
			GooglePlayManager.ActionGameRequestsAccepted -= OnGameRequestAccepted;
			GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= ActionAvailableDeviceAccountsLoaded;
			GooglePlayManager.ActionOAuthTokenLoaded -= ActionOAuthTokenLoaded;
			GooglePlayManager.ActionAchievementsLoaded -= OnAchievmnetsLoadedInfoListner;
		}
	}

	/// <summary>
	/// Sends the current scores first, so the leaderboard screen opens with the latest values.
	/// </summary>
	public void showLeaderBoardsUI() {
		SubmitScore();
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();

	}

	/// <summary>
	/// Reads the three counters from PlayerPrefs; keys that are missing read as 0 and are submitted
	/// as 0.
	/// </summary>
	public void SubmitScore() {
			

		int XPScore = PlayerPrefs.GetInt("Level_XP");

		int HrScore =  PlayerPrefs.GetInt("School_TotalHoursSubmit");
		// The distance is stored as a float and truncated on the cast, so 12.9 is submitted as 12.
		int KMScore = (int)PlayerPrefs.GetFloat("School_TotalKMSubmit");

		// Leaderboard 1 gets the XP level, leaderboard 2 the distance and leaderboard 3 the hours.
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScoreById(LEADERBOARD_ID_1, XPScore);
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScoreById(LEADERBOARD_ID_2, KMScore);
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScoreById(LEADERBOARD_ID_3, HrScore);

	}

	/// <summary>
	/// Loads the leaderboards from the service when any of the three has no all-time friends score
	/// for the current player. When all three have one, the cached data is used directly.
	/// </summary>
	private void loadLeaderBoards() {
		// The loaded handler is attached just before the load and removes itself when it runs, so
		// each load request gets one callback.
		if(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID_1).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS) == null) {
			GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.LoadLeaderBoards();
		}
		else if(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID_2).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS) == null) {
			GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.LoadLeaderBoards();
		}else if(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID_3).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS) == null) {
			GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.LoadLeaderBoards();
		}
		else {
			UpdateBoardInfo();
		}
	}

	private void showLeaderBoard() {
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(LEADERBOARD_ID_1);
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(LEADERBOARD_ID_2);
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(LEADERBOARD_ID_3);
	}

	/// <summary>
	/// Submits by leaderboard name instead of ID, sending the same incremented score to all three
	/// boards.
	/// </summary>
	private void submitScore() {
		score++;

		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScore(LEADERBOARD_NAME_1, score);
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScore(LEADERBOARD_NAME_2, score);
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScore(LEADERBOARD_NAME_3, score);
	}

	/// <summary>
	/// Resets the three boards by ID, then refreshes the displayed information right away.
	/// </summary>
	private void ResetBoard() {
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ResetLeaderBoard(LEADERBOARD_ID_1);
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ResetLeaderBoard(LEADERBOARD_ID_2);
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ResetLeaderBoard(LEADERBOARD_ID_3);
		UpdateBoardInfo();
	}
  		
	/// <summary>
	/// Runs the unlock checks first, so any achievement that has just been earned shows as unlocked
	/// when the screen opens.
	/// </summary>
	public void showAchievementsUI() {
		UnlockAchievements ();
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();

	}

	/// <summary>
	/// The handler removes itself in OnAchievementsLoaded, so each call to this method adds one
	/// listener.
	/// </summary>
	private void loadAchievements() {
		GooglePlayManager.ActionAchievementsLoaded += OnAchievementsLoaded;
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.LoadAchievements();
	}

	/// <summary>
	/// Runs from OnPlayerConnected and from showAchievementsUI. Each achievement uses a PlayerPrefs
	/// flag that reads 0 until it has been awarded; a non-zero flag sends the unlock again on every
	/// call. Example: with School_Total_XP at 20000 and no flags set, achievements 1 and 2 are
	/// unlocked and flagged, and 3 to 6 are not.
	/// </summary>
	public void UnlockAchievements() {

		// For achievement 1, both the flag and the unlock call depend on the connection singleton
		// still existing. From achievement 2 on, only the flag depends on it, and the unlock is
		// sent in either case.
		if (PlayerPrefs.GetInt ("1Achievement") == 0) {
			if (PlayerPrefs.GetInt ("School_Total_XP") >= 1500 && !SA.Common.Pattern.Singleton<GooglePlayConnection>.IsDestroyed) {
				PlayerPrefs.SetInt ("1Achievement", 12345);
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_1);
			}
		} else {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_1);
		}
		// Achievements 2 to 6 follow the same pattern with rising School_Total_XP thresholds of
		// 15000, 50000, 75000, 100000 and 275000. Achievement 7 reads the distance float, needing
		// at least 320, and achievement 8 reads the hours integer, needing at least 100.
		if (PlayerPrefs.GetInt ("2Achievement") == 0) {
			if (PlayerPrefs.GetInt ("School_Total_XP") >= 15000) {
				if (!SA.Common.Pattern.Singleton<GooglePlayConnection>.IsDestroyed) {
					PlayerPrefs.SetInt ("2Achievement", 12345);
				}
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_2);
			}
		} else {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_2);
		}
		if (PlayerPrefs.GetInt ("3Achievement") == 0) {
			if (PlayerPrefs.GetInt ("School_Total_XP") >= 50000) {
				if (!SA.Common.Pattern.Singleton<GooglePlayConnection>.IsDestroyed) {
					PlayerPrefs.SetInt ("3Achievement", 12345);
				}
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_3);
			}
		} else {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_3);
		}
		if (PlayerPrefs.GetInt ("4Achievement") == 0) {
			if (PlayerPrefs.GetInt ("School_Total_XP") >= 75000) {
				if (!SA.Common.Pattern.Singleton<GooglePlayConnection>.IsDestroyed) {
					PlayerPrefs.SetInt ("4Achievement", 12345);
				}
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_4);
			}
		} else {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_4);
		}
		if (PlayerPrefs.GetInt ("5Achievement") == 0) {
			if (PlayerPrefs.GetInt ("School_Total_XP") >= 100000) {
				if (!SA.Common.Pattern.Singleton<GooglePlayConnection>.IsDestroyed) {
					PlayerPrefs.SetInt ("5Achievement", 12345);
				}
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_5);
			}
		} else {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_5);
		}
		if (PlayerPrefs.GetInt ("6Achievement") == 0) {
			if (PlayerPrefs.GetInt ("School_Total_XP") >= 275000) {
				if (!SA.Common.Pattern.Singleton<GooglePlayConnection>.IsDestroyed) {
					PlayerPrefs.SetInt ("6Achievement", 12345);
				}
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_6);
			}
		} else {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_6);
		}
		if (PlayerPrefs.GetInt ("7Achievement") == 0) {
			if (PlayerPrefs.GetFloat ("School_TotalKMSubmit") >= 320) {
				if (!SA.Common.Pattern.Singleton<GooglePlayConnection>.IsDestroyed) {
					PlayerPrefs.SetInt ("7Achievement", 12345);
				}
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_7);
			}
		} else {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_7);
		}
		if (PlayerPrefs.GetInt ("8Achievement") == 0) {
			if (PlayerPrefs.GetInt ("School_TotalHoursSubmit") >= 100) {
				if (!SA.Common.Pattern.Singleton<GooglePlayConnection>.IsDestroyed) {
					PlayerPrefs.SetInt ("8Achievement", 12345);
				}
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_8);
			}
		} else {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById (ACHIEVEMENT_ID_8);
		}
		

	}

	private void reportAchievement() {
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievement("achievement_simple_achievement_example");
	}

	/// <summary>
	/// Adds one step to achievement 1 through the incremental API, separate from the unlock path in
	/// UnlockAchievements.
	/// </summary>
	private void incrementAchievement() {
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.IncrementAchievementById(ACHIEVEMENT_ID_1, 1);
	}

	private void revealAchievement() {
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.RevealAchievement("achievement_hidden_achievement_example");
	}

	private void ResetAchievement() {
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ResetAchievement(ACHIEVEMENT_ID_1);
	}

	private void ResetAllAchievements() {
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ResetAllAchievements();
	}

	private void SendGiftRequest() {
	}

	private void OpenInbox() {
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowRequestsAccepDialog();
	}

	public void clearDefaultAccount()
	{
		SA.Common.Pattern.Singleton<GooglePlusAPI>.Instance.ClearDefaultAccount();
	}

	/// <summary>
	/// Attaches the one-time handler before sending the request; the handler removes itself when
	/// the result arrives.
	/// </summary>
	public void RequestAdvertisingId()
	{
		GooglePlayUtils.ActionAdvertisingIdLoaded += ActionAdvertisingIdLoaded;
		SA.Common.Pattern.Singleton<GooglePlayUtils>.Instance.GetAdvertisingId();
	}

	private void ActionAdvertisingIdLoaded(GP_AdvertisingIdLoadResult res)  {

		// Removed first, so a later RequestAdvertisingId call does not leave two handlers
		// attached.
		GooglePlayUtils.ActionAdvertisingIdLoaded -= ActionAdvertisingIdLoaded;
		if(res.IsSucceeded) {

		}
	}

	private void OnAchievmnetsLoadedInfoListner(GooglePlayResult res) {
		GPAchievement achievement = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetAchievement(ACHIEVEMENT_ID_1);
		if(achievement != null) {
		}
	}

	private void OnAchievementsLoaded(GooglePlayResult result) {
		// Removed first so that only the loadAchievements call that added this handler receives
		// it.
		GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;

		if(result.IsSucceeded) {
			foreach(GPAchievement ach in SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.Achievements) {
			}
		}

	}

	private void OnAchievementUpdated(GP_AchievementResult result) {
	}

	/// <summary>
	/// Removes its own subscription, matching the one made in loadLeaderBoards. When the load
	/// succeeded but any of the three boards is still missing, it stops without updating.
	/// </summary>
	private void OnLeaderBoardsLoaded(GooglePlayResult result) {
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;

		// A failed load skips these checks and still falls through to UpdateBoardInfo.
		if(result.IsSucceeded) {
			if(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID_1) == null) {
				return;
			}
			if(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID_2) == null) {
				return;
			}
			if(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID_3) == null) {
				return;
			}
		}


		UpdateBoardInfo();
	}

	private void UpdateBoardInfo() {
		GPLeaderBoard lb = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID_1);
		GPLeaderBoard lb1 = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID_1);
		GPLeaderBoard lb2 = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID_1);
		if(lb != null) {
		}
	}

	private void OnScoreSubmited(GP_LeaderboardResult result) {
		if (result.IsSucceeded) {
		}
	}

	private void OnScoreUpdated(GooglePlayResult res) {
		UpdateBoardInfo();
	}

	private void OnPlayerDisconnected() {
	}

	/// <summary>
	/// Every successful connection sends the achievement unlocks again.
	/// </summary>
	private void OnPlayerConnected() {
		UnlockAchievements ();
	}

	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if (result.IsSuccess) {
			Debug.Log ("Connected!");
		}else{
			Debug.Log ("Cnnection failed with code: " + result.code.ToString());
		}
		// When the saved-games screen is open, the busy indicator is shown again after a
		// connection result.
		if (loadedSavedGame) {
			Loading.PlayForward ();
			Round.gameObject.SetActive (true);

		}
	}

	private void OnGiftResult(GooglePlayGiftRequestResult result) {
	}

	/// <summary>
	/// Shows a yes/no dialog, and choosing yes opens the requests screen through
	/// OnPromtGiftDialogClose. The gift list itself is not read here.
	/// </summary>
	private void OnPendingGiftsDetected(List<GPGameRequest> gifts) {
		AndroidDialog d = AndroidDialog.Create("Pending Gifts Detected", "You got few gifts from your friends, do you whant to take a look?");
		d.ActionComplete += OnPromtGiftDialogClose;
	}

	private void OnPromtGiftDialogClose(AndroidDialogResult res) {
		if(res == AndroidDialogResult.YES) {
			SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowRequestsAccepDialog();
		} 
	}

	/// <summary>
	/// Shows one popup for each accepted request, using that request's payload in the text.
	/// </summary>
	private void OnGameRequestAccepted(List<GPGameRequest> gifts) {
		foreach(GPGameRequest gift in gifts) {
			AN_PoupsProxy.showMessage("Gfit Accepted", gift.playload +  " is excepted");
		}
	}

	/// <summary>
	/// The account list is read from the manager's deviceGoogleAccountList, not from the accounts
	/// argument, and each entry goes on its own line of the dialog text.
	/// </summary>
	private void ActionAvailableDeviceAccountsLoaded(List<string> accounts) {
		string info = "Device contains following google accounts:\n";
		foreach(string s in SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.deviceGoogleAccountList) {
			info += s + "\n";
		}

		AndroidDialog d = AndroidDialog.Create("Accounts Loaded", info, "Sign With Fitst one", "Do Nothing");
		d.ActionComplete += SighDialogComplete;
	}

	private void SighDialogComplete(AndroidDialogResult res) {
		// The first account in the device list is used, and only when there is one.
		if(res == AndroidDialogResult.YES && SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.deviceGoogleAccountList.Count > 0) {
			SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.deviceGoogleAccountList[0]);
		} 
	}

	private void ActionOAuthTokenLoaded(string token) {
		AN_PoupsProxy.showMessage("Token Loaded", SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.loadedAuthToken);
	}

	/// <summary>
	/// Opens the saved-games screen, showing at most 5 entries, only while connected; otherwise it
	/// plays the not-connected message.
	/// </summary>
	public void ShowSavedGamesUI(){
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			int maxNumberOfSavedGamesToShow = 5;
			SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>.Instance.ShowSavedGamesUI("Saved Games", maxNumberOfSavedGamesToShow, true, true);
			// Marks the screen as open, so connection results shown while it is up also bring back
			// the busy indicator.
			loadedSavedGame = true;
		}
		else {
			NotConnected.PlayForward ();
			NotConnected_1.PlayForward ();
		}
	}

	/// <summary>
	/// Clears the screen-open flag and hides the busy indicator however the screen was closed.
	/// </summary>
	void GooglePlaySavedGamesManager_ActionGameSaveUIClosed()
	{
		loadedSavedGame = false;
		Loading.PlayReverse ();
		Round.gameObject.SetActive (false);
	}

	// Callback from GooglePlaySavedGamesManager.ActionNewGameSaveRequest
	public void ActionNewGameSaveRequest() {
		// The busy indicator shown here is hidden again by ActionGameSaveResult once the snapshot
		// result comes back.
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			StartCoroutine(MakeScreenshotAndSaveGameData());

			Loading.PlayForward ();
			Round.gameObject.SetActive (true);
		}
		else {
			NotConnected.PlayForward ();
			NotConnected_1.PlayForward ();
		}
	}

	/// <summary>
	/// On success it parses the snapshot JSON, fills CloudVariables, copies the values into
	/// PlayerPrefs, refreshes the Splash text and plays the loaded message. The status bar text is
	/// set whether or not the load succeeded.
	/// </summary>
	private void ActionGameSaveLoaded (GP_SpanshotLoadResult result)
	{
		Debug.Log ("ActionGameSaveLoaded: " + result.Message);
		if (result.IsSucceeded) {
			// The snapshot data is the JSON text written by MakeScreenshotAndSaveGameData, parsed
			// into a string-to-object dictionary.
			var dict = Json.Deserialize (result.Snapshot.stringData) as Dictionary<string,object>;
			Loading.PlayReverse ();
			Round.gameObject.SetActive (false);

			// Values are taken by position, not by key: position n must hold the nth key added in
			// MakeScreenshotAndSaveGameData, with XP at 0 and Bus_5_Status at 24. Adding or
			// reordering keys there shifts every field read here. Each value goes through ToString
			// before it is parsed.
			CloudVariables.XP = int.Parse(dict.Values.ElementAt(0).ToString());
			CloudVariables.Coins = int.Parse(dict.Values.ElementAt(1).ToString());
			CloudVariables.Total_KM = int.Parse(dict.Values.ElementAt(2).ToString());
			CloudVariables.Total_Seconds = float.Parse(dict.Values.ElementAt(3).ToString());
			CloudVariables.Level = int.Parse(dict.Values.ElementAt(4).ToString());
			CloudVariables.City_1_Level = int.Parse(dict.Values.ElementAt(5).ToString());
			CloudVariables.City_2_Level = int.Parse(dict.Values.ElementAt(6).ToString());
			CloudVariables.City_3_Level = int.Parse(dict.Values.ElementAt(7).ToString());
			CloudVariables.City_4_Level = int.Parse(dict.Values.ElementAt(8).ToString());
			CloudVariables.City_5_Level = int.Parse(dict.Values.ElementAt(9).ToString());
			CloudVariables.City_6_Level = int.Parse(dict.Values.ElementAt(10).ToString());
			CloudVariables.Car_1_Status = int.Parse(dict.Values.ElementAt(11).ToString());
			CloudVariables.Car_2_Status = int.Parse(dict.Values.ElementAt(12).ToString());
			CloudVariables.Car_3_Status = int.Parse(dict.Values.ElementAt(13).ToString());
			CloudVariables.Car_4_Status = int.Parse(dict.Values.ElementAt(14).ToString());
			CloudVariables.Car_5_Status = int.Parse(dict.Values.ElementAt(15).ToString());
			CloudVariables.Car_6_Status = int.Parse(dict.Values.ElementAt(16).ToString());
			CloudVariables.Car_7_Status = int.Parse(dict.Values.ElementAt(17).ToString());
			CloudVariables.Car_8_Status = int.Parse(dict.Values.ElementAt(18).ToString());
			CloudVariables.Car_9_Status = int.Parse(dict.Values.ElementAt(19).ToString());
			CloudVariables.Bus_1_Status = int.Parse(dict.Values.ElementAt(20).ToString());
			CloudVariables.Bus_2_Status = int.Parse(dict.Values.ElementAt(21).ToString());
			CloudVariables.Bus_3_Status = int.Parse(dict.Values.ElementAt(22).ToString());
			CloudVariables.Bus_4_Status = int.Parse(dict.Values.ElementAt(23).ToString());
			CloudVariables.Bus_5_Status = int.Parse(dict.Values.ElementAt(24).ToString());

			// The PlayerPrefs keys differ from the JSON keys, so this mapping has to change
			// together with the keys read in SubmitScore, UnlockAchievements and
			// MakeScreenshotAndSaveGameData.
			PlayerPrefs.SetInt ("School_Total_XP", CloudVariables.XP);
			PlayerPrefs.SetInt ("School_Total_Coins", CloudVariables.Coins);
			PlayerPrefs.SetInt ("School_Total_KM", CloudVariables.Total_KM);
			// Seconds are truncated into an integer key, so 3600.7 is stored as 3600.
			PlayerPrefs.SetInt ("School_Total_HR", (int)CloudVariables.Total_Seconds);
			PlayerPrefs.SetInt ("Level_XP", CloudVariables.Level);
			PlayerPrefs.SetInt ("1_UnlockLevel", CloudVariables.City_1_Level);
			PlayerPrefs.SetInt ("2_UnlockLevel", CloudVariables.City_2_Level);
			PlayerPrefs.SetInt ("3_UnlockLevel", CloudVariables.City_3_Level);
			PlayerPrefs.SetInt ("4_UnlockLevel", CloudVariables.City_4_Level);
			PlayerPrefs.SetInt ("5_UnlockLevel", CloudVariables.City_5_Level);
			PlayerPrefs.SetInt ("6_UnlockLevel", CloudVariables.City_6_Level);
			// The vehicle keys start at 0 while the CloudVariables fields start at 1, so
			// Bus_1_Status is stored under Bus_0Lock and Car_9_Status under Car_8Lock.
			PlayerPrefs.SetInt ("Bus_0Lock", CloudVariables.Bus_1_Status);
			PlayerPrefs.SetInt ("Bus_1Lock", CloudVariables.Bus_2_Status);
			PlayerPrefs.SetInt ("Bus_2Lock", CloudVariables.Bus_3_Status);
			PlayerPrefs.SetInt ("Bus_3Lock", CloudVariables.Bus_4_Status);
			PlayerPrefs.SetInt ("Bus_4Lock", CloudVariables.Bus_5_Status);
			PlayerPrefs.SetInt ("Car_0Lock", CloudVariables.Car_1_Status);
			PlayerPrefs.SetInt ("Car_1Lock", CloudVariables.Car_2_Status);
			PlayerPrefs.SetInt ("Car_2Lock", CloudVariables.Car_3_Status);
			PlayerPrefs.SetInt ("Car_3Lock", CloudVariables.Car_4_Status);
			PlayerPrefs.SetInt ("Car_4Lock", CloudVariables.Car_5_Status);
			PlayerPrefs.SetInt ("Car_5Lock", CloudVariables.Car_6_Status);
			PlayerPrefs.SetInt ("Car_6Lock", CloudVariables.Car_7_Status);
			PlayerPrefs.SetInt ("Car_7Lock", CloudVariables.Car_8_Status);
			PlayerPrefs.SetInt ("Car_8Lock", CloudVariables.Car_9_Status);


			// Runs after all the PlayerPrefs writes, so the Splash text is built from the loaded
			// values.
			gameObject.GetComponent<Splash>().Display_text();

			loadedSavedGame = false;
			GameLoaded.PlayForward ();
			GameLoaded_1.PlayForward ();

		}
		// Shows the result message for both outcomes.
		SA_StatusBar.text = "Games Loaded: " + result.Message;
	}
	private void ActionGameSaveResult (GP_SpanshotLoadResult result)
	{
		// Removes its own subscription, which is added once for each save in
		// MakeScreenshotAndSaveGameData, so every save result is handled once.
		GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
		// The loading indicator is hidden either way; the saved message shows only when the save
		// succeeded.
		Loading.PlayReverse ();
		Round.gameObject.SetActive (false);
		if (result.IsSucceeded) {
			GameSaved.PlayForward ();
			GameSaved_1.PlayForward ();
		}
	}
	/// <summary>
	/// Waits until the end of the frame, then builds the snapshot name, description, JSON and
	/// played time and hands them to CreateNewSnapshot.
	/// </summary>
	IEnumerator MakeScreenshotAndSaveGameData()
	{
		// Yielding to the end of the frame lets the current frame finish rendering before the
		// snapshot is created.
		yield return new WaitForEndOfFrame();

		long TotalPlayedTime = (long)CloudVariables.Total_Seconds;

		// Random.Range with integer bounds excludes the upper bound, so the suffix runs from 1 to
		// 280. With GameName "Save" a name could be "Save37".
		string currentSaveName = GameName + UnityEngine.Random.Range(1, 281).ToString();

		string description = "SchoolDriving data at: " + System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
		// The city levels are read again from PlayerPrefs before saving. All other values are
		// written from CloudVariables as they stand.
		CloudVariables.City_1_Level = PlayerPrefs.GetInt("1_UnlockLevel");
		CloudVariables.City_2_Level = PlayerPrefs.GetInt("2_UnlockLevel");
		CloudVariables.City_3_Level = PlayerPrefs.GetInt("3_UnlockLevel");
		CloudVariables.City_4_Level = PlayerPrefs.GetInt("4_UnlockLevel");
		CloudVariables.City_5_Level = PlayerPrefs.GetInt("5_UnlockLevel");
		CloudVariables.City_6_Level = PlayerPrefs.GetInt("6_UnlockLevel");
		Dictionary<string,object> JsonData = new Dictionary<string, object>();
		JsonData.Add("XP", CloudVariables.XP);
		JsonData.Add("Coins", CloudVariables.Coins);
		JsonData.Add("Total_KM", CloudVariables.Total_KM);
		JsonData.Add("Total_Seconds", CloudVariables.Total_Seconds);
		JsonData.Add("Level", CloudVariables.Level);
		JsonData.Add("City_1_Level", CloudVariables.City_1_Level);
		JsonData.Add("City_2_Level", CloudVariables.City_2_Level);
		JsonData.Add("City_3_Level", CloudVariables.City_3_Level);
		JsonData.Add("City_4_Level", CloudVariables.City_4_Level);
		JsonData.Add("City_5_Level", CloudVariables.City_5_Level);
		JsonData.Add("City_6_Level", CloudVariables.City_6_Level);
		JsonData.Add("Car_1_Status", CloudVariables.Car_1_Status);
		JsonData.Add("Car_2_Status", CloudVariables.Car_2_Status);
		JsonData.Add("Car_3_Status", CloudVariables.Car_3_Status);
		JsonData.Add("Car_4_Status", CloudVariables.Car_4_Status);
		JsonData.Add("Car_5_Status", CloudVariables.Car_5_Status);
		JsonData.Add("Car_6_Status", CloudVariables.Car_6_Status);
		JsonData.Add("Car_7_Status", CloudVariables.Car_7_Status);
		JsonData.Add("Car_8_Status", CloudVariables.Car_8_Status);
		JsonData.Add("Car_9_Status", CloudVariables.Car_9_Status);
		JsonData.Add("Bus_1_Status", CloudVariables.Bus_1_Status);
		JsonData.Add("Bus_2_Status", CloudVariables.Bus_2_Status);
		JsonData.Add("Bus_3_Status", CloudVariables.Bus_3_Status);
		JsonData.Add("Bus_4_Status", CloudVariables.Bus_4_Status);
		JsonData.Add("Bus_5_Status", CloudVariables.Bus_5_Status);

		// The order of the Add calls fixes the positions that ActionGameSaveLoaded reads with
		// ElementAt.
		string json = Json.Serialize(JsonData);
		// The result handler is attached before the snapshot is created, so the result cannot
		// arrive before a handler is listening.
		GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
		SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>.Instance.CreateNewSnapshot(currentSaveName, description, Icon,  json, TotalPlayedTime);
	}

}
