/*
 * Toggleable shop prop that reserves coins before purchase. Start shows the price and count from
 * the shop data and hides the check mark. Each click notifies the parent window. A checked prop is
 * then released, taking its price off gNeedCoin and removing it from gPropList. An unchecked prop
 * is reserved if the unreserved coins cover its price. UI_Coin carries the coins left after
 * reservations. When coins fall short, a note dialog opens instead and isCheck stays unchanged.
 */
using UnityEngine;
using KxTool;

public class UIxShopProp : UIxEvent {
	
	public GamePropType propType;
	public bool isCheck = false;
	
	Transform uiCheck;
	
	void Start () {
		ShopPropData spd = GameData.gInstance.GetPropShop((int)propType);
		if(spd != null){
			transform.FindChild("Label").GetComponent<UILabel>().text = spd.buyCoin.ToString();
			transform.FindChild("Num").GetComponent<UILabel>().text = spd.countCoin.ToString();
		}
		
		uiCheck = transform.FindChild("Check");
		KxMath.ToActive(uiCheck,false);
	}
	
	void OnClick(){
        if (parent) {
            UIxEventMachine.gInstance.Send(parent.name, this);
        }

		ShopPropData spd = GameData.gInstance.GetPropShop((int)propType);
		if(isCheck){
			GameCommon.gNeedCoin -= spd.buyCoin;
			GameCommon.gPropList.Remove(propType);
			KxMath.ToActive(uiCheck,false);
			KxEventManager.Instance.Send(UserEventId.UI_Coin,GamePlayer.main.userCoin - GameCommon.gNeedCoin);
		}else{
            // For example, 100 coins with 80 already reserved leaves 20, so a price of 30 opens
            // the note dialog.
            if (spd.buyCoin > GamePlayer.main.userCoin - GameCommon.gNeedCoin) {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Note, OnUINote, 1);
				return;
			}
			GameCommon.gNeedCoin += spd.buyCoin;
			GameCommon.gPropList.Add(propType);
			KxMath.ToActive(uiCheck,true);
			KxEventManager.Instance.Send(UserEventId.UI_Coin,GamePlayer.main.userCoin - GameCommon.gNeedCoin);
		}
		isCheck = !isCheck;
	}

    /// <summary>
    /// Confirming the note opens the cash shop with the count parsed from the message, or 0 if it
    /// does not parse, and closes the prop shop.
    /// </summary>
    protected void OnUINote(UIxEvent uiEvent) {
        if (uiEvent.eventID == UIxEventID.OK) {
            int count;
            int.TryParse(uiEvent.message, out count);
            UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Cash, null,count);
            UIxEventMachine.gInstance.Close(UIxWindowID.Dialog_Shop_Prop);
        }
    }
}
