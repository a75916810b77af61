/*
 * Connects to Google Play, then saves and restores progress as a JSON snapshot in Google Play
 * Saved Games. A save request from the saved-games UI starts a coroutine that copies the
 * CloudVariables fields into a dictionary, serializes it, and creates a snapshot, subscribing a
 * one-shot result handler just before the request. A loaded snapshot is parsed back into
 * CloudVariables by value position and copied into PlayerPrefs. The loadedSavedGame flag ties
 * opening the UI to the busy indicator, and tweens play the saved and loaded feedback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ANMiniJSON;


public class SaveGames : MonoBehaviour
{
	/// <summary>
	/// Each pair is played together after a successful save or load. Loading and Round form the
	/// busy indicator that runs while a request is pending.
	/// </summary>
	public TweenAlpha GameSaved;
	public TweenScale GameSaved_1;
	public TweenAlpha GameLoaded;
	public TweenScale GameLoaded_1;
	public TweenAlpha Loading;
	public TweenRotation Round;
	/// <summary>
	/// Passed as the snapshot's image to CreateNewSnapshot.
	/// </summary>
	public Texture2D Icon;

	/// <summary>
	/// Set when the saved-games UI opens, and cleared when it closes or a load succeeds. While it
	/// is set, a connection result shows the busy indicator.
	/// </summary>
	bool loadedSavedGame;


	void Start()
	{
		SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect ();
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;
		GooglePlaySavedGamesManager.ActionNewGameSaveRequest += ActionNewGameSaveRequest;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionGameSaveUIClosed += GooglePlaySavedGamesManager_ActionGameSaveUIClosed;



		// Connect is called before the handlers are attached, so an already established connection
		// is handled here directly.
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		}
	}

	/// <summary>
	/// Undoes every subscription from Start on these static events. ActionGameSaveResult is also
	/// removed in case a save is still pending, and removing a handler that was never added has no
	/// effect.
	/// </summary>
	void OnDestroy() {
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;


		GooglePlaySavedGamesManager.ActionNewGameSaveRequest -= ActionNewGameSaveRequest;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionGameSaveUIClosed -= GooglePlaySavedGamesManager_ActionGameSaveUIClosed;
		GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;

	}

	void OnPlayerDisconnected() {
	}

	void OnPlayerConnected() {
	}

	/// <summary>
	/// The result itself is not inspected. Only whether the saved-games UI was opened decides
	/// whether the busy indicator appears.
	/// </summary>
	void OnConnectionResult(GooglePlayConnectionResult result) {
		if (loadedSavedGame) {
			Loading.PlayForward();
			Round.gameObject.SetActive (true);
		}
	}

	#region Google Saved Games

	/// <summary>
	/// Lists up to five snapshots under the title "Saved Games". The two true flags are passed
	/// straight to the manager.
	/// </summary>
	public void ShowSavedGamesUI() {
		int maxNumberOfSavedGamesToShow = 5;

		SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>.Instance.ShowSavedGamesUI("Saved Games", maxNumberOfSavedGamesToShow, true, true);

		loadedSavedGame = true;

	}

	/// <summary>
	/// Clears the flag and hides the busy indicator whether or not a snapshot was picked.
	/// </summary>
	void GooglePlaySavedGamesManager_ActionGameSaveUIClosed ()
	{
		loadedSavedGame = false;

		Loading.PlayReverse();
		Round.gameObject.SetActive (false);
	}


	/// <summary>
	/// StartCoroutine runs only up to the first yield, so the busy indicator starts before the
	/// snapshot is built at end of frame.
	/// </summary>
	public void ActionNewGameSaveRequest() {
		StartCoroutine(MakeScreenshotAndSaveGameData());

		Loading.PlayForward();
		Round.gameObject.SetActive (true);
	}
	

	private void ActionGameSaveLoaded(GP_SpanshotLoadResult result) {
		Debug.Log("ActionGameSaveLoaded: " + result.Message);
		if(result.IsSucceeded) {
			Dictionary<string,object> serverdata = Json.Deserialize(result.Snapshot.stringData) as Dictionary<string,object>;
			Loading.PlayReverse();
			Round.gameObject.SetActive (false);

			// Values are read by position, not by key. Indices 0 to 24 rely on the key order
			// written in MakeScreenshotAndSaveGameData surviving the round trip, so inserting or
			// reordering a key there shifts every later field. Each value is turned to text and
			// parsed back.
			CloudVariables.XP = int.Parse (serverdata.Values.ElementAt (0).ToString());
			CloudVariables.Coins =  int.Parse (serverdata.Values.ElementAt (1).ToString());
			CloudVariables.Total_KM =  int.Parse (serverdata.Values.ElementAt (2).ToString());
			// Total_Seconds is the one float value. It was also stored as a float when saving.
			CloudVariables.Total_Seconds = float.Parse (serverdata.Values.ElementAt (3).ToString());

			CloudVariables.Level = int.Parse (serverdata.Values.ElementAt (4).ToString());

			CloudVariables.City_1_Level = int.Parse (serverdata.Values.ElementAt (5).ToString());
			CloudVariables.City_2_Level = int.Parse (serverdata.Values.ElementAt (6).ToString());
			CloudVariables.City_3_Level = int.Parse (serverdata.Values.ElementAt (7).ToString());
			CloudVariables.City_4_Level = int.Parse (serverdata.Values.ElementAt (8).ToString());
			CloudVariables.City_5_Level = int.Parse (serverdata.Values.ElementAt (9).ToString());
			CloudVariables.City_6_Level = int.Parse (serverdata.Values.ElementAt (10).ToString());

			CloudVariables.Car_1_Status = int.Parse (serverdata.Values.ElementAt (11).ToString());
			CloudVariables.Car_2_Status = int.Parse (serverdata.Values.ElementAt (12).ToString());
			CloudVariables.Car_3_Status = int.Parse (serverdata.Values.ElementAt (13).ToString());
			CloudVariables.Car_4_Status = int.Parse (serverdata.Values.ElementAt (14).ToString());
			CloudVariables.Car_5_Status = int.Parse (serverdata.Values.ElementAt (15).ToString());
			CloudVariables.Car_6_Status = int.Parse (serverdata.Values.ElementAt (16).ToString());
			CloudVariables.Car_7_Status = int.Parse (serverdata.Values.ElementAt (17).ToString());
			CloudVariables.Car_8_Status = int.Parse (serverdata.Values.ElementAt (18).ToString());
			CloudVariables.Car_9_Status = int.Parse (serverdata.Values.ElementAt (19).ToString());

			CloudVariables.Bus_1_Status = int.Parse (serverdata.Values.ElementAt (20).ToString());
			CloudVariables.Bus_2_Status = int.Parse (serverdata.Values.ElementAt (21).ToString());
			CloudVariables.Bus_3_Status = int.Parse (serverdata.Values.ElementAt (22).ToString());
			CloudVariables.Bus_4_Status = int.Parse (serverdata.Values.ElementAt (23).ToString());
			CloudVariables.Bus_5_Status = int.Parse (serverdata.Values.ElementAt (24).ToString());

			// Copies the restored values into PlayerPrefs, so local storage matches the snapshot.
			PlayerPrefs.SetInt("School_Total_XP", CloudVariables.XP); 
			PlayerPrefs.SetInt("School_Total_Coins", CloudVariables.Coins); 
			PlayerPrefs.SetInt("School_Total_KM", CloudVariables.Total_KM); 
			PlayerPrefs.SetFloat("School_Total_HR", CloudVariables.Total_Seconds); 


			PlayerPrefs.SetInt("Level_XP", CloudVariables.Level);
			PlayerPrefs.SetInt("1_UnlockLevel", CloudVariables.City_1_Level);
			PlayerPrefs.SetInt("2_UnlockLevel", CloudVariables.City_2_Level); 
			PlayerPrefs.SetInt("3_UnlockLevel", CloudVariables.City_3_Level); 
			PlayerPrefs.SetInt("4_UnlockLevel", CloudVariables.City_4_Level); 
			PlayerPrefs.SetInt("5_UnlockLevel", CloudVariables.City_5_Level); 
			PlayerPrefs.SetInt("6_UnlockLevel", CloudVariables.City_6_Level); 


			// Key numbers are one below the field numbers. For example, Bus_1_Status goes to
			// Bus_0Lock and Bus_5_Status goes to Bus_4Lock.
			PlayerPrefs.SetInt("Bus_0Lock", CloudVariables.Bus_1_Status); 
			PlayerPrefs.SetInt("Bus_1Lock", CloudVariables.Bus_2_Status); 
			PlayerPrefs.SetInt("Bus_2Lock", CloudVariables.Bus_3_Status);
			PlayerPrefs.SetInt("Bus_3Lock", CloudVariables.Bus_4_Status); 
			PlayerPrefs.SetInt("Bus_4Lock", CloudVariables.Bus_5_Status); 


			// The same shift applies here: Car_1_Status goes to Car_0Lock, and Car_9_Status goes
			// to Car_8Lock.
			PlayerPrefs.SetInt("Car_0Lock", CloudVariables.Car_1_Status); 
			PlayerPrefs.SetInt("Car_1Lock", CloudVariables.Car_2_Status); 
			PlayerPrefs.SetInt("Car_2Lock", CloudVariables.Car_3_Status); 
			PlayerPrefs.SetInt("Car_3Lock", CloudVariables.Car_4_Status); 
			PlayerPrefs.SetInt("Car_4Lock", CloudVariables.Car_5_Status); 
			PlayerPrefs.SetInt("Car_5Lock", CloudVariables.Car_6_Status); 
			PlayerPrefs.SetInt("Car_6Lock", CloudVariables.Car_7_Status); 
			PlayerPrefs.SetInt("Car_7Lock", CloudVariables.Car_8_Status); 
			PlayerPrefs.SetInt("Car_8Lock", CloudVariables.Car_9_Status); 

			// Called only after every PlayerPrefs value is written, on the Splash component of
			// this same GameObject.
			GetComponent<Splash>().Display_text();

			loadedSavedGame = false;

			GameLoaded.PlayForward();
			GameLoaded_1.PlayForward();

		}
		// Runs for failed loads as well. After a failure, the busy indicator and loadedSavedGame
		// are left as they were.
		SA_StatusBar.text = "Games Loaded: " + result.Message;
	}

	/// <summary>
	/// One-shot handler. It removes itself because a fresh subscription is added for every save. It
	/// plays the saved animation only when the save succeeded.
	/// </summary>
	void ActionGameSaveResult(GP_SpanshotLoadResult result) {
		GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;

		// The busy indicator is hidden whatever the outcome. Only the saved tween depends on
		// success.
		Loading.PlayReverse();
		Round.gameObject.SetActive (false);

		if(result.IsSucceeded) {
			GameSaved.PlayForward();
			GameSaved_1.PlayForward();
		}
	}
	
	IEnumerator MakeScreenshotAndSaveGameData() {
		yield return new WaitForEndOfFrame();
		
		// Played time is truncated to whole seconds. For example, 125.9 becomes 125.
		long TotalPlayedTime = (long)CloudVariables.Total_Seconds;//Play time

		// Random.Range with int arguments excludes the upper bound, so the suffix runs from 1 to
		// 280 and two saves can get the same name.
		string currentSaveName = "SchoolDriving" + UnityEngine.Random.Range(1,281).ToString();
		// Local time as month/day/year, with the hour in 24-hour form.
		string description = "SchoolDriving data at: " + System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");

		
		Dictionary<string,object> JsonData = new Dictionary<string, object>();




		// Add throws on a duplicate key. This insertion order fixes the indices read back on load:
		// XP 0, Coins 1, Total_KM 2, Total_Seconds 3, Level 4, cities 5 to 10, cars 11 to 19 and
		// buses 20 to 24.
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
		// This JSON string becomes the snapshot's string data, which ActionGameSaveLoaded
		// deserializes.
		string data = Json.Serialize(JsonData);

		//Actual data transfer
		GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
		// The result handler is attached just before this request and removes itself when called,
		// so each save gets exactly one result callback.
		SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>.Instance.CreateNewSnapshot(currentSaveName, description, Icon, data, TotalPlayedTime);
	}

	#endregion
}
