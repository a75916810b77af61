/*
 * Sets up a driving level from values saved in PlayerPrefs. In Awake it reads the mode, city and
 * level, creates the player's car or bus (from Resources or, in a coroutine, from an asset
 * bundle), moves it to a hard-coded start point, spawns the arrow prefab for the level or
 * challenge, and writes the mistake limit into the PlayArea on the same GameObject. Weather is
 * applied 0.2 seconds later through Invoke, and Start hands an already existing vehicle to
 * PlayArea.SetScripts. Mode, City and Level are read once and then drive every placement table, so
 * PlayerPrefs must hold them before the scene loads. SetParkingPosition uses the same three values
 * to place a new parking-spot instance.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Expects a PlayArea component on the same GameObject. SetTargetMistakes, Start and both asset
/// coroutines fetch it with GetComponent, and each would throw a NullReferenceException if it were
/// absent.
/// </summary>
public class CityLevel : MonoBehaviour
{
    /// <summary>
    /// Mode selects the table used everywhere below. Mode 1 uses City and Level, Mode 2 uses City
    /// alone, and Mode 3 uses the stored Challenge number. With any other value every table is
    /// skipped, so the vehicle keeps the prefab's transform and no arrows or mistake target are
    /// set.
    /// </summary>
    private int Mode;
    /// <summary>
    /// City is 1 to 6 in every table. It also forms the PlayerPrefs key for Level, so City 3 reads
    /// "3LevelNo".
    /// </summary>
    private int City;
    /// <summary>
    /// Level is 1 to 6 in the Mode 1 tables and is the per-city value stored under City +
    /// "LevelNo". If the key is absent, GetInt returns 0, which matches no branch.
    /// </summary>
    private int Level;
    /// <summary>
    /// Player is public, so a value set in the Inspector survives Awake on the bundle paths and is
    /// replaced only once the coroutine instantiates the vehicle.
    /// </summary>
    public GameObject Player;
    /// <summary>
    /// Prefab for the parking spot; SetParkingPosition makes a new copy of it on every call.
    /// </summary>
    public GameObject ParkPlace;
    public GameObject Rain;
    /// <summary>
    /// Enabled only by weather 4; no other branch turns it on or off.
    /// </summary>
    public GameObject Snow;
    /// <summary>
    /// Every weather branch sets this material's _WaterColor and _CausticColor. SetColor changes
    /// the material itself, so every renderer that shares it changes too.
    /// </summary>
    public Material Water;
    /// <summary>
    /// Carries a color string from SetWeather to ChangeCloudColor, which reads it five seconds
    /// after starting, so it must be set before that coroutine is started.
    /// </summary>
    private string hexcode;
    /// <summary>
    /// Scratch color overwritten by each TryParseHtmlString call. It starts with all four
    /// components at zero and only ever holds the most recent parse.
    /// </summary>
    Color myColor = new Color();

    /// <summary>
    /// Runs before Start, so on the Resources paths the vehicle created here already exists when
    /// Start passes it to PlayArea. The steps run in this order: saved values, vehicle, arrows,
    /// mistake target, then the delayed weather.
    /// </summary>
    void Awake()
    {
        // PlayerPrefs.GetInt returns 0 for an absent key, and 0 matches none of the Mode, City or
        // Level branches below.
        Mode = PlayerPrefs.GetInt("Mode");
        City = PlayerPrefs.GetInt("City");
        // The key is built from City, so each city keeps its own level number; City 2 reads
        // "2LevelNo". City must therefore be read first.
        Level = PlayerPrefs.GetInt(City + "LevelNo");

        // UserVehicle 0 picks the car path; any other value, negative ones included, picks the bus
        // path.
        if (PlayerPrefs.GetInt("UserVehicle") == 0)
        {
            // The car and bus paths read the model number under the same Vehicle_No key, so its
            // meaning depends on UserVehicle.
            int VehicleNo = PlayerPrefs.GetInt("Vehicle_No");
            // Only cars 1 and 9 come from Resources, loaded as "Car/Car_1" or "Car/Car_9"; every
            // other number is fetched from the asset bundle. The as cast gives null if the created
            // object is not a GameObject.
            if (VehicleNo == 1 || VehicleNo == 9)
            {
                Player = Instantiate(Resources.Load("Car/Car_" + VehicleNo)) as GameObject;
                // Placement needs Player, so it follows the Instantiate call directly.
                // SetCarPosition reads Mode, City and Level, which are set by this point.
                SetCarPosition();
            }
            else
            {
                // Started by name, so the string must match the method name exactly. In this path
                // Player is set, and handed to PlayArea, when the bundle request finishes.
                StartCoroutine("CarAssetVehicle");
            }
        }
        else
        {
            int VehicleNo = PlayerPrefs.GetInt("Vehicle_No");
            // Only bus 1 is in Resources, at "Bus/Bus_1". Every other number goes to the bundle
            // coroutine, which reads Vehicle_No again.
            if (VehicleNo == 1)
            {
                Player = Instantiate(Resources.Load("Bus/Bus_" + VehicleNo)) as GameObject;
                // Uses the bus table, whose heights sit about 0.7 above the car table for the same
                // spot; for example, 2.22 against 1.54 for City 1 Level 1.
                SetBusPosition();
            }
            else
            {
                // Same name-based start as the car path; Player is set and handed to PlayArea when
                // the bundle load completes.
                StartCoroutine("BusAssetVehicle");
            }
        }

        // Arrows exist only for Modes 1 and 3. City 2 Level 4 loads "Arrows/City_2/Level_4" and
        // challenge 5 loads "Arrows/Challenges/Challenge_5"; Mode 2 spawns none.
        if (Mode == 1)
        {
            // The arrow copy takes its transform from the prefab and is neither parented nor
            // stored here.
            Instantiate(Resources.Load("Arrows/City_" + City + "/Level_" + Level));
        }
        else if (Mode == 3)
        {
            Instantiate(Resources.Load("Arrows/Challenges/Challenge_" + PlayerPrefs.GetInt("Challenge")));
        }
        // Runs in Awake, so TargetMistakes is written before Start runs on the objects loaded with
        // the scene.
        SetTargetMistakes();
        // Invoke looks the method up by name, so the string must match SetWeather. The 0.2 second
        // delay counts scaled game time, so the weather is applied after Start, and with
        // Time.timeScale at 0 it would not fire.
        Invoke("SetWeather", 0.2f);
    }

    /// <summary>
    /// Loads the selected car from the bundle at the stored CacheURL, instantiates it, places it,
    /// hands it to PlayArea and paints it. The steps after each yield run in later frames, so this
    /// coroutine assigns Player only once both loads have ended.
    /// </summary>
    private IEnumerator CarAssetVehicle()
    {
        string url = PlayerPrefs.GetString("CacheURL");
        // The second argument is the cache version. A bundle already cached for this URL under
        // version 1 is reused; otherwise it is downloaded and cached. Because the version is
        // fixed, a changed file at the same URL is not fetched again while the cached copy exists.
        var download = WWW.LoadFromCacheOrDownload(url, 1);
        // The bundle is read only once the download (or the cache load) has finished.
        yield return download;
        // If the download failed, assetBundle is null, so the next line throws and the coroutine
        // ends without creating a vehicle.
        AssetBundle bundle = download.assetBundle;
        // The asset name is built from the stored number; vehicle 5 asks for "Car_5.prefab". The
        // load runs asynchronously, and the following yield waits for it to finish.
        AssetBundleRequest bundleRequest = bundle.LoadAssetAsync("Car_" + PlayerPrefs.GetInt("Vehicle_No") + ".prefab", typeof(GameObject));
        yield return bundleRequest;
        // The as cast yields null when no GameObject asset of that name is found in the bundle.
        GameObject obj = bundleRequest.asset as GameObject;
        Player = Instantiate(obj);
        // Unload(false) releases the bundle but leaves objects already loaded from it in place,
        // including the prefab and the new instance.
        bundle.Unload(false);
        // Dispose releases the WWW request once the bundle is no longer needed.
        download.Dispose();
        // Placement runs before SetScripts, so PlayArea receives the vehicle already at its start
        // point.
        SetCarPosition();
        // Start ran frames earlier, before this vehicle existed, so this call is what gives
        // PlayArea the loaded car.
        GetComponent<PlayArea>().SetScripts(Player);
        // Subtraction binds before string concatenation, so vehicle 5 gives the key
        // "4_CurrentColor". The stored int indexes PlayArea.instance.CarPaint: an absent key gives
        // 0, the first entry, and an index outside the collection throws.
        string currentcolor = PlayerPrefs.GetInt("Vehicle_No") - 1 + "_CurrentColor";
        // Only the bundle car path sets the paint in this class. Resources cars 1 and 9 and every
        // bus keep their prefab color here.
        Player.GetComponent<CarMaterial>().CarColorMaterial.color = PlayArea.instance.CarPaint[PlayerPrefs.GetInt(currentcolor)];
    }

    /// <summary>
    /// Follows the same sequence as CarAssetVehicle for buses: it requests "Bus_" plus the vehicle
    /// number from the bundle, places the result with the bus table and passes it to PlayArea. No
    /// paint color is applied.
    /// </summary>
    private IEnumerator BusAssetVehicle()
    {
        string url = PlayerPrefs.GetString("CacheURL");
        // Reads the same CacheURL key as the car path, so the bus prefab is looked up in whatever
        // bundle that key names, under the same fixed version 1.
        var download = WWW.LoadFromCacheOrDownload(url, 1);
        yield return download;
        AssetBundle bundle = download.assetBundle;
        // Vehicle 4, for example, requests "Bus_4.prefab".
        AssetBundleRequest bundleRequest = bundle.LoadAssetAsync("Bus_" + PlayerPrefs.GetInt("Vehicle_No") + ".prefab", typeof(GameObject));
        yield return bundleRequest;
        GameObject obj = bundleRequest.asset as GameObject;
        Player = Instantiate(obj);
        // As on the car path, the bundle is released while loaded objects are kept, so the new bus
        // stays intact.
        bundle.Unload(false);
        download.Dispose();
        SetBusPosition();
        GetComponent<PlayArea>().SetScripts(Player);
    }

    /// <summary>
    /// Reads the Weather key and applies one of six presets to the Water material, the WeatherMaker
    /// sky, clouds and time of day, and scene fog. Any other value, including the default 0,
    /// changes nothing. Each branch repeats the same water and cloud steps with its own numbers.
    /// </summary>
    private void SetWeather()
    {
        // The key is read again for each else-if test; because it is the same key throughout, at
        // most one branch runs.
        if (PlayerPrefs.GetInt("Weather") == 1)
        {
            // These strings are #RRGGBBAA hex. Each parse overwrites the shared myColor, and
            // because Color is a struct, the next line copies the value into the material
            // property.
            ColorUtility.TryParseHtmlString("#304963FF", out myColor);
            Water.SetColor("_WaterColor", myColor);
            ColorUtility.TryParseHtmlString("#182D3AFF", out myColor);
            Water.SetColor("_CausticColor", myColor);
            // Weather 1 hides the moon, selects cloud option 2 and sets TimeOfDay to 12 * 3600 =
            // 43200, with ambient intensity 0.3 and fog off.
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.Moon.SetActive(false);
            // CloudDropdown.value gets a different index per preset: 2 here, then 0, 2, 1, 3 and 4
            // for weathers 2 to 6.
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudDropdown.value = 2;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudToggleChanged();
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.DayNightScript.TimeOfDay = 12 * 3600f;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.DayAmbientIntensity = 0.3f;
            RenderSettings.fog = false;
        }
        else if (PlayerPrefs.GetInt("Weather") == 2)
        {
            // Weather 2 differs from weather 1 in its own water color, cloud option 0, TimeOfDay
            // 23 * 3600 = 82800 and ambient intensity 0.1.
            ColorUtility.TryParseHtmlString("#0E1F33FF", out myColor);
            Water.SetColor("_WaterColor", myColor);
            ColorUtility.TryParseHtmlString("#182D3AFF", out myColor);
            Water.SetColor("_CausticColor", myColor);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.Moon.SetActive(false);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudDropdown.value = 0;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudToggleChanged();
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.DayNightScript.TimeOfDay = 23 * 3600f;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.DayAmbientIntensity = 0.1f;
            RenderSettings.fog = false;
        }
        else if (PlayerPrefs.GetInt("Weather") == 3)
        {
            // Weather 3 matches weather 1 except for TimeOfDay 8 * 3600 = 28800, ambient intensity
            // 0.2 and fog on.
            ColorUtility.TryParseHtmlString("#304963FF", out myColor);
            Water.SetColor("_WaterColor", myColor);
            ColorUtility.TryParseHtmlString("#182D3AFF", out myColor);
            Water.SetColor("_CausticColor", myColor);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.Moon.SetActive(false);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudDropdown.value = 2;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudToggleChanged();
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.DayNightScript.TimeOfDay = 8 * 3600f;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.DayAmbientIntensity = 0.2f;
            RenderSettings.fog = true;
        }
        else if (PlayerPrefs.GetInt("Weather") == 4)
        {
            // Weather 4 uses cloud option 1, ambient intensity 0.2 and TimeOfDay 9 * 3600 = 32400.
            // It then schedules a cloud tint, raises CloudNoiseMultiplier to 1.2, shows Snow and
            // turns on white fog.
            ColorUtility.TryParseHtmlString("#304963FF", out myColor);
            Water.SetColor("_WaterColor", myColor);
            ColorUtility.TryParseHtmlString("#182D3AFF", out myColor);
            Water.SetColor("_CausticColor", myColor);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.Moon.SetActive(false);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudDropdown.value = 1;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudToggleChanged();
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.DayAmbientIntensity = 0.2f;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.DayNightScript.TimeOfDay = 9 * 3600f;
            // hexcode is set before StartCoroutine because ChangeCloudColor reads it only after
            // its five second wait.
            hexcode = "#E1E1E1FF";
            // Started by name, which must match the ChangeCloudColor method; the cloud color is
            // applied five seconds from now.
            StartCoroutine("ChangeCloudColor");
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.CloudNoiseMultiplier = 1.2f;
            Snow.SetActive(true);
            // With no alpha digits, the parse gives alpha 1; the result is used for the fog color.
            // Overwriting myColor here does not change the pending cloud tint, because
            // ChangeCloudColor parses hexcode afresh.
            ColorUtility.TryParseHtmlString("#FFFFFF", out myColor);
            RenderSettings.fog = true;
            RenderSettings.fogColor = myColor;
        }
        else if (PlayerPrefs.GetInt("Weather") == 5)
        {
            // Weather 5 uses cloud option 3, TimeOfDay 14 * 3600 = 50400, an ambient color parsed
            // from "#FFF163FF" at intensity 0.6, CloudNoiseMultiplier 0.88 and no fog.
            ColorUtility.TryParseHtmlString("#304963FF", out myColor);
            Water.SetColor("_WaterColor", myColor);
            ColorUtility.TryParseHtmlString("#182D3AFF", out myColor);
            Water.SetColor("_CausticColor", myColor);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.Moon.SetActive(false);
            hexcode = "#FFF163FF";
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudDropdown.value = 3;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudToggleChanged();
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.DayNightScript.TimeOfDay = 14 * 3600f;
            ColorUtility.TryParseHtmlString("#FFF163FF", out myColor);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.DayAmbientColor = myColor;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.DayAmbientIntensity = 0.6f;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.CloudNoiseMultiplier = 0.88f;
            RenderSettings.fog = false;
        }
        else if (PlayerPrefs.GetInt("Weather") == 6)
        {
            // Weather 6 gives the water its own pair of colors, uses cloud option 4 and sets
            // TimeOfDay to 16.5 * 3600 = 59400. It also turns rain on through
            // RainToggleChanged(true), drops ambient intensity to 0.15, enables fog and starts
            // repeating lightning.
            ColorUtility.TryParseHtmlString("#040404FF", out myColor);
            Water.SetColor("_WaterColor", myColor);
            ColorUtility.TryParseHtmlString("#181818FF", out myColor);
            Water.SetColor("_CausticColor", myColor);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.Moon.SetActive(false);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudDropdown.value = 4;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.CloudToggleChanged();
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.DayNightScript.TimeOfDay = 16.5f * 3600f;
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.ConfigurationScript.RainToggleChanged(true);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.DayAmbientIntensity = 0.15f;
            RenderSettings.fog = true;
            // Started by name. It never ends on its own, so it keeps running until this object is
            // disabled or destroyed, or the coroutine is stopped by name.
            StartCoroutine("LightingRain");
        }
    }

    /// <summary>
    /// Waits five seconds, then parses hexcode into myColor and assigns the result as the cloud
    /// color. hexcode is read only at that moment, so any change made to it during the wait is what
    /// gets applied.
    /// </summary>
    private IEnumerator ChangeCloudColor()
    {
        yield return new WaitForSeconds(5f);
        ColorUtility.TryParseHtmlString(hexcode, out myColor);
        DigitalRuby.WeatherMaker.WeatherMakerScript.instance.SkySphereScript.CloudColor = myColor;
        StopCoroutine("ChangeCloudColor");
    }

    /// <summary>
    /// Runs an endless loop. After an initial 5 second wait, it calls CallIntenseLightning every 15
    /// seconds, so strikes come 20, 35 and 50 seconds after the start, and so on. Each
    /// WaitForSeconds yield keeps the loop from blocking the frame.
    /// </summary>
    private IEnumerator LightingRain()
    {
        yield return new WaitForSeconds(5f);
        while (true)
        {
            yield return new WaitForSeconds(15f);
            DigitalRuby.WeatherMaker.WeatherMakerScript.instance.LightningScript.CallIntenseLightning();
        }
    }

    /// <summary>
    /// Writes PlayArea.TargetMistakes from the mode and level. In Mode 1 the number depends only on
    /// Level and is the same for all six cities: 15, 12, 10, 8, 6 and 3 for Levels 1 to 6. Mode 3
    /// maps challenges 1 to 8 to 5, 15, 2, 15, 15, 15, 15 and 1. Mode 2, any other mode, and any
    /// level or challenge outside those ranges leave TargetMistakes at its current value.
    /// </summary>
    private void SetTargetMistakes()
    {
        if (Mode == 1)
        {
            // Cities 1 to 6 repeat one ladder of values, so a change for one city has to be copied
            // to the others to keep them equal.
            if (City == 1)
            {
                if (Level == 1)
                {
                    GetComponent<PlayArea>().TargetMistakes = 15;
                }
                else if (Level == 2)
                {
                    GetComponent<PlayArea>().TargetMistakes = 12;
                }
                else if (Level == 3)
                {
                    GetComponent<PlayArea>().TargetMistakes = 10;
                }
                else if (Level == 4)
                {
                    GetComponent<PlayArea>().TargetMistakes = 8;
                }
                else if (Level == 5)
                {
                    GetComponent<PlayArea>().TargetMistakes = 6;
                }
                else if (Level == 6)
                {
                    GetComponent<PlayArea>().TargetMistakes = 3;
                }
            }
            else if (City == 2)
            {
                if (Level == 1)
                {
                    GetComponent<PlayArea>().TargetMistakes = 15;
                }
                else if (Level == 2)
                {
                    GetComponent<PlayArea>().TargetMistakes = 12;
                }
                else if (Level == 3)
                {
                    GetComponent<PlayArea>().TargetMistakes = 10;
                }
                else if (Level == 4)
                {
                    GetComponent<PlayArea>().TargetMistakes = 8;
                }
                else if (Level == 5)
                {
                    GetComponent<PlayArea>().TargetMistakes = 6;
                }
                else if (Level == 6)
                {
                    GetComponent<PlayArea>().TargetMistakes = 3;
                }
            }
            else if (City == 3)
            {
                if (Level == 1)
                {
                    GetComponent<PlayArea>().TargetMistakes = 15;
                }
                else if (Level == 2)
                {
                    GetComponent<PlayArea>().TargetMistakes = 12;
                }
                else if (Level == 3)
                {
                    GetComponent<PlayArea>().TargetMistakes = 10;
                }
                else if (Level == 4)
                {
                    GetComponent<PlayArea>().TargetMistakes = 8;
                }
                else if (Level == 5)
                {
                    GetComponent<PlayArea>().TargetMistakes = 6;
                }
                else if (Level == 6)
                {
                    GetComponent<PlayArea>().TargetMistakes = 3;
                }
            }
            else if (City == 4)
            {
                if (Level == 1)
                {
                    GetComponent<PlayArea>().TargetMistakes = 15;
                }
                else if (Level == 2)
                {
                    GetComponent<PlayArea>().TargetMistakes = 12;
                }
                else if (Level == 3)
                {
                    GetComponent<PlayArea>().TargetMistakes = 10;
                }
                else if (Level == 4)
                {
                    GetComponent<PlayArea>().TargetMistakes = 8;
                }
                else if (Level == 5)
                {
                    GetComponent<PlayArea>().TargetMistakes = 6;
                }
                else if (Level == 6)
                {
                    GetComponent<PlayArea>().TargetMistakes = 3;
                }
            }
            else if (City == 5)
            {
                if (Level == 1)
                {
                    GetComponent<PlayArea>().TargetMistakes = 15;
                }
                else if (Level == 2)
                {
                    GetComponent<PlayArea>().TargetMistakes = 12;
                }
                else if (Level == 3)
                {
                    GetComponent<PlayArea>().TargetMistakes = 10;
                }
                else if (Level == 4)
                {
                    GetComponent<PlayArea>().TargetMistakes = 8;
                }
                else if (Level == 5)
                {
                    GetComponent<PlayArea>().TargetMistakes = 6;
                }
                else if (Level == 6)
                {
                    GetComponent<PlayArea>().TargetMistakes = 3;
                }
            }
            else if (City == 6)
            {
                // City 6 ends the chain. A City value of 7 or more matches no branch, so nothing
                // is set for it.
                if (Level == 1)
                {
                    GetComponent<PlayArea>().TargetMistakes = 15;
                }
                else if (Level == 2)
                {
                    GetComponent<PlayArea>().TargetMistakes = 12;
                }
                else if (Level == 3)
                {
                    GetComponent<PlayArea>().TargetMistakes = 10;
                }
                else if (Level == 4)
                {
                    GetComponent<PlayArea>().TargetMistakes = 8;
                }
                else if (Level == 5)
                {
                    GetComponent<PlayArea>().TargetMistakes = 6;
                }
                else if (Level == 6)
                {
                    GetComponent<PlayArea>().TargetMistakes = 3;
                }
            }
        }
        else if (Mode == 3)
        {
            // The challenge number is read straight from PlayerPrefs here, as it is in Awake for
            // the arrows and in each placement method, so they all follow the same key.
            int ChallengeNo = PlayerPrefs.GetInt("Challenge");
            if (ChallengeNo == 1)
            {
                GetComponent<PlayArea>().TargetMistakes = 5;
            }
            else if (ChallengeNo == 2)
            {
                GetComponent<PlayArea>().TargetMistakes = 15;
            }
            else if (ChallengeNo == 3)
            {
                GetComponent<PlayArea>().TargetMistakes = 2;
            }
            else if (ChallengeNo == 4)
            {
                GetComponent<PlayArea>().TargetMistakes = 15;
            }
            else if (ChallengeNo == 5)
            {
                GetComponent<PlayArea>().TargetMistakes = 15;
            }
            else if (ChallengeNo == 6)
            {
                GetComponent<PlayArea>().TargetMistakes = 15;
            }
            else if (ChallengeNo == 7)
            {
                GetComponent<PlayArea>().TargetMistakes = 15;
            }
            else if (ChallengeNo == 8)
            {
                GetComponent<PlayArea>().TargetMistakes = 1;
            }
        }
    }

    /// <summary>
    /// Passes Player to PlayArea. A vehicle loaded from the bundle is passed by its coroutine when
    /// the load completes.
    /// </summary>
    void Start()
    {
        // A Unity object converts to false both when it is null and when it has been destroyed, so
        // only a live vehicle is passed on.
        if (Player)
        {
            GetComponent<PlayArea>().SetScripts(Player);
        }
    }

    /// <summary>
    /// Moves Player to a fixed start position and yaw for the current Mode and City/Level, or for
    /// the Challenge. Player must be set before the call, and both callers invoke it right after
    /// instantiating. Any combination without a branch leaves the vehicle at the transform the
    /// prefab carried.
    /// </summary>
    private void SetCarPosition()
    {
        if (Mode == 1)
        {
            if (City == 1)
            {
                // Each entry is a world position plus a rotation about the vertical axis only. The
                // -86.51151 used below is the same heading as 273.48849.
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(53f, 1.54f, 30f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(-36.59f, 1.38f, 86f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(-50f, 1.42f, 141.7f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(-55f, 1.37f, 234.8765f);
                    Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(-222.35f, 1.38f, 135.12f);
                    Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(-397.24f, 1.42f, 131.64f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
            }
            else if (City == 2)
            {
                // City 2 start points lie near y = -35.5, so a spot copied from another city also
                // needs that city's height changed.
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(171.75f, -35.52f, -814.7f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(346.02f, -35.54898f, -892.11f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(358.8249f, -35.54877f, -947.5947f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(-312.45f, -35.56158f, -507.9738f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(255f, -35.52081f, -58f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(-326.9f, -35.56158f, -646f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            }
            else if (City == 3)
            {
                // City 3 and City 4 share the same start points except at Level 5, where City 4
                // uses x = 685 instead of 687.6083.
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(565.8668f, -251.42f, 336.34f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(326.7079f, -251.99f, -602.7172f);
                    Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(329.3573f, -251.98f, -598.722f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(370.4995f, -243.54f, -451.9911f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(687.6083f, -252.08f, -191.2462f);
                    Player.transform.rotation = Quaternion.Euler(0, -86.51151f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(317.6099f, -251.96f, 354.3139f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
            }
            else if (City == 4)
            {
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(565.8668f, -251.42f, 336.34f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(326.7079f, -251.99f, -602.7172f);
                    Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(329.3573f, -251.98f, -598.722f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(370.4995f, -243.54f, -451.9911f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(685f, -252.08f, -191.2462f);
                    Player.transform.rotation = Quaternion.Euler(0, -86.51151f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(317.6099f, -251.96f, 354.3139f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
            }
            else if (City == 5)
            {
                // In City 5, Level 5 starts far lower, at y = -372.84, and Level 4 at y = -64.44,
                // while the other levels sit between y = 23 and 31.
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(349.49f, 30.87f, 622f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(416f, 23.42f, 453f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(-544.5f, 23.08f, 165f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(-312.52f, -64.44f, -479.99f);
                    Player.transform.rotation = Quaternion.Euler(0, 170f, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(-210.6795f, -372.84f, -7.86f);
                    Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(279f, 30.83f, 590f);
                    Player.transform.rotation = Quaternion.Euler(0, -90f, 0);
                }
            }
            else if (City == 6)
            {
                // City 6 Levels 4 to 6 reuse the City 3 spots for those levels; only its Levels 1
                // to 3 have their own spots.
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(666.83f, -252.06f, -229.75f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(279.32f, -252f, -399.7f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(283.88f, -252f, -562.17f);
                    Player.transform.rotation = Quaternion.Euler(0, 11f, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(370.4995f, -243.54f, -451.9911f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(687.6083f, -252.08f, -191.2462f);
                    Player.transform.rotation = Quaternion.Euler(0, -86.51151f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(317.6099f, -251.96f, 354.3139f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
            }
        }
        else if (Mode == 2)
        {
            // Mode 2 ignores Level. Cities 1 to 5 use their Level 1 spot, with City 4 sharing City
            // 3's. City 6 uses its Level 6 spot, which is also City 3 Level 6.
            if (City == 1)
            {
                Player.transform.position = new Vector3(53f, 1.54f, 30f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
            else if (City == 2)
            {
                Player.transform.position = new Vector3(171.75f, -35.52f, -814.7f);
                Player.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (City == 3)
            {
                Player.transform.position = new Vector3(565.8668f, -251.42f, 336.34f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
            else if (City == 4)
            {
                Player.transform.position = new Vector3(565.8668f, -251.42f, 336.34f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
            else if (City == 5)
            {
                Player.transform.position = new Vector3(349.49f, 30.87f, 622f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
            else if (City == 6)
            {
                Player.transform.position = new Vector3(317.6099f, -251.96f, 354.3139f);
                Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
            }
        }
        else if (Mode == 3)
        {
            // Challenges reuse level start points: 2 is City 2 Level 3, 3 is City 3 Level 4, 4 is
            // City 4 Level 5, 5 is City 1 Level 5, 6 is City 2 Level 6, 7 is City 5 Level 6 and 8
            // is City 2 Level 5. Challenge 1 has a spot of its own.
            int ChallengeNo = PlayerPrefs.GetInt("Challenge");
            if (ChallengeNo == 1)
            {
                Player.transform.position = new Vector3(-134f, 1.43f, 137f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
            else if (ChallengeNo == 2)
            {
                Player.transform.position = new Vector3(358.8249f, -35.54877f, -947.5947f);
                Player.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (ChallengeNo == 3)
            {
                Player.transform.position = new Vector3(370.4995f, -243.54f, -451.9911f);
                Player.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (ChallengeNo == 4)
            {
                Player.transform.position = new Vector3(685f, -252.08f, -191.2462f);
                Player.transform.rotation = Quaternion.Euler(0, -86.51151f, 0);
            }
            else if (ChallengeNo == 5)
            {
                Player.transform.position = new Vector3(-222.35f, 1.38f, 135.12f);
                Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
            }
            else if (ChallengeNo == 6)
            {
                Player.transform.position = new Vector3(-326.9f, -35.56158f, -646f);
                Player.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (ChallengeNo == 7)
            {
                Player.transform.position = new Vector3(279f, 30.83f, 590f);
                Player.transform.rotation = Quaternion.Euler(0, -90f, 0);
            }
            else if (ChallengeNo == 8)
            {
                Player.transform.position = new Vector3(255f, -35.52081f, -58f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
        }
    }

    /// <summary>
    /// Bus counterpart of SetCarPosition, with the same branch layout. Heights are raised by about
    /// 0.7, and a few coordinates differ: City 1 Level 3 uses x = -51.68 instead of -50, City 1
    /// Level 5 uses -221 instead of -222.35, City 2 Level 2 uses 345.01 instead of 346.02, and City
    /// 2 Level 6 uses z = -645.65 instead of -646.
    /// </summary>
    private void SetBusPosition()
    {
        if (Mode == 1)
        {
            if (City == 1)
            {
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(53f, 2.22f, 30f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(-36.59f, 2.1f, 86f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(-51.68f, 2.1f, 141.7f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(-55f, 2.1f, 234.8765f);
                    Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(-221f, 2.12f, 135.12f);
                    Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(-397.24f, 2.16f, 131.64f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
            }
            else if (City == 2)
            {
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(171.75f, -34.79f, -814.7f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(345.01f, -34.84f, -892.11f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(358.8249f, -34.8f, -947.5947f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(-312.45f, -34.82f, -507.9738f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(255f, -34.76f, -58f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(-326.9f, -34.84f, -645.65f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            }
            else if (City == 3)
            {
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(565.8668f, -250.69f, 336.34f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(326.7079f, -251.29f, -602.7172f);
                    Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(329.3573f, -251.26f, -598.722f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(370.4995f, -242.83f, -451.9911f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(687.6083f, -251.38f, -191.2462f);
                    Player.transform.rotation = Quaternion.Euler(0, -86.51151f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(317.6099f, -251.3f, 354.3139f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
            }
            else if (City == 4)
            {
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(565.8668f, -250.69f, 336.34f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(326.7079f, -251.29f, -602.7172f);
                    Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(329.3573f, -251.26f, -598.722f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(370.4995f, -242.83f, -451.9911f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(685f, -251.38f, -191.2462f);
                    Player.transform.rotation = Quaternion.Euler(0, -86.51151f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(317.6099f, -251.3f, 354.3139f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
            }
            else if (City == 5)
            {
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(349.49f, 31.56f, 622f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(416f, 24.09f, 453f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(-544.5f, 23.76f, 165f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(-312.52f, -63.72f, -479.99f);
                    Player.transform.rotation = Quaternion.Euler(0, 170f, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(-210.6795f, -372.09f, -7.86f);
                    Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(279f, 31.54f, 590f);
                    Player.transform.rotation = Quaternion.Euler(0, -90f, 0);
                }
            }
            else if (City == 6)
            {
                if (Level == 1)
                {
                    Player.transform.position = new Vector3(666.83f, -251.36f, -229.75f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 2)
                {
                    Player.transform.position = new Vector3(279.32f, -251.34f, -399.7f);
                    Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 3)
                {
                    Player.transform.position = new Vector3(283.88f, -251.33f, -562.17f);
                    Player.transform.rotation = Quaternion.Euler(0, 11f, 0);
                }
                else if (Level == 4)
                {
                    Player.transform.position = new Vector3(370.4995f, -242.83f, -451.9911f);
                    Player.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 5)
                {
                    Player.transform.position = new Vector3(687.6083f, -251.38f, -191.2462f);
                    Player.transform.rotation = Quaternion.Euler(0, -86.51151f, 0);
                }
                else if (Level == 6)
                {
                    Player.transform.position = new Vector3(317.6099f, -251.3f, 354.3139f);
                    Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
            }
        }
        else if (Mode == 2)
        {
            // In Mode 2 the bus does not match the car table in two cities. City 2 starts at its
            // Level 2 spot facing 270, and City 6 at its Level 1 spot facing 0, where a car would
            // use Level 1 and Level 6 respectively.
            if (City == 1)
            {
                Player.transform.position = new Vector3(53f, 2.22f, 30f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
            else if (City == 2)
            {
                Player.transform.position = new Vector3(345.01f, -34.84f, -892.11f);
                Player.transform.rotation = Quaternion.Euler(0, 270f, 0);
            }
            else if (City == 3)
            {
                Player.transform.position = new Vector3(565.8668f, -250.69f, 336.34f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
            else if (City == 4)
            {
                Player.transform.position = new Vector3(565.8668f, -250.69f, 336.34f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
            else if (City == 5)
            {
                Player.transform.position = new Vector3(349.49f, 31.56f, 622f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
            else if (City == 6)
            {
                Player.transform.position = new Vector3(666.83f, -251.36f, -229.75f);
                Player.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }
        else if (Mode == 3)
        {
            // Challenges pick the same spots as in the car table, each at bus height. Challenges 5
            // and 6 take the bus table's own values, x = -221 and z = -645.65.
            int ChallengeNo = PlayerPrefs.GetInt("Challenge");
            if (ChallengeNo == 1)
            {
                Player.transform.position = new Vector3(-134f, 2.12f, 137f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
            else if (ChallengeNo == 2)
            {
                Player.transform.position = new Vector3(358.8249f, -34.8f, -947.5947f);
                Player.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (ChallengeNo == 3)
            {
                Player.transform.position = new Vector3(370.4995f, -242.83f, -451.9911f);
                Player.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (ChallengeNo == 4)
            {
                Player.transform.position = new Vector3(685f, -251.38f, -191.2462f);
                Player.transform.rotation = Quaternion.Euler(0, -86.51151f, 0);
            }
            else if (ChallengeNo == 5)
            {
                Player.transform.position = new Vector3(-221f, 2.12f, 135.12f);
                Player.transform.rotation = Quaternion.Euler(0, 90f, 0);
            }
            else if (ChallengeNo == 6)
            {
                Player.transform.position = new Vector3(-326.9f, -34.84f, -645.65f);
                Player.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (ChallengeNo == 7)
            {
                Player.transform.position = new Vector3(279f, 31.54f, 590f);
                Player.transform.rotation = Quaternion.Euler(0, -90f, 0);
            }
            else if (ChallengeNo == 8)
            {
                Player.transform.position = new Vector3(255f, -34.76f, -58f);
                Player.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
        }
    }

    /// <summary>
    /// Creates a fresh copy of ParkPlace and moves it to the parking target for the current Mode 1
    /// City/Level or Mode 3 challenge. Every call adds another instance, and none is removed here.
    /// In Mode 2, or for a combination without a branch, the copy keeps the position and rotation
    /// it got from the prefab.
    /// </summary>
    public void SetParkingPosition()
    {
        // Instantiate with only the prefab copies the prefab's own position and rotation, which
        // the branches below then replace.
        GameObject ParkingPlace = Instantiate(ParkPlace);
        if (Mode == 1)
        {
            if (City == 1)
            {
                if (Level == 1)
                {
                    ParkingPlace.transform.position = new Vector3(-77.37f, 1.43f, 127.45f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 2)
                {
                    ParkingPlace.transform.position = new Vector3(-188.23f, 1.36f, 127.72f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 3)
                {
                    ParkingPlace.transform.position = new Vector3(-216.24f, 1.38f, -25.06f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 90, 0);
                }
                else if (Level == 4)
                {
                    ParkingPlace.transform.position = new Vector3(-385.85f, 1.4f, 140.63f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 90, 0);
                    // Turns the first object found with the "ParkingPlace" tag by 180 degrees in
                    // local space. That object is not guaranteed to be ParkingPlace or one of its
                    // children; with several tagged objects, any one of them may be returned.
                    GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
                }
                else if (Level == 5)
                {
                    ParkingPlace.transform.position = new Vector3(-622.26f, 1.31f, 69.66f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 6)
                {
                    // City 1 Level 6 parks within a few hundredths of the Level 2 target but also
                    // turns the tagged object.
                    ParkingPlace.transform.position = new Vector3(-188.18f, 1.40f, 127.56f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 180f, 0);
                    // FindGameObjectWithTag returns null when no active object has the tag, and
                    // the .transform access would then throw a NullReferenceException.
                    GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
                }
            }
            else if (City == 2)
            {
                if (Level == 1)
                {
                    // City 2 parking targets lie near y = -35.5, the same height band as its start
                    // points.
                    ParkingPlace.transform.position = new Vector3(-335.26f, -35.57f, -523.21f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
                else if (Level == 2)
                {
                    ParkingPlace.transform.position = new Vector3(-214f, -35.5f, -647.44f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 3)
                {
                    ParkingPlace.transform.position = new Vector3(-335.76f, -35.55f, -614.7f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 270f, 0);
                }
                else if (Level == 4)
                {
                    ParkingPlace.transform.position = new Vector3(-185.18f, -35.49f, -131.93f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 90, 0);
                    GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
                }
                else if (Level == 5)
                {
                    ParkingPlace.transform.position = new Vector3(-100.46f, -35.6f, -647.81f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 180f, 0);
                }
                else if (Level == 6)
                {
                    ParkingPlace.transform.position = new Vector3(346.41f, -35.56f, -781.84f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 90f, 0);
                    GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
                }
            }
            else if (City == 3)
            {
                // City 3 Levels 2 to 6 are shared with City 4 and City 6, including the tag turn
                // on Levels 5 and 6. Only Level 1 differs, and City 4 and City 6 share theirs.
                if (Level == 1)
                {
                    ParkingPlace.transform.position = new Vector3(318.61f, -252.09f, -610.35f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 90, 0);
                }
                else if (Level == 2)
                {
                    ParkingPlace.transform.position = new Vector3(656.25f, -252.17f, -227.09f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, -173.4326f, 0);
                }
                else if (Level == 3)
                {
                    ParkingPlace.transform.position = new Vector3(675.27f, -252.2f, -236.43f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 4)
                {
                    ParkingPlace.transform.position = new Vector3(618.42f, -252.11f, -517.05f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, -86.0687f, 0);
                }
                else if (Level == 5)
                {
                    ParkingPlace.transform.position = new Vector3(378.5933f, -252.11f, -138.5811f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 8.719379f, 0);
                    GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
                }
                else if (Level == 6)
                {
                    ParkingPlace.transform.position = new Vector3(627.14f, -252.15f, -536.34f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 95, 0);
                    GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
                }
            }
            else if (City == 4)
            {
                if (Level == 1)
                {
                    ParkingPlace.transform.position = new Vector3(358.31f, -252.12f, -576.5f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, -173.5311f, 0);
                }
                else if (Level == 2)
                {
                    ParkingPlace.transform.position = new Vector3(656.25f, -252.17f, -227.09f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, -173.4326f, 0);
                }
                else if (Level == 3)
                {
                    ParkingPlace.transform.position = new Vector3(675.27f, -252.2f, -236.43f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 4)
                {
                    ParkingPlace.transform.position = new Vector3(618.42f, -252.11f, -517.05f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, -86.0687f, 0);
                }
                else if (Level == 5)
                {
                    ParkingPlace.transform.position = new Vector3(378.5933f, -252.11f, -138.5811f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 8.719379f, 0);
                    GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
                }
                else if (Level == 6)
                {
                    ParkingPlace.transform.position = new Vector3(627.14f, -252.15f, -536.34f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 95, 0);
                    GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
                }
            }
            else if (City == 5)
            {
                // In City 5, Level 4 matches no branch, so on that level the copy keeps the
                // prefab's transform; Levels 2 and 5 share one target.
                if (Level == 1)
                {
                    ParkingPlace.transform.position = new Vector3(16.98f, 22.96f, 601.92f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, -87.0827f, 0);
                }
                else if (Level == 2)
                {
                    ParkingPlace.transform.position = new Vector3(-556.13f, 22.97f, 175.67f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, -178f, 0);
                }
                else if (Level == 3)
                {
                    ParkingPlace.transform.position = new Vector3(-474.0635f, 22.97f, 552.7396f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 96.3f, 0);
                }
                else if (Level == 5)
                {
                    ParkingPlace.transform.position = new Vector3(-556.13f, 22.97f, 175.67f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, -178f, 0);
                }
                else if (Level == 6)
                {
                    // Level 6 parks at y = -368.93, far below the other City 5 targets near y =
                    // 23, and also turns the tagged object.
                    ParkingPlace.transform.position = new Vector3(247f, -368.93f, -294.37f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 0, 0);
                    GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
                }
            }
            else if (City == 6)
            {
                if (Level == 1)
                {
                    ParkingPlace.transform.position = new Vector3(358.31f, -252.12f, -576.5f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, -173.5311f, 0);
                }
                else if (Level == 2)
                {
                    ParkingPlace.transform.position = new Vector3(656.25f, -252.17f, -227.09f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, -173.4326f, 0);
                }
                else if (Level == 3)
                {
                    ParkingPlace.transform.position = new Vector3(675.27f, -252.2f, -236.43f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else if (Level == 4)
                {
                    ParkingPlace.transform.position = new Vector3(618.42f, -252.11f, -517.05f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, -86.0687f, 0);
                }
                else if (Level == 5)
                {
                    ParkingPlace.transform.position = new Vector3(378.5933f, -252.11f, -138.5811f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 8.719379f, 0);
                    GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
                }
                else if (Level == 6)
                {
                    ParkingPlace.transform.position = new Vector3(627.14f, -252.15f, -536.34f);
                    ParkingPlace.transform.rotation = Quaternion.Euler(0, 95, 0);
                    GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
                }
            }
        }
        else if (Mode == 3)
        {
            // Challenge targets reuse level targets: 2 is City 2 Level 3, 3 is City 3 Level 4, 4
            // is City 3 Level 5, 5 is City 1 Level 5, 6 is City 2 Level 6, 7 is City 5 Level 6 and
            // 8 is City 2 Level 5. The tag turn is kept wherever that level has it, and challenge
            // 1 sits a fraction away from City 1 Level 3.
            int ChallengeNo = PlayerPrefs.GetInt("Challenge");
            if (ChallengeNo == 1)
            {
                ParkingPlace.transform.position = new Vector3(-216.98f, 1.32f, -25.11f);
                ParkingPlace.transform.rotation = Quaternion.Euler(0, 90, 0);
            }
            else if (ChallengeNo == 2)
            {
                ParkingPlace.transform.position = new Vector3(-335.76f, -35.55f, -614.7f);
                ParkingPlace.transform.rotation = Quaternion.Euler(0, 270f, 0);
            }
            else if (ChallengeNo == 3)
            {
                ParkingPlace.transform.position = new Vector3(618.42f, -252.11f, -517.05f);
                ParkingPlace.transform.rotation = Quaternion.Euler(0, -86.0687f, 0);
            }
            else if (ChallengeNo == 4)
            {
                ParkingPlace.transform.position = new Vector3(378.5933f, -252.11f, -138.5811f);
                ParkingPlace.transform.rotation = Quaternion.Euler(0, 8.719379f, 0);
                // As on the matching level, the tagged object is turned after the copy has been
                // placed.
                GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
            }
            else if (ChallengeNo == 5)
            {
                ParkingPlace.transform.position = new Vector3(-622.26f, 1.31f, 69.66f);
                ParkingPlace.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
            else if (ChallengeNo == 6)
            {
                ParkingPlace.transform.position = new Vector3(346.41f, -35.56f, -781.84f);
                ParkingPlace.transform.rotation = Quaternion.Euler(0, 90, 0);
                GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
            }
            else if (ChallengeNo == 7)
            {
                ParkingPlace.transform.position = new Vector3(247f, -368.93f, -294.37f);
                ParkingPlace.transform.rotation = Quaternion.Euler(0, 0, 0);
                GameObject.FindGameObjectWithTag("ParkingPlace").transform.localEulerAngles = new Vector3(0, 180f, 0);
            }
            else if (ChallengeNo == 8)
            {
                ParkingPlace.transform.position = new Vector3(-100.46f, -35.6f, -647.81f);
                ParkingPlace.transform.rotation = Quaternion.Euler(0, 180f, 0);
            }
        }
    }
}
