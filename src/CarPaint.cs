using UnityEngine;

/// <summary>
/// The garage palette: each car's paint material, the palette buttons (a button's UISprite colour
/// is its paint) and the saved colour of every car.
/// </summary>
public class CarPaint : MonoBehaviour {

	public static CarPaint instance;
	// One paint material per car, filled as the garage models are made.
	public Material[] CarMat = new Material[9];
	public GameObject[] Color;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Puts each car's saved colour ("&lt;car&gt;_CurrentColor") on its material.
	/// </summary>
	public void Start () {
		for (int i = 0; i < CarMat.Length; i++) {
			if (CarMat [i] != null) {
				CarMat [i].color = Color [PlayerPrefs.GetInt (i + "_CurrentColor")].GetComponent<UISprite> ().color;
			}
		}
	}

	/// <summary>
	/// A palette button: previews the colour on the shown car and lets Splash decide whether it is
	/// owned or has to be bought.
	/// </summary>
	public void ColorClick (int No) {
		Splash splash = FindObjectOfType<Splash> ();
		splash.SelectedColor = No;
		int car = PlayerPrefs.GetInt ("Vehicle_No") - 1;
		if (CarMat [car] != null) {
			CarMat [car].color = Color [No].GetComponent<UISprite> ().color;
		}
		splash.CheckXP_CoinUnlock ();
	}
}
