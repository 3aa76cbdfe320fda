using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays its particle systems together with one-shot sounds.
/// </summary>
public class EffectParticle : MonoBehaviour
{
	public List<ParticleSystem> effectList;

	public List<AudioClip> soundList;

	public void Play()
	{
		foreach (ParticleSystem current in this.effectList)
		{
			current.Play();
		}
		foreach (AudioClip current2 in this.soundList)
		{
			NGUITools.PlaySound(current2, 1f, 1f);
		}
	}

	/// <summary>
	/// Only particles are stopped; one-shot sounds keep playing.
	/// </summary>
	public void Stop(bool value)
	{
		foreach (ParticleSystem current in this.effectList)
		{
			current.Stop(value);
		}
	}
}
