// Stand-in for NGUI (Tasharen): UITweener and the Tween* components, animated frame by frame in Update.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public bool ignoreTimeScale = true;

	float mFactor = 0f;
	float mSign = 1f;
	float mWaited = 0f;
	bool mStarted = false;

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Runs toward `to` (forward) or `from`; the delay counts again from this call.</summary>
	public void Play(bool forward) {
		mSign = forward ? 1f : -1f;
		mStarted = false;
		enabled = true;
	}

	/// <summary>
	/// Unlike NGUI, which passes the factor through its easing method and animationCurve before
	/// sampling and fires onFinished when a Once tween ends, this stub samples the raw linear
	/// factor and only disables itself at the end.
	/// </summary>
	protected virtual void Update() {
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted) { mStarted = true; mWaited = 0f; }
		if (mWaited < delay) { mWaited += dt; return; }

		mFactor += (duration > 0f ? dt / duration : 1000f) * mSign;
		if (style == Style.Loop) {
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor += Mathf.Ceil(-mFactor);
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) { mFactor = 1f - (mFactor - Mathf.Floor(mFactor)); mSign = -mSign; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= Mathf.Floor(mFactor); mSign = -mSign; }
		}

		if (style == Style.Once && (mSign > 0f ? mFactor >= 1f : mFactor <= 0f)) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
		} else {
			Sample(mFactor);
		}
	}

	/// <summary>Puts the target at the given factor (0 = from, 1 = to).</summary>
	protected abstract void Sample(float factor);

	protected static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
	protected static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t)); }
}

public class TweenScale : UITweener {
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);
	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void Sample(float f) { value = Lerp(from, to, f); }
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;
	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void Sample(float f) { value = Lerp(from, to, f); }
}

/// <summary>Turns through the Euler angles (0 to 360 makes a full turn).</summary>
public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;
	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
	protected override void Sample(float f) { value = Quaternion.Euler(Lerp(from, to, f)); }
}

/// <summary>Fades the UIWidget or UIPanel on its object.</summary>
public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
	float mValue = 1f;
	public float value {
		get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : mValue; }
		set { mValue = value; UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
	}
	protected override void Sample(float f) { value = Lerp(from, to, f); }
}

/// <summary>Tints the UIWidget on its object.</summary>
public class TweenColor : UITweener {
	public Color from = new Color(1f, 1f, 1f, 1f);
	public Color to = new Color(1f, 1f, 1f, 1f);
	Color mValue = new Color(1f, 1f, 1f, 1f);
	public Color value {
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : mValue; }
		set { mValue = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}
	protected override void Sample(float f) {
		value = new Color(Lerp(from.r, to.r, f), Lerp(from.g, to.g, f), Lerp(from.b, to.b, f), Lerp(from.a, to.a, f));
	}
}
