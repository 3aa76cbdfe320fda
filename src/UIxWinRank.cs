/*
 * A leaderboard window with Score and Combo tabs loaded from a server. OnUIInt marks the tab and
 * calls SendStart, which shows loading, hides the old rows and queues a "Rank" request on
 * NwSocket. isSending blocks tab switches until OnReceive or OnFailureSend clears it. The request
 * always carries a receive key and the device ID, plus any pending name or portrait change and a
 * rank ID chosen by level name and tab. OnReceive fills the rows from the reply. OnSend clears the
 * name and portrait update flags once those parts have gone out.
 */
using UnityEngine;
using KxTool;
using System.Collections.Generic;

/// <summary>
/// UIx window rank.
/// </summary>

public class UIxWinRank : UIxWindow {

    /// <summary>
    /// OnUIInt casts an int argument to this enum, so Score is 0 and Combo is 1.
    /// </summary>
    public enum RankType { Score, Combo };

    public List<UIxWinRankNode> mScorelist;
	public List<UIxWinRankNode> mCombolist;

    public UIxWinRankNode mPlayerScore;
    public UIxWinRankNode mPlayerCombo;

	public GameObject mLoading;
	public GameObject mScoreing;
	public GameObject mComboing;
    public GameObject mFailure;

	public GameObject mButtonCombo;
	public GameObject mButtonScore;

	/// <summary>
	/// True from queuing a request until a reply or a failure for it arrives; tab buttons are
	/// ignored meanwhile.
	/// </summary>
	private bool isSending = false;

    private RankType rankType = RankType.Score;

	public override void OnUIInt(params object[] args) {
		if (args != null && args.Length > 0) {

            rankType = (RankType)(int)args[0];
            if (rankType == RankType.Score) {
                ToActive(mButtonScore, true);
                ToActive(mButtonCombo, false);
            }
            else if (rankType == RankType.Combo) {
                ToActive(mButtonScore, false);
                ToActive(mButtonCombo, true);
            }

			// The loaded scene name serves as the level key; only the Arcade and Survival names
			// get a rank ID.
			SendStart(Application.loadedLevelName, rankType);
		}
	}

	protected override void OnUIEnable() {

        KxNetworkEventMachine.gInstance.Add("OnFailureSend", OnFailureSend);
		KxNetworkEventMachine.gInstance.Add("OnSend", OnSend);
		KxNetworkEventMachine.gInstance.Add("OnReceive", OnReceive);

        // Every enable reopens the Score tab and sends a new request.
        OnUIInt(RankType.Score);
	}

	protected override void OnUIDisable() {

		KxNetworkEventMachine.gInstance.Remove("OnFailureSend", OnFailureSend);
		KxNetworkEventMachine.gInstance.Remove("OnSend", OnSend);
		KxNetworkEventMachine.gInstance.Remove("OnReceive", OnReceive);
	}

	private void OnFailureSend(params object[] args) {
		// Only failures for the "Rank" list named in SendStart count, and only while a request is
		// pending; this hides loading and both boards and shows the failure view.
		if (isSending && (string)args[0] == "Rank") {
			isSending = false;
			KxMath.ToActive(mLoading, false);
			KxMath.ToActive(mScoreing, false);
			KxMath.ToActive(mComboing, false);
            KxMath.ToActive(mFailure, true);
		}
	}

	private void OnReceive(params object[] args) {

		// args[1] holds the receive key and args[0] the raw reply bytes.
		string key = (string)args[1];

		if (key == "Receive_Rank") {
			NwReadRank read = new NwReadRank((byte[])args[0]);

			// An empty reply only ends the loading view, so the tab buttons answer again.
			if (read.nodeList.Count > 0) {

                // The board is chosen by the rankType in the reply, not by the tab last requested.
                if (read.rankType == NwRankType.Score) {

                    KxMath.ToActive(mLoading, false);
                    KxMath.ToActive(mScoreing, true);
                    KxMath.ToActive(mComboing, false);
                    KxMath.ToActive(mFailure, false);

                    KxMath.ToActive(mPlayerScore, true);

                    isSending = false;
                    int i = 0;
                    // Rows beyond the reply's length stay hidden from SendStart, and ranks are
                    // 1-based positions; with 3 entries and 10 rows, rows 1 to 3 show ranks 1 to
                    // 3.
                    foreach (UIxWinRankNode node in mScorelist) {
                        if (i < read.nodeList.Count) {
                            KxMath.ToActive(node, true);
                            node.SetValue(read.nodeList[i].name, read.nodeList[i].portraitID, read.nodeList[i].score, (i + 1));
                        }
                        i++;
                    }

                    // The player's own row uses the rank the server sent, which can lie outside
                    // the listed rows.
                    mPlayerScore.SetValue(read.playerName, read.playerPortrait, read.playerScore, read.playerRank);
                }
                else {

                    KxMath.ToActive(mLoading, false);
                    KxMath.ToActive(mScoreing, false);
                    KxMath.ToActive(mComboing, true);
                    KxMath.ToActive(mFailure, false);

                    KxMath.ToActive(mPlayerCombo, true);

                    isSending = false;
                    int i = 0;
                    foreach (UIxWinRankNode node in mCombolist) {
                        if (i < read.nodeList.Count) {
                            KxMath.ToActive(node, true);
                            node.SetValue(read.nodeList[i].name, read.nodeList[i].portraitID, read.nodeList[i].score, (i + 1));
                        }
                        i++;
                    }

                    mPlayerCombo.SetValue(read.playerName, read.playerPortrait, read.playerScore, read.playerRank);
                }
			}
			else {
				isSending = false;
				KxMath.ToActive(mLoading, false);
			}
		}
	}

