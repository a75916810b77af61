/*
 * Runs the game's main menu. Start reads saved progress and settings from PlayerPrefs, shows them
 * in labels, copies totals and vehicle ownership into static CloudVariables fields, and pushes the
 * control, gearbox and unit choices into RCC_Settings.Instance. PlayerPrefs is the state the
 * handlers share: "UserVehicle" (0 car, 1 bus), the "Car_NLock" and "Bus_NLock" ownership flags,
 * the XP and coin totals, and demo flags where 0 means not yet done. Button handlers move between
 * panels by playing tweens, and the private Mode field records which panel is up so Coin_PlusClick
 * and Coin_BackClick know which tween to reverse. Vehicle browsing goes from the arrow handlers to
 * CheckAssetExist, then to ShowBus, then to Load and LoadObj, which fetch a missing vehicle from
 * an asset bundle into its Cars_Array or Bus_Array slot.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class Splash : MonoBehaviour
{
    /// <summary>
    /// Cache behind the RCCSettings property, filled on the first read from RCC_Settings.Instance;
    /// the handlers below write to RCC_Settings.Instance directly.
    /// </summary>
    private RCC_Settings RCCSettingsInstance;
    private RCC_Settings RCCSettings
    {
        // Singleton Pattern.
        get
        {
            // If there is no instance yet, find and attach it.
            if (RCCSettingsInstance == null)
                RCCSettingsInstance = RCC_Settings.Instance;

            // Return settings.
            return RCCSettingsInstance;
        }
    }

    //HomePage Animations
    public TweenScale TryAgain;
    public TweenAlpha TryAgain_Blank;

    /// <summary>
    /// Each popup is a pair, a TweenScale for the panel and a TweenAlpha for its backdrop, and the
    /// code plays both forward together; NoInternet is raised by the video handlers, by a failed
    /// download and by CheckAssetExist.
    /// </summary>
    public TweenScale NoInternet;
    public TweenAlpha NoInternet_Blank;

    public TweenScale EnoughXPAnim;
    public TweenAlpha EnoughXPAnim_Blank;
    public TweenScale EnoughCoinAnim;
    public TweenAlpha EnoughCoinAnim_Blank;

    public TweenScale RateUsAnim;
    public TweenAlpha RateUsAnim_Blank;

    public TweenScale LanguageAnim;
    public TweenAlpha LanguageAnim_Blank;

    // Labels
    public UILabel XP;
    /// <summary>
    /// Filled by Start and Display_text from the stored distance and time totals; the worked
    /// conversions are at those steps.
    /// </summary>
    public UILabel HRTxt, KMTxt;
    public UILabel Coins;
    public UILabel LevelText;
    public UILabel Vehicle_Name;
    public UILabel PlayerName;
    public UILabel Music_Text;
    public UILabel Transmission_Text;
    public UILabel Metrices_Text;
    public UILabel Language_Text;

    // Buttons
    public UIButton Coins_3500;
    /// <summary>
    /// In_App_Purchase disables this button and re-terms its label once the matching purchase flag
    /// reads 1.
    /// </summary>
    public UILabel Coins_3500Label;
    public UIButton Remove_Ads;
    public UILabel Remove_AdsLabel;

    /// <summary>
    /// Controllers and Controller_Labels are parallel and indexed by the "Controller" pref: 0 is
    /// the steering-wheel mode, 1 uses neither wheel nor accelerometer, and 2 is tilt, so each
    /// array needs at least three entries.
    /// </summary>
    public UIButton[] Controllers;
    public UILabel[] Controller_Labels;

    //Gifts
    public UISprite WatchVideo;
    public UISprite WatchVideo_Coin;
    public UISprite WatchRewardedVideo_Coin;
    public UISprite FBLike;
    public UISprite YoutubeSubscribe;
    public UISprite Paint;

    // Position To Position Animations
    public TweenPosition ChooseLevel;
    public TweenPosition ChooseLevel_Arrow;

    public TweenPosition FreeRides;
    public TweenPosition FreeRides_Arrow;

    public TweenPosition Challenges;

    /// <summary>
    /// Panel tweens that Coin_PlusClick plays in reverse and Coin_BackClick plays forward again,
    /// chosen by the Mode field.
    /// </summary>
    public TweenPosition ChooseLevelBack;
    public TweenPosition FreeRidesBack;
    public TweenPosition ChallangesBack;
    public TweenPosition ChooseVehicleBack;
    public TweenPosition Exit;
    public TweenPosition CoinBack;

    public TweenScale XPAnim;
    public TweenScale CoinAnim;

    /// <summary>
    /// Indexed by Current_Language from 0 to 6, so it needs seven entries, in the same order as the
    /// language codes in ChangeLanguage: en, zh, ja, ko, es, ru, ar.
    /// </summary>
    public string[] LanguageName;

    //Vehicles Array
    public GameObject[] Cars, Bus;

    /// <summary>
    /// ShowBus deactivates every entry of both lists before it shows the chosen vehicle.
    /// </summary>
    public List<GameObject> CarObjects = new List<GameObject>();
    public List<GameObject> BusObjects = new List<GameObject>();

    //Vehicle Features
    public UILabel HPPowerTxt;
    public UILabel TorqueTxt;
    public UILabel TractionTxt;
    public UILabel WeightTxt;
    /// <summary>
    /// Show the XP and coin prices of the vehicle on display, taken from CarXP and CarCoin or from
    /// BusXP and BusCoin.
    /// </summary>
    public UILabel VehicleXPTxt, VehicleCoinTxt;

    /// <summary>
    /// ShowBus and the buy handlers toggle these: an owned vehicle shows Select, an unowned one
    /// shows both buy buttons, and FBShareUnlock appears only for an unowned vehicle at index 1.
    /// </summary>
    public GameObject UnlockVehicleXP, UnlockCoinXP, FBShareUnlock, Select;
    /// <summary>
    /// Index of the vehicle on display within the current type; it also forms the PlayerPrefs keys
    /// for lock state and paint colours, such as "Car_3Lock" and "3_CurrentColor".
    /// </summary>
    private int CurrentVehicle;
    private int LastVehicle;

    //Vehicle HSpecification
    public int[] HPPower_Car, Torque_Car, Weight_Car, CarXP, CarCoin;
    public int[] HPPower_Bus, Torque_Bus, Weight_Bus, BusXP, BusCoin;

    // ---------- Settings
    private int Current_Language, Current_Quality;    

    //Camera Pos
    public Transform Camera;
    /// <summary>
    /// Update eases Camera toward BusPos while "UserVehicle" is 1 and toward CarPos otherwise.
    /// </summary>
    public Transform CarPos, BusPos;

    //Mode
    private int Mode;

    /// <summary>
    /// Found once in Start; the ad, banner, rate and more-games handlers all call through this
    /// reference.
    /// </summary>
    private GoogleMobileAdsDemoScript Add;

    //Paint
    public UISprite PaintCoin, PaintXP;
    /// <summary>
    /// CheckXP_CoinUnlock sets the price labels to 1200 XP and 25 coins, the same amounts
    /// CarPaint_XP and CarPaint_Coins deduct.
    /// </summary>
    public UILabel PaintCoin_Lbl, PaintXP_Lbl;

    /// <summary>
    /// The UIPanel depth sets draw order. The code sets it to 0 for the demo, the gift screen,
    /// paint mode and a failed paint purchase, and to 1 when those close.
    /// </summary>
    public UIPanel Color_BG;

    //Demo
    
    public BoxCollider[] NotUsed;
    /// <summary>
    /// Buttons and Hands are parallel: demo step n enables only Buttons[n] and shows Hands[n] as
    /// its pointer.
    /// </summary>
    public BoxCollider[] Buttons;
    public GameObject[] Hands;
    /// <summary>
    /// Current demo step, set to 0 by ShowAgainDemo and advanced by ClickDemo and Pressing; the
    /// language handlers use it to enable the current step.
    /// </summary>
    private int CountDemo;    

    /// <summary>
    /// Enabled only while the player picks a vehicle, meaning the three mode handlers and
    /// LevelBackClick; Vehicle_Select and VehicleBackClick disable it.
    /// </summary>
    public CameraController CamController;
    public GameObject DemoButton;

    public ParticleSystem CoinParticle, XPParticle;

    /// <summary>
    /// RandomIcon activates one of these at random.
    /// </summary>
    public GameObject[] Icons;
    private GameObject go;

    /// <summary>
    /// The order matters: CheckSound seeds the first-run ownership of car 0 and bus 0 before
    /// SetVehicle_Status copies the lock flags, SelectedColor is read before CheckXP_CoinUnlock
    /// uses it, and GenerateVehicles fills the local slots before ShowBus(0) displays slot 0.
    /// </summary>
    void Start()
    {
        // Time.timeScale is reset to 1 because the tweens, the camera Lerp in Update and the
        // Invoke delays all run on scaled time.
        QualitySettings.SetQualityLevel(5);
        Time.timeScale = 1;

        Add    = FindObjectOfType<GoogleMobileAdsDemoScript>();

        // The menu starts on cars; Update, Load and the buy handlers read this pref rather than a
        // field.
        PlayerPrefs.SetInt("UserVehicle", 0);        

        //KM Uploading
        float TotalKM = PlayerPrefs.GetInt("School_Total_KM") / 10000F;
        KMTxt.text = TotalKM.ToString("F2") + " KM";
        PlayerPrefs.SetFloat("School_TotalKMSubmit", TotalKM);
        CloudVariables.Total_KM = PlayerPrefs.GetInt("School_Total_KM");

        //Hr Uploading
        int TotalSec = PlayerPrefs.GetInt("School_Total_HR");
        int TotalHr = TotalSec / 60;
        int TotalMin = TotalSec % 60;
        HRTxt.text = TotalHr + "." + TotalMin.ToString("00") + " HR";
        PlayerPrefs.SetInt("School_TotalHoursSubmit", TotalHr);
        CloudVariables.Total_Seconds = PlayerPrefs.GetInt("School_Total_HR");

        //Level Uploading
        int LevelXP = PlayerPrefs.GetInt("Level_XP");
        // Each 3000 XP adds a level, counted from 1: 0 and 2999 give level 1, and 6500 gives level
        // 3.
        int SchoolLevel = LevelXP / 3000 + 1;
        LevelText.text = SchoolLevel.ToString();
        // CloudVariables.Level receives the raw Level_XP total, not the level number computed
        // above.
        CloudVariables.Level = PlayerPrefs.GetInt("Level_XP");

        //Language Setting
        Current_Language = PlayerPrefs.GetInt("Current_Language");
        // An absent key reads as 0, so a new player starts in English.
        ChangeLanguage(Current_Language);

        //Controller Setting
        ChangeControll();

        //Transmission Setting
        if (PlayerPrefs.GetInt("Transmission") == 0)
        {
            Localize trans = Transmission_Text.GetComponent<Localize>();
            trans.SetTerm("AUTO");
            RCC_Settings.Instance.useAutomaticGear = true;
        }
        else
        {
            Localize trans = Transmission_Text.GetComponent<Localize>();
            trans.SetTerm("manual");
            RCC_Settings.Instance.useAutomaticGear = false;
        }

        //metrices Setting
        if (PlayerPrefs.GetInt("Metrics") == 0)
        {
            Metrices_Text.text = "MPH";
            RCC_Settings.Instance.units = RCC_Settings.Units.MPH;

        }
        else
        {
            Metrices_Text.text = "KPH";
            RCC_Settings.Instance.units = RCC_Settings.Units.KMH;

        }

        //Name
        PlayerName.text = PlayerPrefs.GetString("UserName");

        CheckSound();
        SetVehicle_Status();
        Gifts();
        In_App_Purchase();
        SelectedColor = PlayerPrefs.GetInt(CurrentVehicle + "_CurrentColor");
        CheckXP_CoinUnlock();

        // Any nonzero "NeverDemo", written by NeverShowDemo, hides the demo replay button for
        // good.
        if(PlayerPrefs.GetInt("NeverDemo") != 0)
        {
            DemoButton.SetActive(false);
        }

        ShowDemo();
        GenerateVehicles();

        ShowBus(0);
        RandomIcon();

        //Display Text
        Invoke("PrintText", 0.2f);

    }

    //PrintText
    void PrintText()
    {
        if (PlayerPrefs.GetInt("School_Total_XP") > 0)
        {
            XP.text = PlayerPrefs.GetInt("School_Total_XP").ToString("#,#");
            CloudVariables.XP = PlayerPrefs.GetInt("School_Total_XP");
        }
        else
        {
            XP.text = PlayerPrefs.GetInt("School_Total_XP").ToString();
            CloudVariables.XP = PlayerPrefs.GetInt("School_Total_XP");
        }
        
        if (PlayerPrefs.GetInt("School_Total_Coins") > 0)
        {
            Coins.text = PlayerPrefs.GetInt("School_Total_Coins").ToString("#,#");
            CloudVariables.Coins = PlayerPrefs.GetInt("School_Total_Coins");
        }
        else
        {
            Coins.text = PlayerPrefs.GetInt("School_Total_Coins").ToString();
            CloudVariables.Coins = PlayerPrefs.GetInt("School_Total_Coins");
        }

        CancelInvoke("PrintText");
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so i runs from 0 to Icons.Length - 1. Icons
    /// activated by earlier calls are not switched off here.
    /// </summary>
    void RandomIcon()
    {
        int i = UnityEngine.Random.Range(0, Icons.Length);

        if(i != Icons.Length)
        {
            Icons[i].SetActive(true);
        }
        else
        {
            Icons[0].SetActive(true);
        }
    }

    /// <summary>
    /// The five MoreGame handlers play the click sound and then open a fixed store page in the
    /// external browser.
    /// </summary>
    public void MoreGame1Click()
    {
        ClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregame1");
    }
    public void MoreGame2Click()
    {
        ClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregame2");
    }

    public void MoreGame3Click()
    {
        ClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregame3");
    }

    public void MoreGame4Click()
    {
        ClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregame4");
    }

    public void MoreGame5Click()
    {
        ClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregame5");
    }

    /// <summary>
    /// Car slots 0 and 8 and bus slot 0 come from Resources, and every other slot is downloaded on
    /// demand by LoadObj. The lists are written by index, so Cars_Array must already hold 9 entries
    /// and Bus_Array 5. Each car's CarColorMaterial is registered in CarPaint.instance.CarMat at
    /// the same index before CarPaint.instance.Start re-runs.
    /// </summary>
    void GenerateVehicles()
    {
        Cars_Array[0] = Instantiate(Resources.Load("GarageVehicles/Car" + 1) as GameObject);
        Cars_Array[8] = Instantiate(Resources.Load("GarageVehicles/Car" + 9) as GameObject);
       
        CarPaint.instance.CarMat[0] = Cars_Array[0].GetComponent<CarMaterial>().CarColorMaterial;
        CarPaint.instance.CarMat[8] = Cars_Array[8].GetComponent<CarMaterial>().CarColorMaterial;

        // The loop runs once with i = 1, loading "Bus1" into Bus_Array[CurrentVehicle], which is
        // still 0 during Start.
        for (int i = 1; i <= 1; i++)
        {
            go = Instantiate(Resources.Load("GarageVehicles/Bus" + i) as GameObject);
            Bus_Array[CurrentVehicle] = go;
        }

        ShowBus(0);
        CarPaint.instance.Start();
    }

    /// <summary>
    /// Plays the coin particle and redraws the total with the same zero-safe formatting as
    /// PrintText, keeping CloudVariables.Coins in step; call it after each change to
    /// "School_Total_Coins".
    /// </summary>
    public void UpdateCoins()
    {
        CoinParticle.Play();
        if (PlayerPrefs.GetInt("School_Total_Coins") > 0)
        {
            Coins.text = PlayerPrefs.GetInt("School_Total_Coins").ToString("#,#");
            CloudVariables.Coins = PlayerPrefs.GetInt("School_Total_Coins");
        }
        else
        {
            Coins.text = PlayerPrefs.GetInt("School_Total_Coins").ToString();
            CloudVariables.Coins = PlayerPrefs.GetInt("School_Total_Coins");
        }
    }

    /// <summary>
    /// Same as UpdateCoins for the XP total and particle.
    /// </summary>
    public void UpdateXP()
    {
        XPParticle.Play();
        if (PlayerPrefs.GetInt("School_Total_XP") > 0)
        {
            XP.text = PlayerPrefs.GetInt("School_Total_XP").ToString("#,#");
            CloudVariables.XP = PlayerPrefs.GetInt("School_Total_XP");
        }
        else
        {
            XP.text = PlayerPrefs.GetInt("School_Total_XP").ToString();
            CloudVariables.XP = PlayerPrefs.GetInt("School_Total_XP");
        }
    }

    /// <summary>
    /// Resets the demo flags to 0 so every demo shows again. It also seeds the paint demo on
    /// vehicle 0, making colour 7 owned and current and colours 9, 6 and 5 unowned, and
    /// CarPaint.instance.Start re-reads them.
    /// </summary>
    public void ShowAgainDemo()
    {
        ClickSound();
        //Paint Demo
        PlayerPrefs.SetInt("0_Color_7", 1);
        PlayerPrefs.SetInt("0_Color_9", 0);
        PlayerPrefs.SetInt("0_Color_6", 0);
        PlayerPrefs.SetInt("0_Color_5", 0);
        PlayerPrefs.SetInt("0_CurrentColor", 7);

        PlayerPrefs.SetInt("SchoolDrivingDemoSplash", 0);
        CountDemo = 0;
        PlayerPrefs.SetInt("SchoolDrivingDemoPlayArea", 0);
        PlayerPrefs.SetInt("CameraAngle", 0);
        PlayerPrefs.SetInt("CrashDemo", 0);
        PlayerPrefs.SetInt("LimitDemo", 0);
        PlayerPrefs.SetInt("SportDemo", 0);

        CarPaint.instance.Start();

        //Coin ADD
            if (PlayerPrefs.GetInt("School_Total_Coins") < 75)
            {
                PlayerPrefs.SetInt("School_Total_Coins", PlayerPrefs.GetInt("School_Total_Coins") + 75);
                if (PlayerPrefs.GetInt("School_Total_Coins") > 0)
                {
                    Coins.text = PlayerPrefs.GetInt("School_Total_Coins").ToString("#,#");
                    CloudVariables.Coins = PlayerPrefs.GetInt("School_Total_Coins");
                }
                else
                {
                    Coins.text = PlayerPrefs.GetInt("School_Total_Coins").ToString();
                    CloudVariables.Coins = PlayerPrefs.GetInt("School_Total_Coins");
                }
            }

        ShowDemo();
    }
    
    /// <summary>
    /// In the first-run demo it opens the language popup and turns off every NotUsed and Buttons
    /// collider and every hand, so only the popup responds; a language handler then enables step
    /// CountDemo. After the demo, it shows the rate popup on one visit only.
    /// </summary>
    public void ShowDemo()
    {
        if (PlayerPrefs.GetInt("SchoolDrivingDemoSplash") == 0)
        {
            LanguageAnim.PlayForward();
            LanguageAnim_Blank.PlayForward();
            LanguageAnim.delay = 0;
            LanguageAnim_Blank.delay = 0;

            foreach (BoxCollider x in NotUsed)
            {
                x.enabled = false;
            }
            foreach (BoxCollider x in Buttons)
            {
                x.enabled = false;
            }
            foreach (GameObject x in Hands)
            {
                x.SetActive(false);
            }
            Color_BG.depth = 0;
        }
        else
        {
            if (PlayerPrefs.GetInt("Rate") == 0)
            {
                if(PlayerPrefs.GetInt("RateClick") == 0)
                {
                    RateUsAnim.PlayForward();
                    RateUsAnim_Blank.PlayForward();
                    RateUsAnim.delay = 0;
                    RateUsAnim_Blank.delay = 0;
                }
                // The nonzero "Rate" keeps the popup from showing again, whether or not the player
                // answered it.
                PlayerPrefs.SetInt("Rate", 123456);
            }
            foreach (GameObject x in Hands)
            {
                x.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each press of the current demo button switches all steps off and enables the next. With four
    /// Buttons, CountDemo goes 0, 1, 2, 3, and the fourth press reaches 4, equal to Length, which
    /// marks the splash demo finished.
    /// </summary>
    public void ClickDemo()
    {
        if (PlayerPrefs.GetInt("SchoolDrivingDemoSplash") == 0)
        {
            foreach (BoxCollider x in Buttons)
            {
                x.enabled = false;
            }
            foreach (GameObject x in Hands)
            {
                x.SetActive(false);
            }

            CountDemo++;
            if(CountDemo < Buttons.Length)
            {
                Buttons[CountDemo].enabled = true;
                Hands[CountDemo].SetActive(true);
            }
            else
            {
                PlayerPrefs.SetInt("SchoolDrivingDemoSplash", 12345);
            }
        }
    }

    /// <summary>
    /// Starts the hold timer only while the play-area demo flag is still 0; the string form lets
    /// Pressing stop itself by name.
    /// </summary>
    public void OnPressDown()
    {
        if (PlayerPrefs.GetInt("SchoolDrivingDemoPlayArea") == 0)
        {
            StartCoroutine("Pressing");
        }
    }
    /// <summary>
    /// Held time, in seconds, toward the 0.5-second threshold. It persists between runs and returns
    /// to 0 only when the threshold is passed.
    /// </summary>
    float presstime = 0;
    /// <summary>
    /// Each pass waits about one frame and adds Time.deltaTime. Once the total exceeds 0.5 seconds,
    /// it advances the demo one step in the same way as ClickDemo and then stops itself.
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

                foreach (BoxCollider x in Buttons)
                {
                    x.enabled = false;
                }
                foreach (GameObject x in Hands)
                {
                    x.SetActive(false);
                }
                CountDemo++;
                Buttons[CountDemo].enabled = true;
                Hands[CountDemo].SetActive(true);

                StopCoroutine("Pressing");
            }
        }
    }

    /// <summary>
    /// Marks every demo as done with nonzero flags; the "NeverDemo" flag also hides the replay
    /// button on the next Start.
    /// </summary>
    public void NeverShowDemo()
    {
        ClickSound();
        DemoButton.SetActive(false);
        PlayerPrefs.SetInt("SchoolDrivingDemoSplash", 12345);
        PlayerPrefs.SetInt("SchoolDrivingDemoPlayArea", 12345);
        PlayerPrefs.SetInt("CrashDemo", 12345);
        PlayerPrefs.SetInt("LimitDemo", 12345);
        PlayerPrefs.SetInt("SportDemo", 12345);

        PlayerPrefs.SetInt("NeverDemo", 12345);
    }

    /// <summary>
    /// A flag of exactly 1 marks a purchase as owned: the buy button is disabled and a Localize
    /// component is added to its label with the "Purchased" term.
    /// </summary>
    public void In_App_Purchase()
    {
        // Coins
        if (PlayerPrefs.GetInt("COINS_3500") == 1)
        {
            Coins_3500.enabled = false;
            Coins_3500Label.gameObject.AddComponent<Localize>().SetTerm("Purchased");
        }
        if (PlayerPrefs.GetInt("Remove_ads") == 1)
        {
            Remove_Ads.enabled = false;
            Remove_AdsLabel.gameObject.AddComponent<Localize>().SetTerm("Purchased");
        }

    }

    /// <summary>
    /// Each one-time gift follows the same rule: a flag of 0 leaves the button enabled at full
    /// alpha, and any other value dims it to 0.4 alpha and disables it.
    /// </summary>
    public void Gifts()
    {
        if (PlayerPrefs.GetInt("FBLike") == 0)
        {
            FBLike.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 1);
            FBLike.GetComponent<UIButton>().enabled = true;
        }
        else
        {
            FBLike.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.4f);
            FBLike.GetComponent<UIButton>().enabled = false;
        }

        if (PlayerPrefs.GetInt("YoutubeSubscribe") == 0)
        {
            YoutubeSubscribe.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 1);
            YoutubeSubscribe.GetComponent<UIButton>().enabled = true;
        }
        else
        {
            YoutubeSubscribe.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.4f);
            YoutubeSubscribe.GetComponent<UIButton>().enabled = false;
        }

        if (PlayerPrefs.GetInt("GetCoins") == 0)
        {
            WatchRewardedVideo_Coin.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 1);
            WatchRewardedVideo_Coin.GetComponent<UIButton>().enabled = true;
        }
        else
        {
            WatchRewardedVideo_Coin.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.4f);
            WatchRewardedVideo_Coin.GetComponent<UIButton>().enabled = false;
        }

        CloudVariables.Coins = PlayerPrefs.GetInt("School_Total_Coins");


    }

    /// <summary>
    /// The claim flag is saved before the page opens and the 5 coins are added, so Gifts keeps the
    /// button disabled on later visits; FbLikeClick and YoutubeSubscribeClick work the same way.
    /// </summary>
    public void FbLikeClick()
    {
        ClickSound();
        PlayerPrefs.SetInt("FBLike", 12345);
        FBLike.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.4f);
        FBLike.GetComponent<UIButton>().enabled = false;
        Application.OpenURL("https://www.facebook.com/examplestudio/");
        PlayerPrefs.SetInt("School_Total_Coins", PlayerPrefs.GetInt("School_Total_Coins") + 5);
        UpdateCoins();
    }

    public void YoutubeSubscribeClick()
    {
        ClickSound();
        PlayerPrefs.SetInt("YoutubeSubscribe", 12345);
        YoutubeSubscribe.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.4f);
        YoutubeSubscribe.GetComponent<UIButton>().enabled = false;
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
        PlayerPrefs.SetInt("School_Total_Coins", PlayerPrefs.GetInt("School_Total_Coins") + 5);
        UpdateCoins();
    }

    /// <summary>
    /// Offline, it only shows the no-internet popup and leaves the button usable. Online, it sets
    /// the static Reward to 2 before Show_R and dims the button for this visit; on the next Start,
    /// Gifts decides again from the "GetCoins" flag.
    /// </summary>
    public void WatchRewardedVideo_CoinClick()
    {
        ClickSound();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternet.PlayForward();
            NoInternet_Blank.PlayForward();
        }
        else
        {
            GoogleMobileAdsDemoScript.Reward = 2;
            Add.Show_R();
            WatchRewardedVideo_Coin.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.4f);
            WatchRewardedVideo_Coin.GetComponent<UIButton>().enabled = false;
        }
    }

    /// <summary>
    /// Redraws the XP, coin, distance, hour and level labels with the same formulas as Start and
    /// PrintText, but leaves CloudVariables untouched.
    /// </summary>
    public void Display_text()
    {
        //Display Total XP..............
        if (PlayerPrefs.GetInt("School_Total_XP") > 0)
        {
            XP.text = PlayerPrefs.GetInt("School_Total_XP").ToString("#,#");
        }
        else
        {
            XP.text = PlayerPrefs.GetInt("School_Total_XP").ToString();
        }

        //Display Total Coin..............
        if (PlayerPrefs.GetInt("School_Total_Coins") > 0)
        {
            Coins.text = PlayerPrefs.GetInt("School_Total_Coins").ToString("#,#");

        }
        else
        {
            Coins.text = PlayerPrefs.GetInt("School_Total_Coins").ToString();
        }

        //Display KM..............
        float TotalKM = PlayerPrefs.GetInt("School_Total_KM") / 10000F;
        KMTxt.text = TotalKM.ToString("F2") + " KM";
        PlayerPrefs.SetFloat("School_TotalKMSubmit", TotalKM);

        //Display Hr..............
        int TotalSec = PlayerPrefs.GetInt("School_Total_HR");
        int TotalHr = TotalSec / 60;
        int TotalMin = TotalSec % 60;
        HRTxt.text = TotalHr + "." + TotalMin.ToString("00") + " HR";
        PlayerPrefs.SetInt("School_TotalHoursSubmit", TotalHr);

        //Display Level..............
        int LevelXP = PlayerPrefs.GetInt("Level_XP");
        int SchoolLevel = LevelXP / 3000 + 1;
        LevelText.text = SchoolLevel.ToString();
    }

    /// <summary>
    /// On the first run, "FCheck" is 0 and musicOnOff stops the music and sets sound1 and
    /// soundImage to 1, but the next lines set them back to 0. "allSound" is 1 and "OneTimeSound"
    /// is 0, so VolumeONOFF then starts the music and labels it "on". Later runs only apply
    /// soundImage to the label. All paths except ClickSound expect an object named "forSound"
    /// carrying BGSound.
    /// </summary>
    private void CheckSound()
    {
        if (PlayerPrefs.GetInt("FCheck") == 0)
        {
            musicOnOff();
            PlayerPrefs.SetInt("FCheck", 50);
            PlayerPrefs.SetInt("sound1", 0);
            PlayerPrefs.SetInt("soundImage", 0);
            // A new player owns the first car and the first bus.
            PlayerPrefs.SetInt("Car_0Lock", 1);
            PlayerPrefs.SetInt("Bus_0Lock", 1);
        }
        if (PlayerPrefs.GetInt("allSound") == 1)
        {
            if (PlayerPrefs.GetInt("OneTimeSound") == 0)
            {
                VolumeONOFF();
                PlayerPrefs.SetInt("OneTimeSound", 12345);

            }
            else
            {
                Localize volume = Music_Text.GetComponent<Localize>();
                if (PlayerPrefs.GetInt("soundImage") != 1)
                {
                    volume.SetTerm("on");
                    GameObject soundObject = GameObject.Find("forSound");
                    BGSound BGsound = soundObject.GetComponent<BGSound>();
                    BGsound.BackGroundSound.volume = 1;
                }
                else
                {
                    volume.SetTerm("OFF");
                }

            }
        }
    }

    /// <summary>
    /// Toggles the music on "sound1": 0 means it is playing, so it stops and both "sound1" and
    /// "soundImage" become 1; otherwise it plays at volume 1 and both become 0. "allSound" is set
    /// to 1 either way.
    /// </summary>
    public void musicOnOff()
    {
        Localize music = Music_Text.GetComponent<Localize>();
        if (PlayerPrefs.GetInt("sound1") == 0)
        {
            GameObject soundObject = GameObject.Find("forSound");
            BGSound BGsound = soundObject.GetComponent<BGSound>();
            BGsound.bgStop();
            music.SetTerm("OFF");
            PlayerPrefs.SetInt("sound1", 1);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 1);
        }
        else
        {
            GameObject soundObject = GameObject.Find("forSound");
            BGSound BGsound = soundObject.GetComponent<BGSound>();
            BGsound.bgPlay();
            BGsound.BackGroundSound.volume = 1;
            music.SetTerm("on");
            PlayerPrefs.SetInt("sound1", 0);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 0);
        }
    }
    /// <summary>
    /// Applies the saved "soundImage" without toggling it: any value but 1 plays the music, and 1
    /// stops it.
    /// </summary>
    public void VolumeONOFF()
    {
        Localize vol = Music_Text.GetComponent<Localize>();

        if (PlayerPrefs.GetInt("soundImage") != 1)
        {
            GameObject soundObject = GameObject.Find("forSound");
            BGSound BGsound = soundObject.GetComponent<BGSound>();
            BGsound.bgPlay();
            vol.SetTerm("on");

        }
        else
        {
            GameObject soundObject = GameObject.Find("forSound");
            BGSound BGsound = soundObject.GetComponent<BGSound>();
            BGsound.bgStop();
            BGsound.BackGroundSound.volume = 1;
            vol.SetTerm("OFF");

        }

    }

    /// <summary>
    /// The only sound call that checks for the "forSound" object, so handlers still work in a scene
    /// without it.
    /// </summary>
    public void ClickSound()
    {
        GameObject soundObject = GameObject.Find("forSound");
        if (soundObject)
        {
            BGSound sound = soundObject.GetComponent<BGSound>();
            sound.BTEffect();
        }
    }

    /// <summary>
    /// Stores game mode 1, which Vehicle_Select reads later, and resets the choice to car 0 so no
    /// download is needed. It sets the Mode field to 1 for the vehicle panel and restores both
    /// arrows to the enabled, full-alpha state that LoadObj ends in.
    /// </summary>
    public void Career_Mode()
    {
        ClickSound();

        PlayerPrefs.SetInt("Mode", 1);
        Localize V_Name = Vehicle_Name.GetComponent<Localize>();

        CurrentVehicle = 0;
        LastVehicle = 0;
        PlayerPrefs.SetInt("UserVehicle", 0);
        ShowBus(0);
        V_Name.SetTerm("Car");

        Mode = 1;
        Add.Banner_Bottom_Open();
        CamController.enabled = true;

        LeftB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
        LeftB.enabled = true;
        RightB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
        RightB.enabled = true;

    }

    /// <summary>
    /// Same as Career_Mode, but stores game mode 2.
    /// </summary>
    public void Free_Mode()
    {
        ClickSound();

        PlayerPrefs.SetInt("Mode", 2);
        Localize V_Name = Vehicle_Name.GetComponent<Localize>();
        
        CurrentVehicle = 0;
        LastVehicle = 0;
        PlayerPrefs.SetInt("UserVehicle", 0);
        ShowBus(0);

        V_Name.SetTerm("Car");

        Mode = 1;
        Add.Banner_Bottom_Open();
        CamController.enabled = true;

        LeftB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
        LeftB.enabled = true;
        RightB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
        RightB.enabled = true;
    }

    /// <summary>
    /// Same as Career_Mode, but stores game mode 3.
    /// </summary>
    public void Challenge_Mode()
    {
        ClickSound();

        PlayerPrefs.SetInt("Mode", 3);
        Localize V_Name = Vehicle_Name.GetComponent<Localize>();
        CurrentVehicle = 0;
        LastVehicle = 0;
        PlayerPrefs.SetInt("UserVehicle", 0);
        ShowBus(0);

        V_Name.SetTerm("Car");

        Mode = 1;
        Add.Banner_Bottom_Open();
        CamController.enabled = true;

        LeftB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
        LeftB.enabled = true;
        RightB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
        RightB.enabled = true;
    }

    /// <summary>
    /// Application.Quit closes the player on device builds and does nothing in the editor.
    /// </summary>
    public void ExitYesClick()
    {
        Application.Quit();

    }

    public void PrivacyPolicyClick()
    {
        Application.OpenURL("http://policy.example/VR_Reality_Games_Privacy_policy.php");
    }

    public void MoreGame()
    {
        Add.MoreGamesLink();
    }

    /// <summary>
    /// Setting "RateClick" keeps ShowDemo from raising the rate popup again.
    /// </summary>
    public void RateUs()
    {
        PlayerPrefs.SetInt("RateClick", 1);
        Add.RateUsLink();
        
    }

    public void NeverRateUs()
    {
        ClickSound();
        PlayerPrefs.SetInt("RateClick", 1);
    }

    /// <summary>
    /// Adds 5 coins on each call, marks the rate prompt as answered, opens the rate link and
    /// refreshes the coin label.
    /// </summary>
    public void RateUs_Coin()
    {
        PlayerPrefs.SetInt("School_Total_Coins", PlayerPrefs.GetInt("School_Total_Coins") + 5);
        PlayerPrefs.SetInt("RateClick", 1);
        Add.RateUsLink();
       
        UpdateCoins();
    }

    /// <summary>
    /// Reward 0 is set before Show_R. Both video buttons are dimmed and disabled, and EnableVideo
    /// restores them 7 seconds later on scaled time.
    /// </summary>
    public void WatchVideo_XPClick()
    {
        ClickSound();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternet.PlayForward();
            NoInternet_Blank.PlayForward();
        }
        else
        {
            GoogleMobileAdsDemoScript.Reward = 0;
            Add.Show_R();
            WatchVideo.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.4f);
            WatchVideo.GetComponent<UIButton>().enabled = false;

            WatchVideo_Coin.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.4f);
            WatchVideo_Coin.GetComponent<UIButton>().enabled = false;

            Invoke("EnableVideo", 7f);
        }

    }
    /// <summary>
    /// Same as WatchVideo_XPClick, but with Reward set to 1.
    /// </summary>
    public void WatchVideo_CoinClick()
    {
        ClickSound();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternet.PlayForward();
            NoInternet_Blank.PlayForward();
        }
        else
        {
            GoogleMobileAdsDemoScript.Reward = 1;
            Add.Show_R();
            WatchVideo.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.4f);
            WatchVideo.GetComponent<UIButton>().enabled = false;

            WatchVideo_Coin.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0.4f);
            WatchVideo_Coin.GetComponent<UIButton>().enabled = false;
            Invoke("EnableVideo", 7f);
        }
    }

    void EnableVideo()
    {
        WatchVideo.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 1);
        WatchVideo.GetComponent<UIButton>().enabled = true;

        WatchVideo_Coin.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 1);
        WatchVideo_Coin.GetComponent<UIButton>().enabled = true;
    }

    /// <summary>
    /// The gift screen lowers Color_BG's depth to 0, and GiftCloseClick restores it to 1.
    /// </summary>
    public void GiftClick()
    {
        ClickSound();
        Color_BG.depth = 0;


    }

    public void GiftCloseClick()
    {
        ClickSound();
        Color_BG.depth = 1;


    }

    #region Vehicle Load

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("UserVehicle").Equals(1))
        {
            Camera.localPosition = Vector3.Lerp(Camera.localPosition, BusPos.localPosition, 1 * Time.deltaTime);
        }
        else
        {
            Camera.localPosition = Vector3.Lerp(Camera.localPosition, CarPos.localPosition, 1 * Time.deltaTime);
        }
    }

    /// <summary>
    /// Reads the game mode stored by the three mode handlers and slides in its panel, setting Mode
    /// to 2, 3 or 4. Any other stored value leaves Mode unchanged, but the camera controller is
    /// still disabled.
    /// </summary>
    public void Vehicle_Select()
    {
        ClickSound();

        int Temp_Mode = PlayerPrefs.GetInt("Mode");
        if (Temp_Mode == 1)
        {
            ChooseLevel.PlayForward();
            ChooseLevelBack.PlayForward();
            ChooseLevel_Arrow.PlayForward();
            Mode = 2;
        }
        else if (Temp_Mode == 2)
        {
            FreeRides.PlayForward();
            FreeRidesBack.PlayForward();
            FreeRides_Arrow.PlayForward();
            Mode = 3;
        }
        else if (Temp_Mode == 3)
        {
            Challenges.PlayForward();
            ChallangesBack.PlayForward();
            Mode = 4;
        }
        CamController.enabled = false;

    }

    /// <summary>
    /// Closes the coin shop: it replays the panel tween that Coin_PlusClick reversed and reverses
    /// CoinBack. Modes 1 to 4 bring the banner back, Mode 5 restores Color_BG's depth, and Mode 0
    /// re-enables the profile picture on the FBscript that must sit on this GameObject.
    /// </summary>
    public void Coin_BackClick()
    {
        ClickSound();

        if (Mode == 1)
        {
            ChooseVehicleBack.PlayForward();
            CoinBack.PlayReverse();
            Add.ShowBannerAds();
        }
        else if (Mode == 4)
        {
            ChallangesBack.PlayForward();
            CoinBack.PlayReverse();
            Add.ShowBannerAds();
        }
        else if (Mode == 2)
        {
            ChooseLevelBack.PlayForward();
            CoinBack.PlayReverse();
            Add.ShowBannerAds();
        }
        else if (Mode == 3)
        {
            FreeRidesBack.PlayForward();
            CoinBack.PlayReverse();
            Add.ShowBannerAds();
        }
        else if (Mode == 5)
        {
            ChooseVehicleBack.PlayForward();
            CoinBack.PlayReverse();
            Color_BG.depth = 1;
            
        }
        else if (Mode == 0)
        {
            Exit.PlayReverse();
            CoinBack.PlayReverse();
            GetComponent<FBscript>().DialogProfilePic.enabled = true;
        }
    }

    /// <summary>
    /// Opens the coin shop over the current panel, chosen by Mode, and hides the banner for every
    /// mode. In Mode 1 it also hides the download progress without stopping a LoadObj that is still
    /// running.
    /// </summary>
    public void Coin_PlusClick()
    {
        ClickSound();

        if (Mode == 1)
        {
            ChooseVehicleBack.PlayReverse();
            CoinBack.PlayForward();
            progressObject.SetActive(false);
            loadingText.text = string.Empty;
            loadingObj.SetActive(false);
        }
        else if (Mode == 4)
        {
            ChallangesBack.PlayReverse();
            CoinBack.PlayForward();
        }
        else if (Mode == 2)
        {
            ChooseLevelBack.PlayReverse();
            CoinBack.PlayForward();
        }
        else if (Mode == 3)
        {
            FreeRidesBack.PlayReverse();
            CoinBack.PlayForward();
        }
        else if (Mode == 5)
        {
            ChooseVehicleBack.PlayReverse();
            CoinBack.PlayForward();
            Color_BG.depth = 0;
            
        }
        else if (Mode == 0)
        {
            Exit.PlayForward();
            CoinBack.PlayForward();
            GetComponent<FBscript>().DialogProfilePic.enabled = false;
        }

        Add.HideBannerAds();
    }

    /// <summary>
    /// Returns to the home page with Mode 0, shows another random icon and hides any download
    /// progress left from vehicle browsing.
    /// </summary>
    public void VehicleBackClick()
    {
        ClickSound();
        Mode = 0;
        Add.HideBannerAds();
        CamController.enabled = false;
        RandomIcon();
        progressObject.SetActive(false);
        loadingText.text = string.Empty;
        loadingObj.SetActive(false);

    }

    #region Paint

    /// <summary>
    /// Hides the paint price tags and centres the palette on the colour saved for CurrentVehicle;
    /// the stored index must be valid for CarPaint.instance.Color. Mode 5 routes the coin shop to
    /// the paint branch.
    /// </summary>
    public void PaintClick()
    {
        ClickSound();

        PaintCoin.gameObject.SetActive(false);
        PaintXP.gameObject.SetActive(false);
        Add.HideBannerAds();

        string CurrentColorKey = CurrentVehicle + "_CurrentColor";
        CarPaint.instance.Color[PlayerPrefs.GetInt(CurrentColorKey)].GetComponent<UICenterOnClick>().CenterClick();
        Mode = 5;
    }

    /// <summary>
    /// Returns to the vehicle panel, Mode 1, and shows the banner again.
    /// </summary>
    public void PaintBackClick()
    {
        ClickSound();
        Add.ShowBannerAds();
        Mode = 1;
    }

    #endregion

    /// <summary>
    /// Resets the selection to car 0 in the same way as the mode handlers, but without touching the
    /// banner or the arrows.
    /// </summary>
    public void LevelBackClick()
    {
        ClickSound();
        Localize V_Name = Vehicle_Name.GetComponent<Localize>();
        CurrentVehicle = 0;
        LastVehicle = 0;
        PlayerPrefs.SetInt("UserVehicle", 0);
        ShowBus(0);
        V_Name.SetTerm("Car");

        Mode = 1;
        CamController.enabled = true;
    }

    #endregion

    #region Settings


    /// <summary>
    /// Each metric button sets one fixed unit instead of toggling: Left always selects KPH (pref 1)
    /// and Right always selects MPH (pref 0).
    /// </summary>
    public void MetricesLeftClick()
    {
        ClickSound();
        Metrices_Text.text = "KPH";
        PlayerPrefs.SetInt("Metrics", 1);
        RCC_Settings.Instance.units = RCC_Settings.Units.KMH;
    }

    public void MetricesRightClick()
    {
        ClickSound();
        Metrices_Text.text = "MPH";
        PlayerPrefs.SetInt("Metrics", 0);
        RCC_Settings.Instance.units = RCC_Settings.Units.MPH;
    }

    /// <summary>
    /// The index is clamped, not wrapped: 5 becomes 6, and 6 stays 6 but is still applied and saved
    /// again.
    /// </summary>
    public void LanguageRightClick()
    {
        ClickSound();
        Current_Language++;
        if (Current_Language > 6)
        {
            Current_Language = 6;
        }
        ChangeLanguage(Current_Language);
        PlayerPrefs.SetInt("Current_Language", Current_Language);

    }

    /// <summary>
    /// The index is clamped at 0: from 0 it stays 0, and the language is applied and saved again.
    /// </summary>
    public void LanguageLeftClick()
    {
        ClickSound();
        Current_Language--;
        if (Current_Language < 0)
        {
            Current_Language = 0;
        }
        ChangeLanguage(Current_Language);
        PlayerPrefs.SetInt("Current_Language", Current_Language);
    }

    /// <summary>
    /// Sets the label from LanguageName and then the localisation code; this index-to-code table
    /// must match the language handlers below and the clamp to 6.
    /// </summary>
    void ChangeLanguage(int language)
    {
        Language_Text.text = LanguageName[language];

        if (language == 0)
        {
            LocalizationManager.CurrentLanguageCode = "en";
        }
        else if (language == 1)
        {
            LocalizationManager.CurrentLanguageCode = "zh";
        }
        else if (language == 2)
        {
            LocalizationManager.CurrentLanguageCode = "ja";
        }
        else if (language == 3)
        {
            LocalizationManager.CurrentLanguageCode = "ko";
        }
        else if (language == 4)
        {
            LocalizationManager.CurrentLanguageCode = "es";
        }
        else if (language == 5)
        {
            LocalizationManager.CurrentLanguageCode = "ru";
        }
        else if (language == 6)
        {
            LocalizationManager.CurrentLanguageCode = "ar";
        }
    }

    /// <summary>
    /// Picking a language in the first-run popup enables Buttons[CountDemo] and its hand, which
    /// starts the guided demo after ShowDemo disabled every step; the other language handlers do
    /// the same with their own index and code.
    /// </summary>
    public void ArabicClick()
    {
        ClickSound();
        LocalizationManager.CurrentLanguageCode = "ar";
        Current_Language = 6;
        Language_Text.text = LanguageName[Current_Language];
        PlayerPrefs.SetInt("Current_Language", Current_Language);
        Buttons[CountDemo].enabled = true;
        Hands[CountDemo].SetActive(true);

    }

    /// <summary>
    /// Index 1 with code "zh"; otherwise the same as ArabicClick.
    /// </summary>
    public void ChineseClick()
    {
        ClickSound();
        LocalizationManager.CurrentLanguageCode = "zh";
        Current_Language = 1;
        Language_Text.text = LanguageName[Current_Language];
        PlayerPrefs.SetInt("Current_Language", Current_Language);
        Buttons[CountDemo].enabled = true;
        Hands[CountDemo].SetActive(true);

    }

    /// <summary>
    /// Index 2 with code "ja"; otherwise the same as ArabicClick.
    /// </summary>
    public void JapaneseClick()
    {
        ClickSound();
        LocalizationManager.CurrentLanguageCode = "ja";
        Current_Language = 2;
        Language_Text.text = LanguageName[Current_Language];
        PlayerPrefs.SetInt("Current_Language", Current_Language);
        Buttons[CountDemo].enabled = true;
        Hands[CountDemo].SetActive(true);

    }

    /// <summary>
    /// Index 3 with code "ko"; otherwise the same as ArabicClick.
    /// </summary>
    public void KoreanClick()
    {
        ClickSound();
        LocalizationManager.CurrentLanguageCode = "ko";
        Current_Language = 3;
        Language_Text.text = LanguageName[Current_Language];
        PlayerPrefs.SetInt("Current_Language", Current_Language);
        Buttons[CountDemo].enabled = true;
        Hands[CountDemo].SetActive(true);

    }

    /// <summary>
    /// Index 5 with code "ru"; otherwise the same as ArabicClick.
    /// </summary>
    public void RussianClick()
    {
        ClickSound();
        LocalizationManager.CurrentLanguageCode = "ru";

        Current_Language = 5;
        Language_Text.text = LanguageName[Current_Language];
        PlayerPrefs.SetInt("Current_Language", Current_Language);
        Buttons[CountDemo].enabled = true;
        Hands[CountDemo].SetActive(true);

    }

    /// <summary>
    /// Index 4 with code "es"; otherwise the same as ArabicClick.
    /// </summary>
    public void SpanishClick()
    {
        ClickSound();
        LocalizationManager.CurrentLanguageCode = "es";
        Current_Language = 4;
        Language_Text.text = LanguageName[Current_Language];
        PlayerPrefs.SetInt("Current_Language", Current_Language);
        Buttons[CountDemo].enabled = true;
        Hands[CountDemo].SetActive(true);
    }

    /// <summary>
    /// Index 0 with code "en"; otherwise the same as ArabicClick.
    /// </summary>
    public void EnglishClick()
    {
        ClickSound();
        LocalizationManager.CurrentLanguageCode = "en";
        Current_Language = 0;
        Language_Text.text = LanguageName[Current_Language];
        PlayerPrefs.SetInt("Current_Language", Current_Language);

        Buttons[CountDemo].enabled = true;
        Hands[CountDemo].SetActive(true);

    }

    /// <summary>
    /// Pref 0 selects automatic gears in RCC_Settings; TransmissionRight stores 1 for manual. Start
    /// applies the same mapping.
    /// </summary>
    public void TransmissionLeft()
    {
        ClickSound();
        Localize Transmit = Transmission_Text.GetComponent<Localize>();
        Transmit.SetTerm("AUTO");
        PlayerPrefs.SetInt("Transmission", 0);
        RCC_Settings.Instance.useAutomaticGear = true;
    }

    public void TransmissionRight()
    {
        ClickSound();
        Localize Transmit = Transmission_Text.GetComponent<Localize>();
        Transmit.SetTerm("manual");

        PlayerPrefs.SetInt("Transmission", 1);
        RCC_Settings.Instance.useAutomaticGear = false;
    }


    /// <summary>
    /// Every controller button and label is reset to white, and then index 0 is marked in yellow
    /// (255, 211, 0). ArrowClick and TiltClick follow the same pattern for indices 1 and 2.
    /// </summary>
    public void SteeringClick()
    {
        ClickSound();
        foreach (UIButton x in Controllers)
        {
            x.defaultColor = new Color32(255, 255, 255, 255);
        }
        foreach (UILabel x in Controller_Labels)
        {
            x.color = new Color32(255, 255, 255, 255);
        }

        Controllers[0].defaultColor = new Color32(255, 211, 0, 255);
        Controller_Labels[0].color = new Color32(255, 211, 0, 255);

        PlayerPrefs.SetInt("Controller", 0);

        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = true;
    }

    /// <summary>
    /// Index 1 turns off both wheel and accelerometer steering in RCC_Settings.
    /// </summary>
    public void ArrowClick()
    {
        ClickSound();
        foreach (UIButton x in Controllers)
        {
            x.defaultColor = new Color32(255, 255, 255, 255);
        }
        foreach (UILabel x in Controller_Labels)
        {
            x.color = new Color32(255, 255, 255, 255);
        }

        Controllers[1].defaultColor = new Color32(255, 211, 0, 255);
        Controller_Labels[1].color = new Color32(255, 211, 0, 255);


        PlayerPrefs.SetInt("Controller", 1);

        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }

    /// <summary>
    /// Index 2 turns on accelerometer steering and turns off the wheel.
    /// </summary>
    public void TiltClick()
    {
        ClickSound();
        foreach (UIButton x in Controllers)
        {
            x.defaultColor = new Color32(255, 255, 255, 255);
        }
        foreach (UILabel x in Controller_Labels)
        {
            x.color = new Color32(255, 255, 255, 255);
        }

        Controllers[2].defaultColor = new Color32(255, 211, 0, 255);
        Controller_Labels[2].color = new Color32(255, 211, 0, 255);


        PlayerPrefs.SetInt("Controller", 2);

        RCC_Settings.Instance.useAccelerometerForSteering = true;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
    }

    /// <summary>
    /// Restores the highlight and RCC_Settings flags from the saved "Controller" pref. A missing
    /// pref reads as 0, the wheel mode, and only values 0 to 2 match a button.
    /// </summary>
    void ChangeControll()
    {
        int controller = PlayerPrefs.GetInt("Controller");

        foreach (UIButton x in Controllers)
        {
            x.defaultColor = new Color32(255, 255, 255, 255);
        }
        foreach (UILabel x in Controller_Labels)
        {
            x.color = new Color32(255, 255, 255, 255);
        }

        Controllers[controller].defaultColor = new Color32(255, 211, 0, 255);
        Controller_Labels[controller].color = new Color32(255, 211, 0, 255);

        if (controller == 0)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
        }
        else if (controller == 1)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
        }
        else if (controller == 2)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = true;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
        }
    }

    /// <summary>
    /// Switches between car and bus by the label's current term and goes back to index 0, which is
    /// a local vehicle for both types. "UserVehicle" is written before ShowBus because Load,
    /// LoadObj and Update read the pref.
    /// </summary>
    public void ChangeVehicle()
    {
        ClickSound();
        Localize V_Name = Vehicle_Name.GetComponent<Localize>();
        if (V_Name.Term.Equals("Car"))
        {
            CurrentVehicle = 0;
            LastVehicle = 0;
            PlayerPrefs.SetInt("UserVehicle", 1);
            ShowBus(1);
            V_Name.SetTerm("Bus");
        }
        else
        {
            CurrentVehicle = 0;
            LastVehicle = 0;
            PlayerPrefs.SetInt("UserVehicle", 0);
            ShowBus(0);
            V_Name.SetTerm("Car");
        }
    }

    public void SetPlayerName()
    {
        PlayerPrefs.SetString("UserName", PlayerName.text);
    }

    /// <summary>
    /// LastVehicle is a tentative index used only by CheckAssetExist. On failure it is reset, so
    /// CurrentVehicle never moves. On success ShowBus wraps CurrentVehicle into the same range and
    /// LastVehicle follows it after the wrap.
    /// </summary>
    public void Vehicle_LeftClick()
    {

        ClickSound();
        // Example: on car 0, LastVehicle becomes -1, CheckAssetExist wraps it to 8 and passes
        // because slot 8 is local, CurrentVehicle becomes -1, ShowBus wraps it to 8, and
        // LastVehicle follows it to 8.
        LastVehicle--;
        if (CheckAssetExist())
        {
            CurrentVehicle--;
            ShowBus(PlayerPrefs.GetInt("UserVehicle"));
            LastVehicle = CurrentVehicle;
        }
        else
        {
            LastVehicle = CurrentVehicle;
        }
    }

    public void Vehicle_RightClick()
    {
        ClickSound();
        // Example: on car 3, offline and with nothing cached, LastVehicle becomes 4,
        // CheckAssetExist shows the no-internet popup and fails, and LastVehicle falls back to 3
        // while car 3 stays on show.
        LastVehicle++;

        if(CheckAssetExist())
        {
            CurrentVehicle++;
            ShowBus(PlayerPrefs.GetInt("UserVehicle"));
            LastVehicle = CurrentVehicle;
        }
        else
        {
            LastVehicle = CurrentVehicle;
        }
    }

    /// <summary>
    /// Shows the vehicle at CurrentVehicle for Type (0 car, 1 bus). It wraps the index (cars
    /// 0–8, buses 0–4), sets the buy/select/paint buttons from ownership, fills in the stats and
    /// shows the vehicle, downloading it if missing. All stat and price arrays need 9 car and 5 bus
    /// entries.
    /// </summary>
    public void ShowBus(int Type)
    {

        if (Type == 0)
        {
            if (CurrentVehicle > 8)
            {
                CurrentVehicle = 0;
            }
            else if (CurrentVehicle < 0)
            {
                CurrentVehicle = 8;
            }

            if(BusObjects.Count > 0)
            {
                foreach(GameObject x in BusObjects)
                {
                    x.SetActive(false);
                }
            }

            if (CarObjects.Count > 0)
            {
                foreach (GameObject x in CarObjects)
                {
                    x.SetActive(false);
                }
            }

            // A lock value of 1 means owned; a missing key reads as 0 and counts as locked. Paint
            // stays hidden for every bus.
            if (PlayerPrefs.GetInt("Car_" + CurrentVehicle + "Lock") == 1)
            {
                UnlockVehicleXP.SetActive(false);
                FBShareUnlock.SetActive(false);
                Select.SetActive(true);
                UnlockCoinXP.SetActive(false);
                Paint.gameObject.SetActive(true);
            }
            else
            {
                Select.SetActive(false);
                
                UnlockVehicleXP.SetActive(true);
                UnlockCoinXP.SetActive(true);
                Paint.gameObject.SetActive(false);

                if (CurrentVehicle == 1)
                {
                    FBShareUnlock.SetActive(true);
                }
                else
                {
                    FBShareUnlock.SetActive(false);
                }
            }
            // Saved one-based, so car index 3 is stored as 4.
            PlayerPrefs.SetInt("Vehicle_No", CurrentVehicle + 1);
            HPPowerTxt.text = HPPower_Car[CurrentVehicle].ToString() + " HP";
            TorqueTxt.text = Torque_Car[CurrentVehicle].ToString() + " NM";
            TractionTxt.text = "RWD";
            WeightTxt.text = Weight_Car[CurrentVehicle].ToString() + " KG";

            // A price of 0 prints as an empty string with "#,#".
            VehicleXPTxt.text = CarXP[CurrentVehicle].ToString("#,#") + " XP";
            VehicleCoinTxt.text = CarCoin[CurrentVehicle].ToString("#,#");


            if (Bus_Array.Count > 0)
            {
                foreach (GameObject x in Bus_Array)
                {
                    if (x != null)
                    {
                        x.SetActive(false);
                    }
                }
            }

            if(Cars_Array.Count > 0)
            {
                foreach (GameObject x in Cars_Array)
                {
                    if (x != null)
                    {
                        x.SetActive(false);
                    }
                }
            }


            // An empty slot takes its url from CarUrl at slot minus 1 and loads a prefab named
            // from the one-based number: index 4 loads "Car5.prefab".
            if (Cars_Array[CurrentVehicle] == null)
            {
                url = CarUrl[CurrentVehicle - 1];
                Load("Car" + (CurrentVehicle + 1) + ".prefab");
            }
            else
            {
                Cars_Array[CurrentVehicle].SetActive(true);
            }


            // Slots 0 and 8 come from Resources and have no bundle url; the other car slots save
            // their url as "CacheURL".
            if (CurrentVehicle != 0 && CurrentVehicle != 8)
            {
                PlayerPrefs.SetString("CacheURL", CarUrl[CurrentVehicle - 1]);
            }
        }
        else
        {
            if (CurrentVehicle > 4)
            {
                CurrentVehicle = 0;
            }
            else if (CurrentVehicle < 0)
            {
                CurrentVehicle = 4;
            }

            if (BusObjects.Count > 0)
            {
                foreach (GameObject x in BusObjects)
                {
                    x.SetActive(false);
                }
            }

            if (CarObjects.Count > 0)
            {
                foreach (GameObject x in CarObjects)
                {
                    x.SetActive(false);
                }
            }

            if (PlayerPrefs.GetInt("Bus_" + CurrentVehicle + "Lock") == 1)
            {
                UnlockVehicleXP.SetActive(false);
                FBShareUnlock.SetActive(false);
                Select.SetActive(true);
                UnlockCoinXP.SetActive(false);
                Paint.gameObject.SetActive(false);
            }
            else
            {
                Select.SetActive(false);
                UnlockCoinXP.SetActive(true);
                UnlockVehicleXP.SetActive(true);
                Paint.gameObject.SetActive(false);

                if (CurrentVehicle == 1)
                {
                    FBShareUnlock.SetActive(true);
                }
                else
                {
                    FBShareUnlock.SetActive(false);
                }
            }

            PlayerPrefs.SetInt("Vehicle_No", CurrentVehicle + 1);
            HPPowerTxt.text = HPPower_Bus[CurrentVehicle].ToString() + " HP";
            TorqueTxt.text = Torque_Bus[CurrentVehicle].ToString() + " NM";
            TractionTxt.text = "RWD";
            WeightTxt.text = Weight_Bus[CurrentVehicle].ToString() + " KG";
            VehicleXPTxt.text = BusXP[CurrentVehicle].ToString("#,#") + " XP";
            VehicleCoinTxt.text = BusCoin[CurrentVehicle].ToString("#,#");

            if (Bus_Array.Count > 0)
            {
                foreach (GameObject x in Bus_Array)
                {
                    if (x != null)
                    {
                        x.SetActive(false);
                    }
                }
            }

            if (Cars_Array.Count > 0)
            {
                foreach (GameObject x in Cars_Array)
                {
                    if (x != null)
                    {
                        x.SetActive(false);
                    }
                }
            }

            // Bus slots above 0 read BusUrl at slot minus 1; slot 0 is filled from Resources by
            // GenerateVehicles.
            if (Bus_Array[CurrentVehicle] == null)
            {
                url = BusUrl[CurrentVehicle - 1];
                Load("Bus" + (CurrentVehicle + 1) + ".prefab");
            }
            else
            {
                Bus_Array[CurrentVehicle].SetActive(true);
            }


            if (CurrentVehicle > 0)
            {
                PlayerPrefs.SetString("CacheURL", BusUrl[CurrentVehicle - 1]);
            }
        }

    }

    /// <summary>
    /// The price comes from the XP table for the type in "UserVehicle". With 5000 XP and a price of
    /// 4000, the buy leaves 1000 and sets the lock flag to 1; if the XP is short, only the XP popup
    /// plays. SetVehicle_Status then re-syncs ownership either way.
    /// </summary>
    public void Vehicle_BuyClick()
    {
        ClickSound();
        if (PlayerPrefs.GetInt("UserVehicle") == 0)
        {
            int Price = CarXP[CurrentVehicle];
            if (PlayerPrefs.GetInt("School_Total_XP") >= Price)
            {
                PlayerPrefs.SetInt("School_Total_XP", PlayerPrefs.GetInt("School_Total_XP") - Price);
                PlayerPrefs.SetInt("Car_" + CurrentVehicle + "Lock", 1);
                UnlockVehicleXP.SetActive(false);
                FBShareUnlock.SetActive(false);
                Select.SetActive(true);
                UnlockCoinXP.SetActive(false);
                Paint.gameObject.SetActive(true);
                UpdateXP();
            }
            else
            {
                EnoughXPAnim.PlayForward();
                EnoughXPAnim_Blank.PlayForward();
            }

        }
        else
        {
            int Price = BusXP[CurrentVehicle];
            if (PlayerPrefs.GetInt("School_Total_XP") >= Price)
            {
                PlayerPrefs.SetInt("School_Total_XP", PlayerPrefs.GetInt("School_Total_XP") - Price);
                PlayerPrefs.SetInt("Bus_" + CurrentVehicle + "Lock", 1);
                UnlockVehicleXP.SetActive(false);
                FBShareUnlock.SetActive(false);
                Select.SetActive(true);
                UnlockCoinXP.SetActive(false);
                Paint.gameObject.SetActive(false);
                UpdateXP();
            }
            else
            {
                EnoughXPAnim.PlayForward();
                EnoughXPAnim_Blank.PlayForward();
            }
        }

        SetVehicle_Status();
    }
    /// <summary>
    /// Same as Vehicle_BuyClick, but it spends coins from CarCoin or BusCoin and plays the coin
    /// popup when short.
    /// </summary>
    public void Vehicle_Buy_CoinClick()
    {
        ClickSound();
        if (PlayerPrefs.GetInt("UserVehicle") == 0)
        {
            int Price = CarCoin[CurrentVehicle];
            if (PlayerPrefs.GetInt("School_Total_Coins") >= Price)
            {
                PlayerPrefs.SetInt("School_Total_Coins", PlayerPrefs.GetInt("School_Total_Coins") - Price);
                PlayerPrefs.SetInt("Car_" + CurrentVehicle + "Lock", 1);
                UnlockVehicleXP.SetActive(false);
                FBShareUnlock.SetActive(false);
                Select.SetActive(true);
                UnlockCoinXP.SetActive(false);
                Paint.gameObject.SetActive(true);
                UpdateCoins();
            }
            else
            {
                EnoughCoinAnim.PlayForward();
                EnoughCoinAnim_Blank.PlayForward();
            }

        }
        else
        {
            int Price = BusCoin[CurrentVehicle];
            if (PlayerPrefs.GetInt("School_Total_Coins") >= Price)
            {
                PlayerPrefs.SetInt("School_Total_Coins", PlayerPrefs.GetInt("School_Total_Coins") - Price);
                PlayerPrefs.SetInt("Bus_" + CurrentVehicle + "Lock", 1);
                UnlockVehicleXP.SetActive(false);
                FBShareUnlock.SetActive(false);
                Select.SetActive(true);
                UnlockCoinXP.SetActive(false);
                Paint.gameObject.SetActive(false);
                UpdateCoins();
            }
            else
            {
                EnoughCoinAnim.PlayForward();
                EnoughCoinAnim_Blank.PlayForward();
            }
        }

        SetVehicle_Status();
    }

    /// <summary>
    /// CloudVariables numbering is one-based while the pref keys are zero-based: Car_1_Status
    /// mirrors "Car_0Lock".
    /// </summary>
    void SetVehicle_Status()
    {
        CloudVariables.Bus_1_Status = PlayerPrefs.GetInt("Bus_0Lock");
        CloudVariables.Bus_2_Status = PlayerPrefs.GetInt("Bus_1Lock");
        CloudVariables.Bus_3_Status = PlayerPrefs.GetInt("Bus_2Lock");
        CloudVariables.Bus_4_Status = PlayerPrefs.GetInt("Bus_3Lock");
        CloudVariables.Bus_5_Status = PlayerPrefs.GetInt("Bus_4Lock");

        CloudVariables.Car_1_Status = PlayerPrefs.GetInt("Car_0Lock");
        CloudVariables.Car_2_Status = PlayerPrefs.GetInt("Car_1Lock");
        CloudVariables.Car_3_Status = PlayerPrefs.GetInt("Car_2Lock");
        CloudVariables.Car_4_Status = PlayerPrefs.GetInt("Car_3Lock");
        CloudVariables.Car_5_Status = PlayerPrefs.GetInt("Car_4Lock");
        CloudVariables.Car_6_Status = PlayerPrefs.GetInt("Car_5Lock");
        CloudVariables.Car_7_Status = PlayerPrefs.GetInt("Car_6Lock");
        CloudVariables.Car_8_Status = PlayerPrefs.GetInt("Car_7Lock");
        CloudVariables.Car_9_Status = PlayerPrefs.GetInt("Car_8Lock");
    }

    #region Color

    /// <summary>
    /// Index of the colour being considered for CurrentVehicle; Start loads it from the vehicle's
    /// current-colour key, and it is public so it can be assigned from outside.
    /// </summary>
    public int SelectedColor;

    /// <summary>
    /// Colour ownership uses keys of the form "&lt;vehicle&gt;_Color_&lt;colour&gt;", such as
    /// "0_Color_7", seeded by ShowAgainDemo. An owned colour becomes the vehicle's current colour
    /// and hides the price tags; otherwise both fixed prices are shown.
    /// </summary>
    public void CheckXP_CoinUnlock()
    {

        string PickedCarColor = CurrentVehicle + "_Color_" + SelectedColor;
        string CurrentColorKey = CurrentVehicle + "_CurrentColor";

        if (PlayerPrefs.GetInt(PickedCarColor) == 1)
        {
            PaintCoin.gameObject.SetActive(false);
            PaintXP.gameObject.SetActive(false);
            PlayerPrefs.SetInt(CurrentColorKey, SelectedColor);
        }
        else
        {
            PaintCoin.gameObject.SetActive(true);
            PaintXP.gameObject.SetActive(true);
            PaintXP_Lbl.text = "1200";
            PaintCoin_Lbl.text = "25";
        }
    }

    /// <summary>
    /// Costs 25 coins: a balance of 30 leaves 5, marks the colour as owned and makes it current. A
    /// short balance plays the coin popup and lowers Color_BG's depth until CloseEnoughXP_Coin
    /// raises it again.
    /// </summary>
    public void CarPaint_Coins()
    {
        ClickSound();
        string PickedCarColor = CurrentVehicle + "_Color_" + (SelectedColor);
        string CurrentColorKey = CurrentVehicle + "_CurrentColor";

        if (PlayerPrefs.GetInt("School_Total_Coins") >= 25)
        {
            PlayerPrefs.SetInt("School_Total_Coins", PlayerPrefs.GetInt("School_Total_Coins") - 25);
            UpdateCoins();
            PlayerPrefs.SetInt(PickedCarColor, 1);
            PlayerPrefs.SetInt(CurrentColorKey, SelectedColor);
            PaintCoin.gameObject.SetActive(false);
            PaintXP.gameObject.SetActive(false);
        }
        else
        {
            EnoughCoinAnim.PlayForward();
            EnoughCoinAnim_Blank.PlayForward();

            Color_BG.depth = 0;
        }
    }

    /// <summary>
    /// Same as CarPaint_Coins, but it costs 1200 XP and plays the XP popup when short.
    /// </summary>
    public void CarPaint_XP()
    {
        ClickSound();
        string PickedCarColor = CurrentVehicle + "_Color_" + (SelectedColor);
        string CurrentColorKey = CurrentVehicle + "_CurrentColor";

        if (PlayerPrefs.GetInt("School_Total_XP") >= 1200)
        {
            PlayerPrefs.SetInt("School_Total_XP", PlayerPrefs.GetInt("School_Total_XP") - 1200);
            UpdateXP();
            PlayerPrefs.SetInt(PickedCarColor, 1);
            PlayerPrefs.SetInt(CurrentColorKey, SelectedColor);
            PaintXP.gameObject.SetActive(false);
            PaintCoin.gameObject.SetActive(false);
        }
        else
        {
            EnoughXPAnim.PlayForward();
            EnoughXPAnim_Blank.PlayForward();

            Color_BG.depth = 0;
        }
    }

    public void CloseEnoughXP_Coin()
    {
        Color_BG.depth = 1;

    }

    #region Vehicle Download

    /// <summary>
    /// Indexed by slot minus 1, so CarUrl[0] belongs to car slot 1 and BusUrl[0] to bus slot 1.
    /// </summary>
    public string[] CarUrl, BusUrl;

    GameObject vehicleGO;
    public Text loadingText;
    public GameObject loadingObj;

    /// <summary>
    /// Both arrows are disabled at 0.3 alpha during a load and returned to alpha 1 by LoadObj and
    /// the mode handlers.
    /// </summary>
    public UIButton LeftB, RightB;
    /// <summary>
    /// Disables both arrows at 30% alpha so the selected index cannot change while LoadObj is
    /// running. They are enabled again when LoadObj reaches its end or its download fails.
    /// </summary>
    public void Load(string vehicleName)
    {
        LeftB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 0.3f);
        LeftB.enabled = false;
        RightB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 0.3f);
        RightB.enabled = false;

        if (vehicleGO)
        {
            Destroy(vehicleGO);
        }

        // The coroutine runs on later frames, so callers such as ShowBus return before the vehicle
        // exists.
        StartCoroutine(LoadObj(vehicleName));
    }

    public GameObject progressObject;
    public Image progressBar;
    public Text progresstext;
    float AssetSize = 0.0F;

    /// <summary>
    /// Fixed-size slot lists, 9 cars and 5 buses, set up before use; a null entry means the vehicle
    /// is not loaded yet, which ShowBus and CheckAssetExist test for.
    /// </summary>
    public List<GameObject> Cars_Array = new List<GameObject>();
    public List<GameObject> Bus_Array = new List<GameObject>();

    WWW www;
    private int m_CurrentValue;
    /// <summary>
    /// Shared target url: CheckAssetExist and ShowBus write it, and LoadObj reads it only before
    /// its first yield, so a change after that does not affect a running load.
    /// </summary>
    public string url = @"https://downloads.example/uploads/vehicles.unity3d";
    /// <summary>
    /// Both branches use bundle version 1. A cached bundle loads with only a "Loading..." note,
    /// while a fresh download shows the progress bar; each branch then instantiates the named
    /// prefab into the captured slot and releases the bundle.
    /// </summary>
    IEnumerator LoadObj(string vehicleName)
    {
        // The type and slot are taken when loading starts, since a mode or type switch resets
        // CurrentVehicle and the arrows while the load runs.
        int Type = PlayerPrefs.GetInt("UserVehicle");
        int Slot = CurrentVehicle;
        if (Caching.IsVersionCached(url, 1))
        {
            loadingObj.SetActive(true);
            loadingText.text = "Loading...";
            WWW download = WWW.LoadFromCacheOrDownload(url, 1);
            yield return download;

            if (string.IsNullOrEmpty(download.error))
            {
                AssetBundle bundle = download.assetBundle;
                // The asset is looked up by the name Load was given, such as "Car5.prefab", and
                // the step waits on the async request before instantiating it.
                AssetBundleRequest bundleRequest = bundle.LoadAssetAsync(vehicleName, typeof(GameObject));
                yield return bundleRequest;

                if (Type == 0)
                {
                    GameObject go = bundleRequest.asset as GameObject;

                    Cars_Array[Slot] = Instantiate(go);
                    loadingText.text = string.Empty;
                    // The new car's paint material is registered at its own slot before
                    // CarPaint.instance.Start re-reads the table.
                    CarPaint.instance.CarMat[Slot] = Cars_Array[Slot].GetComponent<CarMaterial>().CarColorMaterial;
                    CarPaint.instance.Start();
                }
                else
                {

                    GameObject go = bundleRequest.asset as GameObject;
                    Bus_Array[Slot] = Instantiate(go);
                    loadingText.text = string.Empty;
                }
                // A vehicle no longer on show stays hidden until ShowBus shows it.
                (Type == 0 ? Cars_Array[Slot] : Bus_Array[Slot])
                    .SetActive(Type == PlayerPrefs.GetInt("UserVehicle") && Slot == CurrentVehicle);

                // Unload(false) frees the bundle but keeps the object already instantiated from
                // it.
                bundle.Unload(false);
                download.Dispose();

                LeftB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
                LeftB.enabled = true;
                RightB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
                RightB.enabled = true;

                loadingObj.SetActive(false);
                progressObject.SetActive(false);
            }
        }
        else
        {
            loadingObj.SetActive(true);
            loadingText.text = "Downloading...";

            progressObject.SetActive(true);
            progressBar.fillAmount = 0.0F;

            WWW download = WWW.LoadFromCacheOrDownload(url, 1);

            // Redraws every frame until the download ends; the cast truncates, so a progress of
            // 0.437 shows "43%" and 0.999 shows "99%".
            while (!download.isDone)
            {
                progressBar.fillAmount = download.progress;
                m_CurrentValue = (int)(download.progress * 100);
                progresstext.text = m_CurrentValue.ToString() + "%";
                yield return null;
            }

            if (!string.IsNullOrEmpty(download.error))
            {
                // A failed download says so and gives the arrows and the screen back.
                download.Dispose();
                NoInternet_Blank.PlayForward();
                NoInternet.PlayForward();
                LeftB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
                LeftB.enabled = true;
                RightB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
                RightB.enabled = true;
                loadingObj.SetActive(false);
                progressObject.SetActive(false);
                yield break;
            }

            AssetBundle bundle = download.assetBundle;
            AssetBundleRequest bundleRequest = bundle.LoadAssetAsync(vehicleName, typeof(GameObject));
            yield return bundleRequest;

            if (Type == 0)
            {
                GameObject go = bundleRequest.asset as GameObject;
                Cars_Array[Slot] = Instantiate(go);
                loadingText.text = string.Empty;
                // Same paint registration as in the cached branch.
                CarPaint.instance.CarMat[Slot] =
                    Cars_Array[Slot].GetComponent<CarMaterial>().CarColorMaterial;
                CarPaint.instance.Start();
            }
            else
            {
                GameObject go = bundleRequest.asset as GameObject;
                Bus_Array[Slot] = Instantiate(go);
                loadingText.text = string.Empty;
            }
            (Type == 0 ? Cars_Array[Slot] : Bus_Array[Slot])
                .SetActive(Type == PlayerPrefs.GetInt("UserVehicle") && Slot == CurrentVehicle);

            bundle.Unload(false);
            download.Dispose();

            LeftB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
            LeftB.enabled = true;
            RightB.defaultColor = new Color(0.196f, 0.373f, 0.463f, 1);
            RightB.enabled = true;

            loadingObj.SetActive(false);
            progressObject.SetActive(false);
        }
    }

    #endregion

    #region CheckAsset
    /// <summary>
    /// Wraps the tentative index LastVehicle into range (cars 0–8, buses 0–4), then decides whether
    /// moving there is allowed. It returns true if the vehicle is here, its bundle is cached or the
    /// device is online.
    /// Offline with no cache, it shows the no-internet popup and returns false.
    /// </summary>
    bool CheckAssetExist()
    {
        //Vehicle Fixing
        if (PlayerPrefs.GetInt("UserVehicle") == 0)
        {
            if (LastVehicle > 8)
            {
                LastVehicle = 0;
            }
            else if (LastVehicle < 0)
            {
                LastVehicle = 8;
            }

            // Every vehicle has a slot: a target already here passes, and while its slot is still
            // empty its own url is the one the cache check below tests.
            if (Cars_Array[LastVehicle] == null)
            {
                // Car slots 0 and 8 are filled in GenerateVehicles and so return true above; only
                // slots 1 to 7 can reach this line, reading CarUrl[0] to CarUrl[6].
                url = CarUrl[LastVehicle - 1];
            }
            else
            {
                return true;
            }
        }
        else
        {
            if (LastVehicle > 4)
            {
                LastVehicle = 0;
            }
            else if (LastVehicle < 0)
            {
                LastVehicle = 4;
            }
            if (Bus_Array[LastVehicle] == null)
            {
                // Bus slot 0 is filled in GenerateVehicles, so only slots 1 to 4 reach this line,
                // reading BusUrl[0] to BusUrl[3].
                url = BusUrl[LastVehicle - 1];
            }
            else
            {
                return true;
            }
        }


        //CheckAsset
        if (Caching.IsVersionCached(url, 1))
        {
            return true;
        }
        else
        {
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                NoInternet_Blank.PlayForward();
                NoInternet.PlayForward();
                return false;
            }
            else
            {
                return true;
            }
           
        }
    }

    #endregion

    #endregion

    #endregion
}
