// Stand-in for the Unity engine (UnityEngine): AudioSource, AudioListener, Animator, Animation, ParticleSystem (state and records, no playback).
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool loop;
		bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Only a flag: isPlaying stays true until Stop, whereas in Unity it turns false when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
	}

	public class Animator : Behaviour {
		public readonly List<string> Triggers = new List<string>();   // every SetTrigger
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public void SetTrigger(string name) { Triggers.Add(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour {
		public AnimationClip clip;                                 // the default clip
		public readonly List<string> Played = new List<string>();  // every Play/CrossFade, by clip name
		public string LastPlayed;
		public bool Play() { return Play(clip != null ? clip.name : ""); }
		public bool Play(string animation) { Played.Add(animation); LastPlayed = animation; return true; }
		public void CrossFade(string animation) { Play(animation); }
	}

	public class ParticleSystem : Component {
		public void Play() { }
	}
}
