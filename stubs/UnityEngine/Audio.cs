// Stand-in for the Unity engine (UnityEngine): AudioSource, AudioClip, AudioListener, Animator, Animation, ParticleSystem (state and records, no playback).
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool loop;
		bool playing;
		public int PlayCount;      // Play calls
		public int OneShotCount;   // PlayOneShot calls
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; PlayCount++; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { OneShotCount++; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { OneShotCount++; }
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
		public static bool pause;
	}

	public class Animator : Behaviour {
		public readonly List<string> Triggers = new List<string>();   // every SetTrigger
		public readonly List<string> Played = new List<string>();     // every Play
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1f;
		public void SetTrigger(string name) { Triggers.Add(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void Play(string stateName) { Played.Add(stateName); }
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class Animation : Behaviour {
		public AnimationClip clip;                                 // the default clip
		public readonly List<string> Played = new List<string>();  // every Play/CrossFade, by clip name
		public string LastPlayed;
		bool playing;
		public bool isPlaying { get { return playing; } }
		public bool Play() { return Play(clip != null ? clip.name : ""); }
		public bool Play(string animation) { Played.Add(animation); LastPlayed = animation; playing = true; return true; }
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public bool IsPlaying(string name) { return playing && LastPlayed == name; }
		public void Stop() { playing = false; }
	}

	public class ParticleSystem : Component {
		bool playing;
		public int PlayCount;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; PlayCount++; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { Stop(); }
	}
}
