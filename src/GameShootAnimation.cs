/*
 * Plays shots automatically with no input: a small state machine picks a random ball near the
 * bottom of the screen, glides it to the shooting plane, throws it toward the basket, waits, then
 * repeats. ChangeState resets the shared timer, which Picking uses as a 0-to-1 blend and Wait as
 * seconds.
 */
using UnityEngine;

public class GameShootAnimation
{
	public enum State
	{
		Pick, Picking, Shoot, Wait,
	}

	GameHandle mHandle;
	GameObject mBasket;
	GameObject mRayBall;
	State mState;
	Vector3 mPickFrom;
	Vector3 mPickTo;
	float mElapseTime;

	public GameShootAnimation(GameHandle handle)
	{
		mHandle = handle;
	}
	
	public virtual void Enter()
	{
		if(CourseRoot.gInstance)
			mBasket = CourseRoot.gInstance.mBasket;
	}
	
	public virtual void Execute()
	{
		if (mState == State.Pick)
		{
			// With int arguments Random.Range returns an int below its top bound, so the point
			// lies in columns 0 to width-1 and rows 30 to 99.
			float w = Random.Range(0, Screen.width);
			float h = Random.Range(30, 100);
			Ray ray = mHandle.camera.ScreenPointToRay(new Vector3(w, h, 0f));
			mRayBall = Raycast(ray);
			if (mRayBall)
			{
				mPickFrom = mRayBall.transform.position;
				mPickTo = ray.GetPoint(mHandle.planeDistance);
				ChangeState(State.Picking);
			}
		}
		else if (mState == State.Picking)
		{
			if (mRayBall)
			{
				// Scaling by 25 finishes the glide in about 0.04 s; Lerp clamps, so overshooting 1
				// leaves the ball at mPickTo.
				mElapseTime += Time.deltaTime * 25f;
				mRayBall.transform.position = Vector3.Lerp(mPickFrom, mPickTo, mElapseTime);
				if (mElapseTime > 1f)
				{
					ChangeState(State.Shoot);
				}
			}
		}
		else if (mState == State.Shoot)
		{
			if (mRayBall && mBasket)
			{
				// Example: a basket straight along +x from the ball gives (2000,0,0); x becomes
				// 200, then y and z are fixed at 280 and 150.
				Vector3 force = Vector3.Normalize(mRayBall.transform.position - mBasket.transform.position) * -2000f;
				force.x *= 0.1f;
				force.y = 280f;
				force.z = 150f;
				mRayBall.rigidbody.isKinematic = false;
				mRayBall.rigidbody.WakeUp();
				mRayBall.rigidbody.AddForce(force);
				KxEventManager.Instance.Send (UserEventId.Effect_ShootBall,mRayBall);
				ChangeState(State.Wait);
			}
		}
		else if (mState == State.Wait)
		{
			mElapseTime += Time.deltaTime;
			if (mElapseTime > 0.5f)
			{
				ChangeState(State.Pick);
			}
		}
	}
	
	public virtual void Exit ()
	{
		
	}

	void ChangeState(State state)
	{
		if (mState != state)
		{
			mState = state;
			mElapseTime = 0f;
		}
	}

	protected GameObject Raycast(Ray ray)
	{
		RaycastHit hit;
		if (Physics.SphereCast(ray, mHandle.rayRadius, out hit, mHandle.rayDistance, mHandle.rayMask))
		{
			hit.rigidbody.isKinematic = true;
			return hit.collider.gameObject;
			
		}
		return null;
	}

}
