// Stand-in for Android Native (Stan's Assets) Google Play services: sign-in of a local player, leaderboards and achievements kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_CONNECTED, STATE_DISCONNECTED }
public enum GP_ConnectionResultCode { SUCCESS, NETWORK_ERROR }
public enum GPBoardTimeSpan { ALL_TIME }
public enum GPCollectionType { GLOBAL, FRIENDS }
public enum GPAchievementState { STATE_UNLOCKED = 0, STATE_REVEALED = 1, STATE_HIDDEN = 2 }

public class GooglePlayResult {
	public bool IsSucceeded { get; private set; }
	public string Message { get; private set; }
	public GooglePlayResult(bool succeeded, string message) { IsSucceeded = succeeded; Message = message; }
}

public class GooglePlayConnectionResult {
	public GP_ConnectionResultCode code;
	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GP_LeaderboardResult : GooglePlayResult {
	public GP_LeaderboardResult(bool succeeded, string message) : base(succeeded, message) { }
}

public class GP_AchievementResult : GooglePlayResult {
	public GP_AchievementResult(bool succeeded, string message) : base(succeeded, message) { }
}

public class GooglePlayGiftRequestResult : GooglePlayResult {
	public GooglePlayGiftRequestResult(bool succeeded, string message) : base(succeeded, message) { }
}

public class GPGameRequest {
	public string playload;
}

public class GP_AdvertisingIdLoadResult : GooglePlayResult {
	public GP_AdvertisingIdLoadResult(string id) : base(id != null, id != null ? "OK" : "no id") { }
}

public class GPScore {
	public long LongScore;
}

/// <summary>A leaderboard holding the local player's best score.</summary>
public class GPLeaderBoard {
	public string Id;
	public string Name;
	GPScore best;

	public GPScore GetCurrentPlayerScore(GPBoardTimeSpan timeSpan, GPCollectionType collection) {
		if (best == null) return null;
		return new GPScore { LongScore = best.LongScore };
	}

	internal void Submit(long score) { if (best == null || score > best.LongScore) best = new GPScore { LongScore = score }; }
	internal void Clear() { best = null; }
}

public class GPAchievement {
	public string Id;
	public string Name;
	public GPAchievementState State = GPAchievementState.STATE_REVEALED;
	public int CurrentSteps;
	public int TotalSteps;
}

/// <summary>Signs the local player in and out.</summary>
public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection> {
	public static event Action ActionPlayerConnected, ActionPlayerDisconnected;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	public static GPConnectionState State { get; private set; }
	/// <summary>Account of the signed-in player ("local player" unless Connect named one).</summary>
	public static string Account { get; private set; }

	static GooglePlayConnection() {
		Engine.Resetting += () => {
			ActionPlayerConnected = ActionPlayerDisconnected = null;
			ActionConnectionResultReceived = null;
			State = GPConnectionState.STATE_UNCONFIGURED;
			Account = null;
		};
	}

	public void Connect() { Connect("local player"); }

	/// <summary>Signs in at once when online; offline the sign-in fails with NETWORK_ERROR.</summary>
	public void Connect(string account) {
		// In this stub the sign-in finishes inside the call, and network reachability alone
		// decides it. The real plugin signs in through Google Play services and reports the
		// outcome later through these events.
		if (State == GPConnectionState.STATE_CONNECTED) return;
		GooglePlayConnectionResult result = new GooglePlayConnectionResult();
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			result.code = GP_ConnectionResultCode.NETWORK_ERROR;
			State = GPConnectionState.STATE_DISCONNECTED;
			Engine.Print("Google Play: sign-in failed (offline)");
			if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(result);
			return;
		}
		result.code = GP_ConnectionResultCode.SUCCESS;
		State = GPConnectionState.STATE_CONNECTED;
		Account = account;
		Engine.Print("Google Play: signed in as " + account);
		if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(result);
		if (ActionPlayerConnected != null) ActionPlayerConnected();
	}

