using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A button of the level, challenge or free-ride panel: stores the chosen city, level and challenge
/// (0 on the career and free-ride buttons) and loads the Loading scene behind the fade. A career
/// level opens only up to one past the city's unlocked level.
/// </summary>
public class LevelSelect : MonoBehaviour {

	public int City;
	public int Level;
	public int Challenge;

	public void LevelClick () {
		int Mode = PlayerPrefs.GetInt ("Mode");
		if (Mode == 1 && Level > PlayerPrefs.GetInt (City + "_UnlockLevel") + 1) {
			return;
		}
		PlayerPrefs.SetInt ("City", City);
		if (Mode == 1) {
			PlayerPrefs.SetInt (City + "LevelNo", Level);
		}
		PlayerPrefs.SetInt ("Challenge", Challenge);
		PlayerPrefs.SetInt ("Home", 0);
		FindObjectOfType<Fading> ().EndFade ();
		Invoke ("LoadLevel", 1f);
	}

	void LoadLevel () {
		SceneManager.LoadScene ("Loading");
	}
}
