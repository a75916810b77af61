using System.Linq;
using DigitalRuby.WeatherMaker;
using UnityEngine;
using Xunit;

public class PropTests : GameTest {

	static PlayArea Play { get { return PlayArea.instance; } }

	/// <summary>
	/// A level from the menu with the play tutorial done and the steering chosen.
	/// </summary>
	void Drive (string mode, string button) {
		PlayerPrefs.SetInt ("SchoolDrivingDemoPlayArea", 12345);
		StartGame ();
		Run ("click Splash." + mode, "click Splash.Vehicle_Select", "click " + button + ".LevelClick", "wait 7",
			"click PlayArea.Steering", "wait 1");
	}

	static bool Active (string arrow) {
		return Object.FindObjectOfType<Arrow> ().Arrows [int.Parse (arrow)].activeSelf;
	}

	// In city 1 three arrows show; passing them in order moves on, then the bay is placed.
	[Fact]
	public void ArrowsPassedInOrderPlaceTheBay () {
		Drive ("Career_Mode", "City1_Level1");
		Assert.Equal (new[] { true, true, true, false }, new[] { "0", "1", "2", "3" }.Select (Active));
		Run ("touch 1 enter", "touch 1 exit");
		Assert.Equal (new[] { false, true, true, true }, new[] { "0", "1", "2", "3" }.Select (Active));
		Run ("touch 1 enter", "touch 1 exit");
		Assert.True (Active ("2") && !Active ("4"));
		Assert.Null (GameObject.Find ("Bay"));
		Run ("touch 2 enter", "touch 2 exit");
		Assert.True (Active ("4") && !Active ("1"));
		Assert.Null (GameObject.Find ("Bay"));
		Run ("touch 3 enter", "touch 3 exit");
		Assert.True (Active ("5"));
		Assert.True (Vector3.Distance (new Vector3 (-77.37f, 1.43f, 127.45f), GameObject.Find ("Bay").transform.position) < 0.01f);
	}

	[Fact]
	public void AboveCityTwoOneArrowShowsAtATimeAndTheyCycleYellow () {
		PlayerPrefs.SetInt ("3_UnlockLevel", 1);
		Drive ("Career_Mode", "City3_Level2");
		Assert.Equal (new[] { true, false }, new[] { "0", "1" }.Select (Active));
		for (int i = 0; i < 6; i++)
			Run ("touch " + i + " enter", "touch " + i + " exit");
		Assert.True (GameObject.Find ("Bay"));
		MeshRenderer[] arrows = Object.FindObjectOfType<ArrowTex> ().Mat;
		Color yellow = new Color (1, 1, 0, 1);
		Time.timeScale = 0;
		int lit = System.Array.FindIndex (arrows, a => a.material.color == yellow);
		while (arrows [lit].material.color == yellow)
			Engine.Frame ();
		Engine.Run (0.5f);
		Assert.Equal (new[] { (lit + 1) % 6 }, Enumerable.Range (0, 6).Where (i => arrows [i].material.color == yellow));
		Engine.Run (1f);
		Assert.Equal (new[] { (lit + 2) % 6 }, Enumerable.Range (0, 6).Where (i => arrows [i].material.color == yellow));
	}

	// The bus dashboard follows the player's bus; with no UI type it switches off.
	[Fact]
	public void BusDashboardFollowsTheBus () {
		PlayerPrefs.SetInt ("Metrics", 1);
		PlayerPrefs.SetInt ("SchoolDrivingDemoPlayArea", 12345);
		StartGame ();
		Run ("click Splash.Career_Mode", "click Splash.ChangeVehicle", "click Splash.Vehicle_Select",
			"click City1_Level1.LevelClick", "wait 7", "click PlayArea.Steering",
			"set RCC_CarControllerV3.speed 50", "set RCC_CarControllerV3.handbrakeInput 1",
			"set RCC_CarControllerV3.indicatorsOn Left", "set RCC_CarControllerV3.lowBeamHeadLightsOn true", "wait 0.1");
		Bus_Interior dash = Object.FindObjectOfType<Bus_Interior> ();
		Assert.Same (Play.RCCV3, dash.carController);
		Assert.Equal (360 - 50 * 1.9f, dash.KMHNeedle.transform.eulerAngles.z, 2);
		Assert.Equal (360 - Play.RCCV3.engineRPM / 45f, dash.RPMNeedle.transform.eulerAngles.z, 2);
		Assert.Equal (Color.red, dash.ParkLight.color);
		Assert.Equal (Color.green, dash.Headlight.color);
		Assert.Equal (new Color (1f, .5f, 0f), dash.LeftIndicator.color);
		Assert.Equal (Color.white, dash.RightIndicator.color);
		RCC_Settings.Instance.uiType = RCC_Settings.UIType.None;
		Run ("wait 0.1");
		Assert.False (dash.gameObject.activeSelf);
	}

