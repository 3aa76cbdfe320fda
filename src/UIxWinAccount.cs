/*
 * Runs the end-of-round results window. On enable it fills the score, coin, combo and record
 * labels from GamePlayer.main, then branches on GameCommon.gCurrentLevel into arcade, survival or
 * fancy setup. Arcade and survival register three network callbacks and queue a score upload when
 * the device is reachable. Those callbacks move mSendType between states, and the "Game_Again"
 * handler later reads mSendType and mReadAccount to pick the next dialog. Fancy mode instead
 * writes the unlock flag for the next scene and enables the next button. OnUIDisable removes the
 * callbacks and saves an edited user name.
 */
using KxTool;
using System.Collections;
using System.IO;
using UnityEngine;

public class UIxWinAccount : UIxWindow
{
    /// <summary>
    /// Progress of the score upload as held in mSendType; SendFail is also set directly when the
    /// device has no network at all.
    /// </summary>
    public enum NetworkType
    {
        Sending,
        SendSuccess,
        SendFail,
        ReceiveSuccess,
    }

    public KxUINumber mScore;
    public KxUINumber mCoin;
    public UILabel mLevel;

    public UILabel mComb;
    public UILabel mScoreMax;
    public UILabel mBombMax;

    public UILabel mUserName;

    public AudioClip mSound;
    public UIButton mButtonNext;
    public UIButton mButtonShare;
    public GameObject mEffectFail;
    public GameObject mEffectSuccess;
    public GameObject mEffectRecord;

    /// <summary>
    /// Task data parsed from the "Receive_Task" reply; it stays null until OnReceive handles that
    /// key, so readers check it for null first.
    /// </summary>
    private NwReadAccount mReadAccount;
    /// <summary>
    /// Written by StartNetwork, the three network callbacks and the offline branches of the arcade
    /// and survival setups; read only by the Game_Again handlers.
    /// </summary>
    private NetworkType mSendType;
    /// <summary>
    /// True while a share coroutine runs, so repeated Game_Share presses start only one capture;
    /// CaptureAndShare clears it after handing the image to the share call.
    /// </summary>
    private bool mIsSending;

    protected override void OnUIEnable()
    {
        // +分数
        if (mScore) 
        { 
            mScore.SetNumber(GamePlayer.main.gainScore); 
        }
        // +金币
        if (mCoin) 
        { 
            mCoin.SetNumber(GamePlayer.main.gainCoin); 
        }
        // 清空总分数
        if (GameRoot.gInstance.mUIScoreAll)
        {
            GameRoot.gInstance.mUIScoreAll.SetNumber(0);
        }
        // 文字
        if (mComb) 
        { 
            mComb.text = "最大连击:" + GamePlayer.main.gainCombMax;
        }
        if (mScoreMax)
        { 
            // The best score is looked up by the current scene name, so each scene keeps its own
            // record.
            mScoreMax.text = "最高纪录:" + GamePlayer.GetMaxScore(Application.loadedLevelName);
        }
        // 播放音效
        if (mSound)
        {
            NGUITools.PlaySound(mSound);
        }
        // 显示姓名
        if (mUserName) 
        { 
            mUserName.text = GameCommon.gUserName.Get(); 
        }
        // 显示分享
        KxMath.ToActive(mButtonShare, true);
        // 隐藏等级
        KxMath.ToActive(mLevel, false);
        // 隐藏球数
        KxMath.ToActive(mBombMax, false);
        // 显示破纪录效果
        KxMath.ToActive(mEffectRecord, GameCommon.gIsRecord);

        // This runs after the shared defaults above, so a branch can re-show mLevel or mBombMax
        // that were just hidden; level types with no case here get only the shared part.
        switch (GameCommon.gCurrentLevel)
        {
            case GameLevelType.Arcade:
                OnInitArcade();
                break;
            case GameLevelType.Survival:
                OnInitSurvival();
                break;
            case GameLevelType.Fancy01:
            case GameLevelType.Fancy02:
            case GameLevelType.Fancy03:
            case GameLevelType.Fancy04:
            case GameLevelType.Fancy05:
                OnInitFancy();
                break;
        }
    }

    /// <summary>
    /// Undoes the three Add calls made by OnInitArcade and OnInitSurvival, so the handlers are not
    /// left registered after the window closes.
    /// </summary>
    protected override void OnUIDisable()
    {
        KxNetworkEventMachine.gInstance.Remove("OnReceive", OnReceive);
        KxNetworkEventMachine.gInstance.Remove("OnSuccessSend", OnSuccessSend);
        KxNetworkEventMachine.gInstance.Remove("OnFailureSend", OnFailureSend);

        if (mUserName)
        {
            string name = GameCommon.gUserName.Get();
            // The label text is stored only when it is non-empty and differs from the saved name,
            // so clearing the field keeps the old name.
            if (mUserName.text != string.Empty && mUserName.text != name)
            {
                GameCommon.gUserName.Set(mUserName.text);
            }
        }
    }

