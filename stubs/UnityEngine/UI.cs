// Stand-in for the Unity engine (UnityEngine.UI): Graphic, Text, Image, RawImage, Dropdown (state only, nothing drawn).
namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour { }
	public class Text : Graphic {
		public string text = "";
	}
	public class Image : Graphic {
		public float fillAmount = 1f;
	}
	public class RawImage : Graphic {
		public Texture texture;
	}
	public class Dropdown : MonoBehaviour {
		public int value;
	}
}
