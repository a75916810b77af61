// Stand-in for the Unity engine (UnityEngine): Camera, Material, Shader, textures, renderers, Light, RenderSettings, QualitySettings (no rendering).
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float aspect = 16f / 9f;
		public float nearClipPlane = 0.3f;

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

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object {
		public int width, height;
	}
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object {
		public Texture2D texture;
	}

	public class Material : Object {
		internal Renderer owner;   // the renderer this per-renderer copy belongs to
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader;

		public Material() { name = "Material"; }
		public Material(Shader shader) : this() { this.shader = shader; }
		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0f; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material[] mats = new Material[0];

		public Material sharedMaterial {
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value == null ? new Material[0] : (Material[])value.Clone(); } }
		// a copy for this renderer, made on first access
		public Material material {
			get { if (mats.Length == 0) mats = new Material[1]; return Own(0); }
			set { sharedMaterial = value; }
		}
		public Material[] materials {
			get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
			set { sharedMaterials = value; }
		}
		Material Own(int i) {
			Material m = mats[i];
			if (m == null) mats[i] = m = new Material { name = "Default-Material", owner = this };
			else if (m.owner != this) { mats[i] = m = new Material(m) { owner = this }; m.name = mats[i].name + " (Instance)"; }
			return m;
		}
	}
	public class MeshRenderer : Renderer { }

	public class Light : Behaviour {
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public static class RenderSettings {
		public static bool fog;
		public static Color fogColor;
		public static Color ambientLight;
		public static float ambientIntensity;
		public static Material skybox;
		static RenderSettings() { Reset(); }
		internal static void Reset() {
			fog = false;
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
			ambientIntensity = 1f;
			skybox = null;
		}
	}

	public static class QualitySettings {
		static int level = DefaultLevel;
		const int DefaultLevel = 3;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
		public static int GetQualityLevel() { return level; }
		internal static void Reset() { level = DefaultLevel; }
	}
}