	private void OnSend(params object[] args) {
		string key =(string) args[0];

		if (key == "Send_Name") {
			// Clearing IsUpdate stops the name from being sent again with later requests.
			GameCommon.gUserName.IsUpdate = false;
			return;
		}

		if (key == "Send_Portrait") {
			GameCommon.gUserPortrait.IsUpdate = false;
			return;
		}
	}

	public void SendStart(string key, RankType rankType) {

        // Resets the view first: loading on, failure and both player rows off, and the requested
        // board's rows hidden until data arrives.
        KxMath.ToActive(mLoading, true);
        KxMath.ToActive(mFailure, false);

        KxMath.ToActive(mPlayerScore, false);
        KxMath.ToActive(mPlayerCombo, false);

        if (rankType == RankType.Score) {
            KxMath.ToActive(mScoreing, true);
            KxMath.ToActive(mComboing, false);

            foreach (UIxWinRankNode node in mScorelist) {
                KxMath.ToActive(node, false);
            }
        }
        else if (rankType == RankType.Combo) {
            KxMath.ToActive(mScoreing, false);
            KxMath.ToActive(mComboing, true);

            foreach (UIxWinRankNode node in mCombolist) {
                KxMath.ToActive(node, false);
            }
        }

		NwDataList dataList = new NwDataList("Rank");
		dataList.count = 3;

		dataList.Add(new NwReceiveKey());
		dataList.Add(new NwSendUID("Send_UDID"));

		// The name is sent only when it is flagged as changed and is not empty.
		if (GameCommon.gUserName.IsUpdate && GameCommon.gUserName.Get() != string.Empty) {
			dataList.Add(new NwSendPlayerName("Send_Name", GameCommon.gUserName.Get()));
		}

        if (GameCommon.gUserPortrait.IsUpdate) {
            dataList.Add(new NwSendPlayerPortrait("Send_Portrait", GameCommon.gUserPortrait.Get()));
        }

		// Arcade and Survival each have a separate ID for the score and the combo board; any other
		// key adds neither a rank ID nor the Receive_Rank part.
		if (key == GameLevelType.Arcade.ToString()) {
            if (rankType == RankType.Score) {
			    dataList.Add(new NwSendID("Send_Rank", 1002));
            }
            else if (rankType == RankType.Combo) {
                dataList.Add(new NwSendID("Send_Rank", 1023));
            }

			dataList.Add(new KxTool.KxReceive("Receive_Rank"));
		}
		else if (key == GameLevelType.Survival.ToString()) {
            if (rankType == RankType.Score) {
			    dataList.Add(new NwSendID("Send_Rank", 1006));
            }
            else if (rankType == RankType.Combo) {
                dataList.Add(new NwSendID("Send_Rank", 1024));
            }

			dataList.Add(new KxTool.KxReceive("Receive_Rank"));
		}

		// Set before queuing, so a tab press in the meantime is refused.
		isSending = true;
		NwSocket.gInstance.Add(dataList);
	}

	protected override void OnUIEvent(UIxEvent uiEvent) {

		// In Arcade or Survival, Exit opens the prop shop dialog; in other levels it does nothing.
		if (uiEvent.eventID == UIxEventID.Exit) {
			if (GameCommon.gCurrentLevel == GameLevelType.Arcade) {
				UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop);
			}
			if (GameCommon.gCurrentLevel == GameLevelType.Survival) {
				UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Prop);
			}
			return;
		}

		if (uiEvent.eventID == UIxEventID.OK) {
            if (uiEvent.message == "Combo") {
                // A tab press is ignored while a request is pending, so replies from overlapping
                // requests can't mix.
                if (!isSending) {
                    OnUIInt(RankType.Combo);
                }
            }
            else if (uiEvent.message == "Score") {
                if (!isSending) {
                    OnUIInt(RankType.Score);
                }
            }
            return;
		}
	}

    /// <summary>
    /// Unlike KxMath.ToActive, this leaves the object active and only tints its first child
    /// UISprite: white for the selected tab, gray for the other.
    /// </summary>
    private void ToActive(GameObject obj, bool value) {
        if (value) {
            obj.GetComponentInChildren<UISprite>().color = Color.white;
        }
        else {
            obj.GetComponentInChildren<UISprite>().color = Color.gray;
        }
    }
}
