/*
 * While enabled, marks the Reward prop as active and broadcasts the ball reward effect as on. It
 * drains uiBack's fill from 1 to 0 over the shop's cdTime and then deactivates itself, which
 * clears the flag and broadcasts off.
 */
using UnityEngine;
using KxTool;

/// <summary>
/// Reward effect that lasts for the cooldown of the Reward shop item.
/// </summary>
public class UIxRewardScene : MonoBehaviour {

	private float propTime;
	private float propCDTime = 10;

	void OnEnable(){
		ShopPropData spd = GameData.gInstance.GetPropShop((int)GamePropType.Reward);
		propCDTime = spd.cdTime;
		propTime = 0;
		GameCommon.gIsProping[GamePropType.Reward] = true;
		KxEventManager.Instance.Send(UserEventId.Effect_Ball_Reward,true);
	}

	void OnDisable(){
		if(KxToolRoot.gInstance){
			GameCommon.gIsProping[GamePropType.Reward] = false;
			KxEventManager.Instance.Send(UserEventId.Effect_Ball_Reward,false);
		}
	}

	public UISprite uiBack;

	void Update(){
		if(propTime > propCDTime){
			KxMath.ToActive(gameObject,false);
		}else{
			propTime += Time.deltaTime;
			if(uiBack){
				// For example, cdTime 10 and propTime 2.5 give a fill of 0.75.
				uiBack.fillAmount = 1- propTime / propCDTime;
			}
		}
	}
}