	// Driving into the deer trigger its way (free ride city 1 starts so) makes the deer run
	// along its facing; at the rock it goes back to its start.
	[Fact]
	public void DeerRunsToTheRockAndGoesBack () {
		Drive ("Free_Mode", "FreeRide_City1");
		Transform deer = GameObject.Find ("Deer").transform;
		Vector3 start = deer.position;
		Run ("touch DeerTrigger enter", "wait 1");
		Assert.Equal ("Run", deer.GetComponent<Animation> ().LastPlayed);
		Assert.True (Vector3.Distance (start + deer.forward * 4, deer.position) < 0.1f);
		Run ("wait 2");
		Assert.True (Vector3.Distance (GameObject.Find ("Rock").transform.position, deer.position) < 0.1f);
		Run ("hit Deer Rock");
		Assert.Equal (("Idle", start), (deer.GetComponent<Animation> ().LastPlayed, deer.position));
	}

	// Entered another way (free ride city 2 starts facing 0) the deer stays.
	[Fact]
	public void DeerStaysWhenTheTriggerIsEnteredAnotherWay () {
		Drive ("Free_Mode", "FreeRide_City2");
		Run ("touch DeerTrigger enter", "wait 1");
		Assert.False (Object.FindObjectOfType<DeerRun> ().Run);
	}

	// A full brake stops and idles the rider once; releasing starts and runs once.
	[Fact]
	public void BicycleStopsAndStartsOnce () {
		Drive ("Free_Mode", "FreeRide_City2");
		Animator rider = GameObject.Find ("Rider").GetComponent<Animator> ();
		Run ("set TSSimpleCar.brake 0.5", "wait 0.5");
		Assert.Equal (new[] { "Run" }, rider.Triggers);
		Run ("set TSSimpleCar.brake 1", "wait 0.5");
		Assert.Equal (new[] { "Run", "Stop", "Idle" }, rider.Triggers);
		Run ("set TSSimpleCar.brake 0", "wait 0.5");
		Assert.Equal (new[] { "Run", "Stop", "Idle", "Start", "Run" }, rider.Triggers);
	}

	// A crash shakes the player's camera within shakeAmount for its duration, then puts it
	// back at rest.
	[Fact]
	public void CrashShakesTheCameraThenRests () {
		Drive ("Career_Mode", "City1_Level1");
		Transform camera = Camera.main.transform;
		Vector3 rest = camera.localPosition;
		RCC_ProtectCameraFromWallClip clip = Object.FindObjectOfType<RCC_ProtectCameraFromWallClip> ();
		Run ("hit Wall");
		Assert.True (clip.Vibrate);
		float off = Vector3.Distance (rest, camera.localPosition);
		Assert.True (off > 0 && off <= Object.FindObjectOfType<Camera_Vibrate> ().shakeAmount);
		Run ("wait 0.3");
		Assert.False (clip.Vibrate);
		Assert.Equal (rest, camera.localPosition);
	}

	// The Loading screen's spinner turns about Z at its rate.
	[Fact]
	public void LoadingSpinnerTurns () {
		StartGame ();
		Run ("click Splash.Career_Mode", "click Splash.Vehicle_Select", "click City1_Level1.LevelClick", "wait 1.1");
		Transform spinner = GameObject.Find ("Spinner").transform;
		float z = spinner.eulerAngles.z;
		Engine.Run (0.5f);
		Assert.Equal (270, ((spinner.eulerAngles.z - z) % 360 + 360) % 360, 1);
	}

	// The billboard faces the camera; the 2D demo moves the camera a tenth of the view a second.
	[Fact]
	public void WeatherMakerBillboardAndDemo () {
		Drive ("Career_Mode", "City1_Level1");
		Transform camera = Camera.main.transform;
		Assert.True (Vector3.Angle (camera.forward, GameObject.Find ("Billboard").transform.forward) < 0.1f);
		Run ("load WeatherMakerDemoScene2D", "key RightArrow down", "wait 1");
		Assert.Equal (0.1f * 10 * 16 / 9f, Camera.main.transform.position.x, 1);
	}

	// While an untagged collider stays in the sensor, the detector draws its ray.
	[Fact]
	public void DetectorDrawsItsRayWhileAnObstacleStays () {
		Drive ("Career_Mode", "City1_Level1");
		Run ("click PlayArea.P_Click", "touch Limit30 enter", "wait 0.5");
		Assert.Empty (Debug.Rays);
		Run ("touch Obstacle enter", "wait 0.5");
		int rays = Debug.Rays.Count;
		Assert.True (rays >= 30);
		Detector detector = Object.FindObjectOfType<Detector> ();
		Assert.Equal (detector.LeftRay.position + detector.transform.forward, Debug.Rays [rays - 1].start);
		Run ("touch Obstacle exit", "wait 0.5");
		Assert.Equal (rays, Debug.Rays.Count);
	}
}
