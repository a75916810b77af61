using UnityEngine;

/// <summary>
/// The "forSound" object: music and sound effects that outlive every scene change.
/// </summary>
public class BGSound : MonoBehaviour {

	public AudioSource BackGroundSound;
	public AudioSource ButtonSound;
	public AudioSource HornSound;
	public AudioSource BeepSound;
	public AudioSource SeatBelt;
	public AudioSource Star;
	public AudioSource Congrats;
	public AudioSource GameWin;
	public AudioSource GameLoose;
	public AudioSource GameOver;

	void Awake () {
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// The music starts with the game unless the player turned it off.
	/// </summary>
	void Start () {
		if (PlayerPrefs.GetInt ("soundImage") != 1)
			bgPlay ();
	}

	public void bgPlay () {
		BackGroundSound.Play ();
	}

	public void bgStop () {
		BackGroundSound.Stop ();
	}

	public void BTEffect () {
		ButtonSound.Play ();
	}

	public void HornPlay () {
		HornSound.Play ();
	}

	public void HornStop () {
		HornSound.Stop ();
	}
}
