/*
 * Shared base for playable course lessons. Enter subscribes the dialog, UI and goal handlers,
 * enters root.mShoot and starts GameComb. Exit undoes each of these steps and hides the next
 * button. Subclasses call the base methods first and set mIsPlaying to gate frame updates.
 */
using KxTool;
using System.Collections.Generic;
using UnityEngine;

public class CoursePlayState : KxState<CourseRoot>
{
	/// <summary>
	/// Gates the GameComb and shooter updates in Execute; subclasses set it from their dialogs.
	/// </summary>
	protected bool mIsPlaying;

	protected CourseRoot mRoot;

	public CoursePlayState(CourseRoot root)
	{
		this.mRoot = root;
	}

	public override void Enter(CourseRoot root)
	{
		UIxEventMachine.gInstance.Add(UIxWindowID.Dialog_Common, this.OnUIEvent);
		KxEventManager.Instance.Add(UserEventId.UI_Event, this.OnUIEvent);
		KxEventManager.Instance.Add(UserEventId.Goalin, this.OnGoalin);
		root.mShoot.Enter();
		GameComb.gInstance.Play();
	}

	public override void Execute(CourseRoot root)
	{
		if (this.mIsPlaying)
		{
			GameComb.gInstance.Execute();
			root.mShoot.Execute();
		}
		// Power follows the combo every frame, even while paused: combo 10 gives 5, and from combo
		// 60 up it stays at 30.
		GamePlayer.main.gainPower = Mathf.Min(GamePlayer.main.gainComb * 0.5f, 30f);
	}

	public override void Exit(CourseRoot root)
	{
		UIxEventMachine.gInstance.Remove(UIxWindowID.Dialog_Common, this.OnUIEvent);
		KxEventManager.Instance.Remove(UserEventId.UI_Event, this.OnUIEvent);
		KxEventManager.Instance.Remove(UserEventId.Goalin, this.OnGoalin);
		root.mShoot.Exit();
		GameComb.gInstance.Stop();
		KxMath.ToActive(root.mUINext, false);
	}

	public virtual void OnUIEvent(params object[] args)
	{
	}

	public virtual void OnGoalin(params object[] args)
	{
		GameComb.gInstance.Goalin();
		int addscore = ((GamePlayer.main.gainComb >= 3) ? GamePlayer.main.gainComb : 1) * GameCommon.gScoreScale;
		GamePlayer.main.gainScore += addscore;
		// Forwards the first two goal arguments plus the score gained, so senders must pass at
		// least two.
		KxEventManager.Instance.Send(UserEventId.Effect_Goalin, new object[]
		{
			args[0],
			args[1],
			addscore
		});
	}
}
