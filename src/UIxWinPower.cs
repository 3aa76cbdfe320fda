/*
 * Sells stamina for jewels. Update rewrites the recovery time text every frame. OK trades 5 jewels
 * for 5 stamina when enough spare jewels remain, otherwise it closes the current shop and opens
 * the cash shop.
 */
using KxTool;
using UnityEngine;

public class UIxWinPower : UIxWindow
{
    //提示消息
    public UILabel uiInfo;

    void Update()
    {
        if (uiInfo)
        {
            //恢复时间
            uiInfo.text = "体力恢复\n" + KxManualValue.gInstance.GetTimeText();
        }
    }

    protected override void OnUIEvent(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            // gNeedJewel is kept in reserve. For example, with 12 jewels and gNeedJewel 4, 8 is at
            // least 5, so the purchase goes through and 7 jewels remain.
            if (GamePlayer.main.userJewel - GameCommon.gNeedJewel >= 5)
            {
                GamePlayer.main.userJewel -= 5;
                KxManualValue.gInstance.userPower += 5;
                // The displayed jewel count also leaves out the reserved amount, so the example
                // above shows 3.
                KxEventManager.Instance.Send(UserEventId.UI_Jewel, GamePlayer.main.userJewel - GameCommon.gNeedJewel);
                KxEventManager.Instance.Send(UserEventId.UI_Power, KxManualValue.gInstance.userPower);
            }
            else
            {
                // Arcade and survival close the prop shop and FancyChapters closes the chapter
                // window; other levels close nothing before the cash shop opens.
                if (GameCommon.gCurrentLevel == GameLevelType.Arcade)
                {
                    UIxEventMachine.gInstance.Close(UIxWindowID.Dialog_Shop_Prop);
                }
                if (GameCommon.gCurrentLevel == GameLevelType.Survival)
                {
                    UIxEventMachine.gInstance.Close(UIxWindowID.Dialog_Shop_Prop);
                }
                if (GameCommon.gCurrentLevel == GameLevelType.FancyChapters)
                {
                    UIxEventMachine.gInstance.Close(UIxWindowID.Dialog_Fancy);
                }
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Cash);
            }
        }
    }
}
