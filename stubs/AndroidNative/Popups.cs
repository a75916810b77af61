// Stand-in for Android Native (Stan's Assets): native dialogs and popups (printed), the status bar and the example base.
using System;
using UnityEngine;

public enum AndroidDialogResult { YES, NO }

/// <summary>A yes/no dialog: printed when created.</summary>
public class AndroidDialog {
	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidDialog Create(string title, string message) { return Create(title, message, "Yes", "No"); }

	public static AndroidDialog Create(string title, string message, string yes, string no) {
		Engine.Print("Dialog: " + title + ": " + message + " [" + yes + " / " + no + "]");
		return new AndroidDialog();
	}
}

public static class AN_PoupsProxy {
	public static void showMessage(string title, string message) { Engine.Print("Popup: " + title + ": " + message); }
}

public static class SA_StatusBar {
	public static string text = "";
	static SA_StatusBar() { Engine.Resetting += () => { text = ""; }; }
}

public class AndroidNativeExampleBase : MonoBehaviour {
}
