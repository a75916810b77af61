// What the Unity editor would hold: each scene's objects with their fields set (placeholders for
// art), the Resources prefabs and the bundles the download server stand-in serves.
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code. Register maps each scene name to a builder method in Engine.Scenes
/// and fills Engine.Resources and Engine.Bundles with prefabs. Each builder creates the scene's
/// objects and sets the public fields that the game's scripts read. RegisterLevels, called at the
/// end of Register, sets the static Car1Paint, Car9Paint and ParkPlace that the PlayArea builder
/// reads, so no scene should be loaded before Register has run.
/// </summary>
public static class Scenes {

	// Chosen here once: prices, stats, palette and download URLs of the garage.
	public static readonly int[] CarXP = { 1000, 4000, 6000, 8000, 10000, 12000, 15000, 18000, 20000 };
	/// <summary>
	/// CarCoin lines up with CarXP index by index: car index i costs CarXP[i] XP or CarCoin[i]
	/// coins. For example, index 2 is 6000 XP or 60 coins. Both have 9 entries, matching the 9
	/// slots of Splash's Cars array.
	/// </summary>
	public static readonly int[] CarCoin = { 10, 40, 60, 80, 100, 120, 150, 180, 200 };
	/// <summary>
	/// The bus prices have 5 entries each, matching the 5 slots of Splash's Bus array.
	/// </summary>
	public static readonly int[] BusXP = { 1000, 8000, 12000, 16000, 20000 };
	public static readonly int[] BusCoin = { 10, 80, 120, 160, 200 };
	/// <summary>
	/// Per-car stats indexed like CarXP, 9 entries each. They are handed to Splash as HPPower_Car,
	/// Torque_Car and Weight_Car.
	/// </summary>
	static readonly int[] HPCar = { 120, 150, 170, 190, 220, 260, 300, 340, 400 };
	static readonly int[] TorqueCar = { 200, 240, 270, 300, 340, 380, 420, 470, 520 };
	static readonly int[] WeightCar = { 1100, 1200, 1250, 1300, 1350, 1400, 1450, 1500, 1550 };
	/// <summary>
	/// Per-bus stats, 5 entries each, indexed like BusXP.
	/// </summary>
	static readonly int[] HPBus = { 250, 280, 310, 340, 380 };
	static readonly int[] TorqueBus = { 900, 1000, 1100, 1200, 1300 };
	static readonly int[] WeightBus = { 9000, 9500, 10000, 11000, 12000 };
	/// <summary>
	/// Twelve colours. Splash gets one Color_i button per entry, and PlayArea gets this same array
	/// as CarPaint, so a colour index means the same colour in the garage and in a level.
	/// </summary>
	public static readonly Color[] Palette = {
		Color.white, Color.red, Color.green, Color.blue, Color.yellow, Color.black,
		new Color (1f, 0.5f, 0f), new Color (0.5f, 0f, 0.5f), new Color (0.5f, 0.5f, 0.5f),
		new Color (0f, 1f, 1f), new Color (1f, 0f, 1f), new Color (0.6f, 0.3f, 0.1f)
	};
	// CarUrl[i] serves car i + 2, BusUrl[i] bus i + 2 (the first car and bus ship in Resources).
	public static string CarUrl (int car) {
		// The same string is used as the key in Engine.Bundles and as the entry in Splash's CarUrl
		// array. Both must come from this method, or a download lookup will find no bundle.
		return "https://downloads.example/vehicles/car" + car + ".unity3d";
	}
	public static string BusUrl (int bus) {
		// Builds the bus bundle key the same way as CarUrl, for both Engine.Bundles and Splash's
		// BusUrl array.
		return "https://downloads.example/vehicles/bus" + bus + ".unity3d";
	}

	/// <summary>
	/// The order matters. The bundle dictionaries for cars 2–9 and buses 2–5 are created here, and
	/// RegisterLevels then reads them back through Engine.Bundles[CarUrl (car)] and adds the
	/// drivable prefabs, so these loops must run before it.
	/// </summary>
	public static void Register () {
		Engine.Scenes ["Loading_Start"] = LoadingStart;
		Engine.Scenes ["Splash"] = Splash;

		// Car1 and Car9 come from Resources as garage display prefabs. Bus1 is a bare prefab
		// without a CarMaterial.
		Engine.Resources ["GarageVehicles/Car1"] = GarageCar ("Car1");
		Engine.Resources ["GarageVehicles/Car9"] = GarageCar ("Car9");
		Engine.Resources ["GarageVehicles/Bus1"] = Engine.Prefab ("Bus1");
		for (int car = 2; car <= 9; car++) {
			// Each car bundle starts with its garage prefab under "CarN.prefab". RegisterLevels
			// later adds the drivable "Car_N.prefab" to the same dictionary, so each bundle ends
			// up holding both.
			Engine.Bundles [CarUrl (car)] = new Dictionary<string, UnityEngine.Object> {
				{ "Car" + car + ".prefab", GarageCar ("Car" + car) }
			};
		}
		for (int bus = 2; bus <= 5; bus++) {
			// Same scheme for buses 2 to 5: "BusN.prefab" now, with "Bus_N.prefab" added by
			// RegisterLevels.
			Engine.Bundles [BusUrl (bus)] = new Dictionary<string, UnityEngine.Object> {
				{ "Bus" + bus + ".prefab", Engine.Prefab ("Bus" + bus) }
			};
		}
		RegisterLevels ();
	}

	/// <summary>
	/// Each call creates a new Material named after the prefab, e.g. "Car4" gives "Car4_Paint".
	/// Garage cars therefore never share a paint object with the drivable vehicles, whose materials
	/// are made in RegisterLevels.
	/// </summary>
	static GameObject GarageCar (string name) {
		GameObject car = Engine.Prefab (name);
		car.AddComponent<CarMaterial> ().CarColorMaterial = new Material { name = name + "_Paint" };
		return car;
	}

	// ---------- building blocks

