using System.Linq;
using GoogleMobileAds.Api;
using I2.Loc;
using UnityEngine;
using Xunit;

/// <summary>
/// The Splash menu's settings, garage, paint, navigation, gifts, tutorial and packs.
/// </summary>
public class MenuTests : GameTest {

	static readonly Color Yellow = new Color32 (255, 211, 0, 255);

	static Splash S { get { return Object.FindObjectOfType<Splash> (); } }

	static bool Active (string name) {
		return GameObject.Find (name);
	}

	static Color CarColour (int car) {
		return S.Cars_Array [car].GetComponent<CarMaterial> ().CarColorMaterial.color;
	}

	// The garage, stepped right so many times, each download let finish.
	void ToCar (int car) {
		Run ("click Splash.Career_Mode");
		for (int i = 0; i < car; i++)
			Run ("click Splash.Vehicle_RightClick", "wait 1");
	}

	// Language clamps at both ends; transmission, units, music and name; all come back.
	[Fact]
	public void SettingsAreSavedAndComeBackOnRestart () {
		StartGame ();
		Run ("click Splash.SpanishClick");
		Assert.Equal (("Español", "es"), (Text ("Language"), LocalizationManager.CurrentLanguageCode));
		for (int i = 0; i < 7; i++)
			Run ("click Splash.LanguageLeftClick");
		Assert.Equal (("English", "en", 0), (Text ("Language"), LocalizationManager.CurrentLanguageCode, Pref ("Current_Language")));
		for (int i = 0; i < 7; i++)
			Run ("click Splash.LanguageRightClick");
		Assert.Equal (("العربية", "ar", 6), (Text ("Language"), LocalizationManager.CurrentLanguageCode, Pref ("Current_Language")));
		Run ("click Splash.TransmissionRight", "click Splash.MetricesLeftClick", "click Splash.musicOnOff");
		Run ("type PlayerName Ann", "click Splash.SetPlayerName");
		Assert.False (RCC_Settings.Instance.useAutomaticGear);
		Assert.Equal (RCC_Settings.Units.KMH, RCC_Settings.Instance.units);

		Run ("load Splash", "wait 1");
		Assert.Equal (new[] { "العربية", "manual", "KPH", "Ann" },
			new[] { "Language", "Transmission", "Metrics", "PlayerName" }.Select (Text));
		Assert.Equal ("OFF", Text ("Music"));
		Assert.False (GameObject.Find ("forSound").GetComponent<BGSound> ().BackGroundSound.isPlaying);
		// A language button's choice comes back too, and left/right step on from it.
		Run ("click Splash.KoreanClick", "load Splash", "wait 1");
		Assert.Equal ("한국어", Text ("Language"));
		Run ("click Splash.LanguageLeftClick");
		Assert.Equal ("日本語", Text ("Language"));
	}

	// The music starts with a new run unless the player turned it off.
	[Fact]
	public void MusicFollowsItsSettingOverARestart () {
		StartGame ();
		Restart ();
		Assert.True (GameObject.Find ("forSound").GetComponent<BGSound> ().BackGroundSound.isPlaying);
		Run ("click Splash.musicOnOff");
		Restart ();
		Assert.False (GameObject.Find ("forSound").GetComponent<BGSound> ().BackGroundSound.isPlaying);
		Assert.Equal ("OFF", Text ("Music"));
	}

