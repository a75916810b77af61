// Stand-in for the Unity engine (UnityEngine): editor attributes (plain markers).
using System;

namespace UnityEngine {

	public abstract class PropertyAttribute : Attribute { }
	public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
}
