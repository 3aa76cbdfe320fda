/*
 * Pauses the game while open. On start it pauses GameRoot and GameWarRoot when present and lowers
 * the listener volume to a third if sound is on. An OK event restores the volume and then resumes,
 * returns to the title or restarts, depending on its message.
 */
using KxTool;
using UnityEngine;

public class UIxWinPause : UIxWindow
{
    protected override void OnUIStart()
    {
        //暂停游戏
        if (GameRoot.gInstance)
        {
            GameRoot.gInstance.Pause();
        }
        //暂停战斗
        if (GameWarRoot.gInstance)
        {
            GameWarRoot.gInstance.Pause();
        }
        //隔离背景音
        if (GameCommon.gIsSound.Get())
        {
            // Only lowered when sound is enabled, and the matching restore below checks the same
            // flag.
            AudioListener.volume = 0.33f;
        }
    }

    protected override void OnUIEvent(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            // Continue, Menu and Again all leave the pause, so each gives the volume back.
            if (GameCommon.gIsSound.Get())
            {
                AudioListener.volume = 1;
            }
            if (uiEvent.message == "Continue")
            {
                //恢复游戏
                if (GameRoot.gInstance)
                {
                    GameRoot.gInstance.Play();
                }
                //恢复战斗
                if (GameWarRoot.gInstance)
                {
                    GameWarRoot.gInstance.Play();
                }
            }
            //主界面
            else if (uiEvent.message == "Menu")
            {
                KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
            }
            //重新开始
            else if (uiEvent.message == "Again")
            {
                // Relies on enum order: level types below Fancy01 reload the current scene, while
                // Fancy01 and later return to the chapter list.
                if (GameCommon.gCurrentLevel < GameLevelType.Fancy01)
                {
                    KxEventManager.Instance.Send(UserEventId.Loading, Application.loadedLevel);
                }
                else
                {
                    KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.FancyChapters.ToString());
                }
            }
        }
    }
}
