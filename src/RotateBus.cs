/*
 * Spins the object about its local Z axis at RotationValue degrees per second.
 */
using UnityEngine;

public class RotateBus : MonoBehaviour {
	public float RotationValue;
	void Start () {
	
	}
	
	void Update () {
		transform.Rotate (0, 0, RotationValue * Time.deltaTime);
	}
}
