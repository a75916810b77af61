// Stand-in for Android Native (Stan's Assets) Google Play saved games: snapshots kept in memory, the picker answered by the host.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GP_Snapshot {
	public string Title;
	public string Description;
	public string stringData;
}

public class GP_SpanshotLoadResult : GooglePlayResult {
	public GP_Snapshot Snapshot { get; private set; }
	public GP_SpanshotLoadResult(GP_Snapshot snapshot, bool succeeded, string message) : base(succeeded, message) { Snapshot = snapshot; }
}

/// <summary>
/// Saved games of the signed-in player. ShowSavedGamesUI opens the picker; the host answers it with
/// HostNewSave, HostPickSave(n) or HostClose, each raising what the real picker raises.
/// </summary>
public class GooglePlaySavedGamesManager : SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager> {
	public static event Action ActionNewGameSaveRequest, ActionGameSaveUIClosed;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded, ActionGameSaveResult;

	/// <summary>Stored snapshots, oldest first (HostPickSave counts from 1 over these).</summary>
	public static List<GP_Snapshot> Saves = new List<GP_Snapshot>();
	public static bool PickerOpen { get; private set; }

	static GooglePlaySavedGamesManager() {
		Engine.Resetting += () => {
			ActionNewGameSaveRequest = ActionGameSaveUIClosed = null;
			ActionGameSaveLoaded = ActionGameSaveResult = null;
			Saves = new List<GP_Snapshot>();
			PickerOpen = false;
		};
	}

	public void ShowSavedGamesUI(string title, int maxNumberOfSavedGamesToShow, bool allowAddButton, bool allowDelete) {
		if (!GooglePlayConnection.IsConnected) { Engine.Print("Saved games: not signed in"); return; }
		PickerOpen = true;
		Engine.Print("Saved games picker: " + title + " (" + Saves.Count + " saved)");
		for (int i = 0; i < Saves.Count; i++)
			Engine.Print("  " + (i + 1) + ". " + Saves[i].Title + " - " + Saves[i].Description);
	}

	/// <summary>Stores the snapshot (one of the same name is replaced) and reports the result.</summary>
	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string spanshotData, long PlayedTime) {
		bool ok = GooglePlayConnection.IsConnected;
		GP_Snapshot s = new GP_Snapshot { Title = name, Description = description, stringData = spanshotData };
		if (ok) {
			int i = Saves.FindIndex(x => x.Title == name);
			if (i >= 0) Saves[i] = s; else Saves.Add(s);
			Engine.Print("Saved games: stored " + name);
		}
		if (ActionGameSaveResult != null) ActionGameSaveResult(new GP_SpanshotLoadResult(s, ok, ok ? "Saved" : "not signed in"));
	}

	public static void HostNewSave() {
		if (!PickerOpen) { Engine.Print("Saved games picker is not open"); return; }
		PickerOpen = false;
		Engine.Print("Saved games picker: new save");
		if (ActionNewGameSaveRequest != null) ActionNewGameSaveRequest();
	}

	public static void HostPickSave(int n) {
		if (!PickerOpen) { Engine.Print("Saved games picker is not open"); return; }
		if (n < 1 || n > Saves.Count) { Engine.Print("Saved games picker: no save " + n); return; }
		PickerOpen = false;
		GP_Snapshot s = Saves[n - 1];
		Engine.Print("Saved games picker: picked " + s.Title);
		if (ActionGameSaveLoaded != null) ActionGameSaveLoaded(new GP_SpanshotLoadResult(s, true, "Loaded " + s.Title));
	}

	public static void HostClose() {
		if (!PickerOpen) { Engine.Print("Saved games picker is not open"); return; }
		PickerOpen = false;
		Engine.Print("Saved games picker: closed");
		if (ActionGameSaveUIClosed != null) ActionGameSaveUIClosed();
	}
}
