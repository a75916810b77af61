// Stand-in for the Unity engine (UnityEngine): Camera, Material, textures, renderers, Light, RenderSettings, QualitySettings (no rendering).
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float aspect = 16f / 9f;

		// the first enabled camera on an active scene object tagged "MainCamera"
		public static Camera main { get { return First(true); } }
		// no render loop here: the first enabled camera on an active scene object
		public static Camera current { get { return First(false); } }
		static Camera First(bool mainOnly) {
			foreach (Object o in Engine.SceneObjectsOfType(typeof(Camera))) {
				var c = (Camera)o;
				if (c.enabled && (!mainOnly || c.CompareTag("MainCamera"))) return c;
			}
			return null;
		}

		// v.x, v.y in 0..1 across the view; v.z the distance in front of the camera.
		public Vector3 ViewportToWorldPoint(Vector3 v) {
			Transform t = transform;
			float halfH = orthographic ? orthographicSize : v.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return t.position + t.right * ((v.x - 0.5f) * 2 * halfH * aspect) + t.up * ((v.y - 0.5f) * 2 * halfH) + t.forward * v.z;
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
	}

	public class Material : Object {
		internal Renderer owner;   // the renderer this per-renderer copy belongs to
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { name = "Material"; }
		public Material(Material source) {
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
	}

	public class Renderer : Component {
		Material[] mats = new Material[0];

		public Material sharedMaterial {
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		// a copy for this renderer, made on first access
		public Material material {
			get { if (mats.Length == 0) mats = new Material[1]; return Own(0); }
			set { sharedMaterial = value; }
		}
		Material Own(int i) {
			Material m = mats[i];
			if (m == null) mats[i] = m = new Material { name = "Default-Material", owner = this };
			else if (m.owner != this) { mats[i] = m = new Material(m) { owner = this }; m.name = mats[i].name + " (Instance)"; }
			return m;
		}
	}
	public class MeshRenderer : Renderer { }

	public class Light : Behaviour { }

	public static class RenderSettings {
		public static bool fog;
		public static Color fogColor;
		static RenderSettings() { Reset(); }
		internal static void Reset() {
			fog = false;
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}

	public static class QualitySettings {
		static int level = DefaultLevel;
		const int DefaultLevel = 3;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
		internal static void Reset() { level = DefaultLevel; }
	}
}
