// Stand-in for the Unity engine (UnityEngine): Behaviour, MonoBehaviour, script messages, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Behaviour : Component {
		internal bool enabledFlag = true;
		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour b) Engine.Sync(b);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, enabledState, pending;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null) {
			MethodInfo m = Messages.Find(GetType(), methodName, value, value != null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)Messages.Call(this, m, value);
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, co => co.methodName == methodName); }

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.InvokeEntry { owner = this, name = methodName, due = Engine.time + time, repeat = 0 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.InvokeEntry { owner = this, name = methodName, due = Engine.time + time, repeat = repeatRate }); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(e => e.owner == (object)this && e.name == methodName); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>
	/// This derives from YieldInstruction here, whereas in Unity it is a CustomYieldInstruction
	/// with keepWaiting and waitTime.
	/// </summary>
	public sealed class WaitForSecondsRealtime : YieldInstruction {
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A running coroutine: a stack of iterators (a yielded IEnumerator runs as a sub-coroutine) and what it waits for.
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal int waitFrame;
		internal double resumeAt;
		internal Coroutine() { }
	}

	// Script messages found by name (private included, through the class hierarchy), cached per type.
	static class Messages {
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Candidates(Type type, string name) {
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		internal static bool Has(Type type, string name) { return Candidates(type, name).Length > 0; }

		// A one-parameter method that takes arg when hasArg, else (or failing that) a parameterless one.
		internal static MethodInfo Find(Type type, string name, object arg, bool hasArg) {
			MethodInfo[] ms = Candidates(type, name);
			if (hasArg)
				foreach (MethodInfo m in ms) {
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
				}
			foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) return m;
			return null;
		}

		internal static object Call(object target, MethodInfo m, object arg) {
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
			return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Sends a message to one component; a returned IEnumerator runs as a coroutine. True if it had the method.
		internal static bool Send(Component c, string name, object arg, bool hasArg) {
			MethodInfo m = Find(c.GetType(), name, arg, hasArg);
			if (m == null) return false;
			object r = Call(c, m, arg);
			if (r is IEnumerator e && c is MonoBehaviour b) b.StartCoroutine(e);
			return true;
		}
	}
}
