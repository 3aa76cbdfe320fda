/*
 * Shows rewards for tasks just completed, credits them to the player and then moves on to the rank
 * window or the prop shop. Task data arrives either directly through OnUIInt or from a
 * "Receive_Task" network reply, and both paths go through HandleTask. HandleTask sets isSuccess
 * when there is at least one task. When there are no tasks, or a send fails before any success,
 * the window closes itself and opens the prop shop in the Arcade and Survival levels. isSuccess
 * decides whether OK and a successful send lead to the rank window.
 */
using KxTool;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIxWinTaskNote : UIxWindow
{
    /// <summary>
    /// Set once tasks have been shown; after that, the failure and success-send handlers no longer
    /// close this window.
    /// </summary>
    private bool isSuccess;
    public List<UIxWinTaskNode> nodeList;
    private int index;
    public GameObject uiInfomation;
    public GameObject uiLoading;

    /// <summary>
    /// Fills slots in the same way as UIxWinTask. Tasks past the last slot are not shown, though
    /// HandleTask still credits their rewards.
    /// </summary>
    private void Add(string desc, int rewardCount, int rewardType, int finish)
    {
        if ((this.index >= 0) && (this.index < this.nodeList.Count))
        {
            KxMath.ToActive(this.nodeList[this.index], true);
            this.nodeList[this.index].Set(desc, rewardCount, rewardType, finish);
            this.index++;
        }
    }

    private void HandleTask(NwReadAccount data)
    {
        if (data.nodeList.Count > 0)
        {
            foreach (NwReadTaskNode node in data.nodeList)
            {
                // Type 0 adds to jewels and type 1 to coins; e.g. a type 1 node with count 50
                // raises userCoin by 50. Every row is shown as finished.
                switch (node.rewardType)
                {
                    case 0:
                        GamePlayer.main.userJewel += node.rewardCount;
                        break;

                    case 1:
                        GamePlayer.main.userCoin += node.rewardCount;
                        break;
                }
                this.Add(node.desc, node.rewardCount, node.rewardType, 1);
            }
            KxMath.ToActive(this.uiLoading, false);
            KxMath.ToActive(this.uiInfomation, true);
            this.isSuccess = true;
        }
        else
        {
            // With no completed tasks, this window is skipped: the prop shop opens only for Arcade
            // or Survival, but the close below runs in every level.
            if (GameCommon.gCurrentLevel == GameLevelType.Arcade)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop, null);
            }
            if (GameCommon.gCurrentLevel == GameLevelType.Survival)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop, null);
            }
            UIxEventMachine.gInstance.Close(UIxWindowID.Dialog_Task_Note);
        }
    }

    private void OnFailureSend(params object[] args)
    {
        if (!this.isSuccess)
        {
            if (GameCommon.gCurrentLevel == GameLevelType.Arcade)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop, null);
            }
            if (GameCommon.gCurrentLevel == GameLevelType.Survival)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop, null);
            }
            UIxEventMachine.gInstance.Close(UIxWindowID.Dialog_Task_Note);
        }
    }

    protected override void OnUIDisable()
    {
        KxNetworkEventMachine.gInstance.Remove("OnReceive", this.OnReceive);
        KxNetworkEventMachine.gInstance.Remove("OnSuccessSend", this.OnSuccessSend);
        KxNetworkEventMachine.gInstance.Remove("OnFailureSend", this.OnFailureSend);
    }

    protected override void OnUIEnable()
    {
        KxNetworkEventMachine.gInstance.Add("OnReceive", this.OnReceive);
        KxNetworkEventMachine.gInstance.Add("OnSuccessSend", this.OnSuccessSend);
        KxNetworkEventMachine.gInstance.Add("OnFailureSend", this.OnFailureSend);
        KxMath.ToActive(this.uiLoading, true);
        KxMath.ToActive(this.uiInfomation, false);
    }

    protected override void OnUIEvent(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            if (this.isSuccess)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Rank, null);
            }
            else
            {
                if (GameCommon.gCurrentLevel == GameLevelType.Arcade)
                {
                    UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop, null);
                }
                if (GameCommon.gCurrentLevel == GameLevelType.Survival)
                {
                    UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop, null);
                }
            }
        }
    }

    public override void OnUIInt(params object[] args)
    {
        // args[0] must be an NwReadAccount. A null or empty args array leaves the window in its
        // loading state.
        if ((args != null) && (args.Length > 0))
        {
            NwReadAccount data = (NwReadAccount) args[0];
            this.HandleTask(data);
        }
    }

    private void OnReceive(params object[] args)
    {
        if (((string) args[1]) == "Receive_Task")
        {
            NwReadAccount data = new NwReadAccount((byte[]) args[0]);
            this.HandleTask(data);
        }
    }

    private void OnSuccessSend(params object[] args)
    {
        // A successful send that comes before any task data skips the reward view and goes
        // straight to the rank window.
        if (!this.isSuccess)
        {
            UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Rank, null);
            UIxEventMachine.gInstance.Close(UIxWindowID.Dialog_Task_Note);
        }
    }
}
