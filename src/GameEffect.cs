/*
 * Plays a one-shot effect and destroys its object after timeCell seconds. Tweeners, audio sources
 * and particle systems in its children are cached on the first enable and restarted on every later
 * one.
 */
using KxTool;
using System;
using UnityEngine;

public class GameEffect : MonoBehaviour
{
	private UITweener[] mTweeners;

	private AudioSource[] mSounds;

	private ParticleSystem[] mParticles;

	public float timeCell;

	private float elapseTime;

	private void OnEnable()
	{
		// The first enable only caches components, including inactive children, and does not
		// restart them.
		if (this.mTweeners == null)
		{
			this.mTweeners = base.GetComponentsInChildren<UITweener>(true);
		}
		else
		{
			for (int i = 0; i < this.mTweeners.Length; i++)
			{
				UITweener tweener = this.mTweeners[i];
				tweener.Reset();
				tweener.Play(true);
			}
		}
		if (this.mSounds == null)
		{
			this.mSounds = base.GetComponentsInChildren<AudioSource>(true);
		}
		else
		{
			for (int j = 0; j < this.mSounds.Length; j++)
			{
				this.mSounds[j].Play();
			}
		}
		if (this.mParticles == null)
		{
			this.mParticles = base.GetComponentsInChildren<ParticleSystem>(true);
		}
		else
		{
			for (int k = 0; k < this.mParticles.Length; k++)
			{
				this.mParticles[k].Play();
			}
		}
		// Restarting the timer on each enable gives every activation a full timeCell.
		this.elapseTime = 0f;
	}

	private void Update()
	{
		this.elapseTime += Time.deltaTime;
		// Checked once per frame, so destruction happens on the first frame after timeCell is
		// exceeded.
		if (this.elapseTime > this.timeCell)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
