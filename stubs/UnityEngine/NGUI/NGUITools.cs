// Stand-in for NGUI 2's NGUITools: the sound and random helpers the scripts call.
using UnityEngine;

public static class NGUITools
{
	static AudioSource mSource;

	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }

	/// <summary>Plays the clip once on NGUI's shared UI audio source (kept across scenes) and
	/// returns it; no clip or a volume of 0.01 or less plays nothing and returns null.</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null || volume <= 0.01f) return null;
		if (mSource == null)
		{
			GameObject go = new GameObject("NGUITools Audio");
			Object.DontDestroyOnLoad(go);
			mSource = go.AddComponent<AudioSource>();
		}
		mSource.pitch = pitch;
		mSource.PlayOneShot(clip, volume);
		return mSource;
	}

	/// <summary>A random whole number from min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		return min == max ? min : Random.Range(min, max + 1);
	}
}
