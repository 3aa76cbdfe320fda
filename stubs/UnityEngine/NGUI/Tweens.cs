// Stand-in for NGUI 2's UITweener and the tweens the scripts use: TweenPosition, TweenScale,
// TweenAlpha, TweenTransform. An enabled tween waits `delay`, then moves its value from `from` to
// `to` over `duration` seconds of game time (Time.deltaTime), then disables itself. Play(false)
// runs it backwards.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay = 0f;
	public float duration = 1f;

	float mFactor;
	float mDirection = 1f;
	float mWait;
	bool mStarted;

	void Update()
	{
		float delta = Time.deltaTime;
		if (!mStarted) { mStarted = true; mWait = delay; }
		if (mWait > 0f)
		{
			mWait -= delta;
			if (mWait > 0f) return;
			delta = -mWait;
			mWait = 0f;
		}
		mFactor += duration > 0f ? mDirection * delta / duration : mDirection;
		bool finished = mDirection > 0f ? mFactor >= 1f : mFactor <= 0f;
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor, finished);
		if (!finished) return;
		enabled = false;
	}

	/// <summary>Runs the tween forward (towards `to`) or back (towards `from`) from where it is.</summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>Puts the value back at the start of the current direction; the delay runs again.</summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }
}

/// <summary>Fades the widget on this object (or the first below it).</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIWidget mWidget;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
		if (mWidget != null) mWidget.alpha = from * (1f - factor) + to * factor;
	}
}

/// <summary>Moves, turns and scales this object from one transform to another. Without `from` it
/// starts where the object was when first sampled.</summary>
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	bool mCached;
	Vector3 mPos, mScale;
	Quaternion mRot;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (to == null) return;
		if (from == null && !mCached)
		{
			mCached = true;
			mPos = transform.position;
			mRot = transform.rotation;
			mScale = transform.localScale;
		}
		Vector3 pos = from != null ? from.position : mPos, scale = from != null ? from.localScale : mScale;
		transform.position = pos * (1f - factor) + to.position * factor;
		transform.localScale = scale * (1f - factor) + to.localScale * factor;
		transform.rotation = Quaternion.Slerp(from != null ? from.rotation : mRot, to.rotation, factor);
	}
}
