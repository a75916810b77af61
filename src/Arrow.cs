/*
 * Advances a trail of arrow objects as numbered calls to ShowArrow come in, keeping only a short
 * run of them active. City, read from PlayerPrefs on enable, picks the mode: above 2 the trail
 * starts with arrow 0 lit; otherwise arrows 0 to 2 start lit and the trail stays one arrow further
 * ahead. At the trail's end CityLevel places the parking spot.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	public GameObject[] Arrows;
	int current_Arrow = 1,City;
	void OnEnable(){
		City = PlayerPrefs.GetInt ("City");
		if (City > 2) {
			current_Arrow = 0;
			Arrows [0].SetActive (true);
		} else {
			Arrows [0].SetActive (true);
			Arrows [1].SetActive (true);
			Arrows [2].SetActive (true);
		}
	}

	/// <summary>
	/// Acts only when No equals the current index, so repeated or out-of-order calls are ignored.
	/// Example with City 3 and four arrows: "0" lights 1; "1" lights 2 and hides 0; "2" lights 3
	/// and hides 1; "3" places parking.
	/// </summary>
	public void ShowArrow(string No){
		if (City > 2) {
			if (current_Arrow == int.Parse (No)) {
				current_Arrow++;
			} else {
				return;
			}
			if (current_Arrow < Arrows.Length) {
				Arrows [current_Arrow].SetActive (true);
				if (current_Arrow - 2 >= 0) {
					Arrows [current_Arrow - 2].SetActive (false);
				}
			}
			if (current_Arrow == Arrows.Length) {
				FindObjectOfType<CityLevel> ().SetParkingPosition ();
			}
		} else {
			
			if (current_Arrow == int.Parse (No)) {
				current_Arrow++;
			} else {
				return;
			}
			if (current_Arrow + 1 < Arrows.Length) {
				Arrows [current_Arrow + 1].SetActive (true);
				if (current_Arrow - 2 >= 0) {
					Arrows [current_Arrow - 2].SetActive (false);
				}
			}
			// Parking is placed when the counter reaches Length minus 2, i.e. as the last arrow is
			// shown.
			if (current_Arrow + 2== Arrows.Length) {
				FindObjectOfType<CityLevel> ().SetParkingPosition ();
			}
		}
	}
}
