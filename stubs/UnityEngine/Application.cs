// Stand-in for the Unity engine (UnityEngine): Application, Input, Time, Debug and Screen.
using System.Collections.Generic;

namespace UnityEngine {

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application {
		public static NetworkReachability internetReachability {
			get { return Engine.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isMobilePlatform { get { return true; } }
		public static void OpenURL(string url) {
			Engine.OpenedUrls.Add(url);
			Engine.Print("open url " + url);
		}
		public static void Quit() {
			Engine.QuitCalled = true;
			Engine.Print("quit");
		}
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306
	}

	public static class Input {
		// keys the host holds down (Engine.HeldKeys)
		public static bool GetKey(KeyCode key) { return Engine.HeldKeys.Contains(key); }
	}

	public static class Time {
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float unscaledDeltaTime { get { return Engine.unscaledDeltaTime; } }
		public static float time { get { return (float)Engine.time; } }
		public static float unscaledTime { get { return (float)Engine.unscaledTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static int frameCount { get { return Engine.FrameCount; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	// Log lines are kept in Logs (not printed); rays drawn are kept in Rays.
	public static class Debug {
		public static readonly List<string> Logs = new List<string>();
		public static readonly List<(Vector3 start, Vector3 dir, Color color)> Rays = new List<(Vector3, Vector3, Color)>();

		public static void Log(object message) { Logs.Add(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Logs.Add("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Logs.Add("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void DrawRay(Vector3 start, Vector3 dir) { DrawRay(start, dir, Color.white); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { Rays.Add((start, dir, color)); }
		public static void DrawLine(Vector3 start, Vector3 end) { DrawLine(start, end, Color.white); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { Rays.Add((start, end - start, color)); }
	}

	public static class Screen {
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}
}
