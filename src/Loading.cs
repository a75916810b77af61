/*
 * Runs a loading screen: it shows a random background and driving tip and derives a Weather value
 * from Mode, City and level, or from the challenge number. After a one-second delay it starts an
 * async scene load chosen from City, Weather and Home. The scene is held back from activating
 * while a coroutine fills a progress bar, and is released once the bar passes 98 percent.
 * PlayerPrefs is the shared state: SetWeathers writes Weather before SetScene reads it, and
 * StartCounter clears Home only after SetScene has used it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class Loading : MonoBehaviour {

	/// <summary>
	/// Mode, City and the level number are read once in Start for SetWeathers; the level comes from
	/// the key made of City followed by LevelNo.
	/// </summary>
	int Mode;
	int City;
	int Level;

	public Image LevelSCR;
	public Text LevelText;
	public RawImage Bg; 
	public Texture[] BG_Texture;
	/// <summary>
	/// Set by SetScene when Call runs and null before then; StartCounter later releases its
	/// activation.
	/// </summary>
	AsyncOperation ASY;
	/// <summary>
	/// Bar percentage: it starts at 0, rises by 2 each tick and by 1 on the final tick.
	/// </summary>
	float COUNTER;


	public Text MsgPrint;
	/// <summary>
	/// Last tip index drawn by Print_Msg, from 0 to 30.
	/// </summary>
	int i;
	/// <summary>
	/// Picks a background texture at random each time the object is enabled, so BG_Texture needs at
	/// least one entry.
	/// </summary>
	void OnEnable(){
		int index = Random.Range (0,BG_Texture.Length);
		if (index == BG_Texture.Length) {
			index--;
		}
		Bg.texture = BG_Texture [index];
	}

	void Start () {
		GameObject bgsound = GameObject.Find ("forSound");
		// Silences the BeepSound of the BGSound on an object named forSound, if such an object is
		// in the scene.
		if (bgsound) {
			bgsound.GetComponent<BGSound> ().BeepSound.Stop ();
		}
		// StartCounter waits in scaled time, so a time scale left at 0 by a paused scene would
		// stall the bar.
		Time.timeScale = 1;
		Print_Msg ();
		Mode = PlayerPrefs.GetInt ("Mode");
		City = PlayerPrefs.GetInt ("City");
		// The level key is built from the city number; for example, City 3 reads the key 3LevelNo.
		Level = PlayerPrefs.GetInt (City + "LevelNo");
		// Must run before Call, because SetScene chooses the scene from the Weather value written
		// here.
		SetWeathers ();
		FindObjectOfType<GoogleMobileAdsDemoScript>().HideBannerAds();
		// Call runs once after one second of scaled time and starts both the load and the bar.
		Invoke ("Call", 1);

	}
	void Call(){
		SetScene ();
		// The loaded scene cannot activate until StartCounter finishes the bar.
		ASY.allowSceneActivation = false;
		StartCoroutine ("StartCounter");
		CancelInvoke ("Call");
	}

	public void Print_Msg(){
		// The int form of Random.Range excludes its upper bound, so i is 0 to 30 and each value
		// matches exactly one branch below. That branch sets its tip as the Term of the I2
		// Localize component on MsgPrint.
		i = Random.Range (0,31);
		if (i == 0)
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Practice with cones or large boxes";
		else if (i == 1) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Put on your turn signal";
		}else if (i == 2) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Take it slow and ease into the spot.";
		}else if (i == 3) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "When parking UPWARDS on a hill, turn your front wheels to the LEFT.";
		}else if (i == 4) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "When parking DOWNWARDS on a hill, turn your front wheels to the RIGHT.";
		}else if (i == 5) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Straighten the wheel out as you go back, and remember to check the mirrors";
		}else if (i == 6) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Your foot should always be on or near the brake pedal. The gas is not needed";
		}else if (i == 7) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Be aware of “one way” instructions on the ground or on signs";
		}else if (i == 8) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Park as close to the curb as you can, and always use your emergency brake";
		}else if (i == 9) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "It may be a good idea to practice parallel parking on a hill so that you can get the hang of it";
		}else if (i == 10) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Always look back to check traffic.";
		}else if (i == 11) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "If you’re behind a car that is signaling to parallel park, either pass right away or give them plenty of room to operate.";
		}else if (i == 12) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Try to park your car as centered and straight as possible in the space.";
		}else if (i == 13) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Never, ever speed in a parking lot or parking garage, and always slow down at turns.";
		}else if (i == 14) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "When parking, leave the car in front of you enough space to get out of their spot.";
		}else if (i == 15) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Do Not Cross The Yellow Line dividing the road even while overtaking. On roads with defined lanes use appropriate indicator signal before changing lanes.";
		}else if (i == 16) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Use The Horn only when essential and do not use it in a silence zone.";
		}else if (i == 17) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Do Not Brake Suddenly except for safety reasons.";
		}else if (i == 18) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "You Must Give Way to pedestrians when you are entering or leaving private property such as a driveway. If you cannot see whether anyone is coming, sound your horn and then drive out very slowly.";
		}else if (i == 19) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Cyclists and MotorCyclists have the same rights and responsibilities as drivers of larger vehicles. When overtaking cyclists, leave at least one metre clearance. Don't try to share the lane with them.";
		}else if (i == 20) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "If a vehicle has stopped at a pedestrian crossing, intersection or railway crossing, do not overtake it.";
		}else if (i == 21) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "In a multi-lane road, you must remember to give way to traffic already in the lane you are moving into.";
		}else if (i == 22) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Driving is a life skill that requires your complete attention and lifelong\nlearning to help you stay safe.";
		}else if (i == 23) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Always Wear Your Seat Belt.";
		}else if (i == 24) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Don’t Cross the Speed Limit.";
		}else if (i == 25) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Be Extra Careful During Bad Weather or Poor Driving Conditions.";
		}else if (i == 26) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Maintain an Adequate Distance from the vehicle ahead of you to avoid collision if that vehicle suddenly slows down or stops.";
		}else if (i == 27) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "When Road Repair Work is going on, slow down and drive at a speed not exceeding twenty five kilometers per hour.";
		}else if (i == 28) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Do Not Drive Backwards longer than necessary, and do ensure that you do not cause danger or inconvenience to any other person or vehicle while doing so.";
		}else if (i == 29) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Never Indulge in Zig-Zag Driving, especially on two wheelers.";
		}else if (i == 30) {
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Do Not Overtake when you think it might endanger other traffic on the road.";
		}
	}

	/// <summary>
	/// After a 0.2 second pause the bar gains 2 every 0.08 seconds, so it reaches 98 on the 49th
	/// tick, about 4.1 seconds in. fillAmount is COUNTER divided by 100, which is 0.98 at that
	/// point.
	/// </summary>
	IEnumerator StartCounter(){
		yield return new WaitForSeconds (0.2f);
		while (true) {
			yield return new WaitForSeconds (0.08f);
			COUNTER += 2;
			LevelSCR.fillAmount = (COUNTER / 100);
			LevelText.text = "" + COUNTER.ToString () + "%";

			if (COUNTER >= 98) {
				// This extra step makes the label end at 99 percent rather than 98.
				COUNTER++;
				LevelText.text = "" + COUNTER.ToString () + "%";
				StopCoroutine ("StartCounter");
				// A Home value of 0 means SetScene started a city scene, so PlayArea is also
				// loaded additively. Otherwise Splash was loaded, and Home is set back to 0 for
				// the next pass.
				if (PlayerPrefs.GetInt ("Home") == 0) {
					SceneManager.LoadScene ("PlayArea", LoadSceneMode.Additive);
				}else{
					PlayerPrefs.SetInt ("Home", 0);
				}
				// Lets the scene started by SetScene activate now that the bar is full.
				ASY.allowSceneActivation = true;
			}
		}
	}

	/// <summary>
	/// Stores a Weather number for the coming play. In Mode 1 it is looked up from City and Level,
	/// each 1 to 6; in Mode 3 it comes from the Challenge number, 1 to 8. Any other mode, or a
	/// value outside those ranges, leaves the stored Weather unchanged. Example: Mode 1, City 2,
	/// Level 3 stores Weather 6.
	/// </summary>
	void SetWeathers(){
		if (Mode == 1) {
			if (City == 1) {
				if (Level == 1) {
					PlayerPrefs.SetInt ("Weather", 5);
				} else if (Level == 2) {
					PlayerPrefs.SetInt ("Weather", 6);
				} else if (Level == 3) {
					PlayerPrefs.SetInt ("Weather", 1);
				} else if (Level == 4) {
					PlayerPrefs.SetInt ("Weather", 2);
				} else if (Level == 5) {
					PlayerPrefs.SetInt ("Weather", 4);
				} else if (Level == 6) {
					PlayerPrefs.SetInt ("Weather", 3);
				}
			} else if (City == 2) {
				if (Level == 1) {
					PlayerPrefs.SetInt ("Weather", 3);
				} else if (Level == 2) {
					PlayerPrefs.SetInt ("Weather", 5);
				} else if (Level == 3) {
					PlayerPrefs.SetInt ("Weather", 6);
				} else if (Level == 4) {
					PlayerPrefs.SetInt ("Weather", 1);
				} else if (Level == 5) {
					PlayerPrefs.SetInt ("Weather", 4);
				} else if (Level == 6) {
					PlayerPrefs.SetInt ("Weather", 2);
				}
			} else if (City == 3) {
				if (Level == 1) {
					PlayerPrefs.SetInt ("Weather", 5);
				} else if (Level == 2) {
					PlayerPrefs.SetInt ("Weather", 2);
				} else if (Level == 3) {
					PlayerPrefs.SetInt ("Weather", 3);
				} else if (Level == 4) {
					PlayerPrefs.SetInt ("Weather", 4);
				} else if (Level == 5) {
					PlayerPrefs.SetInt ("Weather", 6);
				} else if (Level == 6) {
					PlayerPrefs.SetInt ("Weather", 1);
				}
			} else if (City == 4) {
				if (Level == 1) {
					PlayerPrefs.SetInt ("Weather", 6);
				} else if (Level == 2) {
					PlayerPrefs.SetInt ("Weather", 1);
				} else if (Level == 3) {
					PlayerPrefs.SetInt ("Weather", 5);
				} else if (Level == 4) {
					PlayerPrefs.SetInt ("Weather", 4);
				} else if (Level == 5) {
					PlayerPrefs.SetInt ("Weather", 3);
				} else if (Level == 6) {
					PlayerPrefs.SetInt ("Weather", 2);
				}
			} else if (City == 5) {
				if (Level == 1) {
					PlayerPrefs.SetInt ("Weather", 5);
				} else if (Level == 2) {
					PlayerPrefs.SetInt ("Weather", 2);
				} else if (Level == 3) {
					PlayerPrefs.SetInt ("Weather", 1);
				} else if (Level == 4) {
					PlayerPrefs.SetInt ("Weather", 3);
				} else if (Level == 5) {
					PlayerPrefs.SetInt ("Weather", 2);
				} else if (Level == 6) {
					PlayerPrefs.SetInt ("Weather", 6);
				}
			} else if(City == 6) {
				if (Level == 1) {
					PlayerPrefs.SetInt ("Weather", 4);
				} else if (Level == 2) {
					PlayerPrefs.SetInt ("Weather", 4);
				} else if (Level == 3) {
					PlayerPrefs.SetInt ("Weather", 1);
				} else if (Level == 4) {
					PlayerPrefs.SetInt ("Weather", 3);
				} else if (Level == 5) {
					PlayerPrefs.SetInt ("Weather", 4);
				} else if (Level == 6) {
					PlayerPrefs.SetInt ("Weather", 2);
				}
			}
		}
		//Challenge
		else if(Mode==3){
			int no = PlayerPrefs.GetInt ("Challenge");
		if (no == 1) {
			PlayerPrefs.SetInt ("Weather", 5);
		} else if (no == 2) {
			PlayerPrefs.SetInt ("Weather", 1);
		} else if (no == 3) {
			PlayerPrefs.SetInt ("Weather", 3);
		} else if (no == 4) {
			PlayerPrefs.SetInt ("Weather", 2);
		} else if (no == 5) {
			PlayerPrefs.SetInt ("Weather", 4);
		} else if (no == 6) {
			PlayerPrefs.SetInt ("Weather", 6);
		} else if (no == 7) {
			PlayerPrefs.SetInt ("Weather", 2);
		} else if (no == 8) {
			PlayerPrefs.SetInt ("Weather", 1);
			}
		}
	}

	/// <summary>
	/// Starts the async load into ASY. With Home at 0, each City from 1 to 6 has two scenes: the
	/// first is used when Weather is 2 and the second for any other value. Otherwise Splash is
	/// loaded. Example: City 4 loads Greenery with Weather 2 and Greenery_Day with Weather 5.
	/// </summary>
	void SetScene(){
		if (PlayerPrefs.GetInt ("Home") == 0) {
			if (PlayerPrefs.GetInt ("City") == 1) {
				if (PlayerPrefs.GetInt ("Weather").Equals (2)) {
					ASY = SceneManager.LoadSceneAsync ("City1_01");
				} else {
					ASY = SceneManager.LoadSceneAsync ("City1_Day");
				}
			} else if (PlayerPrefs.GetInt ("City") == 2) {
				if (PlayerPrefs.GetInt ("Weather").Equals (2)) {
					ASY = SceneManager.LoadSceneAsync ("City2_Night");
				} else {
					ASY = SceneManager.LoadSceneAsync ("City2_Day");
				}
			} else if (PlayerPrefs.GetInt ("City") == 3) {
				if (PlayerPrefs.GetInt ("Weather").Equals (2)) {
					ASY = SceneManager.LoadSceneAsync ("Desert");
				} else {
					ASY = SceneManager.LoadSceneAsync ("Desert _Day");
				}
			} else if (PlayerPrefs.GetInt ("City") == 4) {
				if (PlayerPrefs.GetInt ("Weather").Equals (2)) {
					ASY = SceneManager.LoadSceneAsync ("Greenery");
				} else {
					ASY = SceneManager.LoadSceneAsync ("Greenery_Day");
				}
			} else if (PlayerPrefs.GetInt ("City") == 5) {
				if (PlayerPrefs.GetInt ("Weather").Equals (2)) {
					ASY = SceneManager.LoadSceneAsync ("Desert_2");
				} else {
					ASY = SceneManager.LoadSceneAsync ("Desert_2_Day");
				}
			} else if (PlayerPrefs.GetInt ("City") == 6) {
				if (PlayerPrefs.GetInt ("Weather").Equals (2)) {
					ASY = SceneManager.LoadSceneAsync ("Snow");
				} else {
					ASY = SceneManager.LoadSceneAsync ("Snow_Day");
				}
			}
		}
		else{
			ASY = SceneManager.LoadSceneAsync ("Splash");
		}
	}

}
