// Stand-in for Realistic Car Controller (BoneCracker Games): settings, car controller, camera and the UI parts the scripts use.
using System.Collections;
using UnityEngine;

/// <summary>Project-wide RCC settings (a plain singleton here, new after Engine.Reset).</summary>
public class RCC_Settings {
	public enum Units { KMH, MPH }
	public enum UIType { UI, None }

	static RCC_Settings instance;
	static RCC_Settings() { Engine.Resetting += () => { instance = null; }; }
	public static RCC_Settings Instance { get { if (instance == null) instance = new RCC_Settings(); return instance; } }

	public bool useAutomaticGear = true;
	public Units units = Units.KMH;
	public UIType uiType = UIType.UI;
	public bool useAccelerometerForSteering = false;
	public bool useSteeringWheelForSteering = false;
}

/// <summary>The car: no physics; the host drives speed and the inputs, the car keeps its own state.</summary>
public class RCC_CarControllerV3 : MonoBehaviour {
	public enum IndicatorsOn { Off, Right, Left, All }

	public delegate void onRCCPlayerSpawned(RCC_CarControllerV3 RCC);
	public static event onRCCPlayerSpawned OnRCCPlayerSpawned;
	static RCC_CarControllerV3() { Engine.Resetting += () => { OnRCCPlayerSpawned = null; }; }
	internal static void RaisePlayerSpawned(RCC_CarControllerV3 car) { if (OnRCCPlayerSpawned != null) OnRCCPlayerSpawned(car); }

	public bool canControl = true;
	public bool AIController = false;

	public float gasInput, steerInput, handbrakeInput;
	public float speed;
	public float maxspeed = 220f;
	public float engineTorque = 2000f;
	public float brakeTorque = 2000f;
	public float engineRPM;
	public float minEngineRPM = 1000f, maxEngineRPM = 7000f;
	public bool engineRunning = false;

	public bool semiAutomaticGear = false;
	public int direction = 1;
	public float gearShiftingDelay = .35f;

	public IndicatorsOn indicatorsOn = IndicatorsOn.Off;
	public bool lowBeamHeadLightsOn, highBeamHeadLightsOn;

	void Update() {
		if (speed > maxspeed) speed = maxspeed;
		engineRPM = engineRunning ? minEngineRPM + (maxEngineRPM - minEngineRPM) * (maxspeed > 0f ? Mathf.Clamp01(Mathf.Abs(speed) / maxspeed) : 0f) : 0f;
	}

	public void KillOrStartEngine() { engineRunning = !engineRunning; }

	/// <summary>Shifts after gearShiftingDelay: -1 is reverse, 0 and up are forward gears.</summary>
	public IEnumerator ChangingGear(int gear) {
		yield return new WaitForSeconds(gearShiftingDelay);
		direction = gear == -1 ? -1 : 1;
	}

	/// <summary>Puts the car back on its wheels, standing still.</summary>
	public void ResetCar() {
		transform.rotation = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);
		speed = 0f;
	}
}

/// <summary>The player camera: follows the car it is given.</summary>
public class RCC_Camera : MonoBehaviour {
	public RCC_CarControllerV3 playerCar;
	public float TPSDistance = 6f, TPSHeight = 2f;

	public void SetPlayerCar(GameObject player) {
		playerCar = player.GetComponent<RCC_CarControllerV3>();
		if (playerCar != null) RCC_CarControllerV3.RaisePlayerSpawned(playerCar);
	}

	void Update() {
		if (!playerCar) return;
		Transform car = playerCar.transform;
		transform.position = car.position - car.forward * TPSDistance + Vector3.up * TPSHeight;
		transform.LookAt(car);
	}
}

public class RCC_ProtectCameraFromWallClip : MonoBehaviour {
	public bool Vibrate;
}

public class RCC_MobileButtons : MonoBehaviour {
	public static bool SpeedLimit;
	static RCC_MobileButtons() { Engine.Resetting += () => { SpeedLimit = false; }; }
}

/// <summary>A dashboard toggle; Check() re-reads the car's state (nothing to show here).</summary>
public class RCC_UIDashboardButton : MonoBehaviour {
	public void Check() { }
}
