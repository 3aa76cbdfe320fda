/*
 * A shop window with power, coin and jewel tabs, numbered 0, 1 and 2 in buyType. OnUIInt shows the
 * chosen panel and tints the buttons. A Next event switches tab using the number in its message.
 * OK parses its message as an item index and routes it to the buy method for the current tab.
 * Power and coin cost jewels, while jewels go to GamePlugin.Pay. When jewels are short, the shop
 * note opens with type 2, and its OK callback switches to the jewel tab.
 */
using UnityEngine;
using KxTool;

/// <summary>
/// UIx window shop cash.
/// </summary>

public class UIxWinShopCash : UIxWindow {

	public GameObject uiPower;
	public GameObject uiCoin;
	public GameObject uiJewel;

	public GameObject uiButtonPower;
	public GameObject uiButtonCoin;
	public GameObject uiButtonJewel;

	private int buyType;

	public override void OnUIInt(params object[] args) {
		if (args != null && args.Length > 0) {

			// A value outside 0 to 2 is still stored but changes no panel, and OK then buys
			// nothing.
			buyType = (int)args[0];

			switch (buyType) {
			case 0:
				KxMath.ToActive(uiPower, true);
				KxMath.ToActive(uiCoin, false);
				KxMath.ToActive(uiJewel, false);
				ToActive(uiButtonPower, true);
				ToActive(uiButtonCoin, false);
				ToActive(uiButtonJewel, false);
				break;
			case 1:
				KxMath.ToActive(uiPower, false);
				KxMath.ToActive(uiCoin, true);
				KxMath.ToActive(uiJewel, false);
				ToActive(uiButtonPower, false);
				ToActive(uiButtonCoin, true);
				ToActive(uiButtonJewel, false);
				break;
			case 2:
				KxMath.ToActive(uiPower, false);
				KxMath.ToActive(uiCoin, false);
				KxMath.ToActive(uiJewel, true);
				ToActive(uiButtonPower, false);
				ToActive(uiButtonCoin, false);
				ToActive(uiButtonJewel, true);
				break;
			}
		}
	}

	protected override void OnUIEvent(UIxEvent uiEvent) {
		if (uiEvent.eventID == UIxEventID.OK) {

			int id;
			// A message that fails to parse leaves id at 0, which selects the first item.
			int.TryParse(uiEvent.message, out id);

			switch (buyType) {
			case 0: OnBuyPower(id); break;
			case 1: OnBuyCoin(id); break;
			case 2: OnBuyJewel(id); break;
			}
		}
		else if (uiEvent.eventID == UIxEventID.Exit) {
			// Exit opens the prop shop from Arcade or Survival and the Fancy dialog from
			// FancyChapters; other levels open nothing.
			if (GameCommon.gCurrentLevel == GameLevelType.Arcade) {
				UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop);
			}
			else {
				if (GameCommon.gCurrentLevel == GameLevelType.Survival) {
					UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop);
				}
				else {
					if (GameCommon.gCurrentLevel == GameLevelType.FancyChapters) {
						UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Fancy);
					}
				}
			}
		}
		else if (uiEvent.eventID == UIxEventID.Next) {
			int id;
			int.TryParse(uiEvent.message, out id);
			OnUIInt(id);
		}
	}

	private void OnBuyPower(int id) {
        // The item index is an offset from the first power entry; message "2" looks up Powerx1 +
        // 2.
        ShopJewelType type = (ShopJewelType)(ShopJewelType.Powerx1 + id);
		ShopJewelData data = GameData.gInstance.GetJewelShop(type);
		if (data != null) {
			if (GamePlayer.main.userJewel >= data.jewel) {
				GamePlayer.main.userJewel -= data.jewel;
				KxManualValue.gInstance.userPower += data.gain;

				// The jewel value sent is userJewel minus GameCommon.gNeedJewel, not the raw
				// balance; the coin event below is sent the same way with gNeedCoin.
				KxEventManager.Instance.Send(UserEventId.UI_Jewel, GamePlayer.main.userJewel - GameCommon.gNeedJewel);
				KxEventManager.Instance.Send(UserEventId.UI_Power, KxManualValue.gInstance.userPower);
			}
			else {
                // Opens the note for type 2 with OnUINote as its callback, so confirming it leads
                // to the jewel tab.
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Note, OnUINote, 2);
			}
		}
	}

	private void OnBuyCoin(int id) {
        ShopJewelType type = (ShopJewelType)(ShopJewelType.Coinx1 + id);
		ShopJewelData data = GameData.gInstance.GetJewelShop(type);
		if (data != null) {
			if (GamePlayer.main.userJewel >= data.jewel) {
				GamePlayer.main.userJewel -= data.jewel;
				GamePlayer.main.userCoin += data.gain;

				KxEventManager.Instance.Send(UserEventId.UI_Jewel, GamePlayer.main.userJewel - GameCommon.gNeedJewel);
				KxEventManager.Instance.Send(UserEventId.UI_Coin, GamePlayer.main.userCoin - GameCommon.gNeedCoin);
			}
			else {
				UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Note, OnUINote, 2);
			}
		}
	}

	private void OnBuyJewel(int id) {
		GamePlugin.gInstance.Pay(id);
	}

	private void ToActive(GameObject obj, bool value) {
		if (value) {
			obj.GetComponentInChildren<UISprite>().color = Color.white;
		}
		else {
			obj.GetComponentInChildren<UISprite>().color = Color.gray;
		}
	}

	protected void OnUINote(UIxEvent uiEvent) {

		if (uiEvent.eventID == UIxEventID.OK) {
			OnUIInt(2);
			return;
		}
	}
}