	internal static void SignOut() {
		if (State != GPConnectionState.STATE_CONNECTED) return;
		State = GPConnectionState.STATE_DISCONNECTED;
		Engine.Print("Google Play: signed out " + Account);
		Account = null;
		if (ActionPlayerDisconnected != null) ActionPlayerDisconnected();
	}

	internal static bool IsConnected { get { return State == GPConnectionState.STATE_CONNECTED; } }
}

public class GooglePlusAPI : SA.Common.Pattern.Singleton<GooglePlusAPI> {
	/// <summary>Forgets the default account: the local player is signed out.</summary>
	public void ClearDefaultAccount() { GooglePlayConnection.SignOut(); }
}

public class GooglePlayUtils : SA.Common.Pattern.Singleton<GooglePlayUtils> {
	public static event Action<GP_AdvertisingIdLoadResult> ActionAdvertisingIdLoaded;
	static string advertisingId;
	static GooglePlayUtils() { Engine.Resetting += () => { ActionAdvertisingIdLoaded = null; advertisingId = null; }; }

	/// <summary>Answers at once with this device's id (made once, kept until reset).</summary>
	public void GetAdvertisingId() {
		// This stub uses a new random GUID as the id. The real plugin loads the device's
		// advertising id from Google Play services and answers when that arrives.
		if (advertisingId == null) advertisingId = Guid.NewGuid().ToString();
		if (ActionAdvertisingIdLoaded != null) ActionAdvertisingIdLoaded(new GP_AdvertisingIdLoadResult(advertisingId));
	}
}

