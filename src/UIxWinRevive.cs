/*
 * Shows a revive window whose rewards, title, remaining revives and points still needed to beat
 * the stored best score all depend on the current revive count. About half a second after it
 * opens, Update lowers the volume and pauses the game once. OK starts a payment. The PaySuccess
 * listener registered on enable then grants props, counts the revive, resumes play and closes the
 * window. Exit resumes play and moves to the Account state.
 */
using UnityEngine;

public class UIxWinRevive : UIxWindow
{
	public UILabel uiMoney;
	public UILabel uiCount;
	public UILabel uiTarget;
	public UILabel uiTargetDesc;
	public GameObject uiReward1, uiReward2, uiReward3;
	public GameObject uiTitle1;
	public GameObject uiTitle2;

	/// <summary>
	/// Stops growing once past 0.5 seconds. Neither this nor isFirst is reset in OnUIEnable, so the
	/// pause runs once per window instance.
	/// </summary>
	private float elapseTime = 0;
	private bool isFirst = true;

	// Update is called once per frame
	void Update()
	{
		if (elapseTime > 0.5f)
		{
			if (isFirst && GameRoot.gInstance)
			{
				if (GameCommon.gIsSound.Get())
					AudioListener.volume = 0.2f;
				GameRoot.gInstance.Pause();
				isFirst = false;
			}
		}
		else
		{
			elapseTime += Time.deltaTime;
		}
	}

	protected override void OnUIEnable()
	{
		KxEventManager.Instance.Add(UserEventId.PaySuccess, OnPay);
		KxTool.KxMath.ToActive(uiReward1,GameCommon.gReviveCount == 0);
		KxTool.KxMath.ToActive(uiReward2,GameCommon.gReviveCount == 1);
		KxTool.KxMath.ToActive(uiReward3,GameCommon.gReviveCount == 2);
		KxTool.KxMath.ToActive(uiTitle1, GameCommon.gIsFirstRevive.Get());
		KxTool.KxMath.ToActive(uiTitle2, !GameCommon.gIsFirstRevive.Get());
		if(uiCount)
		{
			// Three revives in total: a count of 0 shows 3 and a count of 2 shows 1.
			int c = 3 - GameCommon.gReviveCount;
			uiCount.text = "当前允许复活" + c + "次";
		}
		int maxScore = GamePlayer.GetMaxScore(Application.loadedLevelName);
		// For example, a best of 1200 and a current score of 900 give 300. At zero or below, both
		// target labels are hidden.
		int target = maxScore - GamePlayer.main.gainScore;
		if (target > 0)
		{
			KxTool.KxMath.ToActive(uiTargetDesc, true);
			KxTool.KxMath.ToActive(uiTarget, true);
			if (uiTarget)
			{
				uiTarget.text = target + "";
			}
		}
		else
		{
			KxTool.KxMath.ToActive(uiTargetDesc, false);
			KxTool.KxMath.ToActive(uiTarget, false);
		}
		GameCommon.gIsPlaying = false;
	}

	protected  override void OnUIDisable()
	{
		// Pairs with the Add in OnUIEnable, so a closed window no longer reacts to payments.
		KxEventManager.Instance.Remove(UserEventId.PaySuccess, OnPay);
		if (GameCommon.gIsSound.Get())
			AudioListener.volume = 1;	
	}

	protected override void OnUIEvent(UIxEvent uiEvent)
	{
		if (GameRoot.gInstance == null)
			return;
		if(uiEvent.eventID == UIxEventID.OK)
		{
			// Only the first revive of a player whose first-revive flag is still set uses Pay(5).
			// The flag is cleared before paying.
			if (GameCommon.gReviveCount == 0 && GameCommon.gIsFirstRevive.Get())
			{
				GameCommon.gIsFirstRevive.Set(false);
				GamePlugin.gInstance.Pay(5);
			}
			else
			{
				GamePlugin.gInstance.Pay(4);
			}
		}
		else if(uiEvent.eventID == UIxEventID.Exit)
		{
			GameRoot.gInstance.Play();
			GameRoot.gInstance.ChangeState(GameRoot.State.Account);
		}
	}
	/// <summary>
	/// 付费成功后发放奖励
	/// </summary>
	/// <param name="agrs"></param>
	void OnPay(params object[] agrs)
	{
		// Each revive adds one more prop: count 0 gives Magnet, 1 adds Large and 2 adds Rainbow.
		// Higher counts grant nothing.
		if (GameCommon.gReviveCount == 0)
		{
			KxEventManager.Instance.Send(UserEventId.AddProp, GamePropType.Magnet);
		}
		else if (GameCommon.gReviveCount == 1)
		{
			KxEventManager.Instance.Send(UserEventId.AddProp, GamePropType.Magnet, GamePropType.Large);
		}
		else if (GameCommon.gReviveCount == 2)
		{
			KxEventManager.Instance.Send(UserEventId.AddProp, GamePropType.Magnet, GamePropType.Large, GamePropType.Rainbow);
		}

		// Incremented after the reward is chosen, so the reward matches the revive just bought.
		GameCommon.gReviveCount++;
		GameRoot.gInstance.Play();
		KxTool.KxMath.ToActive(GameRoot.gInstance.mButtonPause, true);
		KxEventManager.Instance.Send(UserEventId.Game_Arcade_Revive);
		UIxEventMachine.gInstance.Close(name);
	}
}