	static GameObject Obj (string name, GameObject parent = null) {
		GameObject go = new GameObject (name);
		// Unity's implicit bool check skips parenting when no parent is given. SetParent with
		// false keeps the new object's local position, rotation and scale as they are instead of
		// preserving its world placement.
		if (parent)
			go.transform.SetParent (parent.transform, false);
		return go;
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component {
		// A new child object holding only the one component T. Most leaf objects in the scenes are
		// made this way.
		return Obj (name, parent).AddComponent<T> ();
	}

	static UILabel Label (string name, GameObject parent, string text = "") {
		UILabel label = Add<UILabel> (name, parent);
		// The default text is the empty string, so a label built here never starts with null text.
		label.text = text;
		return label;
	}

	// A label whose text is an I2 term.
	static UILabel TermLabel (string name, GameObject parent, string term) {
		UILabel label = Label (name, parent);
		// The label starts empty. Its Term is set on the Localize component added beside it.
		label.gameObject.AddComponent<Localize> ().Term = term;
		return label;
	}

	static T Sprite<T> (string name, GameObject parent) where T : Component {
		GameObject go = Obj (name, parent);
		// Every object made here carries both a UISprite and a UIButton. T only picks which of the
		// two is returned, e.g. Sprite<UIButton> for the controller buttons and Sprite<UISprite>
		// for the gifts. Any other T finds no component on the object.
		go.AddComponent<UISprite> ();
		go.AddComponent<UIButton> ();
		return go.GetComponent<T> ();
	}

	// A panel the code opens with a TweenScale: closed (scale 0) and tweening from 0 to 1.
	static TweenScale Popup (string name, GameObject parent) {
		// Host.Screen counts a TweenScale panel as shown when from.x is below 0.5 and the current
		// scale is above 0.5. Starting at scale 0 with the tween disabled keeps the popup out of
		// the screen list until the game plays it.
		TweenScale t = Add<TweenScale> (name, parent);
		t.from = Vector3.zero;
		t.to = Vector3.one;
		t.duration = 0.3f;
		t.transform.localScale = Vector3.zero;
		t.enabled = false;
		return t;
	}

	// The dark backdrop behind a popup.
	static TweenAlpha Blank (string name, GameObject parent) {
		GameObject go = Obj (name, parent);
		// The backdrop starts fully transparent and fades to 0.7 over 0.3 s once enabled.
		go.AddComponent<UISprite> ().alpha = 0;
		TweenAlpha t = go.AddComponent<TweenAlpha> ();
		t.from = 0;
		t.to = 0.7f;
		t.duration = 0.3f;
		t.enabled = false;
		return t;
	}

	// A panel that slides in from below.
	static TweenPosition Slide (string name, GameObject parent) {
		// Host.Screen counts a TweenPosition panel as shown within 0.5 of its end point. Starting
		// 800 below that point with the tween disabled keeps it closed until the game slides it
		// in.
		TweenPosition t = Add<TweenPosition> (name, parent);
		t.from = new Vector3 (0, -800, 0);
		t.to = Vector3.zero;
		t.duration = 0.4f;
		t.transform.localPosition = t.from;
		t.enabled = false;
		return t;
	}

	static Texture2D Art (string name) {
		// A 4×4 texture that carries only a name, which is enough for printing which picture is in
		// use.
		return new Texture2D (4, 4) { name = name };
	}

	// The startup and the level loading screens have the same fields: count, tip, bar, background.
	static void LoadingScreen (dynamic loading, GameObject ui) {
		// The loading parameter is dynamic, so these field names are resolved at run time.
		// Loading_Start and Loading must both have fields with these names and assignable types,
		// or the scene builder throws when the scene loads.
		loading.LevelText = Add<Text> ("LevelText", ui);
		Text tip = Add<Text> ("Tip", ui);
		// The tip's Localize component is added without a Term.
		tip.gameObject.AddComponent<Localize> ();
		loading.MsgPrint = tip;
		loading.LevelSCR = Add<Image> ("LevelSCR", ui);
		loading.Bg = Add<RawImage> ("Background", ui);
		loading.BG_Texture = new Texture[] { Art ("Background_1"), Art ("Background_2"), Art ("Background_3") };
	}

	// ---------- Loading_Start: the startup loading screen, the music and the ads object

	static void LoadingStart () {
		// The loading component and its labels and images all sit on the one top-level
		// "Loading_Start" object.
		GameObject ui = Obj ("Loading_Start");
		LoadingScreen (ui.AddComponent<Loading_Start> (), ui);

		GameObject sound = Obj ("forSound");
		// One object holds BGSound and all of its AudioSources. Only music, horn and beep loop,
		// and Host.Screen reports only looping sources, as "sound NAME: playing" or "stopped".
		BGSound bg = sound.AddComponent<BGSound> ();
		bg.BackGroundSound = Add<AudioSource> ("BackgroundMusic", sound);
		bg.BackGroundSound.loop = true;
		bg.ButtonSound = Add<AudioSource> ("Button", sound);
		bg.HornSound = Add<AudioSource> ("Horn", sound);
		bg.HornSound.loop = true;
		bg.BeepSound = Add<AudioSource> ("Beep", sound);
		bg.BeepSound.loop = true;
		bg.SeatBelt = Add<AudioSource> ("SeatBelt", sound);
		bg.Star = Add<AudioSource> ("Star", sound);
		bg.Congrats = Add<AudioSource> ("Congrats", sound);
		bg.GameWin = Add<AudioSource> ("GameWin", sound);
		bg.GameLoose = Add<AudioSource> ("GameLoose", sound);
		bg.GameOver = Add<AudioSource> ("GameOver", sound);
		// The scene's AudioListener sits on the same object as the sounds.
		sound.AddComponent<AudioListener> ();

		// A top-level "Ads" object carrying the app id and three ad unit ids.
		GoogleMobileAdsDemoScript ads = Add<GoogleMobileAdsDemoScript> ("Ads");
		ads.AppId = "ca-app-pub-0000000000000000~0000000000";
		ads.BannerId = "ca-app-pub-0000000000000000/0000000001";
		ads.InterstitialId = "ca-app-pub-0000000000000000/0000000002";
		ads.RewardedId = "ca-app-pub-0000000000000000/0000000003";
	}

	// ---------- Splash: the menu and the garage

	static void Splash () {
		GameObject root = Obj ("Splash");
		// Splash, FBscript and PlayServiceExample share the root object, so a click on
		// "Splash.METHOD" reaches whichever of them first has a public method of that name and
		// arity.
		Splash s = root.AddComponent<Splash> ();
		FBscript fb = root.AddComponent<FBscript> ();
		fb.DialogProfilePic = Add<Image> ("ProfilePic", root);
		PlayServiceExample play = root.AddComponent<PlayServiceExample> ();

		// Home labels
		s.XP = Label ("XP", root);
		s.Coins = Label ("Coins", root);
		s.KMTxt = Label ("KM", root);
		s.HRTxt = Label ("HR", root);
		s.LevelText = Label ("Level", root);
		s.PlayerName = Label ("PlayerName", root);
		s.Vehicle_Name = TermLabel ("Vehicle_Name", root, "Car");

		// Popups
		GameObject popups = Obj ("Popups", root);
		// Each popup except XPShop and CoinShop is paired with a backdrop named after it plus
		// "_Blank".
		s.TryAgain = Popup ("TryAgain", popups);
		s.TryAgain_Blank = Blank ("TryAgain_Blank", popups);
		s.NoInternet = Popup ("NoInternet", popups);
		s.NoInternet_Blank = Blank ("NoInternet_Blank", popups);
		s.EnoughXPAnim = Popup ("EnoughXP", popups);
		s.EnoughXPAnim_Blank = Blank ("EnoughXP_Blank", popups);
		s.EnoughCoinAnim = Popup ("EnoughCoin", popups);
		s.EnoughCoinAnim_Blank = Blank ("EnoughCoin_Blank", popups);
		s.RateUsAnim = Popup ("RateUs", popups);
		s.RateUsAnim_Blank = Blank ("RateUs_Blank", popups);
		s.LanguageAnim = Popup ("LanguagePicker", popups);
		s.LanguageAnim_Blank = Blank ("LanguagePicker_Blank", popups);
		s.XPAnim = Popup ("XPShop", popups);
		s.CoinAnim = Popup ("CoinShop", popups);

		// Settings
		GameObject settings = Obj ("Settings", root);
		// Music and Transmission show I2 terms; Metrics and Language start empty.
		s.Music_Text = TermLabel ("Music", settings, "on");
		s.Transmission_Text = TermLabel ("Transmission", settings, "AUTO");
		s.Metrices_Text = Label ("Metrics", settings);
		s.Language_Text = Label ("Language", settings);
		// Seven language names are shown in the settings.
		s.LanguageName = new[] { "English", "中文", "日本語", "한국어", "Español", "Русский", "العربية" };
		string[] controllers = { "Steering", "Arrows", "Tilt" };
		s.Controllers = new UIButton[controllers.Length];
		s.Controller_Labels = new UILabel[controllers.Length];
		// Button i and label i share an index. The label is a child of its button, and its term
		// equals the button's name, e.g. button "Arrows" gets child "Arrows_Label" with term
		// "Arrows".
		for (int i = 0; i < controllers.Length; i++) {
			s.Controllers [i] = Sprite<UIButton> (controllers [i], settings);
			s.Controller_Labels [i] = TermLabel (controllers [i] + "_Label", s.Controllers [i].gameObject, controllers [i]);
		}

		// Shop packs
		GameObject shop = Obj ("Shop", root);
		s.Coins_3500 = Sprite<UIButton> ("Coins_3500", shop);
		// The pack prices are plain label text, set here.
		s.Coins_3500Label = Label ("Coins_3500Label", s.Coins_3500.gameObject, "$1.99");
		s.Remove_Ads = Sprite<UIButton> ("Remove_Ads", shop);
		s.Remove_AdsLabel = Label ("Remove_AdsLabel", s.Remove_Ads.gameObject, "$0.99");

		// Gifts
		GameObject gifts = Obj ("Gifts", root);
		// Host.Click and touch find objects by name, so commands must use "WatchVideo_XP" and
		// "GiftCoins", not the field names WatchVideo and WatchRewardedVideo_Coin.
		s.WatchVideo = Sprite<UISprite> ("WatchVideo_XP", gifts);
		s.WatchVideo_Coin = Sprite<UISprite> ("WatchVideo_Coin", gifts);
		s.WatchRewardedVideo_Coin = Sprite<UISprite> ("GiftCoins", gifts);
		s.FBLike = Sprite<UISprite> ("FBLike", gifts);
		s.YoutubeSubscribe = Sprite<UISprite> ("YoutubeSubscribe", gifts);
		s.CoinParticle = Add<ParticleSystem> ("CoinParticle", gifts);
		s.XPParticle = Add<ParticleSystem> ("XPParticle", gifts);

		// Panels that slide in
		GameObject panels = Obj ("Panels", root);
		// Every mode panel and back arrow slides up from 800 below. LevelButtons later parents the
		// level buttons under ChooseLevel, FreeRides and Challenges.
		s.ChooseLevel = Slide ("ChooseLevel", panels);
		s.ChooseLevel_Arrow = Slide ("ChooseLevel_Arrow", panels);
		s.FreeRides = Slide ("FreeRides", panels);
		s.FreeRides_Arrow = Slide ("FreeRides_Arrow", panels);
		s.Challenges = Slide ("Challenges", panels);
		s.ChooseLevelBack = Slide ("ChooseLevelBack", panels);
		s.FreeRidesBack = Slide ("FreeRidesBack", panels);
		s.ChallangesBack = Slide ("ChallangesBack", panels);
		s.ChooseVehicleBack = Slide ("ChooseVehicleBack", panels);
		s.Exit = Slide ("Exit", panels);
		s.CoinBack = Slide ("CoinBack", panels);

		// Garage
		GameObject garage = Obj ("Garage", root);
		// Nine car slots and five bus slots, matching the nine-entry car and five-entry bus price
		// and stat arrays.
		s.Cars = new GameObject[9];
		s.Bus = new GameObject[5];
		s.HPPowerTxt = Label ("HP", garage);
		s.TorqueTxt = Label ("Torque", garage);
		s.TractionTxt = Label ("Traction", garage);
		s.WeightTxt = Label ("Weight", garage);
		s.VehicleXPTxt = Label ("Price_XP", garage);
		s.VehicleCoinTxt = Label ("Price_Coins", garage);
		// Plain objects with no components.
		s.UnlockVehicleXP = Obj ("Buy_XP", garage);
		s.UnlockCoinXP = Obj ("Buy_Coins", garage);
		s.FBShareUnlock = Obj ("FBShare", garage);
		s.Select = Obj ("Select", garage);
		s.Paint = Sprite<UISprite> ("Paint", garage);
		s.HPPower_Car = HPCar;
		s.Torque_Car = TorqueCar;
		s.Weight_Car = WeightCar;
		s.CarXP = CarXP;
		s.CarCoin = CarCoin;
		s.HPPower_Bus = HPBus;
		s.Torque_Bus = TorqueBus;
		s.Weight_Bus = WeightBus;
		s.BusXP = BusXP;
		s.BusCoin = BusCoin;
		s.Camera = Obj ("GarageCamera", garage).transform;
		// CameraController sits on the garage camera object itself.
		s.CamController = s.Camera.gameObject.AddComponent<CameraController> ();
		s.CarPos = Obj ("CarPos", garage).transform;
		// The bus spot sits higher and further back than the car spot: (0, 4, -12) against (0, 2,
		// -6).
		s.CarPos.localPosition = new Vector3 (0, 2, -6);
		s.BusPos = Obj ("BusPos", garage).transform;
		s.BusPos.localPosition = new Vector3 (0, 4, -12);

		// Downloads
		s.CarUrl = new string[8];
		// CarUrl[0] holds car 2's address and CarUrl[7] car 9's, built by the same method as the
		// Engine.Bundles keys so that they match.
		for (int i = 0; i < 8; i++)
			s.CarUrl [i] = CarUrl (i + 2);
		s.BusUrl = new string[4];
		for (int i = 0; i < 4; i++)
			s.BusUrl [i] = BusUrl (i + 2);
		// The List copies nine nulls, giving Count 9 with every index already valid before any car
		// is loaded. Bus_Array likewise gets five.
		s.Cars_Array = new List<GameObject> (new GameObject[9]);
		s.Bus_Array = new List<GameObject> (new GameObject[5]);
		s.LeftB = Sprite<UIButton> ("Left", garage);
		s.RightB = Sprite<UIButton> ("Right", garage);
		s.loadingObj = Obj ("LoadingObj", garage);
		s.loadingText = Add<Text> ("LoadingText", s.loadingObj);
		// The loading text and the progress bar start inactive.
		s.loadingObj.SetActive (false);
		s.progressObject = Obj ("Progress", garage);
		s.progressBar = Add<Image> ("ProgressBar", s.progressObject);
		s.progresstext = Add<Text> ("ProgressText", s.progressObject);
		s.progressObject.SetActive (false);

		// Paint
		GameObject paint = Obj ("PaintPanel", root);
		// The paint panel's UIPanel gets depth 1.
		s.Color_BG = paint.AddComponent<UIPanel> ();
		s.Color_BG.depth = 1;
		s.PaintXP = Sprite<UISprite> ("Paint_XP", paint);
		s.PaintXP_Lbl = Label ("Paint_XP_Price", s.PaintXP.gameObject);
		s.PaintCoin = Sprite<UISprite> ("Paint_Coins", paint);
		s.PaintCoin_Lbl = Label ("Paint_Coins_Price", s.PaintCoin.gameObject);
		CarPaint palette = Add<CarPaint> ("Palette", paint);
		palette.Color = new GameObject[Palette.Length];
		// Button i gets Palette[i] and a UICenterOnClick, and palette.Color[i] is that button's
		// object. Indices match Palette and PlayArea's CarPaint.
		for (int i = 0; i < Palette.Length; i++) {
			UISprite button = Sprite<UISprite> ("Color_" + i, palette.gameObject);
			button.color = Palette [i];
			button.gameObject.AddComponent<UICenterOnClick> ();
			palette.Color [i] = button.gameObject;
		}

		// Menu tutorial: one collider and hand a step
		GameObject demo = Obj ("Tutorial", root);
		string[] steps = { "Demo_Career", "Demo_Select", "Demo_City", "Demo_Level" };
		s.Buttons = new BoxCollider[steps.Length];
		s.Hands = new GameObject[steps.Length];
		// Buttons[i] and Hands[i] belong to the same step, e.g. index 2 is the "Demo_City"
		// collider and "Hand_2".
		for (int i = 0; i < steps.Length; i++) {
			s.Buttons [i] = Add<BoxCollider> (steps [i], demo);
			s.Hands [i] = Obj ("Hand_" + i, demo);
		}
		// Two more tutorial colliders, kept apart from the four steps.
		s.NotUsed = new[] { Add<BoxCollider> ("Demo_Settings", demo), Add<BoxCollider> ("Demo_Gifts", demo) };
		s.DemoButton = Obj ("ShowTutorial", demo);

		// More-games icons, one shown at random
		s.Icons = new GameObject[3];
		// All three icons start inactive.
		for (int i = 0; i < 3; i++) {
			s.Icons [i] = Obj ("Icon_" + i, root);
			s.Icons [i].SetActive (false);
		}

		// Google Play saves and boards
		play.GameName = "SchoolDriving";
		play.Icon = Art ("SaveIcon");
		// In each pair, the field without "_1" holds the backdrop and the "_1" field holds the
		// popup.
		play.ScoreSumit = Blank ("ScoreSubmit_Blank", popups);
		play.ScoreSumit_1 = Popup ("ScoreSubmit", popups);
		play.GameSaved = Blank ("GameSaved_Blank", popups);
		play.GameSaved_1 = Popup ("GameSaved", popups);
		play.GameLoaded = Blank ("GameLoaded_Blank", popups);
		play.GameLoaded_1 = Popup ("GameLoaded", popups);
		play.NotConnected = Blank ("NotConnected_Blank", popups);
		play.NotConnected_1 = Popup ("NotConnected", popups);
		play.Loading = Blank ("SaveLoading", popups);
		// A looping spin of -360 degrees around z, kept inactive until shown.
		play.Round = Add<TweenRotation> ("Round", popups);
		play.Round.to = new Vector3 (0, 0, -360);
		play.Round.style = UITweener.Style.Loop;
		play.Round.gameObject.SetActive (false);

		// Must run after the Slide panels exist, because it parents the buttons under ChooseLevel,
		// FreeRides and Challenges.
		LevelButtons (s);

		// The fade before a level loads
		Fading fade = Add<Fading> ("Fade", root);
		fade.FadeSprite = fade.gameObject.AddComponent<UISprite> ();
		// The fade sprite starts transparent.
		fade.FadeSprite.alpha = 0;
	}

	// ---------- Levels: Loading, PlayArea and the city scenes

	// The city scenes Loading picks, by city and weather (night or day).
	public static readonly string[] CityScenes = {
		"City1_01", "City1_Day", "City2_Night", "City2_Day", "Desert", "Desert _Day",
		"Greenery", "Greenery_Day", "Desert_2", "Desert_2_Day", "Snow", "Snow_Day"
	};
	// Chosen here once: the city each challenge's spot lies in, and the challenges' XP.
	public static readonly int[] ChallengeCity = { 1, 2, 3, 3, 1, 2, 5, 2 };
	/// <summary>
	/// Eight entries, one per challenge, handed to PlayArea as ChallengeScore.
	/// </summary>
	static readonly int[] ChallengeScore = { 800, 900, 1000, 1100, 1200, 1300, 1400, 1500 };
	/// <summary>
	/// Each arrow set holds six arrows, "0" to "5".
	/// </summary>
	const int ArrowsALevel = 6;
	// The paint of the two cars that ship in Resources, shared by their prefabs and PlayArea.
	static Material Car1Paint, Car9Paint;
	/// <summary>
	/// Made once in RegisterLevels and handed to every PlayArea's CityLevel.
	/// </summary>
	static GameObject ParkPlace;

	static void RegisterLevels () {
		// Every city scene name maps to the same City builder, so all twelve city scenes get
		// identical objects.
		Engine.Scenes ["Loading"] = Loading;
		Engine.Scenes ["PlayArea"] = PlayArea;
		foreach (string city in CityScenes)
			Engine.Scenes [city] = City;
		Engine.Scenes ["WeatherMakerDemoScene2D"] = WeatherMakerDemo2D;
		// Made once and used twice: as the paint of the Car_1 and Car_9 prefabs, and in PlayArea's
		// Carmat, so both refer to the same Material objects.
		Car1Paint = new Material { name = "Car_1_Paint" };
		Car9Paint = new Material { name = "Car_9_Paint" };
		Engine.Resources ["Car/Car_1"] = Vehicle ("Car_1", Car1Paint);
		Engine.Resources ["Car/Car_9"] = Vehicle ("Car_9", Car9Paint);
		Engine.Resources ["Bus/Bus_1"] = Vehicle ("Bus_1", null);
		for (int car = 2; car <= 9; car++)
			Engine.Bundles [CarUrl (car)] ["Car_" + car + ".prefab"] = Vehicle ("Car_" + car, new Material { name = "Car_" + car + "_Paint" });
		for (int bus = 2; bus <= 5; bus++)
			Engine.Bundles [BusUrl (bus)] ["Bus_" + bus + ".prefab"] = Vehicle ("Bus_" + bus, null);
		// 6 cities × 6 levels give 36 arrow sets, keyed like "Arrows/City_3/Level_2".
		for (int city = 1; city <= 6; city++)
			for (int level = 1; level <= 6; level++)
				Engine.Resources ["Arrows/City_" + city + "/Level_" + level] = ArrowSet ("Level_" + level);
		for (int n = 1; n <= 8; n++)
			Engine.Resources ["Arrows/Challenges/Challenge_" + n] = ArrowSet ("Challenge_" + n);
		ParkPlace = Engine.Prefab ("ParkPlace");
		// The bay is a trigger tagged "ParkingPlace" inside the ParkPlace prefab.
		Zone ("Bay", "ParkingPlace", ParkPlace);
	}

	// A drivable vehicle: the RCC controller, its body, the parking sensor and the GameWin trigger.
	static GameObject Vehicle (string name, Material paint) {
		GameObject v = Engine.Prefab (name);
		v.AddComponent<Rigidbody> ();
		Collider body = v.AddComponent<BoxCollider> ();
		RCC_CarControllerV3 rcc = v.AddComponent<RCC_CarControllerV3> ();
		// The top speed follows the name prefix: "Bus_2" gets 100 and "Car_4" gets 160.
		rcc.maxspeed = name.StartsWith ("Bus") ? 100 : 160;
		VehicleDrive drive = v.AddComponent<VehicleDrive> ();
		// Two headlights, each with a Light, both starting inactive.
		drive.HeadLight = new[] { Obj ("HeadLight_L", v), Obj ("HeadLight_R", v) };
		foreach (GameObject light in drive.HeadLight) {
			light.AddComponent<Light> ();
			light.SetActive (false);
		}
		drive.Wipers = new[] { Add<Animator> ("Wiper", v) };
		drive.RPMNeedle = Obj ("RPMNeedle", v);
		drive.KMNeedle = Obj ("KMNeedle", v);
		// The sensor child holds a trigger BoxCollider and a Detector. The Detector is pointed
		// back at the vehicle's transform and body collider, with two ray origins under the
		// sensor.
		GameObject sensor = Obj ("Sensor", v);
		BoxCollider sensorTrigger = sensor.AddComponent<BoxCollider> ();
		sensorTrigger.isTrigger = true;
		drive.SenorTrigger = sensorTrigger;
		Detector detector = sensor.AddComponent<Detector> ();
		detector.Player = v.transform;
		detector.Player_Col = body;
		detector.LeftRay = Obj ("LeftRay", sensor).transform;
		detector.RightRay = Obj ("RightRay", sensor).transform;
		// The GameWin trigger is an untagged child zone of the vehicle.
		Zone ("GameWin", "Untagged", v).AddComponent<GameWin> ();
		// Cars always get a paint and buses always get null here, so a null paint selects the bus
		// dashboard instead of a CarMaterial.
		if (paint != null)
			v.AddComponent<CarMaterial> ().CarColorMaterial = paint;
		else
			BusInterior (v);
		return v;
	}

	// The bus dashboard: needles and lamps that follow the player's bus.
	static void BusInterior (GameObject bus) {
		Bus_Interior dash = Add<Bus_Interior> ("Interior", bus);
		// Each bus gets its own dashboard needles and four new lamp Materials.
		dash.RPMNeedle = Obj ("Interior_RPMNeedle", dash.gameObject);
		dash.KMHNeedle = Obj ("Interior_KMHNeedle", dash.gameObject);
		dash.LeftIndicator = new Material { name = "LeftIndicator" };
		dash.RightIndicator = new Material { name = "RightIndicator" };
		dash.ParkLight = new Material { name = "ParkLight" };
		dash.Headlight = new Material { name = "Headlight" };
	}

	// Guide arrows "0", "1", ... each a trigger tagged "Arrow", shown by the Arrow script.
	static GameObject ArrowSet (string name) {
		// Arrow i and tex.Mat[i] are the same object. Each gets its own "Arrow" material and
		// starts inactive.
		GameObject set = Engine.Prefab (name);
		Arrow arrow = set.AddComponent<Arrow> ();
		ArrowTex tex = set.AddComponent<ArrowTex> ();
		arrow.Arrows = new GameObject[ArrowsALevel];
		tex.Mat = new MeshRenderer[ArrowsALevel];
		for (int i = 0; i < ArrowsALevel; i++) {
			arrow.Arrows [i] = Zone (i.ToString (), "Arrow", set);
			tex.Mat [i] = arrow.Arrows [i].AddComponent<MeshRenderer> ();
			tex.Mat [i].sharedMaterial = new Material { name = "Arrow" };
			arrow.Arrows [i].SetActive (false);
		}
		return set;
	}

	// A trigger zone with a tag.
	static GameObject Zone (string name, string tag, GameObject parent = null) {
		// Every zone is a trigger BoxCollider carrying the given tag.
		GameObject zone = Obj (name, parent);
		zone.tag = tag;
		zone.AddComponent<BoxCollider> ().isTrigger = true;
		return zone;
	}

	static void Loading () {
		GameObject ui = Obj ("Loading");
		// The level loading screen uses the same fields as the startup one, plus a spinner set to
		// -180.
		LoadingScreen (ui.AddComponent<Loading> (), ui);
		Add<RotateBus> ("Spinner", ui).RotationValue = -180;
	}

	// The Weather Maker 2D demo: an orthographic main camera that the arrow keys move.
	static void WeatherMakerDemo2D () {
		GameObject cam = Obj ("Main Camera");
		// Unity's Camera.main finds only a camera tagged "MainCamera".
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera> ();
		camera.orthographic = true;
		camera.orthographicSize = 5;
		Add<DigitalRuby.WeatherMaker.WeatherMakerDemoScript2D> ("Demo");
	}

	// A HUD widget under its own parent panel.
	static UISprite Widget (string name, GameObject hud, string spriteName = "") {
		// The sprite is nested under its own "NAME_Panel" parent, e.g. "Wiper_Panel" then "Wiper".
		// Each widget also gets a UIButton.
		UISprite sprite = Add<UISprite> (name, Obj (name + "_Panel", hud));
		sprite.spriteName = spriteName;
		sprite.gameObject.AddComponent<UIButton> ();
		return sprite;
	}

	// A result or tutorial panel: a TweenScale popup under its own parent, which starts hidden.
	static TweenScale Panel (string name, GameObject parent) {
		// The parent starts inactive, so the popup is inactive in the hierarchy. GameObject.Find,
		// and with it Host's click and touch commands, cannot reach it until the parent is
		// activated.
		GameObject panel = Obj (name + "_Panel", parent);
		TweenScale popup = Popup (name, panel);
		panel.SetActive (false);
		return popup;
	}

	static TweenColor Blink (UISprite sprite) {
		// Ping-pongs between white and orange every 0.5 s, disabled until the game starts it.
		TweenColor t = sprite.gameObject.AddComponent<TweenColor> ();
		t.from = Color.white;
		t.to = new Color (1f, 0.5f, 0f);
		t.duration = 0.5f;
		t.style = UITweener.Style.PingPong;
		t.enabled = false;
		return t;
	}

	static void PlayArea () {
		GameObject root = Obj ("PlayArea");
		// PlayArea, CityLevel and Fading share the root object.
		PlayArea pa = root.AddComponent<PlayArea> ();
		CityLevel level = root.AddComponent<CityLevel> ();
		Fading fade = root.AddComponent<Fading> ();
		fade.FadeSprite = Add<UISprite> ("Fade", root);
		fade.FadeSprite.alpha = 0;
		// CityLevel gets the shared ParkPlace prefab. Rain and Snow are top-level objects that
		// start inactive.
		level.ParkPlace = ParkPlace;
		level.Rain = Obj ("Rain");
		level.Rain.SetActive (false);
		level.Snow = Obj ("Snow");
		level.Snow.SetActive (false);
		level.Water = new Material { name = "Water" };

		// The RCC camera rig follows the car; the player's camera under it is the one that shakes.
		GameObject rig = Obj ("RCCCamera");
		// The camera tagged MainCamera is a child of the rig. Camera_Vibrate on it holds the rig's
		// wall-clip component, and its shakeDuration starts at 0.
		rig.AddComponent<RCC_Camera> ();
		RCC_ProtectCameraFromWallClip clip = rig.AddComponent<RCC_ProtectCameraFromWallClip> ();
		GameObject cam = Obj ("Camera", rig);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		pa.CV = cam.AddComponent<Camera_Vibrate> ();
		pa.CV.RccPro = clip;
		pa.CV.shakeDuration = 0;

		pa.Traffic = Add<TSTrafficSpawner> ("TrafficSpawner");
		// Each Traffic call makes new prefabs, so the Sedan in the City1 list and the one in the
		// City2 list are separate objects.
		pa.City1_Vehicles = Traffic ("Sedan", "Taxi", "Van");
		pa.City2_Vehicles = Traffic ("Sedan", "Truck");
		pa.Vehicles = Traffic ("Jeep", "Pickup", "Truck", "Van");
		pa.AQ = Add<net.krej.AutoQualityChooser.AutoQualityChooser> ("AutoQuality");
		pa.CarPaint = Palette;
		// Index 0 is Car_1's paint and index 1 is Car_9's, the same Materials those prefabs carry.
		pa.Carmat = new[] { Car1Paint, Car9Paint };
		pa.ChallengeScore = ChallengeScore;

		// HUD
		GameObject hud = Obj ("HUD", root);
		// The HUD root doubles as PlayAreaMenu.
		pa.PlayAreaMenu = hud;
		pa.XPTxt = Label ("XP", hud);
		pa.TimerTxt = Label ("Timer", hud);
		pa.KMHTxt = Label ("KMH", hud);
		pa.MeterBox = Obj ("MeterBox", hud);
		// InteriorBox holds the interior XP, timer and speed labels and two sliding interior
		// sprites.
		pa.InteriorBox = Obj ("InteriorBox", hud);
		pa.Interior_XPTxt = Label ("Interior_XP", pa.InteriorBox);
		pa.Interior_TimerTxt = Label ("Interior_Timer", pa.InteriorBox);
		pa.Interior_KMHTxt = Label ("Interior_KMH", pa.InteriorBox);
		pa.InteriorSprites = new[] { Slide ("Interior_Dashboard", pa.InteriorBox), Slide ("Interior_Wheel", pa.InteriorBox) };
		pa.T_Lights = Obj ("T_Lights", hud);
		// The traffic light sprites are ordered red, yellow, green.
		pa.TrafficLights = new[] { Add<UISprite> ("T_Red", pa.T_Lights), Add<UISprite> ("T_Yellow", pa.T_Lights), Add<UISprite> ("T_Green", pa.T_Lights) };
		pa.Wiper = Widget ("Wiper", hud, "wiper");
		pa.AutoStart = Widget ("AutoStart", hud, "start stop");
		pa.SeatBelt = Widget ("SeatBelt", hud);
		pa.Seatbelt_MeterBox = Widget ("Seatbelt_MeterBox", hud);
		pa.HeadLight = Widget ("HeadLight", hud, "switch 1");
		pa.GearBoxImg = Widget ("GearBox", hud, "gear box");
		pa.GearButton = Widget ("GearButton", hud);
		pa.BrakeLights = Widget ("BrakeLights", hud);
		pa.Sport = Widget ("Sport", hud, "start stop");
		pa.SpeedLimit = Widget ("SpeedLimit", hud, "car speed limit BT 1");
		pa.FuelBar = Widget ("FuelBar", hud);
		pa.Left_Indicator_Sprite = Widget ("Left_Indicator", hud, "left arrow 1");
		pa.Right_Indicator_Sprite = Widget ("Right_Indicator", hud, "ri8 arrow 1");
		// The indicators and brake lights blink through a TweenColor on their widget sprites.
		pa.Left_Indicator = Blink (pa.Left_Indicator_Sprite);
		pa.Right_Indicator = Blink (pa.Right_Indicator_Sprite);
		pa.Brake_Lights = Blink (pa.BrakeLights);
		// Front and back distance readouts, each with a label and left and right sprites.
		pa.Dis_Front = Obj ("Dis_Front", hud);
		pa.Front_dis = Label ("Front_dis", pa.Dis_Front);
		pa.Front_Left = Add<UISprite> ("Front_Left", pa.Dis_Front);
		pa.Front_Right = Add<UISprite> ("Front_Right", pa.Dis_Front);
		pa.Dis_Back = Obj ("Dis_Back", hud);
		pa.Back_dis = Label ("Back_dis", pa.Dis_Back);
		pa.Back_Left = Add<UISprite> ("Back_Left", pa.Dis_Back);
		pa.Back_Right = Add<UISprite> ("Back_Right", pa.Dis_Back);
		pa.TurnAround = Popup ("TurnAround", hud);

		// Messages, played one at a time by their Animation
		string[] messages = {
			"Fasten your seatbelt! -100 XP", "Seatbelt on +250 XP", "Solid line crossed -50 XP",
			"Red light -100 XP", "Green light +200 XP", "No indicator -20 XP", "Indicator used +100 XP",
			"Crash -100 XP", "Over 45 -30 XP", "Over 60 -30 XP", "Over 75 -30 XP", "Careful!",
			"Off road -200 XP"
		};
		GameObject msgs = Obj ("Messages", hud);
		// Alpha 0 keeps these labels out of Host.Screen's label list. Host.PrintChanges instead
		// prints "message: TEXT" for each new entry in the label's Animation.Played.
		pa.MspPrint = new UILabel[messages.Length];
		for (int i = 0; i < messages.Length; i++) {
			pa.MspPrint [i] = Label ("Msg_" + i, msgs, messages [i]);
			pa.MspPrint [i].alpha = 0;
			pa.MspPrint [i].gameObject.AddComponent<Animation> ();
		}

		// Panels
		GameObject panels = Obj ("Panels", root);
		pa.PauseMenu = Panel ("Pause", panels);
		pa.LowFuelOver = Panel ("FuelOver", panels);
		// The refuel video button sits inside the fuel-over popup.
		pa.WatchVideoRefuel = Sprite<UISprite> ("Refuel_Video", pa.LowFuelOver.gameObject);
		pa.RouteCompleted = Panel ("RouteCompleted", panels);
		// The result labels, task label, video button and particles are children of the completed
		// popup.
		GameObject done = pa.RouteCompleted.gameObject;
		pa.MistakesTxt = Label ("Mistakes", done);
		pa.TotalXpTxt = Label ("TotalXP", done);
		pa.TotalTimeTxt = Label ("TotalTime", done);
		pa.LevelNoTxt = Label ("LevelNo", done);
		pa.Label_Task = TermLabel ("Task", done, "Level");
		pa.WatchVideoDoubleXP = Sprite<UISprite> ("DoubleXP_Video", done);
		pa.EarnXP = Add<ParticleSystem> ("EarnXP", done);
		pa.Stars = new UISprite[3];
		// Each star scales from 0 like a popup, so Host.Screen reports it as "panel Star_N: shown"
		// once its scale passes 0.5.
		for (int i = 0; i < 3; i++) {
			pa.Stars [i] = Add<UISprite> ("Star_" + (i + 1), done);
			TweenScale star = pa.Stars [i].gameObject.AddComponent<TweenScale> ();
			star.from = Vector3.zero;
			star.to = Vector3.one;
			star.duration = 0.3f;
			star.transform.localScale = Vector3.zero;
			star.enabled = false;
		}
		pa.RouteFailed = Panel ("RouteFailed", panels);
		// The failed panel's labels mirror the completed panel's first three.
		pa.Failed_MistakesTxt = Label ("Failed_Mistakes", pa.RouteFailed.gameObject);
		pa.Failed_TotalXpTxt = Label ("Failed_TotalXP", pa.RouteFailed.gameObject);
		pa.Failed_TotalTimeTxt = Label ("Failed_TotalTime", pa.RouteFailed.gameObject);
		pa.NoInternetAnim = Panel ("NoInternet", panels);
		// The backdrop goes under the popup's inactive "NoInternet_Panel" parent, so it is hidden
		// along with the popup.
		pa.NoInternetAnimBG = Blank ("NoInternet_Blank", pa.NoInternetAnim.transform.parent.gameObject);
		GameObject challenge = Obj ("Challenge_Panel", panels);
		pa.Challeges = Popup ("ChallengeTask", challenge);
		pa.ChallegesAnimBG = Blank ("ChallengeTask_Blank", challenge);
		pa.Challenge_Label = TermLabel ("Challenge", pa.Challeges.gameObject, "");
		// The challenge popup, its backdrop and label start inactive through their parent.
		challenge.SetActive (false);
		pa.TryAgain = Popup ("TryAgain", panels);
		pa.TryAgain_Blank = Blank ("TryAgain_Blank", panels);
		pa.TutorialMenu = new TweenScale[4];
		// Four tutorial panels, each hidden under its own parent.
		for (int i = 0; i < pa.TutorialMenu.Length; i++)
			pa.TutorialMenu [i] = Panel ("Tutorial_" + i, panels);

		// Play tutorial: 29 steps, one collider and hand a step, and three later hints
		GameObject demo = Obj ("PlayTutorial", root);
		pa.Buttons = new BoxCollider[29];
		for (int i = 0; i < pa.Buttons.Length; i++)
			pa.Buttons [i] = Add<BoxCollider> ("PlayDemo_" + i, demo);
		// Hands 0 to 28 pair with Buttons by index. Hands 29 to 31 have no collider.
		pa.Hands = new GameObject[32];
		for (int i = 0; i < pa.Hands.Length; i++)
			pa.Hands [i] = Obj ("PlayHand_" + i, demo);
		pa.NotUsed = new[] { Add<BoxCollider> ("PlayDemo_Pause", demo), Add<BoxCollider> ("PlayDemo_Camera", demo) };
	}

	static TSTrafficSpawner.TSSpawnVehicles[] Traffic (params string[] models) {
		// Each model becomes a new prefab named "Traffic_MODEL".
		var cars = new TSTrafficSpawner.TSSpawnVehicles[models.Length];
		for (int i = 0; i < models.Length; i++)
			cars [i] = new TSTrafficSpawner.TSSpawnVehicles { model = Engine.Prefab ("Traffic_" + models [i]) };
		return cars;
	}

	// One builder for every city scene: traffic, Weather Maker and the level's zones.
	static void City () {
		// Each city scene gets its own traffic manager and Weather Maker objects.
		Add<TSMainManager> ("TrafficManager");
		GameObject weather = Obj ("WeatherMaker");
		weather.AddComponent<DigitalRuby.WeatherMaker.WeatherMakerScript> ();
		// The sky sphere's Moon and the configuration's CloudDropdown are children of the weather
		// object.
		Add<DigitalRuby.WeatherMaker.WeatherMakerSkySphereScript> ("SkySphere", weather).Moon = Obj ("Moon", weather);
		Add<DigitalRuby.WeatherMaker.WeatherMakerConfigurationScript> ("Configuration", weather).CloudDropdown = Add<Dropdown> ("CloudDropdown", weather);
		Add<DigitalRuby.WeatherMaker.WeatherMakerDayNightCycleScript> ("DayNight", weather);
		Add<DigitalRuby.WeatherMaker.WeatherMakerThunderAndLightningScript> ("Lightning", weather);

		GameObject zones = Obj ("Zones");
		// Each tag equals the zone's name, except "SolidLine", which is tagged "Solid Line".
		Zone ("Limit30", "Limit30", zones);
		Zone ("Limit45", "Limit45", zones);
		Zone ("Limit60", "Limit60", zones);
		Zone ("Blinker", "Blinker", zones);
		Zone ("OffRoad", "OffRoad", zones);
		Zone ("SolidLine", "Solid Line", zones);
		Zone ("Water", "Water", zones);
		TrafficLight ("RedLight", TSTrafficLight.LightType.Red, zones);
		TrafficLight ("GreenLight", TSTrafficLight.LightType.Green, zones);
		// The wall is a solid collider, not a trigger. The obstacle is an untagged trigger.
		Obj ("Wall", zones).AddComponent<BoxCollider> ();
		Zone ("Obstacle", "Untagged", zones);

		// Free-ride props: a deer that runs when the player drives into its trigger facing its
		// way, and the rock that sends it back.
		// The deer stands under its turned trigger, facing its way, and the rock stands 12 m ahead.
		GameObject trigger = Zone ("DeerTrigger", "Deer");
		// The trigger is turned 180° about y. Setting the deer's position sets its world position,
		// not one relative to the trigger.
		trigger.transform.rotation = Quaternion.Euler (0, 180, 0);
		DeerRun deer = Add<DeerRun> ("Deer", trigger);
		deer.transform.position = new Vector3 (8, 0, 10);
		deer.speed = 4;
		deer.gameObject.AddComponent<Animation> ();
		deer.gameObject.AddComponent<BoxCollider> ();
		// The trigger drives a one-element array holding just this deer.
		trigger.AddComponent<DeerTrigger> ().Deers = new[] { deer };
		Obj ("Rock").AddComponent<BoxCollider> ().transform.position = new Vector3 (8, 0, -2);

		// The bicycle moves with TSSimpleCar and animates a bike Animator and a child rider
		// Animator.
		GameObject bicycle = Obj ("Bicycle");
		bicycle.AddComponent<TSSimpleCar> ();
		Bicycle ride = bicycle.AddComponent<Bicycle> ();
		ride.Bicycle_Anim = bicycle.AddComponent<Animator> ();
		ride.Character_Anim = Add<Animator> ("Rider", bicycle);

		Add<DigitalRuby.WeatherMaker.WeatherMakerBillboardScript> ("Billboard");
	}

	// A traffic light showing one colour: its zone arms the check, its signal line judges it.
	static void TrafficLight (string name, TSTrafficLight.LightType shown, GameObject parent) {
		TSTrafficLight light = Add<TSTrafficLight> (name, parent);
		// Every light has red, yellow and green entries in that order.
		light.lights = new[] {
			new TSTrafficLight.TSLight { lightType = TSTrafficLight.LightType.Red },
			new TSTrafficLight.TSLight { lightType = TSTrafficLight.LightType.Yellow },
			new TSTrafficLight.TSLight { lightType = TSTrafficLight.LightType.Green }
		};
		// lightToPlay takes the enum's integer value. It picks the intended entry only as far as
		// that value matches the Red, Yellow, Green order of the array.
		light.lightToPlay = (int)shown;
		// The zone is tagged "TrafficLight" and the signal line "BrakeSignal", both children of
		// the light.
		Zone (name + "_Zone", "TrafficLight", light.gameObject);
		Zone (name + "_Signal", "BrakeSignal", light.gameObject);
	}

	// The level, challenge and free-ride buttons of the mode panels.
	static void LevelButtons (Splash s) {
		for (int city = 1; city <= 6; city++) {
			for (int level = 1; level <= 6; level++) {
				// 36 level buttons named like "City2_Level5" under ChooseLevel, with City and
				// Level set.
				LevelSelect button = Add<LevelSelect> ("City" + city + "_Level" + level, s.ChooseLevel.gameObject);
				button.City = city;
				button.Level = level;
			}
			// One free-ride button per city, with only City set.
			Add<LevelSelect> ("FreeRide_City" + city, s.FreeRides.gameObject).City = city;
		}
		for (int n = 1; n <= 8; n++) {
			// Challenge n's button gets Challenge n and its city from ChallengeCity, e.g.
			// "Challenge_4" gets city 3.
			LevelSelect button = Add<LevelSelect> ("Challenge_" + n, s.Challenges.gameObject);
			button.Challenge = n;
			button.City = ChallengeCity [n - 1];
		}
	}
}
