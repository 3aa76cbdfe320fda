/*
 * Raises a Goalin event when a registered ball enters this trigger. The ball is unregistered
 * first, so it counts once until Add registers it again. Add and Remove keep the list free of
 * duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerGoalOut : MonoBehaviour
{
	public List<GameObject> mBallList = null;

	public KxSound mSound = null;

	void OnTriggerEnter(Collider other)
	{
		if (mBallList.Contains(other.collider.gameObject))
		{
			mBallList.Remove(other.collider.gameObject);

			// The event carries the ball and this trigger's parent object.
			KxEventManager.Instance.Send(UserEventId.Goalin, other.collider.gameObject, transform.parent.gameObject);

			if (mSound)
			{
				mSound.Play();
			}
		}
	}

	public void Add(GameObject node)
	{
		if (!mBallList.Contains(node))
		{
			mBallList.Add(node);
		}
	}

	public void Remove(GameObject node)
	{
		if (mBallList.Contains(node))
		{
			mBallList.Remove(node);
		}
	}
}
