/*
 * Base for touch-driven ball shooters: Execute reads only the first touch each frame and sends its
 * Began, Moved and Ended phases to overridable hooks. Subclasses grab a ball through Raycast,
 * which freezes its physics, and keep it in mRayObject; Exit hands that ball back to physics.
 */
using UnityEngine;

public class GameShoot
{
	protected GameHandle mHandle;
	/// <summary>
	/// Ball currently held by the player; null when nothing is picked.
	/// </summary>
	protected GameObject mRayObject;

	public GameShoot(GameHandle handle)
	{
		mHandle = handle;
	}

	public virtual void Enter()
	{
		
	}

	public virtual void Execute()
	{
		if (Input.touchCount > 0)
		{
			if (Input.touches[0].phase == TouchPhase.Began)
			{
				mouseDown(Input.touches[0].position);
			}
			else if (Input.touches[0].phase == TouchPhase.Ended)
			{
				mouseUp(Input.touches[0].position);
			}
			else if (Input.touches[0].phase == TouchPhase.Moved)
			{
				mouseMove(Input.touches[0].position);
			}
		}
	}

	public virtual void Exit ()
	{
		if (mRayObject)
		{
			mRayObject.rigidbody.isKinematic = false;
			mRayObject.rigidbody.WakeUp();
			mRayObject = null;
		}
	}

	public virtual void mouseDown(Vector3 position)
	{
		
	}

	public virtual void mouseUp(Vector3 position)
	{
		
	}

	public virtual void mouseMove(Vector3 position)
	{
		
	}

	protected GameObject Raycast(Ray ray)
	{
		RaycastHit hit;
		// Only hits below rayHeight count; the hit body turns kinematic so later code can move it
		// by transform.
		if (Physics.SphereCast(ray, mHandle.rayRadius, out hit, mHandle.rayDistance, mHandle.rayMask))
		{
			if (hit.point.y < mHandle.rayHeight)
			{
				hit.rigidbody.isKinematic = true;
				return hit.collider.gameObject;
			}
		}
		return null;
	}
}
