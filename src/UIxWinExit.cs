/*
 * Confirms quitting. While open, it slows time to nearly zero and raises gIsExiting. OK either
 * loads the Exit scene from the title or returns to the title; NO restores normal speed only
 * during play.
 */
using KxTool;
using UnityEngine;

public class UIxWinExit : UIxWindow
{
    protected override void OnUIEnable()
    {
        base.OnUIEnable();
        // 修改游戏时间
        Time.timeScale = 0.0001f;
        GameCommon.gIsExiting = true;
    }

    protected override void OnUIDisable()
    {
        base.OnUIDisable();
        GameCommon.gIsExiting = false;
    }

    protected override void OnUIEvent(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            // Normal speed is restored before loading so the next scene does not start almost
            // frozen.
            Time.timeScale = 1.0f;
            if (GameCommon.gCurrentLevel == GameLevelType.Title)
            {
                Application.LoadLevel("Exit");
            }
            else
            {
                KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
            }
        }
        else if (uiEvent.eventID == UIxEventID.NO)
        {
            // When no game is playing, the slowed time scale set on enable is left as it is.
            if (GameCommon.gIsPlaying)
            {
                //恢复游戏
                Time.timeScale = 1.0f;
            }
        }
    }
}
