using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A level driven through the host (speed and inputs set on the car, zones touched, walls hit, HUD
/// buttons clicked): whole runs first, then the rules they rest on.
/// </summary>
public class DrivingTests : GameTest {

	static PlayArea Play { get { return PlayArea.instance; } }
	static RCC_CarControllerV3 Car { get { return Play.RCCV3; } }

	/// <summary>
	/// From the menu into a level of the mode's panel, then the button that starts play (the play
	/// tutorial is skipped unless firstRun).
	/// </summary>
	void Drive (string mode = "Career_Mode", string button = "City1_Level1", string start = "Steering", bool firstRun = false) {
		if (!firstRun)
			PlayerPrefs.SetInt ("SchoolDrivingDemoPlayArea", 12345);
		StartGame ();
		Run ("click Splash." + mode, "click Splash.Vehicle_Select", "click " + button + ".LevelClick", "wait 7");
		if (start != null)
			Run ("click PlayArea." + start, "wait 0.5");
	}

	/// <summary>
	/// The bay the last guide arrow places, and the car standing in it facing its way.
	/// </summary>
	void Park () {
		Object.FindObjectOfType<CityLevel> ().SetParkingPosition ();
		Play.PlayerBus.transform.rotation = GameObject.Find ("Bay").transform.rotation;
		Run ("touch Bay enter", "wait 2.1");
	}

	void Times (int n, params string[] commands) {
		for (int i = 0; i < n; i++)
			Run (commands);
	}

	// ---------- whole runs

	// Belt, speed limit, red light, and mistakes up to the level's allowance lose.
	[Fact]
	public void RoadRulesScoreAndMistakesLose () {
		Drive ();
		Run ("set RCC_CarControllerV3.speed 10", "wait 1", "wait 1");
		Assert.Equal ("-100 XP", Text ("XP"));
		Assert.Equal (Color.red, Play.XPTxt.color);
		Run ("click PlayArea.SeatbeltClick", "touch Limit30 enter", "set RCC_CarControllerV3.speed 50", "wait 3", "touch Limit30 exit");
		Assert.Equal ("120 XP", Text ("XP"));
		Assert.Equal ("50", Text ("KMH"));
		Run ("set RCC_CarControllerV3.speed 10", "touch RedLight_Zone enter", "touch RedLight_Signal enter");
		Assert.Equal ("20 XP", Text ("XP"));
		Assert.Equal (3, Play.TotalMistakes);
		Times (11, "touch OffRoad enter", "touch OffRoad exit");
		Assert.False (Play.GameOver);
		Run ("touch OffRoad enter", "wait 0.5");
		Assert.True (Shown ("RouteFailed"));
		Assert.Equal ("15", Text ("Failed_Mistakes"));
		Assert.True (Pref ("School_Total_KM") > 0);
	}

	// A clean run parked facing the bay for 2 s.
	[Fact]
	public void ParkingWinsWithStarsAndUnlocksTheNextLevel () {
		Drive ();
		Run ("touch 0 enter", "touch 0 exit", "touch 1 enter", "touch 1 exit", "touch 2 enter", "touch 2 exit",
			"touch 3 enter", "touch 3 exit");
		Run ("touch Bay enter", "wait 1.9");
		Assert.False (Play.GameOver);
		Run ("wait 0.2", "wait 2");
		Assert.True (Shown ("RouteCompleted"));
		Assert.Equal ("500 XP", Text ("TotalXP"));
		Assert.True (Shown ("Star_1") && Shown ("Star_2") && Shown ("Star_3"));
		Assert.Equal (3, Pref ("Star_1_1"));
		Assert.Equal (2, Pref ("1LevelNo"));
		Assert.Equal (1, Pref ("1_UnlockLevel"));
		Assert.Equal (500, Pref ("School_Total_XP"));
	}

	// Free ride runs dry with gas, the refuel video fills the tank and play goes on.
	[Fact]
	public void FreeRideFuelRunsOutAndTheVideoRefuels () {
		Drive ("Free_Mode", "FreeRide_City1");
		Run ("set RCC_CarControllerV3.gasInput 1", "wait 120");
		Assert.False (Play.GameOver);
		Run ("wait 5");
		Assert.True (Shown ("FuelOver"));
		Assert.False (Car.engineRunning);
		Run ("click PlayArea.WatchVideo_RefuelClick", "wait 0.5");
		Assert.Equal (1f, Play.FuelBar.fillAmount, 2);
		Assert.False (Shown ("FuelOver"));
		Assert.False (Play.GameOver);
		Assert.True (Car.engineRunning);
	}

	// Pause stops time after its panel shows, resume restarts it, home adds the minutes once.
	[Fact]
	public void PauseResumeAndHome () {
		Drive ();
		Run ("set RCC_CarControllerV3.speed 36", "wait 60", "click PlayArea.PauseClick", "wait 0.4");
		Assert.Equal (1f, Time.timeScale);
		Run ("wait 2");
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Shown ("Pause"));
		Assert.Equal ("01:01", Play.TimerTxt.text);
		Run ("click PlayArea.ResumeClick", "wait 1");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("01:02", Text ("Timer"));
		Play.PlayerBus.transform.rotation = Quaternion.Euler (0, 90, 170);
		Run ("click PlayArea.PauseClick", "wait 1", "click PlayArea.FlipVehicleClick", "wait 1");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Vector3.Angle (Vector3.up, Play.PlayerBus.transform.up) < 0.01f);
		Assert.Equal (0f, Car.speed);
		Run ("click PlayArea.PauseClick", "wait 1", "click PlayArea.HomeClick", "wait 8");
		Assert.Equal ("Splash", Engine.ActiveScene);
		Assert.Equal (1, Pref ("School_Total_HR"));
		Assert.Equal ("0.01 HR", Text ("HR"));
		Assert.Equal ("0.62 KM", Text ("KM"));
	}

	// The HUD's vehicle controls.
	[Fact]
	public void VehicleControlsWork () {
		Drive ();
		VehicleDrive drive = Play.PlayerBus.GetComponent<VehicleDrive> ();
		BGSound sound = Object.FindObjectOfType<BGSound> ();
		Run ("click PlayArea.AutoClick");
		Assert.False (Car.engineRunning);
		Run ("click PlayArea.AutoClick", "click PlayArea.SportClick");
		Assert.True (Car.engineRunning);
		Assert.Equal (210f, Car.maxspeed);
		Run ("click PlayArea.SportClick", "set RCC_CarControllerV3.speed 50", "click PlayArea.SpeedLimitClick", "set RCC_CarControllerV3.speed 70", "wait 0.1");
		Assert.Equal (50f, Car.speed);
		Run ("click PlayArea.PressGas");
		Assert.Equal (160f, Car.maxspeed);
		Run ("click PlayArea.GearClick", "wait 0.5");
		Assert.Equal (-1, Car.direction);
		Run ("click PlayArea.WiperClick", "click PlayArea.HeadLightClick", "click PlayArea.HornDown");
		Assert.True (drive.Wipers [0].GetBool ("Wipe"));
		Assert.True (drive.HeadLight [0].activeSelf && drive.HeadLight [1].activeSelf);
		Assert.True (sound.HornSound.isPlaying);
		Run ("click PlayArea.HornUp", "set RCC_CarControllerV3.indicatorsOn Left", "click PlayArea.Left_IndiClick");
		Assert.False (sound.HornSound.isPlaying);
		Assert.True (Play.Left_Indicator.enabled);
		Run ("click PlayArea.Hazards_Click");
		Assert.True (Play.Right_Indicator.enabled && Play.Brake_Lights.enabled);
		Run ("click PlayArea.P_Click", "touch Obstacle enter");
		Assert.True (drive.SenorTrigger.enabled);
		Assert.True (sound.BeepSound.isPlaying);
		Run ("click PlayArea.P_Click", "click PlayArea.InteriorForward", "wait 0.5");
		Assert.False (sound.BeepSound.isPlaying);
		Assert.True (Shown ("Interior_Dashboard"));
	}

	// On first run the hand shows one control at a time; after step 28 all controls work.
	[Fact]
	public void PlayTutorialShowsOneControlAtATime () {
		Drive (start: "CloseTutorialClick", firstRun: true);
		Assert.True (Play.Hands [0].activeSelf && Play.Buttons [0].enabled && !Play.Buttons [1].enabled);
		Run ("click PlayArea.ClickDemo");
		Assert.True (Play.Hands [1].activeSelf && !Play.Hands [0].activeSelf);
		Run ("click PlayArea.OnPressDown", "wait 0.3", "click PlayArea.OnPressUp");
		Assert.True (Play.Hands [1].activeSelf);
		Run ("click PlayArea.OnPressDown", "wait 0.6", "click PlayArea.OnPressUp");
		Assert.True (Play.Hands [2].activeSelf && !Play.Hands [1].activeSelf);
		Times (26, "click PlayArea.ClickDemo");
		Assert.True (Play.Hands [28].activeSelf);
		Assert.Equal (0, Pref ("SchoolDrivingDemoPlayArea"));
		Run ("click PlayArea.ClickDemo");
		Assert.NotEqual (0, Pref ("SchoolDrivingDemoPlayArea"));
		Assert.DoesNotContain (Play.Hands, h => h.activeSelf);
		Assert.All (Play.Buttons.Concat (Play.NotUsed), b => Assert.True (b.enabled));
	}

	// ---------- road rules

	// Limit30/45/60 zones allow 45/60/75; above that costs 30 every 2.5 s.
	[Theory]
	[InlineData ("Limit30", 45)]
	[InlineData ("Limit45", 60)]
	[InlineData ("Limit60", 75)]
	public void LimitZonesCostEveryTwoAndAHalfSecondsOver (string zone, int limit) {
		Drive ();
		Run ("click PlayArea.SeatbeltClick", "touch " + zone + " enter", "set RCC_CarControllerV3.speed " + limit, "wait 3");
		Assert.Equal (250, Play.TotalXP);
		Run ("set RCC_CarControllerV3.speed " + (limit + 1), "wait 2.4");
		Assert.Equal (250, Play.TotalXP);
		Run ("wait 0.2");
		Assert.Equal (220, Play.TotalXP);
		Run ("wait 2.5");
		Assert.Equal (190, Play.TotalXP);
		Assert.Equal (2, Play.TotalMistakes);
	}

	// A light is judged once per entry into its zone: red -100, green +200.
	[Fact]
	public void TrafficLightsAreJudgedOncePerZone () {
		Drive ();
		Run ("touch RedLight_Signal enter", "touch RedLight_Signal exit");
		Assert.Equal (0, Play.TotalXP);
		Run ("touch RedLight_Zone enter", "touch RedLight_Signal enter", "touch RedLight_Signal exit", "touch RedLight_Signal enter");
		Assert.Equal (-100, Play.TotalXP);
		Run ("touch GreenLight_Zone enter", "touch GreenLight_Signal enter", "touch GreenLight_Signal exit", "touch GreenLight_Signal enter");
		Assert.Equal (100, Play.TotalXP);
		Assert.Equal (1, Play.TotalMistakes);
	}

	// Messages queue and play one at a time, 1.4 s apart.
	[Fact]
	public void MessagesPlayOneAtATime () {
		Drive ();
		Run ("set RCC_CarControllerV3.speed 10", "wait 0.1", "click PlayArea.SeatbeltClick", "touch OffRoad enter", "wait 0.6");
		int[] Played () {
			return new[] { 0, 1, 12 }.Select (i => Play.MspPrint [i].GetComponent<Animation> ().Played.Count).ToArray ();
		}
		Assert.Equal (new[] { 1, 0, 0 }, Played ());
		Run ("wait 1.4");
		Assert.Equal (new[] { 1, 1, 0 }, Played ());
		Run ("wait 1.4");
		Assert.Equal (new[] { 1, 1, 1 }, Played ());
	}

	// Crossing against the line costs 50 once; driving along it (under 120 degrees) re-arms it.
	[Fact]
	public void SolidLineCountsOnceUntilReArmed () {
		Drive ();
		Transform car = Play.PlayerBus.transform;
		car.rotation = Quaternion.Euler (0, -90, 0);
		Times (2, "touch SolidLine enter", "touch SolidLine exit");
		Assert.Equal (-50, Play.TotalXP);
		car.rotation = Quaternion.Euler (0, 150, 0);
		Times (1, "touch SolidLine enter", "touch SolidLine exit");
		car.rotation = Quaternion.Euler (0, -90, 0);
		Times (1, "touch SolidLine enter", "touch SolidLine exit");
		Assert.Equal (-100, Play.TotalXP);
	}

	// After a second of steering in a blinker zone: the matching indicator +100, none or the
	// other side -20.
	[Fact]
	public void IndicatorIsJudgedAfterASecondOfSteering () {
		Drive ();
		Run ("click PlayArea.SeatbeltClick", "set RCC_CarControllerV3.speed 20", "touch Blinker enter", "set RCC_CarControllerV3.steerInput 1", "wait 0.9");
		Assert.Equal (250, Play.TotalXP);
		Run ("wait 0.2", "touch Blinker exit");
		Assert.Equal (230, Play.TotalXP);
		Run ("touch Blinker enter", "set RCC_CarControllerV3.indicatorsOn Right", "click PlayArea.Right_IndiClick", "wait 1.1");
		Assert.Equal (330, Play.TotalXP);
		Assert.Equal (RCC_CarControllerV3.IndicatorsOn.Off, Car.indicatorsOn);
		Assert.False (Play.Right_Indicator.enabled);
		Run ("touch Blinker exit", "touch Blinker enter", "set RCC_CarControllerV3.indicatorsOn Right", "set RCC_CarControllerV3.steerInput -1", "wait 1.1");
		Assert.Equal (310, Play.TotalXP);
		Assert.Equal (2, Play.TotalMistakes);
	}

	// A crash: -100 XP and a mistake, the limiter released, the camera shaken, the sensor hint.
	[Fact]
	public void CrashCostsReleasesTheLimiterAndShakes () {
		Drive ();
		Run ("click PlayArea.SeatbeltClick", "set RCC_CarControllerV3.speed 40", "click PlayArea.SpeedLimitClick");
		Assert.Equal (40f, Car.maxspeed);
		Run ("hit Wall");
		Assert.Equal (150, Play.TotalXP);
		Assert.Equal (1, Play.TotalMistakes);
		Assert.Equal (160f, Car.maxspeed);
		Assert.True (Object.FindObjectOfType<RCC_ProtectCameraFromWallClip> ().Vibrate);
		Assert.True (Play.Hands [31].activeSelf);
		Run ("click PlayArea.P_Click");
		Assert.False (Play.Hands [31].activeSelf);
		Assert.NotEqual (0, Pref ("CrashDemo"));
	}

	// The sensor shows the obstacle's distance ahead or behind; off, nothing shows or beeps.
	[Fact]
	public void SensorShowsTheObstacleAheadOrBehind () {
		Drive ();
		Transform car = Play.PlayerBus.transform;
		car.position = new Vector3 (0, 0, -5);
		car.rotation = Quaternion.identity;
		Run ("touch Obstacle enter");
		Assert.False (Object.FindObjectOfType<BGSound> ().BeepSound.isPlaying);
		Run ("click PlayArea.P_Click", "wait 0.1");
		Assert.Equal ("5.0 m", Text ("Front_dis"));
		car.rotation = Quaternion.Euler (0, 180, 0);
		car.position = new Vector3 (0, 0, -3);
		Run ("wait 0.1");
		Assert.Equal ("3.0 m", Text ("Back_dis"));
		Run ("touch Obstacle exit");
		Assert.False (Object.FindObjectOfType<BGSound> ().BeepSound.isPlaying);
	}

	// Challenge 4 allows 2 crashes, 5 three red lights, 6 one solid line.
	[Theory]
	[InlineData (4, 2, "hit Wall")]
	[InlineData (5, 3, "touch RedLight_Zone enter;touch RedLight_Signal enter;touch RedLight_Zone exit;touch RedLight_Signal exit")]
	[InlineData (6, 1, "touch SolidLine enter;touch SolidLine exit")]
	public void ChallengesLoseAtTheirAllowance (int challenge, int allowed, string mistake) {
		Drive ("Challenge_Mode", "Challenge_" + challenge, "ChallengeClose");
		Play.PlayerBus.transform.rotation = Quaternion.Euler (0, -90, 0);
		Times (allowed - 1, mistake.Split (';'));
		Run ("wait 0.5");
		Assert.False (Shown ("RouteFailed"));
		Times (1, mistake.Split (';'));
		Run ("wait 0.5");
		Assert.True (Shown ("RouteFailed"));
	}

	// ---------- winning and leaving

	// Three stars with no mistake, two within the allowance, one past it.
	[Theory]
	[InlineData (0, 15, 3, "500 XP")]
	[InlineData (1, 15, 2, "300 XP")]
	[InlineData (2, 1, 1, "100 XP")]
	public void StarsFollowTheMistakes (int mistakes, int allowed, int stars, string xp) {
		Drive ();
		Times (mistakes, "touch OffRoad enter", "touch OffRoad exit");
		Play.TargetMistakes = allowed;
		Park ();
		Run ("wait 2");
		Assert.Equal (stars, Enumerable.Range (1, 3).Count (i => Shown ("Star_" + i)));
		Assert.Equal (stars, Pref ("Star_1_1"));
		Assert.Equal (xp, Text ("TotalXP"));
	}

	// The double-XP video on the result shows double XP and adds the gain again.
	[Fact]
	public void DoubleXPVideoAddsTheGainAgain () {
		Drive ();
		Park ();
		Run ("click PlayArea.WatchVideo_DoubleXPClick", "wait 0.6");
		Assert.Equal ("1000 XP", Text ("TotalXP"));
		Assert.Equal (1000, Pref ("School_Total_XP"));
	}

	// In challenges 2 and 7 an empty tank loses.
	[Fact]
	public void EmptyFuelLosesAChallenge () {
		Drive ("Challenge_Mode", "Challenge_2", "ChallengeClose");
		Run ("set RCC_CarControllerV3.gasInput 1", "wait 165");
		Assert.False (Play.GameOver);
		Run ("wait 3");
		Assert.True (Shown ("RouteFailed"));
	}

	// A challenge played before leaves no fuel rule in a career level.
	[Fact]
	public void CareerAfterAChallengeHasNoFuelRule () {
		Drive ("Challenge_Mode", "Challenge_7", "ChallengeClose");
		Run ("click PlayArea.HomeClick", "wait 8", "click Splash.Career_Mode", "click Splash.Vehicle_Select",
			"click City1_Level1.LevelClick", "wait 7", "click PlayArea.Steering", "click PlayArea.SeatbeltClick",
			"set RCC_CarControllerV3.gasInput 1", "wait 65");
		Assert.False (Play.GameOver);
	}

	// Facing the bay the wrong way shows the turn-around hint, and it stays until the car faces it.
	[Fact]
	public void TurnAroundHintStaysWhileFacingTheWrongWay () {
		Drive ();
		Object.FindObjectOfType<CityLevel> ().SetParkingPosition ();
		Transform bay = GameObject.Find ("Bay").transform;
		Play.PlayerBus.transform.rotation = bay.rotation * Quaternion.Euler (0, 180, 0);
		Run ("touch Bay enter", "wait 1");
		Assert.Equal (1f, Play.TurnAround.transform.localScale.x);
		Play.PlayerBus.transform.rotation = bay.rotation;
		Run ("wait 1");
		Assert.False (Shown ("TurnAround"));
	}

	// A run lost in the bay stays lost.
	[Fact]
	public void ALostRunIsNotWonByParking () {
		Drive ();
		Object.FindObjectOfType<CityLevel> ().SetParkingPosition ();
		Play.PlayerBus.transform.rotation = GameObject.Find ("Bay").transform.rotation;
		Run ("touch Bay enter", "touch Water enter", "wait 3");
		Assert.True (Shown ("RouteFailed"));
		Assert.False (Shown ("RouteCompleted"));
		Assert.Equal (1, Pref ("1LevelNo"));
	}

	// The next level is unlocked only by winning the highest one open (one past the stored value),
	// and the sixth level stays the last; its XP is 500 x its multiplier.
	[Theory]
	[InlineData (0, 1, 2, 1, 500)]
	[InlineData (1, 1, 2, 1, 500)]
	[InlineData (5, 6, 6, 5, 1250)]
	public void LevelUpUnlocksOnlyFromTheHighestOpenLevel (int unlock, int level, int next, int unlocked, int xp) {
		PlayerPrefs.SetInt ("1_UnlockLevel", unlock);
		Drive (button: "City1_Level" + level);
		Park ();
		Assert.Equal (next, Pref ("1LevelNo"));
		Assert.Equal (unlocked, Pref ("1_UnlockLevel"));
		Assert.Equal (xp, Pref ("School_Total_XP"));
	}

	// After a win, retry replays the same level (also level 5, which moves on to the last) and
	// restart goes on to the next.
	[Theory]
	[InlineData ("RetryClick", 1, 1, 0, 1)]
	[InlineData ("RetryClick", 2, 5, 4, 5)]
	[InlineData ("RestartClick", 1, 1, 0, 2)]
	public void RetryReplaysTheLevelAndRestartGoesOn (string button, int city, int played, int unlock, int level) {
		PlayerPrefs.SetInt (city + "_UnlockLevel", unlock);
		Drive (button: "City" + city + "_Level" + played);
		Park ();
		Run ("click PlayArea." + button, "wait 0.9");
		Assert.Equal (1f, Object.FindObjectOfType<Fading> ().FadeSprite.alpha);
		Run ("wait 7");
		Assert.Equal ("City" + city + "_Day", Engine.ActiveScene);
		Assert.Equal (level, Pref (city + "LevelNo"));
		Assert.True (GameObject.Find ("Level_" + level + "(Clone)"));
	}

	// Resume or flip within the pause's half second keeps time running.
	[Theory]
	[InlineData ("ResumeClick")]
	[InlineData ("FlipVehicleClick")]
	public void QuickResumeKeepsTimeRunning (string button) {
		Drive ();
		Run ("click PlayArea.PauseClick", "wait 0.2", "click PlayArea." + button, "wait 3");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("00:03", Text ("Timer"));
	}

	// Played minutes are added once, however the run ends and is left.
	[Theory]
	[InlineData ("Career_Mode", "City1_Level1", "touch Water enter", 1, "RestartClick", 1)]
	[InlineData ("Career_Mode", "City1_Level1", "touch Water enter", 1, "HomeClick", 1)]
	[InlineData ("Career_Mode", "City1_Level1", "click PlayArea.PauseClick", 1, "RestartClick", 1)]
	[InlineData ("Free_Mode", "FreeRide_City1", "set RCC_CarControllerV3.gasInput 1", 126, "HomeClick", 3)]
	public void MinutesAreAddedOnceOnLeaving (string mode, string button, string end, int after, string leave, int minutes) {
		Drive (mode, button);
		Run ("wait 61", end, "wait " + after, "click PlayArea." + leave, "wait 1.1");
		Assert.Equal ("Loading", Engine.ActiveScene);
		Assert.Equal (minutes, Pref ("School_Total_HR"));
	}

	// The hints: sport over 80, the limiter in city 1 level 4 over 60, each gone when used.
	[Theory]
	[InlineData (3, "City1_Level1", 81, 29, "SportClick", "SportDemo")]
	[InlineData (3, "City1_Level4", 61, 30, "SpeedLimitClick", "LimitDemo")]
	public void HintsComeAndGoWhenUsed (int unlock, string level, int speed, int hand, string control, string key) {
		PlayerPrefs.SetInt ("1_UnlockLevel", unlock);
		Drive (button: level);
		Run ("set RCC_CarControllerV3.speed " + (speed - 2), "wait 0.1");
		Assert.False (Play.Hands [hand].activeSelf);
		Run ("set RCC_CarControllerV3.speed " + speed, "wait 0.1");
		Assert.True (Play.Hands [hand].activeSelf);
		Run ("click PlayArea." + control);
		Assert.False (Play.Hands [hand].activeSelf);
		Assert.NotEqual (0, Pref (key));
	}
}
