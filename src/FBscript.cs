using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Facebook profile picture on the home screen; Splash hides it behind the exit panel.
/// </summary>
public class FBscript : MonoBehaviour {
	public Image DialogProfilePic;
}
