/*
 * Shows a startup loading screen that loads the Splash scene in the background while a progress
 * bar counts up. The scene may activate only once the bar passes 98 percent. Start begins the load
 * with activation held back and then launches the StartCounter coroutine. The two share ASY and
 * COUNTER. Print_Msg sets a random driving tip on MsgPrint when it is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class Loading_Start : MonoBehaviour {

	/// <summary>
	/// Last tip index drawn by Print_Msg.
	/// </summary>
	int i;
	public Text LevelText;
	public Text MsgPrint;
	public Image LevelSCR;
	public RawImage Bg; 
	public Texture[] BG_Texture;
	/// <summary>
	/// The Splash load begun in Start; StartCounter releases its activation flag.
	/// </summary>
	AsyncOperation ASY;
	/// <summary>
	/// Bar percentage, which goes from 0 up to 99.
	/// </summary>
	float COUNTER;


	/// <summary>
	/// Draws one background from BG_Texture each time the object is enabled, so the array needs at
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
		// Reset so that the scaled waits in StartCounter still advance if the previous scene left
		// time paused.
		Time.timeScale = 1;

		ASY = SceneManager.LoadSceneAsync ("Splash");
		// The load continues, but Splash does not replace this scene until StartCounter sets this
		// flag back to true.
		ASY.allowSceneActivation = false;
		StartCoroutine ("StartCounter");
	}

	/// <summary>
	/// After a 0.2 second pause the bar adds 2 every 0.08 seconds, so 98 arrives on the 49th tick,
	/// about 4.1 seconds in. The fill is COUNTER over 100, which is 0.98 at that point.
	/// </summary>
	IEnumerator StartCounter(){
		yield return new WaitForSeconds (0.2f);
		while (true) {
			yield return new WaitForSeconds (0.08f);
			COUNTER += 2;
			LevelSCR.fillAmount = (COUNTER / 100);
			LevelText.text = "" + COUNTER.ToString () + "%";

			if (COUNTER >= 98) {
				// One more step so the label ends at 99 percent.
				COUNTER++;
				LevelText.text = "" + COUNTER.ToString () + "%";
				StopCoroutine ("StartCounter");
				// Lets Splash activate; the load used the default single mode, so Splash replaces
				// this loading scene.
				ASY.allowSceneActivation = true;
			}
		}
	}


	/// <summary>
	/// Draws i from 0 to 30, because the int Random.Range excludes 31. Each value has its own
	/// driving tip, which is assigned as the Term of the I2 Localize component on MsgPrint.
	/// </summary>
	public void Print_Msg(){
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
			MsgPrint.GetComponent<I2.Loc.Localize>().Term = "Driving is a life skill that requires your complete attention and lifelong learning to help you stay safe.";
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



}
