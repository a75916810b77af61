// Stand-in for the Unity engine (UnityEngine): the host-facing Engine (frames, scenes, reset, contacts, prefs file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Engine {
		// scenes: builders filled by the host; Awake/OnEnable of everything built run after the builder returns
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static Dictionary<string, Object> Resources = new Dictionary<string, Object>();
		// bundle server: url -> (asset name -> asset)
		public static Dictionary<string, Dictionary<string, Object>> Bundles = new Dictionary<string, Dictionary<string, Object>>();
		public static int DownloadFrames = 30;
		public static bool Online = true;
		public static HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
		public static List<string> OpenedUrls = new List<string>();
		public static bool QuitCalled;
		public static TextWriter Out;
		public static string ActiveScene;
		public static List<string> LoadedScenes = new List<string>();
		public static int FrameCount;
		public static event Action Resetting;

		// ---- state ----
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
		static readonly List<MonoBehaviour> pendingJoin = new List<MonoBehaviour>();
		static int building;
		internal static readonly List<SceneLoad> loads = new List<SceneLoad>();
		internal static readonly List<WWW> downloads = new List<WWW>();
		internal static readonly HashSet<(string, int)> cached = new HashSet<(string, int)>();
		internal static double time, realtime;
		internal static float deltaTime, unscaledDeltaTime, timeScale = 1f;

		internal class InvokeEntry { public MonoBehaviour owner; public string name; public double due; public float repeat; }
		internal class SceneLoad { public string name; public LoadSceneMode mode; public AsyncOperation op; }

		public static void Print(string line) {
			if (Out != null) Out.WriteLine(line);
		}

		// ---- frames ----
		public static void Frame(float dt = 1f / 60f) {
			FrameCount++;
			unscaledDeltaTime = dt;
			// There is no cap here: Unity limits Time.deltaTime by Time.maximumDeltaTime, but this
			// takes any dt the host passes, times timeScale.
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtime += dt;
			ApplyLoads();
			AdvanceDownloads();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.enabledState && !b.started && !b.destroyed) {
					b.started = true;
					Message(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.enabledState && b.started && !b.destroyed) Message(b, "Update");
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.enabledState && b.started && !b.destroyed) Message(b, "LateUpdate");
			// Invokes and all coroutines run after LateUpdate here, whereas Unity resumes
			// coroutines that wait on null, WaitForSeconds or another coroutine between Update and
			// LateUpdate.
			foreach (InvokeEntry e in invokes.ToArray()) {
				if (!invokes.Contains(e) || e.due > time + 1e-6) continue;
				if (e.owner.destroyed) { invokes.Remove(e); continue; }
				if (e.repeat > 0) e.due += e.repeat; else invokes.Remove(e);
				System.Reflection.MethodInfo m = Messages.Find(e.owner.GetType(), e.name, null, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
				else Messages.Call(e.owner, m, null);
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && !(co.wait is WaitForEndOfFrame) && Ready(co)) Step(co);
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.wait is WaitForEndOfFrame) Step(co);
			foreach (var d in destroyQueue.ToArray())
				if (d.due <= time + 1e-6) {
					destroyQueue.Remove(d);
					if (!d.obj.destroyed) DestroyNow(d.obj);
				}
		}

		public static void Run(float seconds, float dt = 1f / 60f) {
			int n = (int)Math.Ceiling(seconds / dt - 1e-4);
			for (int i = 0; i < n; i++) Frame(dt);
		}

		static void Message(MonoBehaviour b, string name) {
			if (Messages.Has(b.GetType(), name)) Messages.Send(b, name, null, false);
		}

		// ---- lifecycle ----
		// Brings a behaviour to its state: Awake once its object is active, OnEnable/OnDisable as it goes live or not.
		internal static void Sync(MonoBehaviour b) {
			if (b.destroyed || b.pending || b.go == null) return;
			bool act = b.go.InScene && b.go.activeInHierarchy;   // an asset counts as inactive
			if (act && !b.awoken) {
				b.awoken = true;
				Message(b, "Awake");
				if (b.destroyed) return;
				act = b.go.InScene && b.go.activeInHierarchy;
			}
			bool live = act && b.enabledFlag && b.awoken;
			if (live && !b.enabledState) { b.enabledState = true; Message(b, "OnEnable"); }
			else if (!live && b.enabledState) { b.enabledState = false; Message(b, "OnDisable"); }
			if (!act) StopCoroutines(b, co => true);
		}

		internal static void SyncTree(GameObject g) {
			if (g == null || g.destroyed) return;
			foreach (GameObject o in g.Tree().ToArray())
				foreach (Component c in o.components.ToArray())
					if (c is MonoBehaviour b) Sync(b);
		}

		// New components come alive: at once, or after the scene builder returns.
		internal static void Joined(List<Component> added) {
			foreach (Component c in added)
				if (c is MonoBehaviour b) {
					if (building > 0) { b.pending = true; pendingJoin.Add(b); }
					else Sync(b);
				}
		}

		internal static void QueueDestroy(Object obj, double t) { destroyQueue.Add((obj, time + t)); }

		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			if (obj is GameObject g) {
				GameObject[] tree = g.Tree().ToArray();
				foreach (GameObject o in tree)
					foreach (Component c in o.components.ToArray()) Disable(c);
				foreach (GameObject o in tree)
					foreach (Component c in o.components.ToArray())
						if (c is MonoBehaviour b && b.awoken && !b.destroyed) Message(b, "OnDestroy");
				if (g.transform.par != null) g.transform.par.kids.Remove(g.transform);
				foreach (GameObject o in tree) {
					o.destroyed = true;
					objects.Remove(o);
					foreach (Component c in o.components) Forget(c);
				}
			} else if (obj is Component c) {
				// Unity logs an error when asked to destroy a Transform; this stub returns without
				// a word.
				if (c is Transform) return;
				Disable(c);
				if (c is MonoBehaviour b && b.awoken) Message(b, "OnDestroy");
				c.go.components.Remove(c);
				Forget(c);
			} else obj.destroyed = true;
		}

		static void Disable(Component c) {
			if (c is MonoBehaviour b) {
				StopCoroutines(b, co => true);
				invokes.RemoveAll(e => e.owner == (object)b);
				if (b.enabledState) { b.enabledState = false; Message(b, "OnDisable"); }
			}
		}

		static void Forget(Component c) {
			c.destroyed = true;
			if (c is MonoBehaviour b) {
				behaviours.Remove(b);
				StopCoroutines(b, co => true);
				invokes.RemoveAll(e => e.owner == (object)b);
			}
		}

		internal static IEnumerable<Object> SceneObjectsOfType(Type type) {
			foreach (GameObject g in objects) {
				if (!g.InScene || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name) {
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.go == null || !owner.go.activeInHierarchy || owner.destroyed) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, methodName = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which) {
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner && which(co)) { co.done = true; coroutines.Remove(co); }
		}

		static bool Ready(Coroutine co) {
			if (FrameCount <= co.waitFrame) return false;
			switch (co.wait) {
				case WaitForSeconds _: return time + 1e-6 >= co.resumeAt;
				case WaitForSecondsRealtime _: return realtime + 1e-6 >= co.resumeAt;
				case AsyncOperation op: return op.isDone;
				case Coroutine other: return other.done;
				case WWW w: return w.isDone;
				default: return true;
			}
		}

		// Runs the coroutine to its next yield (sub-coroutines first); a stop from inside ends it at that yield.
		static void Step(Coroutine co) {
			while (true) {
				if (co.stack.Count == 0) { Finish(co); return; }
				IEnumerator top = co.stack.Peek();
				bool more;
				// Unlike Unity, which logs an exception thrown inside a coroutine and carries on
				// with the frame, this ends the coroutine and rethrows, so the exception leaves
				// StartCoroutine or Frame.
				try { more = top.MoveNext(); } catch { Finish(co); throw; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator sub) { co.stack.Push(sub); continue; }
				co.wait = y;
				co.waitFrame = FrameCount;
				if (y is WaitForSeconds ws) co.resumeAt = time + ws.seconds;
				else if (y is WaitForSecondsRealtime wr) co.resumeAt = realtime + wr.seconds;
				return;
			}
		}

		static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

		// ---- scenes ----
		public static void LoadScene(string name) { SceneManager.LoadScene(name); }

		internal static bool QueueLoad(string name, LoadSceneMode mode, AsyncOperation op) {
			if (name == null || !Scenes.ContainsKey(name)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				Print("scene not found: " + name);
				return false;
			}
			loads.Add(new SceneLoad { name = name, mode = mode, op = op });
			return true;
		}

		// Loads asked for while these are applied (in Awake, say) wait for the next frame.
		static void ApplyLoads() {
			for (int n = loads.Count; n > 0 && loads.Count > 0; n--) {
				SceneLoad l = loads[0];
				if (l.op != null && !l.op.allowSceneActivation) break;
				loads.RemoveAt(0);
				ApplyLoad(l.name, l.mode);
				if (l.op != null) l.op.done = true;
			}
		}

		static void ApplyLoad(string name, LoadSceneMode mode) {
			if (mode == LoadSceneMode.Single) {
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.transform.par == null && !g.assetRoot && !g.dontDestroy) DestroyNow(g);
				ActiveScene = name;
			}
			LoadedScenes.Add(name);
			building++;
			try { Scenes[name](); }
			finally { building--; }
			if (building > 0) return;
			MonoBehaviour[] list = pendingJoin.ToArray();
			pendingJoin.Clear();
			foreach (MonoBehaviour b in list) { b.pending = false; Sync(b); }
		}

		// ---- assets ----
		// A GameObject that is an asset: not in the scene, no lifecycle; objects parented under it are assets too.
		public static GameObject Prefab(string name) {
			var g = new GameObject(name);
			g.assetRoot = true;
			return g;
		}

		static void AdvanceDownloads() {
			foreach (WWW w in downloads.ToArray()) {
				if (!Online) { w.Fail("Cannot connect to destination host"); downloads.Remove(w); continue; }
				w.framesDone++;
				w.progressValue = Math.Min(1f, (float)w.framesDone / DownloadFrames);
				if (w.framesDone >= DownloadFrames) { w.Complete(); downloads.Remove(w); }
			}
		}

		// ---- contacts ----
		// The enabled colliders in a's tree touch b's first enabled collider.
		public static void Trigger(GameObject a, GameObject b, string phase) {
			// Unlike Unity, neither collider has to be a trigger and no Rigidbody is required; the
			// message goes out whenever the host calls this, with the phase it names.
			var aCols = a.GetComponentsInChildren<Collider>().Where(c => c.enabled).ToList();
			Collider bCol = FirstCollider(b);
			if (aCols.Count == 0 || bCol == null) { Debug.LogWarning("Trigger: no enabled collider on " + (aCols.Count == 0 ? a.name : b.name)); return; }
			string msg = "OnTrigger" + phase;
			var aSide = new List<GameObject>();
			foreach (Collider c in aCols) {
				AddOnce(aSide, c.gameObject);
				if (c.attachedRigidbody != null) AddOnce(aSide, c.attachedRigidbody.gameObject);
			}
			var bSide = new List<GameObject> { bCol.gameObject };
			if (bCol.attachedRigidbody != null) AddOnce(bSide, bCol.attachedRigidbody.gameObject);
			foreach (GameObject g in aSide) Deliver(g, msg, bCol);
			foreach (GameObject g in bSide) Deliver(g, msg, aCols[0]);
		}

		// a's object with the nearest Rigidbody (or a) gets OnCollisionEnter about b, and b's about a.
		public static void Collide(GameObject a, GameObject b) {
			// Unlike Unity, no colliders and no non-kinematic Rigidbody are needed; both sides get
			// OnCollisionEnter whenever the host calls this.
			Rigidbody ra = a.GetComponentInParent<Rigidbody>(true), rb = b.GetComponentInParent<Rigidbody>(true);
			GameObject ga = ra != null ? ra.gameObject : a, gb = rb != null ? rb.gameObject : b;
			Collision aboutB = new Collision(b);
			Collision aboutA = new Collision(a);
			Deliver(ga, "OnCollisionEnter", aboutB);
			Deliver(gb, "OnCollisionEnter", aboutA);
		}

		static Collider FirstCollider(GameObject g) {
			foreach (Collider c in g.GetComponentsInChildren<Collider>()) if (c.enabled) return c;
			return null;
		}
		static void AddOnce(List<GameObject> list, GameObject g) { if (!list.Contains(g)) list.Add(g); }
		static void Deliver(GameObject g, string msg, object arg) {
			if (g == null || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed) Messages.Send(b, msg, arg, true);
		}

		// ---- prefs file: one key a line, KEY VALUE ("string", float with '.', or int), sorted by key ----
		public static void LoadPrefs(string path) {
			// Unlike Unity, which keeps PlayerPrefs in the platform's own store, prefs live in
			// this text file; the store is emptied first, so a missing file leaves no prefs.
			PlayerPrefs.store.Clear();
			if (!File.Exists(path)) return;
			foreach (string raw in File.ReadAllLines(path)) {
				string line = raw.TrimEnd('\r');
				int sp = line.IndexOf(' ');
				if (sp <= 0) continue;
				string key = line.Substring(0, sp), v = line.Substring(sp + 1).Trim();
				if (v.Length >= 2 && v[0] == '"' && v[v.Length - 1] == '"') PlayerPrefs.store[key] = Unescape(v.Substring(1, v.Length - 2));
				else if (v.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0) PlayerPrefs.store[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else PlayerPrefs.store[key] = int.Parse(v, CultureInfo.InvariantCulture);
			}
		}
		public static void SavePrefs(string path) { File.WriteAllText(path, DumpPrefs()); }
		public static string DumpPrefs() {
			var sb = new StringBuilder();
			foreach (string key in PlayerPrefs.store.Keys.OrderBy(k => k, StringComparer.Ordinal)) {
				object v = PlayerPrefs.store[key];
				string text;
				if (v is string s) text = "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r") + "\"";
				else if (v is float f) {
					text = f.ToString("R", CultureInfo.InvariantCulture);
					// A float that prints as a whole number gets ".0", so 3f is written "3.0" and
					// LoadPrefs reads it back as a float rather than as the int 3.
					if (text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0) text += ".0";
				} else text = ((int)v).ToString(CultureInfo.InvariantCulture);
				sb.Append(key).Append(' ').Append(text).Append('\n');
			}
			return sb.ToString();
		}
		static string Unescape(string s) {
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append(n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				} else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		// ---- reset ----
		public static void Reset() {
			foreach (GameObject g in objects) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
			destroyQueue.Clear(); pendingJoin.Clear(); building = 0;
			loads.Clear(); downloads.Clear(); cached.Clear();
			Scenes.Clear(); Resources.Clear(); Bundles.Clear();
			DownloadFrames = 30; Online = true; HeldKeys.Clear(); OpenedUrls.Clear(); QuitCalled = false;
			ActiveScene = null; LoadedScenes.Clear(); FrameCount = 0;
			time = realtime = 0; deltaTime = unscaledDeltaTime = 0; timeScale = 1f;
			PlayerPrefs.store.Clear();
			Debug.Logs.Clear(); Debug.Rays.Clear();
			Random.InitState(Random.DefaultSeed);
			AudioListener.volume = 1f;
			RenderSettings.Reset();
			QualitySettings.Reset();
			Resetting?.Invoke();
		}
	}
}
