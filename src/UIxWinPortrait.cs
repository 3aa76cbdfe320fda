/*
 * Receives OnClick(Id) from portrait nodes through SendMessage and stores the chosen portrait. It
 * then opens the window matching the current level and closes itself by name.
 */
using KxTool;
using UnityEngine;

public class UIxWinPortrait : UIxWindow
{
    void OnClick(int Id)
    {
        // A negative Id skips saving but still navigates and closes.
        if (Id >= 0 && GameCommon.gUserPortrait.Get() != Id)
        {
            GameCommon.gUserPortrait.Set(Id);
        }
        if (GameCommon.gCurrentLevel == GameLevelType.Arcade || GameCommon.gCurrentLevel == GameLevelType.Survival)
        {
            UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_PlayerInfo);
        }
        else if (GameCommon.gCurrentLevel == GameLevelType.Title)
        {
            UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Setting);
        }
        UIxEventMachine.gInstance.Close(name);
    }
}
