/*
 * Runs one driving run in the play scene. It reads mode, city, level and challenge from
 * PlayerPrefs, sets up traffic and the HUD, and then, while GameOver is false, runs the timer,
 * fuel drain and hint checks every frame. Other scripts report events through MspPrintMethod,
 * which changes XP, counts mistakes and can end the run through GameLoss. GameWin, GameLoss and
 * FuelOver each set GameOver, show a result panel and write totals back to PlayerPrefs. GameOver
 * starts true and only becomes false when a start panel is closed or after a refuel. Delayed steps
 * use Invoke, and each invoked method cancels itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayArea : MonoBehaviour
{

    /// <summary>
    /// Backing field for the RCCSettings property, which fills it on first use.
    /// </summary>
    RCC_Settings RCCSettingsInstance;
	public GameObject PlayAreaMenu;
	/// <summary>
	/// Tween-driven panels. Callers activate each panel's parent object before playing it forward,
	/// because a tween on an inactive hierarchy does not show.
	/// </summary>
	public TweenScale PauseMenu,LowFuelOver,RouteCompleted,RouteFailed,NoInternetAnim;
	public TweenAlpha NoInternetAnimBG;
	public TweenScale[] TutorialMenu;
	public TweenColor Left_Indicator, Right_Indicator, Brake_Lights;
	public TweenScale Challeges, TryAgain;
	public TweenAlpha ChallegesAnimBG, TryAgain_Blank;
	public UILabel MistakesTxt, TotalXpTxt,TotalTimeTxt, LevelNoTxt, Failed_MistakesTxt,Failed_TotalXpTxt,Failed_TotalTimeTxt, Challenge_Label,Label_Task;
	public UISprite WatchVideoRefuel,WatchVideoDoubleXP;
	public ParticleSystem EarnXP;
	public UISprite []Stars,TrafficLights;
	public UILabel[] MspPrint;
	public UILabel XPTxt,TimerTxt,KMHTxt,Interior_XPTxt,Interior_TimerTxt,Interior_KMHTxt;
	public UISprite Wiper,AutoStart,SeatBelt,HeadLight,Seatbelt_MeterBox,GearBoxImg,GearButton,BrakeLights, Sport, SpeedLimit;
	public UISprite FuelBar,Left_Indicator_Sprite,Right_Indicator_Sprite;
	public TweenScale TurnAround;
	/// <summary>
	/// The run is lost when TotalMistakes equals this value exactly (see MspPrintMethod). GameWin
	/// also uses it as the limit for the second star.
	/// </summary>
	public int TargetMistakes=10;
	public GameObject T_Lights, MeterBox, InteriorBox;
	public bool GameOver;
	/// <summary>
	/// Seconds of play since the run started. FuelOver sets it back to zero.
	/// </summary>
	float TimerCounter;
	TimeSpan Ts;
	public GameObject PlayerBus;
	public TSTrafficSpawner Traffic;
	/// <summary>
	/// TotalXP can drop below zero through penalties. MspPrintMethod then shows it in red.
	/// </summary>
	public int TotalMistakes,TotalXP;
	 /// <summary>
	 /// Fraction of the fuel bar used per second while the gas input is above 0.5. For example, at
	 /// 0.008 a full bar (fillAmount 1) lasts 1 / 0.008 = 125 seconds of held throttle.
	 /// </summary>
	 float FuelTime=0.1f;
	/// <summary>
	/// Captured in SetScripts before any change. Sport mode, the speed limit and crashes restore
	/// the controller from these values.
	/// </summary>
	float Default_MaxTroque,Default_MaxSpeed,Default_BrakeTroque;
	int TotalStop = 0;
	/// <summary>
	/// Message labels waiting to animate, played first in, first out by PrintAnim.
	/// </summary>
	List<UILabel> MsgAnim = new List<UILabel>();
	int CurrentTimeNo;
	public RCC_CarControllerV3 RCCV3;
	RCC_Camera RCCCam;
	public Camera_Vibrate CV;
	/// <summary>
	/// Mode 1 uses level progression and stars, Mode 2 always drains fuel, and Mode 3 applies the
	/// rules of Challenge.
	/// </summary>
	int Mode,Minutes,Seconds,tutorialNo;
	bool seatbelt;
	bool Gear = true,Auto = true, SportBool , msgisrunning,
		WiperBool = true, SpeedLimitBool=true, Hazard_Lights;
	public net.krej.AutoQualityChooser.AutoQualityChooser AQ;
	public GameObject Dis_Front, Dis_Back;
	/// <summary>
	/// XP multipliers indexed by Level - 1. Start fills six entries, so levels 1 to 6 are valid.
	/// </summary>
	public float[] Score;
	public int[] ChallengeScore;
	public UILabel Front_dis, Back_dis;
	public UISprite Front_Left, Front_Right, Back_Left, Back_Right;
    /// <summary>
    /// Fetches RCC_Settings.Instance lazily and caches it in RCCSettingsInstance.
    /// </summary>
    RCC_Settings RCCSettings
    {
        get
        {
            if (RCCSettingsInstance == null)
            {
                RCCSettingsInstance = RCC_Settings.Instance;
            }
            return RCCSettingsInstance;
        }
    }

    public TSTrafficSpawner.TSSpawnVehicles[] Vehicles,City1_Vehicles,City2_Vehicles;
	/// <summary>
	/// Allowed events left for challenges 4, 5 and 6. MspPrintMethod counts this down and calls
	/// GameLoss when it reaches zero.
	/// </summary>
	int Challenge,Total_Challenge_Mistakes;
	GoogleMobileAdsDemoScript Add;
	public Color[] CarPaint;
	public Material[] Carmat;

    public static PlayArea instance;
	public BoxCollider[] NotUsed,Buttons;
	public GameObject[] Hands;
	/// <summary>
	/// Current step of the button walkthrough. It indexes Buttons and Hands in parallel, and the
	/// walkthrough ends after step 28.
	/// </summary>
	int CountDemo;
	float presstime;
	int City, Level;
	float DefaultGearValue;
	/// <summary>
	/// Recolors two shared car materials, keeps GameOver true until a start panel closes, and
	/// replaces the traffic spawner's vehicle list according to the saved city. The local City here
	/// is separate from the field, which Start sets.
	/// </summary>
	void Awake()
    {
		instance = this;

		// Keys are an index plus "_CurrentColor", such as "0_CurrentColor". A missing key reads as
		// 0, and the stored value must be a valid index into CarPaint.
		int Car1Color = PlayerPrefs.GetInt(0 + "_CurrentColor");
		Carmat[0].color = CarPaint[Car1Color];

		int Car9Color = PlayerPrefs.GetInt(8 + "_CurrentColor");
		Carmat[1].color = CarPaint[Car9Color];

        GameOver = true;
		Add = FindObjectOfType<GoogleMobileAdsDemoScript>();
		// The matching vehicle array is copied into a new array, and amount is set to its length.
		// City 0 leaves the spawner as it is set up in the scene.
		int City = PlayerPrefs.GetInt("City");
		if (City == 1)
		{
			Traffic.cars = new TSTrafficSpawner.TSSpawnVehicles[City1_Vehicles.Length];
			Traffic.amount = City1_Vehicles.Length;

			for (int i = 0; i < City1_Vehicles.Length; i++)
			{
				Traffic.cars[i] = City1_Vehicles[i];
			}
		}
		else if (City == 2)
		{
			Traffic.cars = new TSTrafficSpawner.TSSpawnVehicles[City2_Vehicles.Length];
			Traffic.amount = City2_Vehicles.Length;

			for (int i = 0; i < City2_Vehicles.Length; i++)
			{
				Traffic.cars[i] = City2_Vehicles[i];
			}
		}
		else if (City > 2)
		{
			Traffic.cars = new TSTrafficSpawner.TSSpawnVehicles[Vehicles.Length];
			Traffic.amount = Vehicles.Length;

			for (int i = 0; i < Vehicles.Length; i++)
			{
				Traffic.cars[i] = Vehicles[i];
			}
		}


		// Gives the spawner the scene's traffic manager when one exists.
		if (FindObjectOfType<TSMainManager>())
		{
			Traffic.manager = FindObjectOfType<TSMainManager>();
		}
	}

    // Use this for initialization
    void Start()
    {
		// Time.timeScale is global and TimeZero sets it to 0, so it is set back to 1 here.
		Time.timeScale = 1;
		Mode = PlayerPrefs.GetInt("Mode");
		City = PlayerPrefs.GetInt("City");
		// The level key is the city number followed by "LevelNo", so city 2 reads "2LevelNo".
		Level = PlayerPrefs.GetInt(City + "LevelNo");
		Challenge = PlayerPrefs.GetInt("Challenge");
		
		// The persistent sound object's AudioListener moves to the play camera during the run. The
		// Retry, Restart and Home handlers move it back before loading.
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			Destroy(bgSoud.GetComponent<AudioListener>());
			FindObjectOfType<RCC_Camera>().gameObject.AddComponent<AudioListener>();
			bgSoud.GetComponent<BGSound>().BackGroundSound.volume = 0.3f;
		}

		RCCCam = FindObjectOfType<RCC_Camera>();
		// Fuel drain rates: Mode 2 uses 0.008 per second, challenge 2 uses 0.006 and challenge 7
		// uses 0.003. In other cases the fuel bar is hidden and the rate does not matter.
		if (Mode == 2)
		{
			SeatBelt.enabled = false;
			FuelBar.transform.parent.gameObject.SetActive(true);
			FuelTime = 0.008f;
		}
		else if (Mode == 1)
		{
			FuelBar.transform.parent.gameObject.SetActive(false);
		}
		else if (Mode == 3)
		{
			if (Challenge == 2)
			{
				FuelBar.transform.parent.gameObject.SetActive(true);
				FuelTime = 0.006f; 
			}
			else if (Challenge == 7)
			{
				FuelBar.transform.parent.gameObject.SetActive(true);
				FuelTime = 0.003f;
			}
			else
			{
				FuelBar.transform.parent.gameObject.SetActive(false);
			}
		}
    
		XPTxt.text = TotalXP.ToString();
		Interior_XPTxt.text = TotalXP.ToString();

		// A stored 0 (also the value of a missing key) shows "start stop" with Auto false. Any
		// other value shows the blank sprite.
		if (PlayerPrefs.GetInt("AutoStart") == 0)
		{
			AutoStart.spriteName = "start stop";
			Auto = false;
		}
		else
		{
			AutoStart.spriteName = "start stop blank";
			Auto = true;
		}
		VolumeONOFF();

		if (PlayerPrefs.GetInt("UserVehicle") == 0)
		{
			Sport.gameObject.SetActive(true);
		}
		else
		{
			Sport.gameObject.SetActive(false);
		}
		SpeedLimit.enabled = false;
		// Example: in Mode 1 at Level 3, GameWin adds (int)(500 * Score[2]) = (int)(500 * 1.35) =
		// 675 XP.
		Score = new float[6];
		Score[0] = 1f;
		Score[1] = 1.2f;
		Score[2] = 1.35f;
		Score[3] = 1.6f;
		Score[4] = 2f;
		Score[5] = 2.5f;

		Dis_Front.SetActive(false);
		Dis_Back.SetActive(false);
		if (Add)
		{ 
			Add.HideBannerAds();
		} 
		// ShowDemo sets up the walkthrough colliders first. Challenge_Method then opens the start
		// panel, and closing that panel starts the run.
		ShowDemo();
		Challenge_Method();
    }

	/// <summary>
	/// While the walkthrough pref is 0, this disables every button collider and enables only
	/// Buttons[CountDemo] with its hand marker. Otherwise it only hides the hands.
	/// </summary>
	void ShowDemo()
	{
		if (PlayerPrefs.GetInt("SchoolDrivingDemoPlayArea") == 0)
		{
			for (int i = 0; i < NotUsed.Length; i++)
			{
				NotUsed[i].enabled = false;
			}
			for (int i = 0; i < Buttons.Length; i++)
			{
				Buttons[i].enabled = false;
			}
			for (int i = 0; i < Hands.Length; i++)
			{
				Hands[i].SetActive(false);
			}

			// Buttons and Hands must have more than CountDemo entries.
			Buttons[CountDemo].enabled = true;
			Hands[CountDemo].SetActive(true);
		}
		else
		{
			for (int i = 0; i < Hands.Length; i++)
			{
				Hands[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Advances the walkthrough by one tap. After the last step (CountDemo reaches 29), it stores a
	/// nonzero pref and enables all colliders again.
	/// </summary>
	public void ClickDemo()
	{
		if (PlayerPrefs.GetInt("SchoolDrivingDemoPlayArea") == 0)
		{
			for (int i = 0; i < Buttons.Length; i++)
			{
				Buttons[i].enabled = false;
			}
			for (int i = 0; i < Hands.Length; i++)
			{
				Hands[i].SetActive(false);
			}
			CountDemo++;
			if (CountDemo < 29)
			{
				Buttons[CountDemo].enabled = true;
				Hands[CountDemo].SetActive(true);
			}
			else
			{
				// Every check compares this pref with 0, so any nonzero value marks the
				// walkthrough as done.
				PlayerPrefs.SetInt("SchoolDrivingDemoPlayArea", 12345);

				for (int i = 0; i < Hands.Length; i++)
				{
					Hands[i].SetActive(false);
				}
				for (int i = 0; i < Buttons.Length; i++)
				{
					Buttons[i].enabled = true;
				}
				for (int i = 0; i < NotUsed.Length; i++)
				{
					NotUsed[i].enabled = true;
				}
			}
		}
	}

	public void OnPressDown()
	{
		if (PlayerPrefs.GetInt("SchoolDrivingDemoPlayArea") == 0)
		{
			// Started by name so that OnPressUp and Pressing can stop it with
			// StopCoroutine("Pressing").
			StartCoroutine("Pressing");
		}
	}

	/// <summary>
	/// Adds up hold time roughly once per frame. After more than 0.5 seconds it moves the
	/// walkthrough forward one step, the same way ClickDemo does, and then stops itself. At step 27
	/// it also stops the horn sound.
	/// </summary>
	IEnumerator Pressing()
	{ 
		while (true)
		{
			yield return new WaitForSeconds(Time.deltaTime);
			presstime += Time.deltaTime;
			if (presstime > 0.5f)
			{
				presstime = 0;
				for (int i = 0; i < Buttons.Length; i++)
				{
					Buttons[i].enabled = false;
				}
				for (int i = 0; i < Hands.Length; i++)
				{
					Hands[i].SetActive(false);
				}
				CountDemo++;
				if (CountDemo < 29)
				{
					Buttons[CountDemo].enabled = true;
					Hands[CountDemo].SetActive(true);

					if (CountDemo == 27)
					{
						GameObject bgSoud = GameObject.Find("forSound");
						if (bgSoud)
						{
							BGSound BS = bgSoud.GetComponent<BGSound>();
							BS.HornStop();
						}
					}
				}
				else
				{
					PlayerPrefs.SetInt("SchoolDrivingDemoPlayArea", 12345);

					for (int i = 0; i < Hands.Length; i++)
					{
						Hands[i].SetActive(false);
					}
					for (int i = 0; i < Buttons.Length; i++)
					{
						Buttons[i].enabled = true;
					}
					for (int i = 0; i < NotUsed.Length; i++)
					{
						NotUsed[i].enabled = true;
					}
				}
				StopCoroutine("Pressing");
			}
		}
	}
	/// <summary>
	/// Releasing before 0.5 seconds resets the hold time, so a short press does not count.
	/// </summary>
	public void OnPressUp()
	{
		if (PlayerPrefs.GetInt("SchoolDrivingDemoPlayArea") == 0)
		{
			presstime = 0;
			StopCoroutine("Pressing");
		}
	}
	/// <summary>
	/// In Mode 3, sets the localized challenge text and, for challenges 4 to 6, the allowed count,
	/// then shows the challenge panel. In other modes it opens tutorial page 1 while the
	/// walkthrough is pending, or page 0 otherwise.
	/// </summary>
	void Challenge_Method()
	{
		if (Mode == 3)
		{
			if (Challenge == 1)
			{
				// These strings are localization term keys, so they must match the entries in the
				// localization source exactly.
				Challenge_Label.GetComponent<I2.Loc.Localize>().SetTerm("you can make only 5 mistakes !");
			}
			else if (Challenge == 2)
			{
				Challenge_Label.GetComponent<I2.Loc.Localize>().SetTerm("Drive Econmically !");
			}
			else if (Challenge == 3)
			{
				Challenge_Label.GetComponent<I2.Loc.Localize>().SetTerm("you can make only 2 mistakes !");
			}
			else if (Challenge == 4)
			{
				Challenge_Label.GetComponent<I2.Loc.Localize>().SetTerm("you can crash only 2 times !");
				Total_Challenge_Mistakes = 2;
			}
			else if (Challenge == 5)
			{
				Challenge_Label.GetComponent<I2.Loc.Localize>().SetTerm("You Can Break only 3 Traffic Signals !");
				Total_Challenge_Mistakes = 3;
			}
			else if (Challenge == 6)
			{
				Challenge_Label.GetComponent<I2.Loc.Localize>().SetTerm("Don't Cross Solid Lines !");
				Total_Challenge_Mistakes = 1;
			}
			else if (Challenge == 7)
			{
				Challenge_Label.GetComponent<I2.Loc.Localize>().SetTerm("Drive Econmically !");
			}
			else if (Challenge == 8)
			{
				Challenge_Label.GetComponent<I2.Loc.Localize>().SetTerm("No Mistakes !");
			}
			ChallegesAnimBG.gameObject.transform.parent.gameObject.SetActive(true);
			ChallegesAnimBG.PlayForward();
			Challeges.PlayForward();
			Challeges.delay = 0;
		}
		else
		{
			if (PlayerPrefs.GetInt("SchoolDrivingDemoPlayArea") == 0)
			{
				tutorialNo = 1;
				PlayAreaMenu.SetActive(false);
				TutorialMenu[tutorialNo].gameObject.transform.parent.gameObject.SetActive(true);
				TutorialMenu[tutorialNo].PlayForward();
			}
			else
			{
				tutorialNo = 0;
				PlayAreaMenu.SetActive(false);
				TutorialMenu[tutorialNo].gameObject.transform.parent.gameObject.SetActive(true);
				TutorialMenu[tutorialNo].PlayForward();
				TutorialMenu[tutorialNo].delay = 0; 
			}
		}
	}
	/// <summary>
	/// Called with the spawned player vehicle. Update, the result handlers and the button handlers
	/// all use PlayerBus and RCCV3, so this must run before the run starts.
	/// </summary>
	public void SetScripts(GameObject Player)
    {
		PlayerBus = Player;
		RCCV3 = PlayerBus.GetComponent<RCC_CarControllerV3>();
		RCCV3.KillOrStartEngine();
		RCCV3.semiAutomaticGear = true;
        FindObjectOfType<RCC_Camera>().SetPlayerCar(PlayerBus);
		
		// Taken before any sport mode or speed limit change, so these are the vehicle's own
		// values.
		Default_MaxTroque = RCCV3.engineTorque;
		Default_BrakeTroque = RCCV3.brakeTorque;
		Default_MaxSpeed = RCCV3.maxspeed;
		PlayerBus.GetComponent<VehicleDrive>().SenorTrigger.enabled = false;
	}

	/// <summary>
	/// A soundImage value of 1 stops the background sound, and any other value, including a missing
	/// key, plays it.
	/// </summary>
	public void VolumeONOFF()
	{
		int VolumeValue = PlayerPrefs.GetInt("soundImage");
		if (VolumeValue != 1)
		{
			GameObject bgSoud = GameObject.Find("forSound");
			if (bgSoud)
			{
				BGSound BS = bgSoud.GetComponent<BGSound>();
				BS.bgPlay();
			}
		}
		else
		{
			GameObject bgSoud = GameObject.Find("forSound");
			if (bgSoud)
			{
				BGSound BS = bgSoud.GetComponent<BGSound>();
				BS.bgStop();
			}
		}
	}

	
	void ClickSound()
	{
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.BTEffect();
		}
	}

	void StarSound()
	{
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.Star.Play();
		}
		CancelInvoke("StarSound");
	}
	// Update is called once per frame
	void Update () {

		if( PlayerPrefs.GetInt("Remove_ads") == 0 && Add)
		{
			Add.CallBanner();
		}

		// Nothing after this point runs while GameOver is true, so the timer, hints, seatbelt
		// check and fuel all pause.
		if (!GameOver)
		{
			TimerDisplay();
		}
		else
			return;
		if (Mode == 1 || Mode == 3)
		{
			// The speed-limit hint appears only in Mode 1, city 1, level 4 until LimitDemo is set,
			// at speeds above 60. Everywhere else, the sport hint appears above 80 until SportDemo
			// is set.
			if (Mode == 1 && City == 1 && Level == 4 && PlayerPrefs.GetInt("LimitDemo") == 0)
			{
				if (!Hands[30].activeSelf && RCCV3.speed > 60)
				{
					Hands[30].SetActive(true);
				}
			}
			else
			{
				if (PlayerPrefs.GetInt("SportDemo") == 0 && !Hands[29].activeSelf && RCCV3.speed > 80)
				{
					Hands[29].SetActive(true);
				}
			}

			// Moving faster than 5 without the seatbelt counts one mistake (message 0, -100 XP).
			// The seatbelt flag then makes sure this happens only once per run.
			if (RCCV3.speed > 5)
			{ 
				if (!seatbelt)
				{
					seatbelt = true;
					MspPrintMethod(0, -100);
				}
				if (AutoStart.gameObject.activeSelf)
				{
					AutoStart.gameObject.SetActive(false);
				}
				if (!SpeedLimit.enabled)
				{
					SpeedLimit.enabled = true;
				}
			}
			else
			{
				if (!AutoStart.gameObject.activeSelf)
				{
					AutoStart.gameObject.SetActive(true);
				}
				if (SpeedLimit.enabled)
				{
					SpeedLimit.enabled = false;
				}
			}

			// In challenge fuel runs an empty tank is a loss. Mode 2 below calls FuelOver instead,
			// which offers a refuel.
			if (Challenge == 2 || Challenge == 7)
			{
				if (RCCV3.gasInput > 0.5f)
				{
					// Example: at the challenge 2 rate of 0.006, a full bar lasts about 167
					// seconds of throttle.
					FuelBar.fillAmount -= Time.deltaTime * FuelTime;
					if (FuelBar.fillAmount <= 0)
					{ 
						GameLoss();
					}
				}
			}
		}
		else if (Mode == 2)
		{
			if (RCCV3.gasInput > 0.5f)
			{ 
				FuelBar.fillAmount -= Time.deltaTime * FuelTime;
				if (FuelBar.fillAmount <= 0.01)
				{
					FuelOver();
				}
			}
		}
	}

	/// <summary>
	/// Minutes is the 0 to 59 minute part of the TimeSpan. For example, 125 seconds shows "02:05"
	/// and sets Minutes to 2, and Minutes is what later gets added to "School_Total_HR".
	/// </summary>
	void TimerDisplay()
	{
		TimerCounter+=Time.deltaTime;
		Ts = TimeSpan.FromSeconds(TimerCounter);
		Minutes = Ts.Minutes;
		Seconds = Ts.Seconds;
		TimerTxt.text = Minutes.ToString("00") + ":" + Seconds.ToString("00");
		Interior_TimerTxt.text = Minutes.ToString("00") + ":" + Seconds.ToString("00");
	}

	public void WiperClick()
	{
		ClickSound();
		// WiperBool true means the wipers are off, so a click starts them with (1, true).
		if (WiperBool)
		{
			WiperBool = false;
			Wiper.spriteName = "wiper 1";
			PlayerBus.GetComponent<VehicleDrive>().WiperStart(1, true);
		}
		else
		{
			WiperBool = true;
			Wiper.spriteName = "wiper";
			PlayerBus.GetComponent<VehicleDrive>().WiperStart(0, false);
		}
	}

	/// <summary>
	/// Toggles the distance displays together with the vehicle's sensor trigger. Turning them off
	/// also stops the beep. Turning them on dismisses the crash hint (hand 31) and marks it as
	/// seen.
	/// </summary>
	public void P_Click()
	{
		ClickSound();
		if (Dis_Front.activeSelf)
		{ 
			Dis_Front.SetActive(false);
			Dis_Back.SetActive(false);
			PlayerBus.GetComponent<VehicleDrive>().SenorTrigger.enabled = false;
			GameObject bgSoud = GameObject.Find("forSound");
			if (bgSoud)
			{
				BGSound BS = bgSoud.GetComponent<BGSound>();
				BS.BeepSound.Stop();
			}
		}
		else
		{ 
			Dis_Front.SetActive(true);
			Dis_Back.SetActive(true);
			PlayerBus.GetComponent<VehicleDrive>().SenorTrigger.enabled = true;
			if (Hands[31].activeSelf)
			{
				Hands[31].SetActive(false);
				PlayerPrefs.SetInt("CrashDemo", 12345);
			}
		}
	}

	public void PauseClick()
	{
		ClickSound();
		PlayAreaMenu.SetActive(false);
		PauseMenu.gameObject.transform.parent.gameObject.SetActive(true);
		PauseMenu.PlayForward();
		// The time scale is frozen only after 0.5 seconds so the pause tween can finish.
		// ResumeClick and FlipVehicleClick cancel this pending call in case they come first.
		Invoke("TimeZero", 0.5f);
	}

	void TimeZero()
	{
		Time.timeScale = 0;
		AudioListener.volume = 0f;
		CancelInvoke("TimeZero");
	}
	public void ResumeClick()
	{
		ClickSound();
		CancelInvoke("TimeZero");
		// Invoke delays follow Time.timeScale, so the time scale has to be 1 before ShowMenu is
		// scheduled.
		Time.timeScale = 1;
		AudioListener.volume = 1f;
		PauseMenu.PlayReverse();
		Invoke("ShowMenu", 0.5f);
	}

	void ShowMenu()
	{
		PlayAreaMenu.SetActive(true);
		PauseMenu.gameObject.transform.parent.gameObject.SetActive(false);		
		CancelInvoke("ShowMenu");
	}

	public void RetryClick()
	{
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.BeepSound.Stop();
		}

		int Mode = PlayerPrefs.GetInt("Mode");
		if (Mode == 1)
		{
			// LevelUp advanced the level key on a win. Setting it back to the level this run
			// played makes Loading replay the same level.
			PlayerPrefs.SetInt(City + "LevelNo", Level);
		}

		// Gives the AudioListener back to the persistent sound object before the camera is
		// destroyed with the scene.
		bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			Destroy(FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
			bgSoud.AddComponent<AudioListener>();
		}

		ClickSound();
		// The time scale is set back to 1 so the one-second Invoke fires even when the run was
		// paused.
		Time.timeScale = 1;
		GetComponent<Fading>().EndFade();
		Invoke("Retry", 1f);
	}
	/// <summary>
	/// Retry and Restart do the same steps: they clear "Home" and load the Loading scene.
	/// </summary>
	void Retry()
	{
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.BeepSound.Stop();
		}
		PlayerPrefs.SetInt("Home", 0);
		AudioListener.volume = 1f;
		SceneManager.LoadScene("Loading");
		CancelInvoke("Retry");

	}

	public void RestartClick()
	{
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.BeepSound.Stop();
		}

		bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			Destroy(FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
			bgSoud.AddComponent<AudioListener>();
		}

		// A panel scale below 0.5 means that result panel is not showing. Played minutes are only
		// added when GameWin or GameLoss has not already added them.
		if (RouteCompleted.transform.localScale.x < 0.5f && RouteFailed.transform.localScale.x < 0.5f)
		{
			PlayerPrefs.SetInt("School_Total_HR", PlayerPrefs.GetInt("School_Total_HR") + Minutes);
		}
		ClickSound();
		Time.timeScale = 1;
		GetComponent<Fading>().EndFade();
		Invoke("Restart", 1f);
	}
	void Restart()
	{
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.BeepSound.Stop();
		}
		PlayerPrefs.SetInt("Home", 0);
		AudioListener.volume = 1f;
		SceneManager.LoadScene("Loading");
		CancelInvoke("Restart");

	}

	public void HomeClick()
	{
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.BeepSound.Stop();
		}

		bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			Destroy(FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
			bgSoud.AddComponent<AudioListener>();
		}

		// Same check as in RestartClick: minutes are added only when neither result panel is
		// showing.
		if (RouteCompleted.transform.localScale.x < 0.5f)
		{ 
			if (RouteFailed.transform.localScale.x < 0.5f)
			{
				PlayerPrefs.SetInt("School_Total_HR", PlayerPrefs.GetInt("School_Total_HR") + Minutes);
			}
		}
		ClickSound();
		Time.timeScale = 1;
		GetComponent<Fading>().EndFade();
		Invoke("Home", 1f);
	}
	/// <summary>
	/// LoadScene takes effect at the end of the frame, so the "Home" pref set after the call is
	/// still written before the scene changes.
	/// </summary>
	void Home()
	{
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.BeepSound.Stop();
		}
		AudioListener.volume = 1f;
		PlayerPrefs.SetInt("OneTimeSound", 0);
		SceneManager.LoadScene("Loading");
		PlayerPrefs.SetInt("Home",1);
		Add.Show_I();
		CancelInvoke("Home");
	}
	void ShowAdd()
	{
		Add.Show_I();
		CancelInvoke("ShowAdd");
	}
	/// <summary>
	/// Reverses the current tutorial page and opens the next one 0.3 seconds later. TutorialMenu
	/// must have an entry after the current one.
	/// </summary>
	public void NextTutorialClick()
	{
		ClickSound();
		TutorialMenu[tutorialNo].delay = 0;
		TutorialMenu[tutorialNo].PlayReverse();
		tutorialNo++;
		TutorialMenu[tutorialNo].delay = 0.3f;
		TutorialMenu[tutorialNo].PlayForward();
		TutorialMenu[tutorialNo].gameObject.transform.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// Closing the tutorial starts the run by clearing GameOver. CloseAll then hides every tutorial
	/// parent once the reverse tween has played.
	/// </summary>
	public void CloseTutorialClick()
	{
		ClickSound();
		TutorialMenu[tutorialNo].delay = 0;
		TutorialMenu[tutorialNo].PlayReverse();
		PlayAreaMenu.SetActive(true);
		GameOver = false;
		Invoke("CloseAll", 0.5f);
	}

	void CloseAll()
	{
		foreach (var item in TutorialMenu)
		{
			item.gameObject.transform.parent.gameObject.SetActive(false);
		}
		CancelInvoke("CloseAll");
	}

	/// <summary>
	/// The GameOver guard means only the first of several loss triggers (mistake limit, challenge
	/// count, empty fuel) shows the panel and saves totals.
	/// </summary>
	public void GameLoss()
	{
		if (!GameOver)
		{
			GameOver = true;
			RCCV3.KillOrStartEngine();
			PlayerBus.GetComponent<Rigidbody>().velocity = Vector3.zero;
			PlayerPrefs.SetInt("School_Total_HR", PlayerPrefs.GetInt("School_Total_HR") + Minutes);
			PlayAreaMenu.SetActive(false);
			RouteFailed.gameObject.transform.parent.gameObject.SetActive(true);
			RouteFailed.PlayForward();
			Failed_TotalTimeTxt.text = TimerTxt.text;
			Failed_MistakesTxt.text = TotalMistakes.ToString();
			Failed_TotalXpTxt.text = TotalXP.ToString() + " XP";

			// Earned XP is always added; a loss is taken while the total is above it.
			if (TotalXP > 0 || PlayerPrefs.GetInt("School_Total_XP") > TotalXP)
			{
				PlayerPrefs.SetInt("School_Total_XP", TotalXP + PlayerPrefs.GetInt("School_Total_XP"));
			}
			if (TotalXP > 0)
			{
				PlayerPrefs.SetInt("Level_XP", TotalXP + PlayerPrefs.GetInt("Level_XP"));
			}

			GameObject bgSoud = GameObject.Find("forSound");
			if (bgSoud)
			{
				BGSound BS = bgSoud.GetComponent<BGSound>();
				BS.GameLoose.Play();
				BS.GameOver.Play();
			}
			// The volume is dropped after 2 seconds so the result sounds have time to play.
			Invoke("LowerVolume", 2f);
			Invoke("ShowAdd", 1.5f);
		}
	}
	public void FuelOver()
	{
		if (!GameOver)
		{
			GameOver = true;
			RCCV3.KillOrStartEngine();
			PlayerBus.GetComponent<Rigidbody>().velocity = Vector3.zero;
			PlayerPrefs.SetInt("School_Total_HR", PlayerPrefs.GetInt("School_Total_HR") + Minutes);
			// The timer restarts from zero after a fuel-out, even if a refuel continues the run, and
			// the minutes just added are not added again on leaving.
			TimerCounter = 0;
			Minutes = 0;
			PlayAreaMenu.SetActive(false);
			LowFuelOver.gameObject.transform.parent.gameObject.SetActive(true);
			LowFuelOver.PlayForward();

			GameObject bgSoud = GameObject.Find("forSound");
			if (bgSoud)
			{
				BGSound BS = bgSoud.GetComponent<BGSound>();
				BS.GameLoose.Play();
			}
			Invoke("LowerVolume", 2f);

		}
	}

	/// <summary>
	/// Refills the bar and resumes the same run. The timer starts again from zero because FuelOver
	/// cleared it.
	/// </summary>
	public void ReFuelGame()
	{
		FuelBar.fillAmount = 1;
		AudioListener.volume = 1;
		GameOver = false;
		RCCV3.KillOrStartEngine();
		PlayerBus.GetComponent<Rigidbody>().velocity = Vector3.zero;
		LowFuelOver.PlayReverse();
		
		PlayAreaMenu.SetActive(true);
	}
	public void WatchVideo_RefuelClick()
	{
		ClickSound();
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			NoInternetAnim.gameObject.transform.parent.gameObject.SetActive(true);
			NoInternetAnim.PlayForward();
			NoInternetAnimBG.PlayForward();
		}
		else
		{
			// Sets the shared Reward value before the rewarded ad opens. The button is dimmed to
			// 40% alpha and disabled until EnableVideo runs 3 seconds later.
			GoogleMobileAdsDemoScript.Reward = 3;
			Add.Show_R();
			WatchVideoRefuel.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.4f);
			WatchVideoRefuel.GetComponent<UIButton>().enabled = false;
			Invoke("EnableVideo", 3f);
		}
	}

	public void WatchVideo_DoubleXPClick()
	{
		ClickSound();
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			NoInternetAnim.gameObject.transform.parent.gameObject.SetActive(true);
			NoInternetAnim.PlayForward();
			NoInternetAnimBG.PlayForward();
		}
		else
		{
			GoogleMobileAdsDemoScript.Reward = 4;
			Add.Show_R();
			WatchVideoDoubleXP.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.4f);
			WatchVideoDoubleXP.GetComponent<UIButton>().enabled = false;
			Invoke("EnableVideo", 3f);
		}
	}

	public void EarnedXP()
	{
		Invoke("DelayXP", 0.5f);
	}

	/// <summary>
	/// Shows double XP on the label, then halves TotalXP back and adds it to the saved totals
	/// again. Example: with TotalXP 675, the label shows 1350, and another 675 is added on top of
	/// the 675 that GameWin already saved.
	/// </summary>
	void DelayXP()
	{
		WatchVideoDoubleXP.gameObject.SetActive(false);
		TotalXP *= 2;
		EarnXP.Play();
		TotalXpTxt.text = TotalXP.ToString() + " XP";
		TotalXP /= 2;
		PlayerPrefs.SetInt("School_Total_XP", TotalXP + PlayerPrefs.GetInt("School_Total_XP"));
		PlayerPrefs.SetInt("Level_XP", TotalXP + PlayerPrefs.GetInt("Level_XP"));
	}
	void EnableVideo()
	{
		WatchVideoRefuel.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		WatchVideoRefuel.GetComponent<UIButton>().enabled = true;
		WatchVideoDoubleXP.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		WatchVideoDoubleXP.GetComponent<UIButton>().enabled = true;
		CancelInvoke("EnableVideo");
	}
	/// <summary>
	/// Mode, city and level are read again from PlayerPrefs into locals. LevelUp runs only after
	/// the star key is written, so that key uses the level just played.
	/// </summary>
	public void GameWin()
	{
		int Mode = PlayerPrefs.GetInt("Mode");
		int City = PlayerPrefs.GetInt("City");
		int Level = PlayerPrefs.GetInt(City + "LevelNo");
		int StarNo = 0;
		// A run already lost (or not yet started) is not won by standing in the bay.
		if (GameOver)
			return;
		GameOver = true;
		RCCV3.KillOrStartEngine();
		PlayerBus.GetComponent<Rigidbody>().velocity = Vector3.zero;
		MistakesTxt.text = TotalMistakes.ToString();
		if (Mode == 1)
		{
			// Needs Level from 1 to 6 because Score has six entries. Challenge runs instead index
			// ChallengeScore by Challenge - 1.
			TotalXP += (int)(500 * Score[Level - 1]);
			TotalXpTxt.text = TotalXP.ToString() + " XP";
			Label_Task.GetComponent<I2.Loc.Localize>().SetTerm("Level");
			LevelNoTxt.text = PlayerPrefs.GetInt(PlayerPrefs.GetInt("City") + "LevelNo").ToString();
		}
		else
		{
			TotalXP += ChallengeScore[PlayerPrefs.GetInt("Challenge") - 1];
			TotalXpTxt.text = TotalXP.ToString() + " XP";
			Label_Task.GetComponent<I2.Loc.Localize>().SetTerm("Challenge");
			LevelNoTxt.text = PlayerPrefs.GetInt("Challenge").ToString();
		}
		TotalTimeTxt.text = TimerTxt.text;
		PlayAreaMenu.SetActive(false);
		RouteCompleted.gameObject.transform.parent.gameObject.SetActive(true);
		RouteCompleted.PlayForward();
		PlayerPrefs.SetInt("School_Total_HR", PlayerPrefs.GetInt("School_Total_HR") + Minutes);
		PlayerPrefs.SetInt("School_Total_XP", TotalXP + PlayerPrefs.GetInt("School_Total_XP"));
		PlayerPrefs.SetInt("Level_XP", TotalXP + PlayerPrefs.GetInt("Level_XP"));
		

		Invoke("ShowAdd", 2f);
		// Star 0 is always awarded. Star 2 needs zero mistakes, and star 1 needs TotalMistakes ≤
		// TargetMistakes. Example with TargetMistakes 10: 0 mistakes gives 3 stars, 4 mistakes
		// gives 2, and 11 mistakes gives 1.
		Stars[0].GetComponent<TweenScale>().delay = 1f;
		Stars[0].GetComponent<TweenScale>().PlayForward();
		StarNo++;

		Invoke("StarSound", 1f);

		if (TotalMistakes == 0)
		{
			Stars[2].GetComponent<TweenScale>().delay = 1.75f;
			Stars[2].GetComponent<TweenScale>().PlayForward();
			StarNo++;
			Invoke("StarSound", 1.75f);
		}
		if (TotalMistakes <= TargetMistakes)
		{
			Stars[1].GetComponent<TweenScale>().delay = 1.5f;
			Stars[1].GetComponent<TweenScale>().PlayForward();
			StarNo++;
			Invoke("StarSound", 1.5f);
		}

		//RouteCompleted Logic
		if (Mode == 1)
		{ 
			// Keeps the best star count for each city and level, under keys such as "Star_1_3".
			string key = "Star_" + City + "_" + Level;
			if (StarNo > PlayerPrefs.GetInt(key))
			{
				PlayerPrefs.SetInt(key, StarNo);
			}
		}
		LevelUp();
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.Congrats.Play();
			BS.GameWin.Play();
		}
		Invoke("LowerVolume", 2f);
	}
	void LowerVolume()
	{
		AudioListener.volume = 0;
		CancelInvoke("LowerVolume");
	}

	/// <summary>
	/// In Mode 1, moves the saved level forward by one, up to level 6. Example: with Level 3 and
	/// Unlock 2, the level key becomes 4 and Unlock becomes 3. With Level 6 nothing changes.
	/// </summary>
	void LevelUp()
	{
		int Mode = PlayerPrefs.GetInt("Mode");
		if (Mode == 1)
		{
			int City = PlayerPrefs.GetInt("City");
			int Level = PlayerPrefs.GetInt(City + "LevelNo");
			if (Level < 6)
			{
				PlayerPrefs.SetInt(City + "LevelNo", Level + 1);

				int Unlock = PlayerPrefs.GetInt(City + "_UnlockLevel");
				// Unlocks move forward one level at a time, and only when the level just finished
				// was the highest one unlocked (one past the stored value, as the level select opens).
				if (Unlock < Level)
				{
					PlayerPrefs.SetInt(City + "_UnlockLevel", Unlock + 1);
				}
			}
		}
	}

	/// <summary>
	/// Every event message goes through here. The label is queued for PrintAnim, xp (which may be
	/// negative) is added to TotalXP, and the listed message numbers count as mistakes. Messages 7,
	/// 3 and 2 also count down the allowance for challenges 4, 5 and 6.
	/// </summary>
	public void MspPrintMethod(int msgNo,int xp)
	{
		MsgAnim.Add(MspPrint[msgNo]);
		if (!msgisrunning)
		{ 
			// The first message waits 0.5 seconds, and after that one label plays every 1.4
			// seconds until the queue is empty.
			InvokeRepeating("PrintAnim", 0.5f, 1.4f);
			msgisrunning = true;
		}
		TotalXP +=xp;
		XPTxt.text = TotalXP.ToString() + " XP";
		Interior_XPTxt.text = TotalXP.ToString() + " XP";
		if (TotalXP < 0)
		{
			XPTxt.color = Color.red;
			Interior_XPTxt.color = Color.red;
		}
		else
		{
			XPTxt.color = Color.white;
			Interior_XPTxt.color = Color.white;
		}
		if (msgNo == 0 || msgNo == 2 || msgNo == 3 || msgNo == 5 || msgNo == 7||msgNo==8|| msgNo == 9 || msgNo == 10 || msgNo == 11 || msgNo == 12)
		{
			TotalMistakes++;
			if (TotalMistakes == TargetMistakes)
			{
				GameLoss();
			}
			if (PlayerPrefs.GetInt("CrashDemo") == 0 && msgNo == 7)
			{
				Hands[31].SetActive(true);
			}
		}
		// Message 7 removes any speed limit and shakes the camera. Message 11 only shakes the
		// camera.
		if (msgNo == 7) 
		{
			RCC_MobileButtons.SpeedLimit = false;
			RCCV3.maxspeed = Default_MaxSpeed;
			CV.shakeDuration = 0.2f;
			if (Challenge == 4)
			{
				Total_Challenge_Mistakes--;
				if (Total_Challenge_Mistakes == 0)
				{
					GameLoss();
				}
			}
		}
		else if (msgNo == 11) { CV.shakeDuration = 0.2f; }
		else if (msgNo == 3)
		{ 
			if (Challenge == 5)
			{
				Total_Challenge_Mistakes--;
				if (Total_Challenge_Mistakes == 0)
				{
					GameLoss();
				}
			}
		}
		else if (msgNo == 2)
		{
			if (Challenge == 6)
			{
				Total_Challenge_Mistakes--;
				if (Total_Challenge_Mistakes == 0)
				{
					GameLoss();
				}
			}
		}
	}

	/// <summary>
	/// When it finds the queue empty, it stops repeating and clears msgisrunning, so the next
	/// message starts a new cycle.
	/// </summary>
	void PrintAnim()
	{
		if (MsgAnim.Count > 0)
		{
			MsgAnim[0].GetComponent<Animation>().Play();
			MsgAnim.RemoveAt(0);
		}
		else
		{
			CancelInvoke("PrintAnim");
			msgisrunning = false;
		}
	}
	/// <summary>
	/// Either branch calls KillOrStartEngine. The sprite and the Auto flag record the state that
	/// results.
	/// </summary>
	public void AutoClick()
	{
		if (Auto)
		{
			Auto = false;
			PlayerBus.GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
			AutoStart.spriteName = "start stop";
		}
		else
		{
			Auto = true;
			PlayerBus.GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
			AutoStart.spriteName = "start stop blank";

		}
	}
	/// <summary>
	/// Sport mode adds +50 to max speed, +2000 to engine torque and +3000 to brake torque on top of
	/// the defaults from SetScripts. For example, a default max speed of 100 becomes 150. Either
	/// click dismisses the sport hint.
	/// </summary>
	public void SportClick()
	{
		if (SportBool)
		{
			SportBool = false;
			Sport.spriteName = "start stop";
			RCCV3.maxspeed = Default_MaxSpeed;
			RCCV3.engineTorque = Default_MaxTroque;
			RCCV3.brakeTorque = Default_BrakeTroque;
			if (Hands[29].activeSelf)
			{
				Hands[29].SetActive(false);
				PlayerPrefs.SetInt("SportDemo", 12345);
			}
		}
		else
		{
			SportBool = true;
			Sport.spriteName = "start stop blank";
			RCCV3.maxspeed = Default_MaxSpeed + 50;
			RCCV3.engineTorque = Default_MaxTroque + 2000;
			RCCV3.brakeTorque = Default_BrakeTroque + 3000;
			if (Hands[29].activeSelf)
			{
				Hands[29].SetActive(false);
				PlayerPrefs.SetInt("SportDemo", 12345);
			}
		}
	}

	/// <summary>
	/// The branch is chosen by the controller's current indicatorsOn value, which this method does
	/// not change. Only the else branch starts the Left_Indicator tween. Both branches reset the
	/// indicator sprites and turn off hazard mode.
	/// </summary>
	public void Left_IndiClick()
	{
		if (RCCV3.indicatorsOn != RCC_CarControllerV3.IndicatorsOn.Left)
		{
			Left_Indicator.enabled = false;
			Left_Indicator.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
			BrakeLights.color = new Color32(255, 255, 255, 255);
			Left_Indicator_Sprite.spriteName = "left arrow 1";
			Right_Indicator_Sprite.spriteName = "ri8 arrow 1";
			RCCV3.GetComponentInChildren<GameWin>().Blinker = true;
			Hazard_Lights = false;
			Brake_Lights.enabled = false;
		}
		else
		{
			Left_Indicator.enabled = true;
			Right_Indicator.enabled = false;
			Right_Indicator.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
			BrakeLights.color = new Color32(255, 255, 255, 255);
			Left_Indicator_Sprite.spriteName = "left";
			Left_Indicator_Sprite.enabled = false;
			Left_Indicator_Sprite.enabled = true;
			Right_Indicator_Sprite.spriteName = "ri8 arrow 1";
			RCCV3.GetComponentInChildren<GameWin>().Blinker = false;
			Hazard_Lights = false;
			Brake_Lights.enabled = false;
		}
	}

	public void Right_IndiClick()
	{
		if (RCCV3.indicatorsOn != RCC_CarControllerV3.IndicatorsOn.Right)
        {
			Right_Indicator.enabled = false;
			Right_Indicator.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
			BrakeLights.color = new Color32(255, 255, 255, 255);
			Right_Indicator_Sprite.spriteName = "ri8 arrow 1";
			Left_Indicator_Sprite.spriteName = "left arrow 1";
			RCCV3.GetComponentInChildren<GameWin>().Blinker = true;
			Hazard_Lights = false;
			Brake_Lights.enabled = false;
		}
		else
		{
			Right_Indicator.enabled = true;
			Left_Indicator.enabled = false;
			Left_Indicator.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
			BrakeLights.color = new Color32(255, 255, 255, 255);
			Right_Indicator_Sprite.spriteName = "right";
			Left_Indicator_Sprite.spriteName = "left arrow 1";
			Right_Indicator_Sprite.enabled = false;
			Right_Indicator_Sprite.enabled = true;
			RCCV3.GetComponentInChildren<GameWin>().Blinker = false;
			Hazard_Lights = false;
			Brake_Lights.enabled = false;
		}
	}
	/// <summary>
	/// Hazard mode runs the two indicator tweens and the brake-light tween together. Turning it off
	/// also sets their sprite colors back to white.
	/// </summary>
	public void Hazards_Click()
	{
		if (Hazard_Lights)
		{
			Brake_Lights.enabled = false;
			Left_Indicator.enabled = false;
			Right_Indicator.enabled = false;
			Hazard_Lights = false;
			Left_Indicator.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
			Right_Indicator.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
			BrakeLights.color = new Color32(255, 255, 255, 255);
			Right_Indicator_Sprite.spriteName = "ri8 arrow 1";
			Left_Indicator_Sprite.spriteName = "left arrow 1";
		}
		else
		{
			Hazard_Lights = true;
			Brake_Lights.enabled = true;
			Left_Indicator.enabled = true;
			Right_Indicator.enabled = true;
			BrakeLights.color = new Color32(255, 255, 255, 255);
			Right_Indicator_Sprite.spriteName = "ri8 arrow 1";
			Left_Indicator_Sprite.spriteName = "left arrow 1";
		}
	}

	public void HornDown()
	{
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.HornPlay();
		}
	}

	public void HornUp()
	{
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.HornStop();
		}
	}

	/// <summary>
	/// Fastening the belt before the speed goes above 5 stops Update from giving the seatbelt
	/// penalty. Message 1 gives +250 XP and is not on the mistake list.
	/// </summary>
	public void SeatbeltClick()
	{
		ClickSound();
		seatbelt = true;
		MspPrintMethod(1,250);
		SeatBelt.enabled=false;
		Seatbelt_MeterBox.alpha = 0.5f;
		GameObject bgSoud = GameObject.Find("forSound");
		if (bgSoud)
		{
			BGSound BS = bgSoud.GetComponent<BGSound>();
			BS.SeatBelt.Play();
		}
	}
	public void HeadLightClick()
	{
		ClickSound();
		// The headlight state is stored only in the sprite name.
		if (HeadLight.spriteName == "switch 1")
		{
			HeadLight.spriteName = "switch 2";
			PlayerBus.GetComponent<VehicleDrive>().HeadLight[0].SetActive(true);
			PlayerBus.GetComponent<VehicleDrive>().HeadLight[1].SetActive(true);
		}
		else
		{
			HeadLight.spriteName = "switch 1";
			PlayerBus.GetComponent<VehicleDrive>().HeadLight[0].SetActive(false);
			PlayerBus.GetComponent<VehicleDrive>().HeadLight[1].SetActive(false);
		}
	}
	/// <summary>
	/// Gear true means the forward position. A click runs the controller's ChangingGear coroutine
	/// with -1 or 0 and flips the button graphic vertically.
	/// </summary>
	public void GearClick()
	{
		if (Gear)
		{
			Gear = false;
			GearBoxImg.spriteName = "gear box 1";
			GearButton.transform.localPosition = new Vector3(16.5f,-10f,0f);
			GearButton.transform.localScale = new Vector3(1f,-1f,1f);
			RCCV3.StartCoroutine("ChangingGear", -1);
		}
		else
		{
			Gear = true;
			GearBoxImg.spriteName = "gear box";
			GearButton.transform.localPosition = new Vector3(16.5f,10f,0f);
			GearButton.transform.localScale = new Vector3(1f,1f,1f);
			RCCV3.StartCoroutine("ChangingGear", 0);
		}
	}

	/// <summary>
	/// The limit holds max speed at the current speed and sets the static flag shared with
	/// RCC_MobileButtons. PressGas, a crash (message 7) or a second click clears it again.
	/// </summary>
	public void SpeedLimitClick()
	{
		if (SpeedLimitBool)
		{
			SpeedLimitBool = false;
			SpeedLimit.spriteName = "car speed limit BT";
			RCC_MobileButtons.SpeedLimit = true;
			RCCV3.maxspeed = RCCV3.speed;
			if (Hands[30].activeSelf)
			{
				Hands[30].SetActive(false);
				PlayerPrefs.SetInt("LimitDemo", 12345);
			}
		}
		else
		{
			SpeedLimitBool = true;
			SpeedLimit.spriteName = "car speed limit BT 1";
			RCC_MobileButtons.SpeedLimit = false;
			RCCV3.maxspeed = Default_MaxSpeed;
		}
	}

	public void PressGas()
	{
		RCC_MobileButtons.SpeedLimit = false;
		SpeedLimit.spriteName = "car speed limit BT 1";
		RCCV3.maxspeed = Default_MaxSpeed;
		SpeedLimitBool = true;
	}

	/// <summary>
	/// Steering, Arrow and Tilt each set the two RCC steering flags to one of three choices, then
	/// close tutorial page 0 and start the run.
	/// </summary>
	public void Steering()
	{
		ClickSound();
		RCCSettings.useAccelerometerForSteering = false;
        RCCSettings.useSteeringWheelForSteering = true;

		TutorialMenu[0].PlayReverse();
		PlayAreaMenu.SetActive(true);
		GameOver = false;
		Invoke("CloseAll", 0.5f);
	}



	public void Arrow()
	{
		ClickSound();
		RCCSettings.useAccelerometerForSteering = false;
        RCCSettings.useSteeringWheelForSteering = false;

		TutorialMenu[0].PlayReverse();
		PlayAreaMenu.SetActive(true);
		GameOver = false;
		Invoke("CloseAll", 0.5f);

	}

	public void Tilt()
	{
		ClickSound();
		RCCSettings.useAccelerometerForSteering = true;
        RCCSettings.useSteeringWheelForSteering = false;

		TutorialMenu[0].PlayReverse();
		PlayAreaMenu.SetActive(true);
		GameOver = false;
		Invoke("CloseAll", 0.5f);

	}

	/// <summary>
	/// Resets the car and then resumes from pause the same way ResumeClick does.
	/// </summary>
	public void FlipVehicleClick()
	{
		CancelInvoke("TimeZero");
		RCCV3.ResetCar();
		Time.timeScale = 1;
		AudioListener.volume = 1f;
		PauseMenu.PlayReverse();
		Invoke("ShowMenu", 0.5f);
	}

	public void ChallengeClose()
	{
		ClickSound();
		GameOver = false;
	}

	/// <summary>
	/// Interior view tweens, all played forward or in reverse together.
	/// </summary>
	public TweenPosition[] InteriorSprites;
	public void InteriorForward()
	{
		for (int i = 0; i < InteriorSprites.Length; i++)
		{
			InteriorSprites[i].PlayForward();
		}
	}

	public void InteriorReverse()
	{
		for (int i = 0; i < InteriorSprites.Length; i++)
		{
			InteriorSprites[i].PlayReverse();
		}
	}
}
