// Stand-in for Auto Quality Chooser (krej): the component type the scripts hold a reference to.
using UnityEngine;

namespace net.krej.AutoQualityChooser {
	public class AutoQualityChooser : MonoBehaviour {
	}
}
