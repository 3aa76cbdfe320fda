/*
 * One node of the LED row. Play and Stop switch one state at a time: Led swaps both side lamps
 * between the lit and default materials, and Wall starts or stops the particle wall. XNUM and RNUM
 * spawn a copy of their popup. Parts that are not assigned are skipped.
 */
using System;
using UnityEngine;

public class EffectLedNode : MonoBehaviour
{
	public enum State
	{
		Led,
		Wall,
		XNUM,
		RNUM
	}

	public GameObject ledL;

	public GameObject ledR;

	public Material ledMaterial;

	public Material defaultMaterial;

	public GameObject XNUM;

	public GameObject RNUM;

	public EffectParticle wall;

	public void Play(State state)
	{
		if (state == State.Led)
		{
			if (this.ledL)
			{
				this.ledL.renderer.material = this.ledMaterial;
			}
			if (this.ledR)
			{
				this.ledR.renderer.material = this.ledMaterial;
			}
		}
		else if (state == State.Wall)
		{
			if (this.wall)
			{
				this.wall.Play();
			}
		}
		else if (state == State.XNUM)
		{
			if (this.XNUM)
			{
				UnityEngine.Object.Instantiate(this.XNUM);
			}
		}
		else if (state == State.RNUM && this.RNUM)
		{
			UnityEngine.Object.Instantiate(this.RNUM);
		}
	}

	/// <summary>
	/// No Stop case exists for the popups; spawned copies are not tracked.
	/// </summary>
	public void Stop(State state)
	{
		if (state == State.Led)
		{
			if (this.ledL)
			{
				this.ledL.renderer.material = this.defaultMaterial;
			}
			if (this.ledR)
			{
				this.ledR.renderer.material = this.defaultMaterial;
			}
		}
		else if (state == State.Wall)
		{
			if (this.wall)
			{
				// Passing true also stops child particle systems.
				this.wall.Stop(true);
			}
		}
	}
}
