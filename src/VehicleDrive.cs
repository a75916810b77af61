using UnityEngine;

/// <summary>
/// On the player's vehicle: reads its speed for the HUD, counts the distance driven, reports
/// crashes, runs the wipers, holds the headlights and drives the parking sensor.
/// </summary>
public class VehicleDrive : MonoBehaviour {

	public float Current_Speed;
	public GameObject RPMNeedle;
	public GameObject KMNeedle;
	public GameObject[] HeadLight;
	public Animator[] Wipers;
	// The parking sensor's trigger; PlayArea's P button enables it.
	public Collider SenorTrigger;

	RCC_CarControllerV3 RCCV3;
	// Distance not yet added to School_Total_KM, in its units (10000 to the km).
	float Distance;

	void Start () {
		RCCV3 = GetComponent<RCC_CarControllerV3> ();
	}

	void Update () {
		Current_Speed = RCCV3.speed;
		PlayArea PA = PlayArea.instance;
		if (!PA || PA.PlayerBus != gameObject)
			return;
		PA.KMHTxt.text = ((int)Current_Speed).ToString ();
		PA.Interior_KMHTxt.text = ((int)Current_Speed).ToString ();
		if (!PA.GameOver) {
			// km/h over the frame's hours, 10000 units to the km.
			Distance += Current_Speed * Time.deltaTime / 3600f * 10000f;
			int whole = (int)Distance;
			if (whole > 0) {
				Distance -= whole;
				PlayerPrefs.SetInt ("School_Total_KM", PlayerPrefs.GetInt ("School_Total_KM") + whole);
			}
		}
	}

	public void WiperStart (float speed, bool on) {
		foreach (Animator wiper in Wipers) {
			wiper.speed = speed;
			wiper.SetBool ("Wipe", on);
		}
	}

	/// <summary>
	/// Any collision of the vehicle in play is a crash: PlayArea's message 7, -100 XP.
	/// </summary>
	void OnCollisionEnter (Collision other) {
		PlayArea PA = PlayArea.instance;
		if (PA && PA.PlayerBus == gameObject && !PA.GameOver) {
			PA.MspPrintMethod (7, -100);
		}
	}

	/// <summary>
	/// While the sensor is on, an untagged obstacle inside it shows its distance ahead or behind
	/// and the beep plays.
	/// </summary>
	void OnTriggerStay (Collider other) {
		PlayArea PA = PlayArea.instance;
		if (!PA || !SenorTrigger.enabled || !other.CompareTag ("Untagged"))
			return;
		float dis = Vector3.Distance (transform.position, other.transform.position);
		if (transform.InverseTransformPoint (other.transform.position).z >= 0) {
			PA.Front_dis.text = dis.ToString ("F1") + " m";
		} else {
			PA.Back_dis.text = dis.ToString ("F1") + " m";
		}
		GameObject bgSoud = GameObject.Find ("forSound");
		if (bgSoud && !bgSoud.GetComponent<BGSound> ().BeepSound.isPlaying) {
			bgSoud.GetComponent<BGSound> ().BeepSound.Play ();
		}
	}

	void OnTriggerExit (Collider other) {
		GameObject bgSoud = GameObject.Find ("forSound");
		if (bgSoud && other.CompareTag ("Untagged")) {
			bgSoud.GetComponent<BGSound> ().BeepSound.Stop ();
		}
	}
}