    /// <summary>
    /// Dispatches on the same level groups as OnUIEnable, so each mode's events reach the handler
    /// matching its setup.
    /// </summary>
    protected override void OnUIEvent(UIxEvent uiEvent)
    {
        switch (GameCommon.gCurrentLevel)
        {
            case GameLevelType.Arcade:
                OnEventArcade(uiEvent);
                break;
            case GameLevelType.Survival:
                OnEventSurvival(uiEvent);
                break;
            case GameLevelType.Fancy01:
            case GameLevelType.Fancy02:
            case GameLevelType.Fancy03:
            case GameLevelType.Fancy04:
            case GameLevelType.Fancy05:
                OnEventFancy(uiEvent);
                break;
        }
    }

    IEnumerator CaptureAndShare()
    {
        string imgPath = Application.persistentDataPath + "/Screenshot.png";
        // Any earlier screenshot is deleted first so the File.Exists polling below waits for the
        // new capture and does not find the old file.
        File.Delete(imgPath);
        Application.CaptureScreenshot("Screenshot.png");
        while (!File.Exists(imgPath))//检测一直到文件截取完并存储成功在执行分享
        {
            yield return null;
        }
        // If the file never appears the loop keeps yielding, and mIsSending stays true until this
        // line is reached.
        GamePlugin.gInstance.WxSendImge(imgPath, 99, 99, true);
        mIsSending = false;
    }

    private void StartNetwork()
    {
        // Resetting to Sending before queuing makes Game_Again treat the upload as pending until a
        // callback changes the state.
        mSendType = NetworkType.Sending;
        // The batch name "Account" is the one OnFailureSend compares against.
        NwDataList list = new NwDataList("Account");
        list.count = 2;
        list.Add(new NwReceiveKey());
        list.Add(new NwSendUID("Send_UDID"));
        // A score entry is added only for arcade and survival; the last argument differs between
        // the two modes.
        if (GameCommon.gCurrentLevel == GameLevelType.Arcade)
        {
            list.Add(new NwSendScore("Send_Score", GamePlayer.main.gainScore, GamePlayer.main.gainCombMax, 1004));
        }
        else if (GameCommon.gCurrentLevel == GameLevelType.Survival)
        {
            list.Add(new NwSendScore("Send_Score", GamePlayer.main.gainScore, GamePlayer.main.gainCombMax, 1009));
        }
        // The "Receive_Task" key queued here is the key OnReceive looks for.
        list.Add(new KxReceive("Receive_Task"));
        // Results come back later through the callbacks registered before this call, not as a
        // return value.
        NwSocket.gInstance.Add(list);
    }

    /// <summary>
    /// args[0] carries the raw reply bytes and args[1] the receive key.
    /// </summary>
    private void OnReceive(params object[] args)
    {
        //接收任务
        string key = (string)args[1];
        if (key == "Receive_Task")
        {
            mReadAccount = new NwReadAccount((byte[])args[0]);
            // Set unconditionally, so a task reply replaces an earlier SendFail or SendSuccess.
            mSendType = NetworkType.ReceiveSuccess;
        }
    }

    private void OnFailureSend(params object[] args)
    {
        // Only failures of the "Account" batch change the state; failures of other batches are
        // ignored.
        if ((string)args[0] == "Account")
        {
            mSendType = NetworkType.SendFail;
        }
    }

    private void OnSuccessSend(params object[] args)
    {
        // The move to SendSuccess happens only from Sending, so it cannot overwrite a
        // ReceiveSuccess or SendFail reached first.
        if ((string)args[0] == "Task" && mSendType == NetworkType.Sending)
        {
            mSendType = NetworkType.SendSuccess;
        }
    }

