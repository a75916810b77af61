using UnityEngine;

/// <summary>
/// Garage camera control; Splash enables it while a vehicle is being chosen.
/// </summary>
public class CameraController : MonoBehaviour {
}
