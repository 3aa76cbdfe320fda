/*
 * Shows the stored user name when the window starts and saves the label text on disable if it is
 * non-empty and changed. OK opens the account window that matches the current mode.
 */
using KxTool;
using UnityEngine;

public class UIxWinPlayerInfo : UIxWindow
{
    public UILabel mUserName;

    protected override void OnUIStart()
    {
        if (mUserName)
        {
            mUserName.text = GameCommon.gUserName.Get();
        }
    }

    protected override void OnUIDisable()
    {
        if (mUserName)
        {
            string name = GameCommon.gUserName.Get();
            if (mUserName.text != string.Empty && mUserName.text != name)
            {
                GameCommon.gUserName.Set(mUserName.text);
            }
        }
    }


    protected override void OnUIEvent(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            // Arcade and survival use the networked account window; every other level gets the
            // fancy variant.
            if (GameCommon.gCurrentLevel == GameLevelType.Arcade ||
                GameCommon.gCurrentLevel == GameLevelType.Survival)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Account);
            }
            else
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Account_Fancy);
            }
        }
    }
}
