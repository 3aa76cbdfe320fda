/*
 * Connects game events to the prop buttons placed under this window. On awake it collects every
 * UIxWinPropNode child once, including inactive ones. In Survival it also shows the "Empty" child
 * and hides the first AddBall node. While the window is enabled, ball-prop, add-prop and payment
 * events go to the node matching each prop type. On enable it reports a BuyTool analytics event
 * for each type in GameCommon.gPropList. On disable it unsubscribes and empties that shared list,
 * which UIxWinPropNode.Start reads to grant one starting charge.
 */
using KxTool;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Operations for the UIxWinPropNode instances.
/// </summary>

public class UIxWinProp : UIxWindow {

    /// <summary>
    /// Built lazily in OnUIAwake; the null check keeps repeated awakes from collecting the nodes
    /// twice.
    /// </summary>
    private List<UIxWinPropNode> propList;

    public GameObject uiReward;

	// Use this for initialization
	protected override void OnUIAwake() {
        if (propList == null) {
            propList = new List<UIxWinPropNode>();
            propList.AddRange(GetComponentsInChildren<UIxWinPropNode>(true));

            // Because of the break, only the first AddBall node is hidden, even if several exist.
            if (GameCommon.gCurrentLevel == GameLevelType.Survival) {
                KxMath.ToActive(base.transform.FindChild("Empty"), true);
                foreach (UIxWinPropNode node in propList) {
                    if (node.propType == GamePropType.AddBall) {
                        KxMath.ToActive(node, false);
                        break;
                    }
                }
            }
        }
	}

    protected override void OnUIEnable() {
        KxEventManager.Instance.Add(UserEventId.Effect_Ball_Prop, OnBallProp);
        KxEventManager.Instance.Add(UserEventId.AddProp, OnAddProp);
        KxEventManager.Instance.Add(UserEventId.PaySuccess, OnPay);

        foreach (GamePropType type in GameCommon.gPropList) {
            ShopPropData data = GameData.gInstance.GetPropShop((int)type);
            if (data != null) {
                Dictionary<string, string> args = new Dictionary<string, string>();
                // A jewel price takes precedence, so coin data is reported only when buyJewel is 0
                // or less; a type with neither price, or with no shop data, reports nothing.
                if (data.buyJewel > 0) {
                    args.Add("道具种类", Application.loadedLevelName + "_" + data.type + "_" + data.countJewel);
                    args.Add("钱种类", "宝石");
                    GamePlugin.gInstance.CollectEvent("BuyTool", args, data.countJewel);
                }
                else if (data.buyCoin > 0) {
                    args.Add("道具种类", Application.loadedLevelName + "_" + data.type + "_" + data.countCoin);
                    args.Add("钱种类", "金币");
                    GamePlugin.gInstance.CollectEvent("BuyTool", args, data.countCoin);
                }
            }
        }

    }

    protected override void OnUIDisable() {
        KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Prop, OnBallProp);
        KxEventManager.Instance.Remove(UserEventId.AddProp, OnAddProp);
        KxEventManager.Instance.Remove(UserEventId.PaySuccess, OnPay);

        // Clearing the shared list keeps this opening's props from giving nodes a free charge the
        // next time they start.
        GameCommon.gPropList.Clear();
    }

    private void OnBallProp(params object[] args) {

        GamePropType type = (GamePropType)(int)args[0];

        // Reward shows the reward widget instead of feeding a node; any other type gives one
        // charge, through Add with isUser true, to the first node whose propType matches.
        if (type == GamePropType.Reward) {
            KxMath.ToActive(uiReward, true);
        }
        else {
            foreach (UIxWinPropNode node in propList) {
                if (node.propType == type) {
                    node.Add(1, true);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Every argument is one prop type, and each one is added to every matching node with no break,
    /// unlike OnBallProp.
    /// </summary>
    private void OnAddProp(params object[] args) {
        foreach (object obj in args) {

            GamePropType type = (GamePropType)(int)obj;

            foreach (UIxWinPropNode node in propList) {
                if (node.propType == type) {
                    node.Add(1, true);
                }
            }
        }
    }

    private void OnPay(params object[] agrs) {
        // The shop dialog is closed before the null check, so it closes even when no cash data
        // arrives.
        UIxEventMachine.gInstance.Close(UIxWindowID.Dialog_Open_Shop_Prop);

        ShopCashData cashData = (ShopCashData)agrs[0];
        if (cashData != null) {
            foreach (UIxWinPropNode node in propList) {
                // A successful payment gives three charges to the first matching node only; with
                // isUser true, one of them is spent at once.
                if (node.propType == cashData.prop) {
                    node.Add(3, true);
                    break;
                }
            }
        }
    }
}
