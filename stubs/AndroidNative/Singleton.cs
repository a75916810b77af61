// Stand-in for Android Native (Stan's Assets): SA.Common.Pattern.Singleton, the self-creating manager component.
using UnityEngine;

namespace SA.Common.Pattern {
	/// <summary>Instance finds the scene's T or makes one on a new kept object; IsDestroyed turns true when that one is destroyed.</summary>
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
		static T _instance;
		static bool _destroyed;
		static Singleton() { Engine.Resetting += () => { _instance = null; _destroyed = false; }; }

		public static T Instance {
			get {
				if (_instance == null) {
					_instance = FindObjectOfType<T>();
					if (_instance == null) {
						GameObject go = new GameObject(typeof(T).Name);
						DontDestroyOnLoad(go);
						_instance = go.AddComponent<T>();
					}
					_destroyed = false;
				}
				return _instance;
			}
		}

		public static bool IsDestroyed { get { return _destroyed; } }

		protected virtual void OnDestroy() {
			if ((object)_instance == this) { _destroyed = true; _instance = null; }
		}
	}
}
