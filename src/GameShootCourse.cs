/*
 * Course-mode shooting: a touch picks a ball, dragging moves it, and release throws it, with the
 * swipe's vertical speed setting height and depth while the sideways force is aimed at the basket.
 */
using UnityEngine;

public class GameShootCourse : GameShoot
{
	protected Vector3 lastPoint = Vector3.zero;
	protected float lastTime;
	protected GameObject basket;

	public GameShootCourse(GameHandle handle) : base(handle)
	{
	}

	public override void Enter ()
	{
		if(CourseRoot.gInstance)
		basket = CourseRoot.gInstance.mBasket;
	}

	public override void mouseDown(Vector3 position)
	{
		mRayObject = Raycast(mHandle.camera.ScreenPointToRay(position));
		if (mRayObject)
		{
			lastPoint = position;
			lastTime = Time.time;
			KxEventManager.Instance.Send(UserEventId.Effect_PickBall, mRayObject);
		}
	}

	public override void mouseUp(Vector3 position)
	{
		if (mRayObject)
		{
			mRayObject.rigidbody.isKinematic = false;
			float time = Time.time - lastTime;
			// A zero interval would divide by zero; such a release just returns the ball to
			// physics without any force.
			if (time > 0f)
			{
				Vector3 move = position - lastPoint;
				Vector3 speed = move / time;
				Vector3 direction = Vector3.zero;
				if (basket)
				{
					Vector3 bDirection = Vector3.Normalize(mRayObject.transform.position - basket.transform.position) * -2000f;
					// The swipe's horizontal speed is discarded whenever a basket exists, so
					// sideways aim points at it; without one the raw swipe x is used.
					speed.x = bDirection.x;
				}
				direction.x = speed.x * mHandle.xDistance;
				speed.y = Mathf.Max(speed.y, 0f);
				direction.y = (-1f / (speed.y + 1f) + 1f) * mHandle.yDistance;
				direction.z = (-1f / (speed.y + 1f) + 1f) * mHandle.zDistance;
				mRayObject.rigidbody.WakeUp();
				mRayObject.rigidbody.AddForce(direction);
				KxEventManager.Instance.Send(UserEventId.Effect_ShootBall,mRayObject);
			}
			mRayObject = null;
		}
	}
	
	public override void mouseMove(Vector3 position)
	{
		if (mRayObject)
		{
			Ray ray = mHandle.camera.ScreenPointToRay(position);
			mRayObject.transform.position = Vector3.Lerp(mRayObject.transform.position, ray.GetPoint(mHandle.planeDistance), 0.5f * Time.deltaTime * 50f);
		}
		else
		{
			mouseDown(position);
		}
	}
}
