// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in memory and typed like Unity's.
using System.Collections.Generic;

namespace UnityEngine {

	// A key holds its last value and its type; reading it as another type gives the default.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value ?? ""; }
		public static int GetInt(string key, int defaultValue = 0) { return store.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return store.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return store.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void DeleteAll() { store.Clear(); }
	}
}