    private void OnInitArcade()
    {
        // 显示等级
        KxMath.ToActive(mLevel, true);
        if (mLevel)
        { 
            // Adding 1 makes a gainLevel of 0 display as LEVEL 1.
            mLevel.text = "最后等级:LEVEL " + (GamePlayer.main.gainLevel + 1);
        }

        // 检查是否联网
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Handlers are registered before StartNetwork queues the batch, so replies to it have
            // a receiver.
            KxNetworkEventMachine.gInstance.Add("OnReceive", OnReceive);
            KxNetworkEventMachine.gInstance.Add("OnSuccessSend", OnSuccessSend);
            KxNetworkEventMachine.gInstance.Add("OnFailureSend", OnFailureSend);
            StartNetwork();
        }
        else
        {
            // Offline counts as a failed send, so Game_Again will open the prop shop.
            mSendType = NetworkType.SendFail;
        }
    }

    private void OnInitSurvival()
    {
        KxMath.ToActive(mBombMax, true);
        if (mBombMax) 
        { 
            // The survival best ball count is also stored per scene name.
            mBombMax.text = "最大球数:" + GamePlayer.GetMaxBomb(Application.loadedLevelName);
        }

        // 检查是否联网
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Same registration and upload as the arcade setup.
            KxNetworkEventMachine.gInstance.Add("OnReceive", OnReceive);
            KxNetworkEventMachine.gInstance.Add("OnSuccessSend", OnSuccessSend);
            KxNetworkEventMachine.gInstance.Add("OnFailureSend", OnFailureSend);
            StartNetwork();
        }
        else
        {
            mSendType = NetworkType.SendFail;
        }
    }

    private void OnInitFancy()
    {
        //下一关场景ID
        int currentID = Application.loadedLevel + 1;
        // The key uses the next scene's index, the same "FancyLock" + scene ID format
        // UIxWinFancyNode reads; the default true means locked. For example, finishing in scene 5
        // writes FancyLock6.
        KxPlayerData<bool> data = new KxPlayerData<bool>("FancyLock" + currentID, true);
        if (GameCommon.gIsSuccess)
        {
            KxMath.ToActive(mEffectSuccess, true);
            //解锁下一关
            data.Set(false);
        }
        else
        {
            KxMath.ToActive(mEffectFail, true);
        }

        if (mButtonNext)
        {
            // Next is enabled whenever the next scene's flag is false, whether it was just cleared
            // above or in an earlier session.
            mButtonNext.isEnabled = !data.Get();
            //第5关
            if (Application.loadedLevelName == GameLevelType.Fancy05.ToString())
            {
                // The last chapter has no next scene, detected by comparing the scene name to the
                // Fancy05 enum name.
                mButtonNext.isEnabled = false;
            }
        }
    }

    /// <summary>
    /// Game_Back and Game_Menu both load the title scene.
    /// </summary>
    private void OnEventArcade(UIxEvent uiEvent)
    {
        //返回
        if (uiEvent.message == "Game_Back")
        {
            KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
        }
        //再来一局
        else if (uiEvent.message == "Game_Again")
        {
            // Sending opens the task note with no data. ReceiveSuccess with at least one node
            // opens it with the parsed account. ReceiveSuccess with no nodes, or SendSuccess,
            // opens the rank dialog. SendFail opens the prop shop.
            if (mSendType == NetworkType.Sending)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Task_Note);
            }
            else if (mSendType == NetworkType.ReceiveSuccess)
            {
                if (mReadAccount != null && mReadAccount.nodeList.Count > 0)
                {
                    UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Task_Note, null, mReadAccount);
                }
                else
                {
                    UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Rank);
                }
            }
            else if (mSendType == NetworkType.SendSuccess)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Rank);
            }
            else
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop);
            }
            // Whichever dialog opened, the game root is put into Wait afterwards.
            GameRoot.gInstance.ChangeState(GameRoot.State.Wait);
        }
        //回标题
        else if (uiEvent.message == "Game_Menu")
        {
            KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
        }
        //分享
        else if (uiEvent.message == "Game_Share")
        {
            if (!mIsSending)
            {
                mIsSending = true;
                StartCoroutine(CaptureAndShare());
            }
        }
    }

    private void OnEventSurvival(UIxEvent uiEvent)
    {
        //返回
        if (uiEvent.message == "Game_Back")
        {
            KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
        }
        //再来一局
        else if (uiEvent.message == "Game_Again")
        {
            // Uses the same choice of dialogs as the arcade handler.
            if (mSendType == NetworkType.Sending)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Task_Note);
            }
            else if (mSendType == NetworkType.ReceiveSuccess)
            {
                if (mReadAccount != null && mReadAccount.nodeList.Count > 0)
                {
                    UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Task_Note, null, mReadAccount);
                }
                else
                {
                    UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Rank);
                }
            }
            else if (mSendType == NetworkType.SendSuccess)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Rank);
            }
            else
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop);
            }
            GameRoot.gInstance.ChangeState(GameRoot.State.Wait);
        }
        //回标题
        else if (uiEvent.message == "Game_Menu")
        {
            KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
        }
        //分享
        else if (uiEvent.message == "Game_Share")
        {
            if (!mIsSending)
            {
                mIsSending = true;
                StartCoroutine(CaptureAndShare());
            }
        }
    }

    private void OnEventFancy(UIxEvent uiEvent)
    {
        //返回
        if (uiEvent.message == "Game_Back")
        {
            // Both Game_Back and Game_Again return to the chapter list rather than reloading the
            // scene.
            KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.FancyChapters.ToString());
        }
        //再来一局
        else if (uiEvent.message == "Game_Again")
        {
            KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.FancyChapters.ToString());
        }
        //下一关
        else if (uiEvent.message == "Game_Next")
        {
            // Loads by the next scene index, the same index whose lock flag OnInitFancy writes.
            KxEventManager.Instance.Send(UserEventId.Loading, Application.loadedLevel + 1);
        }
        //回标题
        else if (uiEvent.message == "Game_Menu")
        {
            KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
        }
        //分享
        else if (uiEvent.message == "Game_Share")
        {
            if (!mIsSending)
            {
                mIsSending = true;
                StartCoroutine(CaptureAndShare());
            }
        }
    }
}
