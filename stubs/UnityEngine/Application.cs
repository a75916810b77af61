// Stand-in for the Unity engine (UnityEngine): Application, Input, Time and Debug.
using System.Collections.Generic;

namespace UnityEngine {

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		/// <summary>
		/// Unity also has ReachableViaCarrierDataNetwork; this stub gives only the local-network
		/// value, and only while Engine.Online is set.
		/// </summary>
		public static NetworkReachability internetReachability {
			get { return Engine.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}
		public static void OpenURL(string url) {
			Engine.OpenedUrls.Add(url);
			Engine.Print("open url " + url);
		}
		/// <summary>
		/// Unlike Unity, nothing stops here: the flag is set and frames go on.
		/// </summary>
		public static void Quit() {
			Engine.QuitCalled = true;
			Engine.Print("quit");
		}
	}

	public enum KeyCode {
		RightArrow = 275, LeftArrow = 276
	}

	public static class Input {
		// keys the host holds down (Engine.HeldKeys)
		public static bool GetKey(KeyCode key) { return Engine.HeldKeys.Contains(key); }
	}

	public static class Time {
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.unscaledDeltaTime; } }
		public static float time { get { return (float)Engine.time; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	// Log lines are kept in Logs (not printed); rays drawn are kept in Rays.
	public static class Debug {
		public static readonly List<string> Logs = new List<string>();
		public static readonly List<(Vector3 start, Vector3 dir, Color color)> Rays = new List<(Vector3, Vector3, Color)>();

		public static void Log(object message) { Logs.Add(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Logs.Add("Warning: " + message); }
		public static void LogError(object message) { Logs.Add("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { Rays.Add((start, dir, color)); }
	}
}
