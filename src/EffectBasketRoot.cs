/*
 * Swaps the basket hung on mJoint between a small and a large prefab on Prop_Large events,
 * starting small. Each swap destroys the previous instance and spawns the other size at the old
 * body's x. It then reconnects the joint to the new instance's first child Rigidbody.
 */
using KxTool;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EffectBasketRoot : MonoBehaviour
{
	public GameObject mLargePre;

	public GameObject mSmallPre;

	public HingeJoint mJoint;

	private GameObject mCurrent;

	private void Start()
	{
		this.OnProp_Large(new object[]
		{
			false
		});
	}

	private void OnEnable()
	{
		KxEventManager.Instance.Add(UserEventId.Prop_Large, this.OnProp_Large);
	}

	private void OnDisable()
	{
		KxEventManager.Instance.Remove(UserEventId.Prop_Large, this.OnProp_Large);
	}

	private void OnProp_Large(params object[] args)
	{
		// x stays 0 when nothing is connected yet.
		Vector3 position = Vector3.zero;
		if (this.mJoint.connectedBody)
		{
			position = this.mJoint.connectedBody.transform.position;
		}
		if (this.mCurrent)
		{
			UnityEngine.Object.Destroy(this.mCurrent);
			this.mCurrent = null;
		}
		if ((bool)args[0])
		{
			// Keeps the old x but takes y and z from the prefab; with the old body at x 1.5 and
			// the prefab at (0, 3, 2), the clone appears at (1.5, 3, 2).
			position.y = this.mLargePre.transform.position.y;
			position.z = this.mLargePre.transform.position.z;
			// Moving the prefab's own transform before Instantiate makes the clone spawn at that
			// position.
			this.mLargePre.transform.position = position;
			this.mCurrent = (UnityEngine.Object.Instantiate(this.mLargePre) as GameObject);
		}
		else
		{
			position.y = this.mSmallPre.transform.position.y;
			position.z = this.mSmallPre.transform.position.z;
			this.mSmallPre.transform.position = position;
			this.mCurrent = (UnityEngine.Object.Instantiate(this.mSmallPre) as GameObject);
		}
		if (this.mCurrent)
		{
			this.mJoint.connectedBody = this.mCurrent.GetComponentInChildren<Rigidbody>();
		}
	}
}
