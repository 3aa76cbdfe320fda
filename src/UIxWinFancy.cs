/*
 * Handles chapter selection. An OK event stores the chapter index in GameCommon.gFancyID. A locked
 * chapter opens the unlock note with OnUIChapterNote as callback. An unlocked chapter opens the
 * stamina confirmation when stamina is above zero, otherwise a shop note. The callbacks read
 * gFancyID again, so the index must stay unchanged while those dialogs are open.
 */
using KxTool;
using System.Collections.Generic;

public class UIxWinFancy : UIxWindow
{
    public List<UIxWinFancyNode> fancylist;

    protected override void OnUIEvent(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        { 
            // TryParse writes 0 when the message is not a number, so such a message selects
            // chapter 0.
            int.TryParse(uiEvent.message, out GameCommon.gFancyID);

            // Indices at or past the list size are ignored.
            if (GameCommon.gFancyID < fancylist.Count)
            {
                if (fancylist[GameCommon.gFancyID].IsLock)
                {
                    //解锁关卡
                    UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Fancy_Note, OnUIChapterNote);
                }
                else
                {
                    if (KxManualValue.gInstance.userPower > 0)
                    {
                        // Stamina is taken only when the confirmation dialog reports OK, so leaving
                        // it without OK costs nothing.
                        UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_CutDownPower_Fancy, OnUICutDownPower);
                    }
                    else
                    {
                        UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Note, OnUINote, 0);
                    }
                }
            }
        }
        else if (uiEvent.eventID == UIxEventID.Next)
        { 
            int index = 0;
            int.TryParse(uiEvent.message, out index);
            UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Cash, null, index);
        }
    }

    /// <summary>
    /// The index is checked again because gFancyID is shared global state. The three UI refresh
    /// events are sent whether or not OnDeblock actually spent anything.
    /// </summary>
    private void OnUIChapterNote(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            //解锁
            if (GameCommon.gFancyID < fancylist.Count)
            {
                fancylist[GameCommon.gFancyID].OnDeblock();
                KxEventManager.Instance.Send(UserEventId.UI_Coin, GamePlayer.main.userCoin);
                KxEventManager.Instance.Send(UserEventId.UI_Jewel, GamePlayer.main.userJewel);
                KxEventManager.Instance.Send(UserEventId.UI_Power, KxManualValue.gInstance.userPower);
            }
        }
    }

    /// <summary>
    /// For example, gFancyID 2 loads the scene index (int)Fancy01 + 2 after one stamina point is
    /// taken.
    /// </summary>
    public void OnUICutDownPower(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            //扣除体力
            KxManualValue.gInstance.userPower--;
            KxEventManager.Instance.Send(UserEventId.UI_Power, KxManualValue.gInstance.userPower);
            // Chapter IDs map to scene indices from Fancy01 on.
            KxEventManager.Instance.Send(UserEventId.Loading, GameCommon.gFancyID + (int)GameLevelType.Fancy01);
        }
    }

    /// <summary>
    /// Parses the payment ID from the message, falling back to 0, and passes it to the platform
    /// plugin.
    /// </summary>
    public void OnUIShopJewel(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            int id = 0;
            int.TryParse(uiEvent.message, out id);
            GamePlugin.gInstance.Pay(id);
        }
    }

    /// <summary>
    /// Opens the cash shop at the parsed index, then closes this window by its GameObject name.
    /// </summary>
    public void OnUINote(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            int index = 0;
            int.TryParse(uiEvent.message, out index);
            UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Cash, null, index);
            UIxEventMachine.gInstance.Close(name);
        }
    }
}
