// Stand-in for I2 Localization (Inter Illusion): Localize shows its term on the label of its object; no translation table.
using UnityEngine;

namespace I2.Loc {
	public static class LocalizationManager {
		public static string CurrentLanguageCode = "en";
		static LocalizationManager() { Engine.Resetting += () => { CurrentLanguageCode = "en"; }; }
	}

	public class Localize : MonoBehaviour {
		string mTerm;

		public string Term { get { return mTerm; } set { SetTerm(value); } }

		public void SetTerm(string primary) {
			mTerm = primary;
			OnLocalize();
		}

		void OnEnable() { if (mTerm != null) OnLocalize(); }

		/// <summary>Writes the term on the NGUI label or the UI Text of this object.</summary>
		public void OnLocalize() {
			UILabel label = GetComponent<UILabel>();
			if (label != null) { label.text = mTerm; return; }
			UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();
			if (text != null) text.text = mTerm;
		}
	}
}
