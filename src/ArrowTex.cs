/*
 * Moves a yellow highlight through the Mat renderers once per real-time second and turns all the
 * others white. It loops until the object is disabled, and the time scale does not affect it.
 */
using UnityEngine;
using System.Collections;

public class ArrowTex : MonoBehaviour {
	public MeshRenderer[] Mat;
	// Started on each enable, as OnDisable stops it.
	void OnEnable () {
		StartCoroutine("StartAnimation");
	}
	IEnumerator StartAnimation(){
		while (true){
			for (int i = 0; i < Mat.Length; i++) {
				yield return new WaitForSecondsRealtime (1);
				for (int j = 0; j < Mat.Length; j++) {
					if (!j.Equals (i)) {
						Mat [j].material.color = new Color32 (255, 255, 255, 255);
					}
				}
				Mat [i].material.color = new Color32 (255, 255, 0, 255);

			}
		}
	}
	void OnDisable(){
		StopCoroutine("StartAnimation");
	}
}
