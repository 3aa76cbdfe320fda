/*
 * Power label that switches between a countdown and a count the same way as UIxOwnPower, but
 * without hearts. It never ticks KxManualValue itself, so the count changes only when a UI_Power
 * event arrives. The countdown text is refreshed every frame.
 */
using UnityEngine;
using KxTool;

public class UIxPowerUpdate : MonoBehaviour {
	
	public UILabel uiCount;
	public UILabel uiTime;
	
	void OnEnable(){
		KxEventManager.Instance.Add(UserEventId.UI_Power,OnEvent);
		SetNum(KxManualValue.gInstance.userPower);
	}
	
	void OnDisable(){
		KxEventManager.Instance.Remove(UserEventId.UI_Power,OnEvent);
	}
	
	void OnEvent(params object[] args){
		// Expects the new power value as an int in args[0].
		SetNum((int)args[0]);
	}

	void Update(){
		if(uiTime){
			uiTime.text = KxManualValue.gInstance.GetTimeText();
		}
	}
	
	void SetNum(int nb){
        int minPower = KxManualValue.gInstance.minPower;
        if (nb < minPower){
            KxMath.ToActive(uiCount, false);
            KxMath.ToActive(uiTime, true);
        }else if(nb == minPower){
			KxMath.ToActive(uiTime, false);
			KxMath.ToActive(uiCount, true);
			if(uiCount){
				uiCount.text = "MAX";
			}
		}else{
			KxMath.ToActive(uiTime, false);
			KxMath.ToActive(uiCount, true);
			if(uiCount){
                uiCount.text = "+" + (nb - minPower);
			}
		}
	}
}
