/*
 * Caches a child sprite and the "Num" child label on wake, so OnState(other) can copy another
 * slot's stored sprite name and label text onto this one; the state hooks do nothing here.
 */
using UnityEngine;

public class UIxShopBase : MonoBehaviour
{
	public enum State
	{
		OK,
		NO,
	}

	public  int mIndex;

	protected string   mUIbackName;
	protected string   mUIbackText;

	protected UISprite mUIback;
	protected UILabel  mUINum;

	protected State mState = State.NO;

	void Awake()
	{
		if(! mUIback)
		{
			mUIback     = this.GetComponentInChildren<UISprite>();
			// The name is saved at wake time, so GetUIName keeps returning it even after OnState
			// changes the sprite.
			mUIbackName = mUIback.spriteName;
		}
		if(! mUINum)
		{
			mUINum      = this.transform.FindChild("Num").GetComponent<UILabel>();
		}
	}

	public virtual void OnState(State state)
	{
	}
	public virtual void OnState(UIxShopBase other)
	{
		if(mUIback)
		{
			mUIback.spriteName = other.GetUIName();
		}
		if(mUINum)
		{
			mUINum.text    = other.GetUIText();
		}
	}
	public virtual void OnBrother(State state)
	{
	}
	public virtual string GetUIName()
	{
		return mUIbackName;
	}
	public virtual string GetUIText()
	{
		if(mUINum)
		{
			return mUINum.text;
		}
		return string.Empty;
	}
}
