/*
 * OnState caches the background sprite, its starting sprite name and the Num label on first use.
 * State NO then restores that sprite and hides the number with zero-alpha white, while state OK
 * shows the number.
 */
using UnityEngine;
using KxTool;

/// <summary>
/// Shop slot that reports clicks unless it is NO.
/// </summary>
public class UIxShopSlot : UIxShopBase {

	void OnClick(){
		if(mState != State.NO){
			KxEventManager.Instance.Send(UserEventId.SlotState,this,mState);
		}
	}
	
	public override void OnState(State state){
		if(!mUIback){
			mUIback = GetComponentInChildren<UISprite>();
			mUIbackName = mUIback.spriteName;
		}
		if(!mUINum){
			mUINum = transform.FindChild("Num").GetComponent<UILabel>();
		}
		
		mState = state;
		if(state == State.NO){
			mUIback.spriteName = mUIbackName;
			mUINum.color = Color.white * 0;
		}else if(state == State.OK){
			mUINum.color = Color.white;
		}
	}
}
