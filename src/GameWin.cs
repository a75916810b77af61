/*
 * Judges the player vehicle's driving from trigger zones and per-frame checks, sending each
 * outcome to PlayArea through MspPrintMethod as an id and a signed value, and ending the round
 * through GameWin or GameLoss. The saved Mode picks the rules: modes 1 and 3 check signals,
 * traffic lights, speed limits, solid lines and off-road, mode 2 only deer and water, and parking
 * runs in every mode. Zones arm flags that Update or a later zone resolves, so Start must have
 * found PlayArea and the parent car first.
 */
using UnityEngine;

public class GameWin : MonoBehaviour
{
    
    /// <summary>
    /// True means no signal check is pending; Blinker and Arrow zones clear it to arm one.
    /// </summary>
    public bool Blinker = true;
    /// <summary>
    /// Set by a TrafficLight zone and cleared once the following BrakeSignal zone judges a red or
    /// green light.
    /// </summary>
    public bool TrafficLight;
    RCC_CarControllerV3 RCCV3;
    VehicleDrive VD;
    TweenScale TurnAround;
    PlayArea PA;
    RCC_Settings RCCSettingsInstance;
    Transform Parent;
    float angle;
    float ParkTime, BlinkerTime;
    float SpeedLimit,LimitTime;
    int Mode;
    /// <summary>
    /// Latches so a solid-line crossing is reported once, until the car enters one facing under 120
    /// degrees.
    /// </summary>
    bool Solid_Line;

    private RCC_Settings RCCSettings
    {
        get
        {
            if (RCCSettingsInstance == null) RCCSettingsInstance = RCC_Settings.Instance;
            return RCCSettingsInstance;
        }
    }

    // Use this for initialization
    void Start()
    {
        PA = FindObjectOfType<PlayArea>();
        Parent = GetComponent<Transform>();
        Mode = PlayerPrefs.GetInt("Mode");
        RCCV3 = GetComponentInParent<RCC_CarControllerV3>();
        // Until a limit zone is met, the limit is the car's own maximum speed.
        SpeedLimit = RCCV3.maxspeed;
        VD = GetComponentInParent<VehicleDrive>();
        TurnAround = PA.TurnAround;
    }

