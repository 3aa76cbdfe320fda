// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip, ParticleEmitter and ParticleSystem (Unity 4
// engine API): which clips play and for how long; no pose or particle is computed.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Tracks clip playback only by elapsed time, with three wrap modes, unlike Unity's WrapMode,
	/// which also has PingPong and ClampForever.
	/// </summary>
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum QueueMode { CompleteOthers = 0 }

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationState
	{
		internal Animation owner;
		internal float startedAt;
		internal bool playing;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public bool enabled { get { return playing; } set { playing = value; } }
		public float length { get { return clip ? clip.length : 0f; } }
		public float time { get { return playing ? (Time.time - startedAt) * speed : 0f; } set { startedAt = Time.time - value / (speed == 0f ? 1f : speed); } }
		internal bool Running()
		{
			WrapMode w = wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode;
			if (playing && length > 0f && (w == WrapMode.Once || w == WrapMode.Default) && time >= length) playing = false;
			return playing;
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		// Every clip name played, oldest first.
		public readonly List<string> played = new List<string>();

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name gets a new state with a null clip here, and Play still returns
				// true, unlike Unity, which gives null and false.
				if (!states.TryGetValue(name, out AnimationState s))
				{
					AnimationClip c = clip && clip.name == name ? clip : System.Array.Find(clips, x => x && x.name == name);
					states[name] = s = new AnimationState { owner = this, name = name, clip = c };
				}
				return s;
			}
		}
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.Running()) return true; return false; } }
		public bool Play() { return Play(clip ? clip.name : ""); }
		public bool Play(string animation)
		{
			foreach (AnimationState s in states.Values) s.playing = false;
			AnimationState st = this[animation];
			st.playing = true; st.startedAt = Time.time;
			played.Add(animation);
			return true;
		}
		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
		/// <summary>
		/// Starts the clip at once here, unlike Unity, which waits for the other clips to finish.
		/// </summary>
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			Play(animation);
			return this[animation];
		}
		/// <summary>
		/// Empty in this stub, unlike Unity, which samples the animations at their current state.
		/// </summary>
		public void Sample() { }
		internal void OnAwake() { if (playAutomatically && clip && !isPlaying) Play(); }
	}

	public class ParticleEmitter : Component
	{
		public float maxEnergy = 3f;
	}

	// Unity gives every particle system its renderer (a ParticleSystemRenderer), so particleSystem.renderer is set.
	[RequireComponent(typeof(Renderer))]
	public class ParticleSystem : Component
	{
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public float duration = 5f, startLifetime = 5f, startDelay, emissionRate = 10f;
		[System.NonSerialized] bool playing;
		[System.NonSerialized] float startedAt;

		public bool isStopped { get { return !Alive(); } }
		// A looping system plays until stopped; another one for its duration and particle lifetime.
		bool Alive()
		{
			if (playing && !loop && Time.time - startedAt >= startDelay + duration + startLifetime) playing = false;
			return playing;
		}
		public bool IsAlive(bool withChildren)
		{
			if (Alive()) return true;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this && p.Alive()) return true;
			return false;
		}
		public void Play() { Play(true); }
		public void Play(bool withChildren) { Each(withChildren, p => { if (!p.playing) { p.playing = true; p.startedAt = Time.time; } }); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { Each(withChildren, p => p.playing = false); }
		void Each(bool withChildren, System.Action<ParticleSystem> act)
		{
			if (!withChildren) { act(this); return; }
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) act(p);
		}
		internal void OnAwake() { if (playOnAwake && !playing) Play(false); }
	}
}
