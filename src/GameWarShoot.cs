using UnityEngine;

/// <summary>
/// Game war shoot.
/// </summary>
public class GameWarShoot
{
	private GameObject rayObject;
	private Vector3 lastPoint = Vector3.zero;
	private float lastTime = 0.0f;

	private int fingerId = -1;

	public GameWarShoot(GameWarShootState root, int Id)
	{
		this.fingerId = Id;

		// The tracker uses the touch only if it is still present this frame; if not, nothing is
		// picked.
		foreach (var touch in Input.touches) 
		{
			if (touch.fingerId == fingerId) 
			{
				Enter (root, root.RayPosition (touch.position));
				break;
			}
		}
	}

	public bool Update(GameWarShootState root)
	{
		foreach (var touch in Input.touches) 
		{
			if (touch.fingerId == fingerId) 
			{
				// Began and Stationary keep the tracker alive without moving the ball.
				if (TouchPhase.Ended == touch.phase) 
				{
					Exit (root, root.RayPosition (touch.position));
					return false;
				} 
				else if (TouchPhase.Moved == touch.phase) 
				{
					Execute (root, root.RayPosition (touch.position));
					return true;
				}
				else if (TouchPhase.Canceled == touch.phase)
				{
					break;
				}
				return true;
			}
		} 

		// The touch was cancelled or is gone without an Ended phase: the ball drops back to physics
		// and the tracker ends.
		if (rayObject)
		{
			rayObject.rigidbody.isKinematic = false;
			rayObject = null;
		}
		return false;
	}

	public void Enter(GameWarShootState root, Vector3 position)
	{
		rayObject = root.Raycast (root.handle.camera.ScreenPointToRay (position));

		if ((null != rayObject))
		{
			lastPoint = position;
			lastTime = Time.time;

			KxEventManager.Instance.Send (UserEventId.Effect_PickBall, rayObject);
		}
	}

	public void Execute(GameWarShootState root, Vector3 position)
	{
		// An x of zero means the touch left the player's plane, so the ball is dropped back to
		// physics.
		if (Mathf.Abs (position.x) <= 0.0f)
		{
			if (rayObject)
			{
				rayObject.rigidbody.isKinematic = false;
				rayObject.rigidbody.WakeUp ();
				rayObject = null;
			}

			return;
		}

		if (rayObject)
		{
			Ray ray = root.handle.camera.ScreenPointToRay (position);

			// The step is 25 × deltaTime, which is about 0.42 at 60 fps, so the ball eases toward
			// the touch point.
			rayObject.transform.position = Vector3.Lerp (rayObject.transform.position, ray.GetPoint (root.handle.planeDistance), 0.5f * Time.deltaTime * 50.0f);
		} 
		else
		{
			Enter (root, position);
		}
	}

	public void Exit(GameWarShootState root, Vector3 position)
	{
		if (rayObject)
		{
			rayObject.rigidbody.isKinematic = false;

			float time = Time.time - lastTime;
			
			// A zero duration skips the throw so there is no division by zero; the ball is still
			// released.
			if (time > 0)
			{
				Vector3 distance = position - lastPoint;
				Vector3 speed = distance / time;

				Vector3 force = Vector3.zero;
				force.x = speed.x * root.handle.xDistance;
				// Upward and forward force both grow with vertical speed as 1 − 1/(v+1): v = 1
				// gives 0.5 and v = 9 gives 0.9, tending toward the full distance factor. A downward
				// swipe counts as v = 0.
				speed.y = Mathf.Max(speed.y, 0.0f);
				force.y = ((-1.0f / (speed.y + 1.0f)) + 1.0f) * root.handle.yDistance;
				force.z = ((-1.0f / (speed.y + 1.0f)) + 1.0f) * root.handle.zDistance;

				rayObject.rigidbody.WakeUp ();
				rayObject.rigidbody.AddForce (force);

				KxEventManager.Instance.Send (UserEventId.Effect_ShootBall, rayObject);
			}
			
			rayObject = null;
		}
	}
}
