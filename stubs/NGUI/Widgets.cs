// Stand-in for NGUI (Tasharen): the widgets, panel and buttons the game's scripts touch.
using UnityEngine;

/// <summary>What TweenAlpha drives: a widget or a panel.</summary>
public abstract class UIRect : MonoBehaviour {
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect {
	public Color color = new Color(1f, 1f, 1f, 1f);
	public override float alpha { get { return color.a; } set { color = new Color(color.r, color.g, color.b, value); } }
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UIPanel : UIRect {
	public int depth;
	float mAlpha = 1f;
	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

/// <summary>A button tints the widget on its object with its default colour (a disabled button keeps that tint).</summary>
public class UIButton : MonoBehaviour {
	Color mDefaultColor = new Color(1f, 1f, 1f, 1f);
	public Color defaultColor {
		get { return mDefaultColor; }
		set {
			mDefaultColor = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}
}

/// <summary>Centres its scroll list on this item (no scroll list here).</summary>
public class UICenterOnClick : MonoBehaviour {
	public void CenterClick() { }
}