    void Update()
    {

        // All signal and speed checks pause at or below a speed of 3, and their timers keep their
        // value meanwhile.
        if (VD.Current_Speed > 3f)
        {

            if (RCCV3.steerInput > 0)
            {
                // Steering one way for over a second while armed settles the check. The matching
                // indicator reports 6 with 100 and calls the matching PA indicator click, any
                // other state reports 5 with -20. Both disarm and switch the indicators off.
                if (!Blinker)
                {
                    BlinkerTime = BlinkerTime + Time.deltaTime;
                    if (RCCV3.indicatorsOn.Equals(RCC_CarControllerV3.IndicatorsOn.Right))
                    {
                        if (BlinkerTime > 1f)
                        {
                            PA.MspPrintMethod(6, 100);
                            Blinker = true;
                            BlinkerTime = 0;

                            RCCV3.indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Off;
                            PA.Right_IndiClick();
                        }
                    }
                    else
                    {
                        if (BlinkerTime > 1f)
                        {
                            PA.MspPrintMethod(5, -20);
                            Blinker = true;
                            BlinkerTime = 0;

                            RCCV3.indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Off;
                        }
                    }
                }

            }
            else if (RCCV3.steerInput < 0)
            {
                if (!Blinker)
                {
                    BlinkerTime = BlinkerTime + Time.deltaTime;

                    if (RCCV3.indicatorsOn.Equals(RCC_CarControllerV3.IndicatorsOn.Left))
                    {
                        if (BlinkerTime > 1f)
                        {
                            PA.MspPrintMethod(6, 100);
                            Blinker = true;
                            BlinkerTime = 0;

                            RCCV3.indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Off;
                            PA.Left_IndiClick();
                        }
                    }
                    else
                    {
                        if (BlinkerTime > 1f)
                        {
                            PA.MspPrintMethod(5, -20);
                            Blinker = true;
                            BlinkerTime = 0;

                            RCCV3.indicatorsOn = RCC_CarControllerV3.IndicatorsOn.Off;
                        }
                    }
                }
            }
            else
            {

                // Only exactly zero steering resets the timer; swinging straight from right to
                // left keeps it counting.
                BlinkerTime = 0;
            }

            // Over the limit for 2.5 seconds straight reports the id for 45, 60 or 75 and restarts
            // the timer, so it repeats every 2.5 seconds. A limit outside these three, such as a
            // maxspeed of 50, reports nothing.
            if (VD.Current_Speed > SpeedLimit)
            {
                LimitTime = LimitTime + Time.deltaTime;
                if (LimitTime > 2.5f)
                {
                    LimitTime = 0;
                    if (SpeedLimit.Equals(45))
                    {
                        PA.MspPrintMethod(8, -30);
                    }
                    if (SpeedLimit.Equals(60))
                    {
                        PA.MspPrintMethod(9, -30);
                    }
                    if (SpeedLimit.Equals(75))
                    {
                        PA.MspPrintMethod(10, -30);
                    }
                }
            }
            else
            {
                // Dropping to the limit or below discards partial over-limit time.
                if (!LimitTime.Equals(0))
                {
                    LimitTime = 0;
                }

            }

        }

    }
    void OnTriggerEnter(Collider Other)
    {

        if (Mode == 1 || Mode == 3)
        {
            if (Other.CompareTag("BrakeSignal"))
            {
                if (TrafficLight)
                {
                    TSTrafficLight Light = Other.GetComponentInParent<TSTrafficLight>();
                    // Only red and green judge the light; any other type leaves it armed for the
                    // next BrakeSignal zone.
                    if (Light.lights[Light.lightToPlay].lightType == TSTrafficLight.LightType.Red)
                    {
                        PA.MspPrintMethod(3, -100);
                        TrafficLight = false;
                    }
                    else if (Light.lights[Light.lightToPlay].lightType == TSTrafficLight.LightType.Green)
                    {
                        PA.MspPrintMethod(4, 200);
                        TrafficLight = false;
                    }
                }

            }
            else if (Other.CompareTag("TrafficLight"))
            {
                TrafficLight = true;
            }
            else if (Other.CompareTag("Blinker"))
            {
                if (Blinker)
                {
                    Blinker = false;
                }
            }
            else if (Other.CompareTag("OffRoad"))
            {
                // Reported on every entry into an off-road zone.
                PA.MspPrintMethod(12, -200);
            }
            else if (Other.CompareTag("Limit30"))
            {
                // Each limit zone restarts the over-limit timer so time counted against the old
                // limit doesn't carry over.
                LimitTime = 0;
                SpeedLimit = 45;
            }
            else if (Other.CompareTag("Limit45"))
            {
                LimitTime = 0;
                SpeedLimit = 60;
            }
            else if (Other.CompareTag("Limit60"))
            {
                LimitTime = 0;
                SpeedLimit = 75;
            }
            else if (Other.CompareTag("Solid Line"))
            {
                // Angle between the car's forward and the line's right, cut to whole degrees: 150
                // reports, 90 clears the latch, and exactly 120 changes nothing.
                angle = (int)Vector3.Angle(Parent.forward, Other.transform.right);

                if (angle > 120f)
                {
                    if (!Solid_Line)
                    {
                        PA.MspPrintMethod(2, -50);

                        Solid_Line = true;

                    }
                }
                else if (angle < 120f)
                {
                    if (Solid_Line)
                    {
                        Solid_Line = false;
                    }
                }
            }
            else if (Other.CompareTag("Arrow"))
            {
                if (Blinker)
                {
                    Blinker = false;
                }
            }
            else if (Other.CompareTag("Water"))
            {
                PA.GameLoss();
            }
        }
        else if (Mode == 2)
        {
            if (Other.CompareTag("Deer"))
            {
                angle = Vector3.Angle(Parent.forward, Other.transform.forward);

                // Vector3.Angle is never negative, so this admits angles under 5 degrees, meaning
                // the car entered facing along the zone.
                if (angle > -5f && angle < 5f)
                {
                    Other.GetComponent<DeerTrigger>().Run();
                }
            }
            else if (Other.CompareTag("Water"))
            {
                PA.GameLoss();
            }
        }
    }
    void OnTriggerExit(Collider Other)
    {
        if (Mode == 1 || Mode == 3)
        {
            if (Other.CompareTag("Blinker"))
            {
                // Leaving with indicators off disarms the check without a report; with an
                // indicator still on, it stays armed.
                if (RCCV3.indicatorsOn == RCC_CarControllerV3.IndicatorsOn.Off)
                {
                    Blinker = true;
                    BlinkerTime = 0;
                }

            }
            if (Other.CompareTag("ParkingPlace"))
            {
                // Leaving the bay loses any parking time.
                ParkTime = 0;
            }
            if (Other.CompareTag("Arrow"))
            {
                // The zone's own name is passed to Arrow.ShowArrow.
                Other.GetComponentInParent<Arrow>().ShowArrow(Other.name);

                if (RCCV3.indicatorsOn == RCC_CarControllerV3.IndicatorsOn.Off)
                {
                    Blinker = true;
                    BlinkerTime = 0;
                }
            }
        }

    }
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("ParkingPlace"))
        {
            angle = Vector3.Angle(Parent.forward, other.transform.forward);

            // Facing within 5 degrees of the bay's forward for more than 2 seconds in a row wins,
            // and re-tagging the bay stops a second win.
            if (angle > -5f && angle < 5f)
            {
                ParkTime = ParkTime + Time.deltaTime;
                if (ParkTime > 2)
                {
                    other.tag = "Untagged";
                    PA.GameWin();
                   
                }

                // While correctly aligned, a shown turn-around hint (scale over 0.5) is played
                // back to hidden.
                if (TurnAround.transform.localScale.x > .5f)
                {
                    TurnAround.PlayReverse();
                }


            }
            else if (angle > 165f && angle < 190f)
            {
                // Facing 165 to 180 degrees, the bay's reverse, resets parking time and plays the
                // hint forward if hidden.
                ParkTime = 0;
                if (TurnAround.transform.localScale.x < .5f)
                {
                    TurnAround.PlayForward();
                }


            }
            else
            {
                // Any other heading also restarts the 2-second count.
                ParkTime = 0;
            }

        }
        // Any other collider the car stays in hides a shown hint; the bay keeps it while the car
        // faces the wrong way.
        else if (TurnAround.transform.localScale.x > .5f)
        {
            TurnAround.PlayReverse();
        }

    }
}
