using UnityEngine;

/// <summary>
/// Fades the screen to black before a scene change: EndFade starts it, Update moves the alpha of
/// the full-screen sprite.
/// </summary>
public class Fading : MonoBehaviour {

	public UISprite FadeSprite;
	public float fadeSpeed = 1.5f;
	float alpha;
	int fadeDir;

	public void EndFade () {
		fadeDir = 1;
	}

	void Update () {
		if (fadeDir == 0)
			return;
		// Real time, so a paused game still fades out.
		alpha = Mathf.Clamp01 (alpha + fadeDir * fadeSpeed * Time.unscaledDeltaTime);
		FadeSprite.alpha = alpha;
	}
}
