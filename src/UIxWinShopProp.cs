/*
 * Runs the prop shop window shown before a round. It lists the UIxShopProp entries under it and
 * shows the description of a selected prop. On Start it spends one power and the pending coin and
 * jewel cost, records the checked props into GameCommon.gPropList and reports each purchase
 * through GamePlugin. GameCommon.gNeedCoin and gNeedJewel are shared state that this window takes
 * on Start and zeroes again when it is disabled. With no power left it opens a note dialog, whose
 * OK leads to the cash shop; the power dialog's OK returns through OnUIStart and moves GameRoot
 * into its Start state.
 */
using KxTool;
using System.Collections.Generic;
using UnityEngine;

public class UIxWinShopProp : UIxWindow
{
    public UILabel uiDescribe;
    private List<UIxShopProp> propList;
    /// <summary>
    /// The list is rebuilt on every enable, and passing true also collects props on inactive
    /// children. In the Survival level the first AddBall entry is hidden, so it is not offered
    /// there.
    /// </summary>
    protected override void OnUIEnable()
    {
        this.propList = new List<UIxShopProp>();
        this.propList.AddRange(base.GetComponentsInChildren<UIxShopProp>(true));
        if (Application.loadedLevelName == GameLevelType.Survival.ToString())
        {
            foreach (UIxShopProp node in this.propList)
            {
                if (node.propType == GamePropType.AddBall)
                {
                    KxMath.ToActive(node, false);
                    break;
                }
            }
        }
    }

    protected override void OnUIDisable()
    {
        // Clearing the pending cost here stops a stale amount from being subtracted on a later
        // Start.
        GameCommon.gNeedCoin = 0;
        GameCommon.gNeedJewel = 0;
    }

    protected override void OnUIEvent(UIxEvent uiEvent)
    {
        UIxEventID eventID = uiEvent.eventID;
        if (eventID != UIxEventID.OK)
        {
            if (eventID != UIxEventID.Start)
            {
                if (eventID != UIxEventID.Exit)
                {
                    if (eventID == UIxEventID.Next)
                    {
                        // TryParse leaves num at 0 when the message is not a number, so the cash
                        // dialog then opens with 0.
                        int num;
                        int.TryParse(uiEvent.message, out num);
                        UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Cash, null, num);
                        return;
                    }
                    return;
                }
                KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
                return;
            }
            if (KxManualValue.gInstance.userPower > 0)
            {
                // The cost is subtracted and the shared amounts are zeroed right away, so the same
                // pending cost is never deducted twice.
                KxManualValue.gInstance.userPower--;
                GamePlayer.main.userCoin -= GameCommon.gNeedCoin;
                GamePlayer.main.userJewel -= GameCommon.gNeedJewel;
                GameCommon.gNeedCoin = 0;
                GameCommon.gNeedJewel = 0;
                KxEventManager.Instance.Send(UserEventId.UI_Power, KxManualValue.gInstance.userPower);
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_CutDownPower, this.OnUIStart);
                // The list is cleared and then refilled from checked props only. Each prop is
                // reported with its type name followed by "1", then "@" and the level name, with
                // buyCoin + buyJewel as the value; e.g. type T in level L gives "T1@L".
                GameCommon.gPropList.Clear();
                foreach (UIxShopProp node in this.propList)
                {
                    if (node.isCheck)
                    {
                        GameCommon.gPropList.Add(node.propType);
                    }
                }
                foreach (GamePropType type in GameCommon.gPropList)
                {
                    ShopPropData data = GameData.gInstance.GetPropShop((int) type);
                    if (data != null)
                    {
                        string buyKey = data.type.ToString() + "1";
                        GamePlugin.gInstance.CollectBuy(buyKey + "@" + Application.loadedLevelName, 1, data.buyCoin + data.buyJewel);
                    }
                }
            }
            else
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Note, this.OnUINote, 0);
            }
            return;
        }
        // OK events come from a prop itself, so the event is cast to UIxShopProp to look up its
        // shop entry. A missing entry or label leaves the description unchanged.
        UIxShopProp prop = (UIxShopProp) uiEvent;
        ShopPropData propShop = GameData.gInstance.GetPropShop((int) prop.propType);
        if ((propShop != null) && this.uiDescribe)
        {
            this.uiDescribe.text = propShop.descChinese;
        }
    }

    protected void OnUINote(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            int num;
            int.TryParse(uiEvent.message, out num);
            UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Cash, null, num);
            UIxEventMachine.gInstance.Close(base.name);
        }
    }

    protected void OnUIStart(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            UIxEventMachine.gInstance.Close(base.name);
            if (GameRoot.gInstance)
            {
                GameRoot.gInstance.ChangeState(GameRoot.State.Start);
            }
        }
    }
}
