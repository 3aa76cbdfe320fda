/*
 * Plays a shot animation state. Enter builds a new GameShootAnimation on the root's handle and
 * subscribes to goal events, Execute steps it each frame, and Exit stops it and unsubscribes.
 */
using KxTool;
using System.Collections.Generic;
using UnityEngine;

public class Course5State : KxState<CourseRoot>
{
	private GameShootAnimation mShoot;

	public Course5State(CourseRoot root)
	{
	}

	public override void Enter(CourseRoot root)
	{
		this.mShoot = new GameShootAnimation(root.mHandle);
		this.mShoot.Enter();
		KxEventManager.Instance.Add(UserEventId.Goalin, this.OnGoalin);
	}

	public override void Execute(CourseRoot root)
	{
		this.mShoot.Execute();
	}

	public override void Exit(CourseRoot root)
	{
		this.mShoot.Exit();
		KxEventManager.Instance.Remove(UserEventId.Goalin, this.OnGoalin);
	}

	private void OnUIEvent(params object[] args)
	{
	}

	public virtual void OnGoalin(params object[] args)
	{
		GameComb.gInstance.Goalin();
		// Scoring uses the combo after GameComb's update: below 3 each goal counts 1, from 3 up it
		// counts the combo, both times gScoreScale, so combo 4 with scale 2 gives 8.
		int addscore = ((GamePlayer.main.gainComb >= 3) ? GamePlayer.main.gainComb : 1) * GameCommon.gScoreScale;
		GamePlayer.main.gainScore += addscore;
		KxEventManager.Instance.Send(UserEventId.Effect_Goalin, new object[]
		{
			args[0],
			args[1],
			addscore
		});
	}
}
