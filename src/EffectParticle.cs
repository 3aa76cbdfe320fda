/*
 * Plays every listed particle system together with every listed sound clip through NGUI at full
 * volume and normal pitch; Stop halts the particles, passing its flag on to include child systems.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectParticle : MonoBehaviour
{
	public List<ParticleSystem> effectList;

	public List<AudioClip> soundList;

	public void Play()
	{
		foreach (ParticleSystem effect in this.effectList)
		{
			effect.Play();
		}
		foreach (AudioClip clip in this.soundList)
		{
			NGUITools.PlaySound(clip, 1f, 1f);
		}
	}

	public void Stop(bool value)
	{
		foreach (ParticleSystem effect in this.effectList)
		{
			effect.Stop(value);
		}
	}
}
