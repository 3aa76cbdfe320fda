/*
 * Keeps a KxUINumber showing the player's coin, jewel or power value. On enable it subscribes to
 * the matching UI event and starts the number at the current value; on disable it removes the same
 * subscription. The first argument of each event becomes the displayed number.
 */
using UnityEngine;
using KxTool;

public class UIxNumUpdate : MonoBehaviour {
	
	public Type mType = Type.Coin;
	
	KxUINumber mNumber;
	
	void OnEnable(){
		mNumber = GetComponent<KxUINumber>();
		if(mType == Type.Coin){
			KxEventManager.Instance.Add(UserEventId.UI_Coin,OnEvent);
			if(mNumber){
				mNumber.Init(GamePlayer.main.userCoin);
			}
		}
		if(mType == Type.Jewel){
			KxEventManager.Instance.Add(UserEventId.UI_Jewel,OnEvent);
			if(mNumber){
				mNumber.Init(GamePlayer.main.userJewel);
			}
		}
        if (mType == Type.Power){
            KxEventManager.Instance.Add(UserEventId.UI_Power, OnEvent);
            if (mNumber){
                mNumber.Init(KxManualValue.gInstance.userPower);
            }
        }
	}
	
	/// <summary>
	/// mType must not change while the component is enabled, or this removes a different
	/// subscription than the one added.
	/// </summary>
	void OnDisable(){
		if(mType == Type.Coin){
			KxEventManager.Instance.Remove(UserEventId.UI_Coin,OnEvent);
		}
		if(mType == Type.Jewel){
			KxEventManager.Instance.Remove(UserEventId.UI_Jewel,OnEvent);
		}
        if (mType == Type.Power){
            KxEventManager.Instance.Remove(UserEventId.UI_Power, OnEvent);
        }
	}
	
	void OnEvent(params object[] args){
		if(mNumber){
			// args[0] is unboxed directly, so a payload that is not an int throws.
			mNumber.SetNumber((int)args[0]);
		}
	}
	
	public enum Type{
		Coin,
		Jewel,
        Power
	}
}
