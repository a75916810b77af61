/*
 * Drives an interior dashboard from the player vehicle. While enabled it adopts each spawned
 * player controller. Each frame it copies RPM, speed, indicator, handbrake and headlight state
 * into its fields, turns the needle transforms and recolors the shared lamp materials. Once the UI
 * type is None it deactivates itself, which also drops the spawn subscription.
 */
using UnityEngine;

public class Bus_Interior : MonoBehaviour {

	RCC_Settings RCCSettingsInstance;
	/// <summary>
	/// Looks up the settings singleton on first read and reuses it afterwards.
	/// </summary>
	private RCC_Settings RCCSettings {
		get {
			if (RCCSettingsInstance == null)
				RCCSettingsInstance = RCC_Settings.Instance;
			return RCCSettingsInstance;
		}
	}

	public RCC_CarControllerV3 carController;
	public GameObject RPMNeedle;
	public GameObject KMHNeedle;

	public Material LeftIndicator;
	public Material RightIndicator;
	public Material ParkLight;
	public Material Headlight;

	float RPMNeedleRotation = 0f;
	float KMHNeedleRotation = 0f;

	internal float RPM;
	internal float KMH;
	internal bool Park;
	internal bool Headlights;
	internal RCC_CarControllerV3.IndicatorsOn indicators;

	void OnEnable (){

		RCC_CarControllerV3.OnRCCPlayerSpawned += RCC_CarControllerV3_OnRCCSpawned;

	}

	void RCC_CarControllerV3_OnRCCSpawned (RCC_CarControllerV3 RCC) {

		GetVehicle (RCC);

	}

	/// <summary>
	/// This swap runs only for a controller assigned before Start; a controller adopted later
	/// through GetVehicle keeps the needles already set.
	/// </summary>
	void Start (){

		if (carController) {
			RPMNeedle = carController.GetComponentInChildren<VehicleDrive> ().RPMNeedle;
			KMHNeedle = carController.GetComponentInChildren<VehicleDrive> ().KMNeedle;
		}

	}

	void Update (){

		if (RCCSettings.uiType == RCC_Settings.UIType.None) {
			gameObject.SetActive (false);
			enabled = false;
			return;
		}

		GetValues ();

	}

	/// <summary>
	/// Besides adopting the controller, asks every active dashboard button found in the scene to
	/// re-check itself.
	/// </summary>
	public void GetVehicle(RCC_CarControllerV3 rcc){

		carController = rcc;

		RCC_UIDashboardButton[] dashboardButtons = FindObjectsOfType<RCC_UIDashboardButton>();

		for (int i = 0; i < dashboardButtons.Length; i++) {
			
			dashboardButtons [i].Check ();	
		
		}

	}

	void GetValues (){

		if (!carController)
			return;

		// Vehicles the player can't control, or AI-driven ones, leave the last read values and
		// colors in place.
		if (!carController.canControl || carController.AIController)
			return;

		RPM = carController.engineRPM;
		KMH = carController.speed;
		indicators = carController.indicatorsOn;
		Park = carController.handbrakeInput > .1f;
		Headlights = carController.lowBeamHeadLightsOn || carController.highBeamHeadLightsOn;

		if (RPMNeedle) {
			// One degree per 45 RPM, applied as a negative Z angle: 4500 RPM sets the needle to
			// -100.
			RPMNeedleRotation = carController.engineRPM / 45f;
			RPMNeedle.transform.eulerAngles = new Vector3 (RPMNeedle.transform.eulerAngles.x, RPMNeedle.transform.eulerAngles.y, -RPMNeedleRotation);
		}

		if (KMHNeedle) {
			// Speed times 1.9 degrees, or times a further 0.62 in other units: a speed of 50 gives
			// 95, or 58.9.
			if (RCCSettings.units == RCC_Settings.Units.KMH)
				KMHNeedleRotation = carController.speed * 1.9f;
			else
				KMHNeedleRotation = carController.speed * 1.9f * .62f;
			KMHNeedle.transform.eulerAngles = new Vector3 (KMHNeedle.transform.eulerAngles.x, KMHNeedle.transform.eulerAngles.y, -KMHNeedleRotation);
		}

		if (ParkLight)
			ParkLight.color = Park ? Color.red : Color.white;

		if (Headlight)
			Headlight.color = Headlights ? Color.green : Color.white;

		// Both indicator materials must be set. (1, .5, 0) is the lit orange and white is off.
		if (LeftIndicator && RightIndicator) {
			switch (indicators) {

			case RCC_CarControllerV3.IndicatorsOn.Left:
				LeftIndicator.color = new Color (1f, .5f, 0f);
				RightIndicator.color = Color.white;
				break;

			case RCC_CarControllerV3.IndicatorsOn.Right:
				LeftIndicator.color = Color.white;
				RightIndicator.color = new Color (1f, .5f, 0f);
				break;

			case RCC_CarControllerV3.IndicatorsOn.All:
				LeftIndicator.color = new Color (1f, .5f, 0f);
				RightIndicator.color = new Color (1f, .5f, 0f);
				break;

			case RCC_CarControllerV3.IndicatorsOn.Off:
				LeftIndicator.color = Color.white;
				RightIndicator.color = Color.white;
				break;
			
			}
		}

	}

	void OnDisable(){

		RCC_CarControllerV3.OnRCCPlayerSpawned -= RCC_CarControllerV3_OnRCCSpawned;

	}

}
