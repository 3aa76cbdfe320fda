/*
 * Requests the player's task list from the server and shows it in a fixed set of UIxWinTaskNode
 * slots. Start queues a "Task" packet on NwSocket, and replies arrive through the network handlers
 * registered in OnUIEnable. Unity runs OnEnable before Start, so these handlers are in place
 * before the request goes out. A "Receive_Task" reply fills the slots and swaps the loading panel
 * for the information panel. A failed "Task" send swaps it for the failure panel instead. Exit
 * opens the prop shop in the Arcade and Survival levels.
 */
using KxTool;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIxWinTask : UIxWindow
{
    public GameObject uiFail;
    public GameObject uiInfomation;
    public GameObject uiLoading;
    public List<UIxWinTaskNode> nodeList;
    private int index;

    /// <summary>
    /// Fills the next free slot, and tasks beyond nodeList.Count are dropped; e.g. with 3 slots, a
    /// fourth task is ignored.
    /// </summary>
    public void Add(string desc, int rewardCount, int rewardType, int finish)
    {
        if ((this.index >= 0) && (this.index < this.nodeList.Count))
        {
            KxMath.ToActive(this.nodeList[this.index], true);
            this.nodeList[this.index].Set(desc, rewardCount, rewardType, finish);
            this.index++;
        }
    }

    private void OnFailureSend(params object[] args)
    {
        // The packet name checked here is the one Start gives the NwDataList.
        if (((string) args[0]) == "Task")
        {
            KxMath.ToActive(this.uiLoading, false);
            KxMath.ToActive(this.uiFail, true);
        }
    }

    protected override void OnUIDisable()
    {
        KxNetworkEventMachine.gInstance.Remove("OnSend", this.OnSend);
        KxNetworkEventMachine.gInstance.Remove("OnReceive", this.OnReceive);
        KxNetworkEventMachine.gInstance.Remove("OnFailureSend", this.OnFailureSend);
    }

    protected override void OnUIEnable()
    {
        KxNetworkEventMachine.gInstance.Add("OnSend", this.OnSend);
        KxNetworkEventMachine.gInstance.Add("OnReceive", this.OnReceive);
        KxNetworkEventMachine.gInstance.Add("OnFailureSend", this.OnFailureSend);
    }

    protected override void OnUIEvent(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.Exit)
        {
            if (GameCommon.gCurrentLevel == GameLevelType.Arcade)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop, null);
            }
            else if (GameCommon.gCurrentLevel == GameLevelType.Survival)
            {
                UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop, null);
            }
        }
    }

    private void OnReceive(params object[] args)
    {
        if (((string) args[1]) == "Receive_Task")
        {
            NwReadTask task = new NwReadTask((byte[]) args[0]);
            foreach (NwReadTaskNode node in task.nodeList)
            {
                this.Add(node.desc, node.rewardCount, node.rewardType, node.finish);
            }
            KxMath.ToActive(this.uiLoading, false);
            KxMath.ToActive(this.uiInfomation, true);
        }
    }

    private void OnSend(params object[] args)
    {
        string key = (string) args[0];
        if (key == "Send_Name")
        {
            GameCommon.gUserName.IsUpdate = false;
        }
    }

    private void Start()
    {
        KxMath.ToActive(this.uiLoading, true);
        KxMath.ToActive(this.uiInfomation, false);
        KxMath.ToActive(this.uiFail, false);
        // The "Task" packet name is what OnFailureSend matches, and the "Receive_Task" receiver
        // key is what OnReceive matches.
        NwDataList packet = new NwDataList("Task");
        packet.count = 3;
        packet.Add(new NwReceiveKey());
        packet.Add(new NwSendUID("Send_UDID"));
        // The name goes out only when it is flagged as updated and is not empty.
        if (GameCommon.gUserName.IsUpdate && (GameCommon.gUserName.Get() != string.Empty))
        {
            packet.Add(new NwSendPlayerName("Send_Name", GameCommon.gUserName.Get()));
        }
        packet.Add(new NwSendID("Send_Tast", 1016));
        packet.Add(new KxReceive("Receive_Task"));
        NwSocket.gInstance.Add(packet);
    }
}
