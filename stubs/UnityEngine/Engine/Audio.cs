// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener (Unity 4 engine API): state
// only; nothing is heard. A non-looping clip of known length stops playing after that long.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true;
		[System.NonSerialized] bool playing, paused;
		[System.NonSerialized] float startedAt;
		// Every clip this source started (Play or PlayOneShot), by name, oldest first.
		public readonly List<string> played = new List<string>();

		public bool isPlaying
		{
			get
			{
				if (playing && !loop && clip && clip.length > 0f && Time.realtimeSinceStartup - startedAt >= clip.length / System.Math.Max(pitch, 0.01f)) playing = false;
				return playing && !paused;
			}
		}
		public void Play()
		{
			if (clip) played.Add(clip.name);
			playing = true; paused = false; startedAt = Time.realtimeSinceStartup;
		}
		public void Stop() { playing = paused = false; }
		public void Pause() { paused = true; }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c) played.Add(c.name); }
		internal void OnAwake() { if (playOnAwake && clip && !playing) Play(); }
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}
