// Stand-in for the Unity engine (UnityEngine.UI): Graphic, Text, Image, RawImage, Dropdown, Button (state only, nothing drawn).
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}
	public class Text : Graphic {
		public string text = "";
		public int fontSize = 14;
	}
	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1f;
	}
	public class RawImage : Graphic {
		public Texture texture;
	}
	public class Button : MonoBehaviour {
		public bool interactable = true;
	}
	public class Dropdown : MonoBehaviour {
		public class OptionData {
			public string text;
			public Sprite image;
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
		}
		public int value;
		public List<OptionData> options = new List<OptionData>();
	}
}
