/*
 * Plays mSound when this object's collider is exited or hit, at most once per mValidTime seconds;
 * Update advances the timer and each sound that plays resets it.
 */
using UnityEngine;

public class CollideSound : MonoBehaviour
{
	public float mValidTime;
	public KxSound mSound = null;
	public float mScale = 1.0f;

	float mElapseTime = 0.0f;
	// Use this for initialization
	void Start()
	{	

	}
 
	// Update is called once per frame
	void Update()
	{
		mElapseTime += Time.deltaTime;
	}

	void OnTriggerExit()
	{
		if (mSound && mElapseTime > mValidTime)
		{
			mSound.Play(mScale, KxSound.PlayType.Volume);
			mElapseTime = 0;
		}

		
	}

	void OnCollisionEnter(Collision collisionInfo)
	{

		if (mSound && mElapseTime > mValidTime)
		{
			// Volume grows with the square of impact speed, so a relative speed of 2 with mScale
			// 0.1 gives 0.4 and passes the 0.2 cutoff.
			float fsound = collisionInfo.relativeVelocity.sqrMagnitude * mScale ;

			if (fsound > 0.2f)
			{
				mSound.Play(fsound, collisionInfo.collider.transform.position, KxSound.PlayType.Volume);
				mElapseTime = 0;
			}
		}
	}
}
