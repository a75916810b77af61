// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component and Transform, with cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Self is the only value here, so Rotate and Translate always act in local space, whereas
	/// Unity's Space also has World.
	/// </summary>
	public enum Space { Self }

	public class Object {
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		// Takes effect at the end of the frame (or after t seconds of scaled time).
		public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.dontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) {
			foreach (Object o in Engine.SceneObjectsOfType(type)) return o;   // the first, in creation order
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object {
			var list = new List<T>();
			foreach (Object o in Engine.SceneObjectsOfType(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool assetRoot;   // made by Engine.Prefab: it and everything under it is an asset
		internal bool dontDestroy;
		readonly Transform transformComponent;

		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			transformComponent = new Transform();
			transformComponent.go = this;
			components.Add(transformComponent);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return transformComponent; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy {
			get {
				for (Transform t = transformComponent; t != null; t = t.par) if (!t.go.activeFlag) return false;
				return true;
			}
		}
		internal bool IsAsset { get { return transformComponent.root.go.assetRoot; } }
		internal bool InScene { get { return !destroyed && !IsAsset; } }

		public void SetActive(bool value) {
			if (activeFlag == value) return;
			activeFlag = value;
			Engine.SyncTree(this);
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}
		public T[] GetComponents<T>() {
			var list = new List<T>();
			foreach (Component c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) {
			foreach (GameObject g in Tree(includeInactive)) {
				T t = g.GetComponent<T>();
				if (t != null) return t;
			}
			return default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var list = new List<T>();
			foreach (GameObject g in Tree(includeInactive)) list.AddRange(g.GetComponents<T>());
			return list.ToArray();
		}
		public T GetComponentInParent<T>(bool includeInactive = false) {
			for (Transform t = transformComponent; t != null; t = t.par) {
				if (!includeInactive && !t.go.activeInHierarchy) continue;
				T c = t.go.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		// this object and every object below it, parents before children
		internal IEnumerable<GameObject> Tree(bool includeInactive = true) {
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transformComponent.kids.ToArray())
				foreach (GameObject g in child.go.Tree(includeInactive)) yield return g;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			if (type == typeof(Transform)) return transformComponent;
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Joined(new List<Component> { c });
			return c;
		}
		internal void Attach(Component c) {
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour b) Engine.behaviours.Add(b);
		}

		/// <summary>
		/// Matches the whole name only, whereas Unity also reads a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.objects)
				if (g.name == name && g.InScene && g.activeInHierarchy) return g;
			return null;
		}
		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject g in Engine.objects)
				if (g.tag == tag && g.InScene && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.tag == t; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>(bool includeInactive = false) { return go.GetComponentInParent<T>(includeInactive); }
	}

	// Local position/rotation/scale and a parent; world values compose through the parents.
	public class Transform : Component {
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value.normalized; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return par == null ? lp : par.TransformPoint(lp); }
			set { lp = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = (par == null ? value : Quaternion.Inverse(par.rotation) * value).normalized; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }

		public void SetParent(Transform p, bool worldPositionStays) {
			if (p == null) p = null;
			if (ReferenceEquals(p, par)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (par != null) par.kids.Remove(this);
			par = p;
			if (p != null) p.kids.Add(this);
			if (worldPositionStays) {
				position = wp;
				rotation = wr;
				Vector3 s = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(s.x == 0 ? 0 : ws.x / s.x, s.y == 0 ? 0 : ws.y / s.y, s.z == 0 ? 0 : ws.z / s.z);
			}
			Engine.SyncTree(go);
		}

		public Vector3 TransformPoint(Vector3 p) {
			for (Transform t = this; t != null; t = t.par) p = t.lr * Vector3.Scale(t.ls, p) + t.lp;
			return p;
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			if (par != null) p = par.InverseTransformPoint(p);
			p = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(ls.x == 0 ? 0 : p.x / ls.x, ls.y == 0 ? 0 : p.y / ls.y, ls.z == 0 ? 0 : p.z / ls.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) {
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = lr * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}
		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) { Translate(new Vector3(x, y, z), relativeTo); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
	}

	// Instantiate: copies a GameObject tree and every instance field of its components (arrays, lists and
	// dictionaries as new containers), pointing references into the copied tree at the copies.
	static class Cloner {
		static readonly HashSet<Type> bookkeeping = new HashSet<Type> {
			typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 pos, Quaternion rot) {
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) {
				Object copy;
				if (original is Material m) copy = new Material(m);
				else {
					copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
					copy.destroyed = false;
				}
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var added = new List<Component>();
			GameObject root = CopyTree(src, map, added);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<object, object> kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			if (parent != null) root.transform.SetParent(parent, false);
			if (setPose) { root.transform.position = pos; root.transform.rotation = rot; }
			Engine.Joined(added);
			return original is Component ? (Object)map[original] : root;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<Component> added) {
			var g = new GameObject(src.name);
			g.tag = src.tag;
			g.activeFlag = src.activeFlag;
			Transform st = src.transform, gt = g.transform;
			gt.lp = st.lp; gt.lr = st.lr; gt.ls = st.ls;
			map[src] = g;
			map[st] = gt;
			foreach (Component c in src.components) {
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(copy);
				added.Add(copy);
				map[c] = copy;
			}
			foreach (Transform k in st.kids) {
				GameObject kc = CopyTree(k.go, map, added);
				kc.transform.par = gt;
				gt.kids.Add(kc.transform);
			}
			return g;
		}

		/// <summary>
		/// Every instance field is copied, private and non-serialized ones included, unlike Unity,
		/// which copies only serialized fields.
		/// </summary>
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map) {
			if (src is Behaviour sb) ((Behaviour)dst).enabledFlag = sb.enabledFlag;
			for (Type t = src.GetType(); t != null && !bookkeeping.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object v, Dictionary<object, object> map) {
			if (v == null) return null;
			if (v is Object) return map.TryGetValue(v, out object m) ? m : v;
			if (v is Array a) {
				var copy = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type type = v.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				var list = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)v) list.Add(Remap(e, map));
				return list;
			}
			// a dictionary is not shared with the original either (an Animator's parameters, say)
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
				var dict = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in (IDictionary)v) dict[e.Key] = Remap(e.Value, map);
				return dict;
			}
			// Any other reference, such as an instance of a plain class, stays shared with the
			// original, whereas Unity gives serializable class instances their own copies on
			// Instantiate.
			return v;
		}
	}
}