/// <summary>Leaderboards and achievements of the signed-in player; while signed out requests fail and change nothing.</summary>
public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager> {
	public static event Action<GP_AchievementResult> ActionAchievementUpdated;
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
	public static event Action<GooglePlayResult> ActionScoresListLoaded, ActionAchievementsLoaded, ActionLeaderboardsLoaded;
	public static event Action<GooglePlayGiftRequestResult> ActionSendGiftResultReceived;
	public static event Action<List<GPGameRequest>> ActionPendingGameRequestsDetected, ActionGameRequestsAccepted;
	public static event Action<string> ActionOAuthTokenLoaded;
	public static event Action<List<string>> ActionAvailableDeviceAccountsLoaded;

	static GooglePlayManager() {
		Engine.Resetting += () => {
			ActionAchievementUpdated = null; ActionScoreSubmited = null;
			ActionScoresListLoaded = ActionAchievementsLoaded = ActionLeaderboardsLoaded = null;
			ActionSendGiftResultReceived = null;
			ActionPendingGameRequestsDetected = ActionGameRequestsAccepted = null;
			ActionOAuthTokenLoaded = null; ActionAvailableDeviceAccountsLoaded = null;
		};
	}

	public List<GPLeaderBoard> LeaderBoards = new List<GPLeaderBoard>();
	public List<GPAchievement> Achievements = new List<GPAchievement>();
	public List<string> deviceGoogleAccountList = new List<string>();
	public string loadedAuthToken;

	const string SignedOut = "not signed in";

	// ---- leaderboards

	/// <summary>The board with that id (an empty one is made for an id not seen yet).</summary>
	public GPLeaderBoard GetLeaderBoard(string id) {
		GPLeaderBoard b = LeaderBoards.Find(x => x.Id == id);
		if (b == null) { b = new GPLeaderBoard { Id = id, Name = id }; LeaderBoards.Add(b); }
		return b;
	}

	public GPLeaderBoard GetLeaderBoardByName(string name) {
		return LeaderBoards.Find(x => x.Name == name) ?? GetLeaderBoard(name);
	}

	public void SubmitScoreById(string id, long score) { Submit(GetLeaderBoard(id), score); }
	public void SubmitScore(string name, long score) { Submit(GetLeaderBoardByName(name), score); }

	void Submit(GPLeaderBoard board, long score) {
		bool ok = GooglePlayConnection.IsConnected;
		// This stub keeps the best score only in this list in memory. The real plugin sends the
		// score to Google Play's servers.
		if (ok) board.Submit(score);
		if (ActionScoreSubmited != null) ActionScoreSubmited(new GP_LeaderboardResult(ok, ok ? "OK" : SignedOut));
	}

	public void ResetLeaderBoard(string id) { if (GooglePlayConnection.IsConnected) GetLeaderBoard(id).Clear(); }

	public void LoadLeaderBoards() {
		bool ok = GooglePlayConnection.IsConnected;
		if (ActionLeaderboardsLoaded != null) ActionLeaderboardsLoaded(new GooglePlayResult(ok, ok ? "OK" : SignedOut));
	}

	public void ShowLeaderBoardsUI() {
		// This stub only prints the scores held in memory, unlike the real call, which opens
		// Google Play's leaderboard screen.
		string line = "Google Play leaderboards:";
		foreach (GPLeaderBoard b in LeaderBoards) {
			GPScore s = b.GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
			line += " " + b.Name + "=" + (s == null ? "-" : s.LongScore.ToString());
		}
		Engine.Print(line);
	}

	public void ShowLeaderBoardById(string id) {
		GPScore s = GetLeaderBoard(id).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL);
		Engine.Print("Google Play leaderboard " + id + ": " + (s == null ? "-" : s.LongScore.ToString()));
	}

	// ---- achievements

	public GPAchievement GetAchievement(string id) { return Achievements.Find(x => x.Id == id); }

	GPAchievement Touch(string id, bool byName) {
		GPAchievement a = Achievements.Find(x => byName ? x.Name == id : x.Id == id);
		if (a == null) { a = new GPAchievement { Id = id, Name = id }; Achievements.Add(a); }
		return a;
	}

	/// <summary>Applies a change to one achievement while signed in, then reports it.</summary>
	void Change(string key, bool byName, Action<GPAchievement> change) {
		bool ok = GooglePlayConnection.IsConnected;
		GPAchievement a = null;
		if (ok) { a = Touch(key, byName); change(a); }
		if (ActionAchievementUpdated != null) ActionAchievementUpdated(new GP_AchievementResult(ok, ok ? "OK" : SignedOut));
	}

	public void UnlockAchievementById(string id) { Change(id, false, a => a.State = GPAchievementState.STATE_UNLOCKED); }
	public void UnlockAchievement(string name) { Change(name, true, a => a.State = GPAchievementState.STATE_UNLOCKED); }

	public void IncrementAchievementById(string id, int numsteps) {
		Change(id, false, a => {
			a.CurrentSteps += numsteps;
			if (a.TotalSteps > 0 && a.CurrentSteps >= a.TotalSteps) { a.CurrentSteps = a.TotalSteps; a.State = GPAchievementState.STATE_UNLOCKED; }
		});
	}

	public void RevealAchievement(string name) { Change(name, true, a => { if (a.State == GPAchievementState.STATE_HIDDEN) a.State = GPAchievementState.STATE_REVEALED; }); }
	public void ResetAchievement(string id) { Change(id, false, a => { a.State = GPAchievementState.STATE_REVEALED; a.CurrentSteps = 0; }); }

	public void ResetAllAchievements() {
		if (!GooglePlayConnection.IsConnected) return;
		foreach (GPAchievement a in Achievements) { a.State = GPAchievementState.STATE_REVEALED; a.CurrentSteps = 0; }
	}

	public void LoadAchievements() {
		bool ok = GooglePlayConnection.IsConnected;
		if (ActionAchievementsLoaded != null) ActionAchievementsLoaded(new GooglePlayResult(ok, ok ? "OK" : SignedOut));
	}

	public void ShowAchievementsUI() {
		// This stub only prints each achievement's state, unlike the real call, which opens Google
		// Play's achievements screen.
		string line = "Google Play achievements:";
		foreach (GPAchievement a in Achievements) line += " " + a.Name + "=" + a.State;
		Engine.Print(line);
	}

	// ---- requests

	public void ShowRequestsAccepDialog() { Engine.Print("Google Play: game requests inbox"); }
}
