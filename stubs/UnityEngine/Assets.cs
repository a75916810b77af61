// Stand-in for the Unity engine (UnityEngine): Resources, WWW, AssetBundle, AssetBundleRequest, AsyncOperation and Caching.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	// What the host registered in Engine.Resources (an asset, not in the scene).
	public static class Resources {
		public static Object Load(string path) { return Engine.Resources.TryGetValue(path, out Object o) ? o : null; }
	}

	public class AsyncOperation : YieldInstruction {
		internal bool done;
		public virtual bool isDone { get { return done; } }
		// a scene load waits at 0.9 until it is applied
		public virtual float progress { get { return isDone ? 1f : 0.9f; } }
		public bool allowSceneActivation { get; set; } = true;
	}

	// Done on the frame after LoadAssetAsync.
	public class AssetBundleRequest : AsyncOperation {
		readonly int readyFrame;
		readonly Object loaded;
		internal AssetBundleRequest(Object asset) { loaded = asset; readyFrame = Engine.FrameCount + 1; }
		public override bool isDone { get { return Engine.FrameCount >= readyFrame; } }
		public override float progress { get { return isDone ? 1f : 0f; } }
		public Object asset { get { return loaded; } }
	}

	public class AssetBundle : Object {
		readonly Dictionary<string, Object> assets;
		bool unloaded;
		internal AssetBundle(string url, Dictionary<string, Object> assets) { name = url; this.assets = assets; }

		// Names match exactly, or ignoring case and the file extension, as Unity allows.
		public AssetBundleRequest LoadAssetAsync(string name, Type type) {
			Object found = null;
			if (!unloaded && name != null) {
				if (!assets.TryGetValue(name, out found))
					foreach (KeyValuePair<string, Object> kv in assets)
						if (string.Equals(Path.GetFileNameWithoutExtension(kv.Key), Path.GetFileNameWithoutExtension(name), StringComparison.OrdinalIgnoreCase)) { found = kv.Value; break; }
				if (found != null && type != null && !type.IsInstanceOfType(found)) found = null;
			}
			return new AssetBundleRequest(found);
		}
		/// <summary>
		/// The argument is ignored: objects already loaded stay usable, whereas Unity's
		/// Unload(true) also destroys them; after this, LoadAssetAsync finds nothing.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { unloaded = true; }
	}

	// The bundle server: LoadFromCacheOrDownload serves Engine.Bundles[url] over Engine.DownloadFrames frames.
	public class WWW : IDisposable {
		readonly string address;
		readonly int version;
		internal int framesDone;
		internal float progressValue;
		bool finished;
		string failure;
		AssetBundle bundle;

		WWW(string url, int version) { address = url; this.version = version; }

		public static WWW LoadFromCacheOrDownload(string url, int version) {
			var w = new WWW(url, version);
			if (Engine.cached.Contains((url, version))) w.Complete();
			else if (!Engine.Online) w.Fail("Cannot resolve destination host");
			else if (url == null || !Engine.Bundles.ContainsKey(url)) w.Fail("HTTP/1.1 404 Not Found");
			else if (Engine.DownloadFrames <= 0) w.Complete();
			else Engine.downloads.Add(w);
			return w;
		}

		internal void Complete() {
			finished = true;
			progressValue = 1f;
			bundle = new AssetBundle(address, Engine.Bundles.TryGetValue(address, out Dictionary<string, Object> a) ? a : new Dictionary<string, Object>());
			Engine.cached.Add((address, version));
		}
		internal void Fail(string error) { finished = true; progressValue = 1f; failure = error; }

		public bool isDone { get { return finished; } }
		public float progress { get { return progressValue; } }
		public string error { get { return failure; } }
		public AssetBundle assetBundle { get { return bundle; } }
		public void Dispose() { Engine.downloads.Remove(this); }
	}

	public static class Caching {
		public static bool IsVersionCached(string url, int version) { return Engine.cached.Contains((url, version)); }
	}
}
