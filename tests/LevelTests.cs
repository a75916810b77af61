using System.Linq;
using DigitalRuby.WeatherMaker;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {

	/// <summary>
	/// From the menu: the mode, its panel, the level button, then the Loading screen's count.
	/// </summary>
	void PlayLevel (string mode, string button) {
		StartGame ();
		Run ("click Splash." + mode, "click Splash.Vehicle_Select", "click " + button + ".LevelClick", "wait 7");
	}

	static PlayArea Play { get { return PlayArea.instance; } }

	// A career level goes through Loading to its city scene with PlayArea on top; home goes back.
	[Fact]
	public void CareerLevelLoadsItsCityAndGoesHome () {
		PlayerPrefs.SetInt ("2_UnlockLevel", 2);
		StartGame ();
		Run ("click Splash.Career_Mode", "click Splash.Vehicle_Select", "click City2_Level3.LevelClick", "wait 1.1");
		Assert.Equal ("Loading", Engine.ActiveScene);
		Assert.NotEqual ("", Text ("Tip"));
		Run ("wait 6");
		Assert.Equal (6, Pref ("Weather"));
		Assert.Equal ("City2_Day", Engine.ActiveScene);
		Assert.Equal (new[] { "City2_Day", "PlayArea" }, Engine.LoadedScenes.Skip (Engine.LoadedScenes.Count - 2));
		// Traffic is chosen by city, run by the city's manager.
		TSTrafficSpawner traffic = Object.FindObjectOfType<TSTrafficSpawner> ();
		Assert.Equal (Play.City2_Vehicles.Select (v => v.model), traffic.cars.Select (v => v.model));
		Assert.Same (Object.FindObjectOfType<TSMainManager> (), traffic.manager);
		Run ("click PlayArea.HomeClick", "wait 1.1");
		Assert.Equal ("Loading", Engine.ActiveScene);
		Run ("wait 6");
		Assert.Equal ("Splash", Engine.ActiveScene);
	}

	// The vehicle at its start pose, the mistakes allowed and the weather preset.
	[Fact]
	public void LevelSetsUpVehicleMistakesAndWeather () {
		PlayerPrefs.SetInt ("2_UnlockLevel", 2);
		StartGame ();
		Run ("click Splash.Career_Mode", "click Splash.Vehicle_Select", "click City2_Level3.LevelClick");
		while (WeatherMakerScript.instance == null || !WeatherMakerScript.instance.ConfigurationScript.Rain)
			Engine.Frame ();
		WeatherMakerScript weather = WeatherMakerScript.instance;
		Transform car = Play.PlayerBus.transform;
		Assert.Equal ("Car_1(Clone)", car.name);
		Assert.True (Vector3.Distance (new Vector3 (358.8249f, -35.54877f, -947.5947f), car.position) < 0.001f);
		Assert.True (Vector3.Angle (Vector3.forward, car.forward) < 0.01f);
		Assert.Equal (10, Play.TargetMistakes);
		Assert.True (GameObject.Find ("Level_3(Clone)"));
		Assert.Equal (4, weather.ConfigurationScript.CloudOption);
		Assert.Equal (16.5f * 3600f, weather.DayNightScript.TimeOfDay);
		Assert.True (RenderSettings.fog);
		Engine.Run (19.9f);
		Assert.Equal (0, weather.LightningScript.Strikes);
		Engine.Run (0.2f);
		Assert.Equal (1, weather.LightningScript.Strikes);
	}

	// The steering choice starts play with the engine on and the camera on the vehicle.
	[Fact]
	public void SteeringChoiceStartsPlay () {
		PlayerPrefs.SetInt ("SchoolDrivingDemoPlayArea", 12345);
		PlayLevel ("Career_Mode", "City1_Level1");
		Assert.True (Shown ("Tutorial_0"));
		Assert.True (Play.GameOver);
		Run ("click PlayArea.Arrow", "wait 1");
		Assert.False (Play.GameOver);
		Assert.False (RCC_Settings.Instance.useSteeringWheelForSteering || RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.True (Play.RCCV3.engineRunning);
		Assert.Same (Play.RCCV3, Object.FindObjectOfType<RCC_Camera> ().playerCar);
		Assert.False (Shown ("Tutorial_0"));
	}

	[Fact]
	public void FirstRunShowsThePlayTutorial () {
		PlayLevel ("Career_Mode", "City1_Level1");
		Assert.True (Shown ("Tutorial_1"));
		Assert.True (GameObject.Find ("PlayHand_0"));
		Assert.Null (GameObject.Find ("PlayHand_1"));
	}

	// Challenges: the city of the challenge's spot, its weather, allowance and task.
	[Fact]
	public void ChallengeOpensItsCityWithItsTask () {
		PlayLevel ("Challenge_Mode", "Challenge_7");
		Assert.Equal ("Desert_2", Engine.ActiveScene);
		Assert.Equal (2, Pref ("Weather"));
		Assert.Equal (15, Play.TargetMistakes);
		Assert.Equal (Play.Vehicles.Length, Object.FindObjectOfType<TSTrafficSpawner> ().amount);
		Assert.True (Shown ("ChallengeTask"));
		Assert.Equal ("Drive Econmically !", Text ("Challenge"));
		Assert.True (GameObject.Find ("FuelBar"));
	}

	[Fact]
	public void FreeRideShowsFuelAndNoArrows () {
		PlayLevel ("Free_Mode", "FreeRide_City4");
		Assert.Equal ("Greenery_Day", Engine.ActiveScene);
		Assert.True (Play.FuelBar.transform.parent.gameObject.activeSelf);
		Assert.Empty (Object.FindObjectsOfType<Arrow> ());
	}

	[Fact]
	public void LevelBeyondTheUnlockedOneStaysShut () {
		PlayerPrefs.SetInt ("1_UnlockLevel", 1);
		PlayLevel ("Career_Mode", "City1_Level3");
		Assert.Equal ("Splash", Engine.ActiveScene);
		Run ("click City1_Level2.LevelClick", "wait 7");
		Assert.Equal ("City1_Day", Engine.ActiveScene);
	}

	// A downloaded car comes from its cached bundle, in its saved colour, and reaches PlayArea.
	[Fact]
	public void DownloadedCarComesFromItsBundle () {
		PlayerPrefs.SetInt ("Car_4Lock", 1);
		PlayerPrefs.SetInt ("4_CurrentColor", 3);
		StartGame ();
		Run ("click Splash.Career_Mode");
		for (int i = 0; i < 4; i++)
			Run ("click Splash.Vehicle_RightClick", "wait 1");
		Assert.Equal (5, Pref ("Vehicle_No"));
		Run ("click Splash.Vehicle_Select", "click City1_Level1.LevelClick", "wait 7");
		Assert.Equal ("Car_5(Clone)", Play.PlayerBus.name);
		Assert.Equal (Scenes.Palette [3], Play.PlayerBus.GetComponent<CarMaterial> ().CarColorMaterial.color);
		Assert.Same (Play.PlayerBus.GetComponent<RCC_CarControllerV3> (), Play.RCCV3);
	}

	// A car or bus whose bundle is not here yet is downloaded before it is placed.
	[Theory]
	[InlineData (0, 5, "Car_5(Clone)")]
	[InlineData (1, 2, "Bus_2(Clone)")]
	public void VehicleNotYetDownloadedIsAwaited (int type, int vehicle, string name) {
		StartGame ();
		PlayerPrefs.SetInt ("Mode", 1);
		PlayerPrefs.SetInt ("City", 1);
		PlayerPrefs.SetInt ("1LevelNo", 1);
		PlayerPrefs.SetInt ("UserVehicle", type);
		PlayerPrefs.SetInt ("Vehicle_No", vehicle);
		PlayerPrefs.SetString ("CacheURL", type == 0 ? Scenes.CarUrl (vehicle) : Scenes.BusUrl (vehicle));
		Run ("load Loading", "wait 7");
		Assert.Equal (name, Play.PlayerBus.name);
	}
}