	// The steering choice sets RCC_Settings and is highlighted, also after a restart.
	[Theory]
	[InlineData ("SteeringClick", "Steering", false, true)]
	[InlineData ("ArrowClick", "Arrows", false, false)]
	[InlineData ("TiltClick", "Tilt", true, false)]
	public void SteeringChoiceSetsRCCAndIsHighlighted (string click, string button, bool tilt, bool wheel) {
		StartGame ();
		Run ("click Splash.TiltClick", "click Splash.ArrowClick", "click Splash." + click, "load Splash", "wait 1");
		Assert.Equal (tilt, RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.Equal (wheel, RCC_Settings.Instance.useSteeringWheelForSteering);
		foreach (string b in new[] { "Steering", "Arrows", "Tilt" }) {
			Assert.Equal (b == button ? Yellow : Color.white, GameObject.Find (b + "_Label").GetComponent<UILabel> ().color);
			Assert.Equal (b == button ? Yellow : Color.white, GameObject.Find (b).GetComponent<UISprite> ().color);
		}
	}

	// Left from car 0 wraps to car 8 (not owned: buy buttons), right from car 8 back to car 0.
	[Fact]
	public void GarageWrapsBetweenTheLastAndFirstCar () {
		StartGame ();
		Run ("click Splash.Career_Mode", "click Splash.Vehicle_LeftClick");
		Assert.Equal (new[] { "400 HP", "20,000 XP", "200" }, new[] { "HP", "Price_XP", "Price_Coins" }.Select (Text));
		Assert.True (Active ("Buy_XP") && Active ("Buy_Coins") && !Active ("Select"));
		Run ("click Splash.Vehicle_RightClick");
		Assert.Equal ("120 HP", Text ("HP"));
		Assert.Equal (1, Pref ("Vehicle_No"));
		Assert.True (Active ("Select") && Active ("Paint") && !Active ("Buy_XP"));
	}

	// A car not yet here downloads with a % and the arrows greyed, then shows.
	[Fact]
	public void CarDownloadsWithProgressThenShows () {
		StartGame ();
		ToCar (1);
		Run ("click Splash.Vehicle_RightClick", "wait 0.2");
		Assert.Equal ("Downloading...", Text ("LoadingText"));
		Assert.Matches ("^[1-9][0-9]?%$", Text ("ProgressText"));
		Assert.False (S.RightB.enabled || S.LeftB.enabled);
		Run ("wait 1");
		Assert.True (S.Cars_Array [2].activeSelf);
		Assert.False (S.Cars_Array [1].activeSelf);
		Assert.True (S.RightB.enabled && S.LeftB.enabled);
		Assert.False (Active ("LoadingObj") || Active ("Progress"));
		Assert.Equal ("170 HP", Text ("HP"));
	}

	// Offline, a car not cached shows the popup and the index stays (also from a downloaded
	// car); cars here and cached bundles still show.
	[Fact]
	public void OfflineOnlyCarsHereOrCachedShow () {
		StartGame ();
		ToCar (1);
		Run ("online no", "click Splash.Vehicle_RightClick", "wait 1");
		Assert.True (Shown ("NoInternet"));
		Assert.Equal ("150 HP", Text ("HP"));
		Assert.True (S.RightB.enabled && S.LeftB.enabled);
		Run ("click NoInternet.PlayReverse", "click Splash.Vehicle_LeftClick", "click Splash.Vehicle_LeftClick", "wait 1");
		Assert.Equal ("400 HP", Text ("HP"));
		Assert.False (Shown ("NoInternet"));

		Run ("load Splash", "wait 1");
		ToCar (1);
		Assert.True (S.Cars_Array [1].activeSelf);
		Assert.Equal ("150 HP", Text ("HP"));
	}

	// A download cut off partway shows the popup and gives the arrows and screen back.
	[Fact]
	public void DownloadCutOffShowsThePopup () {
		StartGame ();
		Run ("click Splash.Career_Mode", "click Splash.Vehicle_RightClick", "wait 0.2", "online no", "wait 0.5");
		Assert.True (Shown ("NoInternet"));
		Assert.True (S.RightB.enabled && S.LeftB.enabled);
		Assert.False (Active ("LoadingObj") || Active ("Progress"));
	}

	// A switch to the buses while a car downloads keeps the car in its own slot, hidden.
	[Fact]
	public void SwitchDuringADownloadKeepsTheCarInItsSlot () {
		StartGame ();
		Run ("click Splash.Career_Mode", "click Splash.Vehicle_RightClick", "wait 0.2", "click Splash.ChangeVehicle", "wait 1");
		Assert.Equal ("Car2(Clone)", S.Cars_Array [1].name);
		Assert.False (S.Cars_Array [1].activeSelf);
		Assert.True (S.Bus_Array [0].activeSelf);
		Assert.Equal ("Bus1(Clone)", S.Bus_Array [0].name);
	}

	// Offline, the step after a wrap is checked against the vehicle it leads to.
	[Theory]
	[InlineData ("click Splash.Vehicle_LeftClick", "Vehicle_LeftClick", "400 HP")]
	[InlineData ("click Splash.Vehicle_LeftClick,click Splash.Vehicle_RightClick", "Vehicle_RightClick", "120 HP")]
	[InlineData ("click Splash.ChangeVehicle,click Splash.Vehicle_LeftClick,wait 1", "Vehicle_LeftClick", "380 HP")]
	public void OfflineStepAfterAWrapKeepsTheVehicle (string wrap, string step, string hp) {
		StartGame ();
		Run ("click Splash.Career_Mode");
		Run (wrap.Split (','));
		Run ("online no", "click Splash." + step, "wait 1");
		Assert.True (Shown ("NoInternet"));
		Assert.Equal (hp, Text ("HP"));
		Assert.True (S.RightB.enabled && S.LeftB.enabled);
	}

	// Exactly the price of car 3 pays it all and owns it; one short shows the popup.
	[Theory]
	[InlineData ("Vehicle_BuyClick", "School_Total_XP", 0, "EnoughXP")]
	[InlineData ("Vehicle_BuyClick", "School_Total_XP", 1, "EnoughXP")]
	[InlineData ("Vehicle_Buy_CoinClick", "School_Total_Coins", 0, "EnoughCoin")]
	[InlineData ("Vehicle_Buy_CoinClick", "School_Total_Coins", 1, "EnoughCoin")]
	public void BuyingCar3TakesExactlyItsPrice (string click, string key, int missing, string popup) {
		int have = (key == "School_Total_XP" ? Scenes.CarXP [3] : Scenes.CarCoin [3]) - missing;
		PlayerPrefs.SetInt (key, have);
		StartGame ();
		ToCar (3);
		Run ("click Splash." + click, "wait 1");
		bool enough = missing == 0;
		Assert.Equal (enough ? 0 : have, Pref (key));
		Assert.Equal (enough ? 1 : 0, Pref ("Car_3Lock"));
		Assert.Equal (!enough, Shown (popup));
		Assert.Equal (enough, Active ("Select"));
	}

	// Colour 4 bought for 25 coins becomes car 0's colour; an owned pick needs no payment;
	// after a restart the garage car wears the saved colour, not the last preview nor colour 0,
	// though that is owned too.
	[Fact]
	public void PaintBoughtWithCoinsIsKeptOverRestart () {
		PlayerPrefs.SetInt ("School_Total_Coins", 25);
		PlayerPrefs.SetInt ("0_Color_0", 1);
		StartGame ();
		Run ("click Splash.Career_Mode", "click Splash.PaintClick", "click Palette.ColorClick 4");
		Assert.Equal (Scenes.Palette [4], CarColour (0));
		Assert.Equal ("25", Text ("Paint_Coins_Price"));
		Assert.Equal ("1200", Text ("Paint_XP_Price"));
		Run ("click Splash.CarPaint_Coins", "wait 0.5");
		Assert.Equal ((0, 1, 4), (Pref ("School_Total_Coins"), Pref ("0_Color_4"), Pref ("0_CurrentColor")));
		Assert.Equal ("0", Text ("Coins"));
		Run ("click Palette.ColorClick 5");
		Assert.True (Active ("Paint_Coins"));
		Run ("click Palette.ColorClick 4");
		Assert.False (Active ("Paint_Coins") || Active ("Paint_XP"));
		Run ("click Palette.ColorClick 5", "load Splash", "wait 1");
		Assert.Equal (Scenes.Palette [4], CarColour (0));
		Assert.Equal (4, Pref ("0_CurrentColor"));
	}

	// One short of a colour's price shows the popup and changes nothing.
	[Theory]
	[InlineData ("CarPaint_Coins", "School_Total_Coins", 24, "EnoughCoin")]
	[InlineData ("CarPaint_XP", "School_Total_XP", 1199, "EnoughXP")]
	public void PaintOneShortShowsThePopup (string click, string key, int have, string popup) {
		PlayerPrefs.SetInt (key, have);
		StartGame ();
		Run ("click Splash.Career_Mode", "click Splash.PaintClick", "click Palette.ColorClick 4", "click Splash." + click, "wait 1");
		Assert.True (Shown (popup));
		Assert.Equal ((have, 0, 0), (Pref (key), Pref ("0_Color_4"), Pref ("0_CurrentColor")));
	}

	// Each mode sets Mode, Select opens its panel, the coin shop closes back to that panel.
	[Theory]
	[InlineData ("Career_Mode", 1, "ChooseLevel", "ChooseLevelBack")]
	[InlineData ("Free_Mode", 2, "FreeRides", "FreeRidesBack")]
	[InlineData ("Challenge_Mode", 3, "Challenges", "ChallangesBack")]
	public void ModeOpensItsPanelAndTheCoinShopReturnsToIt (string click, int mode, string panel, string back) {
		StartGame ();
		Run ("click Splash." + click, "click Splash.Vehicle_Select", "wait 1");
		Assert.Equal (mode, Pref ("Mode"));
		Assert.True (Shown (panel) && Shown (back));
		Run ("click Splash.Coin_PlusClick", "wait 1");
		Assert.True (Shown ("CoinBack") && !Shown (back));
		Run ("click Splash.Coin_BackClick", "wait 1");
		Assert.True (!Shown ("CoinBack") && Shown (back));
	}

	// More games, privacy and rate-us open their URLs; Exit quits.
	[Fact]
	public void LinksOpenAndExitQuits () {
		StartGame ();
		Run ("click Splash.MoreGame", "click Splash.PrivacyPolicyClick", "click Splash.RateUs");
		Assert.Equal (3, Engine.OpenedUrls.Count);
		Assert.Contains ("developer", Engine.OpenedUrls [0]);
		Assert.Contains ("policy", Engine.OpenedUrls [1]);
		Assert.Contains ("details", Engine.OpenedUrls [2]);
		Assert.Equal (1, Pref ("RateClick"));
		Assert.False (Engine.QuitCalled);
		Run ("click Splash.ExitYesClick");
		Assert.True (Engine.QuitCalled);
	}

	// The Facebook like gives 5 coins, then its button is greyed out for good; rate-us gives 5.
	[Fact]
	public void FacebookLikeOnceAndRateUsGiveCoins () {
		StartGame ();
		Run ("click Splash.FbLikeClick");
		Assert.Equal ("5", Text ("Coins"));
		Assert.Contains ("facebook", Engine.OpenedUrls.Single ());
		Run ("load Splash", "wait 1");
		Assert.Equal (5, Pref ("School_Total_Coins"));
		Assert.False (S.FBLike.GetComponent<UIButton> ().enabled);
		Assert.Equal (0.4f, S.FBLike.color.a);
		// The rate-us prompt's coin button gives 5 more and opens the store page.
		Run ("click Splash.RateUs_Coin");
		Assert.Equal ("10", Text ("Coins"));
		Assert.Equal (1, Pref ("RateClick"));
		Assert.Contains ("play.google.com", Engine.OpenedUrls.Last ());
	}

	// Offline a video shows the popup; online it grants its prize and the label follows.
	[Theory]
	[InlineData ("WatchVideo_XPClick", "School_Total_XP", "XP", 500)]
	[InlineData ("WatchVideo_CoinClick", "School_Total_Coins", "Coins", 5)]
	[InlineData ("WatchRewardedVideo_CoinClick", "School_Total_Coins", "Coins", 5)]
	public void VideoGrantsItsPrizeOnlyOnline (string click, string key, string label, int prize) {
		StartGame ();
		Run ("online no", "click Splash." + click, "wait 1");
		Assert.True (Shown ("NoInternet"));
		Assert.Equal (0, Pref (key));
		Run ("online yes", "click Splash." + click);
		Assert.Equal (prize, Pref (key));
		Assert.Equal (prize.ToString (), Text (label));
	}

	// Language picker first, then one hand a step; show again resets, never turns all off.
	[Fact]
	public void MenuTutorialStepsResetsAndTurnsOff () {
		StartGame ();
		Assert.True (Shown ("LanguagePicker"));
		Assert.False (S.Hands.Any (h => h.activeSelf) || S.Buttons.Any (b => b.enabled));
		Run ("click Splash.SpanishClick");
		for (int step = 0; step < 4; step++) {
			Assert.Equal (new[] { step }, Enumerable.Range (0, 4).Where (i => S.Hands [i].activeSelf));
			Assert.Equal (new[] { step }, Enumerable.Range (0, 4).Where (i => S.Buttons [i].enabled));
			Run ("click Splash.ClickDemo");
		}
		Assert.DoesNotContain (S.Hands, h => h.activeSelf);
		Assert.NotEqual (0, Pref ("SchoolDrivingDemoSplash"));

		Run ("click LanguagePicker.PlayReverse", "wait 1", "click Splash.ShowAgainDemo", "wait 1");
		Assert.Equal ((0, 0, 75), (Pref ("SchoolDrivingDemoSplash"), Pref ("SchoolDrivingDemoPlayArea"), Pref ("School_Total_Coins")));
		Assert.True (Shown ("LanguagePicker"));
		Run ("click Splash.EnglishClick");
		Assert.Equal (new[] { 0 }, Enumerable.Range (0, 4).Where (i => S.Hands [i].activeSelf));

		Run ("click Splash.NeverShowDemo", "load Splash", "wait 1");
		Assert.All (new[] { "SchoolDrivingDemoSplash", "SchoolDrivingDemoPlayArea", "CrashDemo", "LimitDemo", "SportDemo" },
			k => Assert.NotEqual (0, Pref (k)));
		Assert.False (Shown ("LanguagePicker") || Active ("ShowTutorial"));
	}

	// Bought packs show "Purchased" and are disabled; with Remove_ads no banner shows, else
	// the banner shows again once in play.
	[Theory]
	[InlineData (0, "$1.99", "$0.99")]
	[InlineData (1, "Purchased", "Purchased")]
	public void BoughtPacksArePurchasedAndRemoveTheBanner (int bought, string coins, string ads) {
		PlayerPrefs.SetInt ("COINS_3500", bought);
		PlayerPrefs.SetInt ("Remove_ads", bought);
		StartGame ();
		Run ("click Splash.Career_Mode", "click Splash.Vehicle_Select", "click Splash.Coin_PlusClick", "click Splash.Coin_BackClick");
		Assert.Equal ((coins, ads), (Text ("Coins_3500Label"), Text ("Remove_AdsLabel")));
		Assert.Equal (bought == 0, S.Coins_3500.enabled && S.Remove_Ads.enabled);
		Assert.Equal (bought == 0 ? 2 : 0, BannerView.ShowCalls);
		Run ("click City1_Level1.LevelClick", "wait 10");
		Assert.Equal ("PlayArea", Engine.LoadedScenes.Last ());
		Assert.Equal (bought == 0 ? 3 : 0, BannerView.ShowCalls);
	}
}
