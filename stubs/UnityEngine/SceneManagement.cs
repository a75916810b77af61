// Stand-in for the Unity engine (UnityEngine.SceneManagement): SceneManager, LoadSceneMode over Engine.Scenes.
namespace UnityEngine.SceneManagement {

	public enum LoadSceneMode { Single, Additive }

	// Loads are applied at the start of the next frame, in the order they were asked for.
	public static class SceneManager {
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Engine.QueueLoad(sceneName, mode, null); }
		// null for an unknown scene; otherwise held at progress 0.9 while allowSceneActivation is false
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) {
			var op = new AsyncOperation();
			return Engine.QueueLoad(sceneName, mode, op) ? op : null;
		}
	}
}
