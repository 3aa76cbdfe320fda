/*
 * Runs the second lesson of the course on top of CoursePlayState. A start dialog turns play on,
 * and each goal event is judged against the combo and miss thresholds held on CourseRoot. A pass
 * opens a note dialog that leads to Course3, while a fail opens a retry dialog that resets the
 * counters. mIsPlaying gates both the base per-frame work and goal handling.
 */
using System;
using KxTool;
using UnityEngine;

public class Course2State : CoursePlayState
{
	/// <summary>
	/// Goal events counted since entry or since the last retry.
	/// </summary>
	private int mBallCount;

	/// <summary>
	/// Goal events among the first mCombX for which GameComb reported no success.
	/// </summary>
	private int mBallFail;

	public Course2State(CourseRoot root) : base(root)
	{
	}

	public override void Enter(CourseRoot root)
	{
		base.Enter(root);
		UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Course2Start, this.OnUIEventStart);
		foreach (GameObject current in root.mCourseDescs)
		{
			KxMath.ToActive(current, false);
		}
		// Shows only the second description object, guarded for lists with fewer than two entries.
		if (1 < root.mCourseDescs.Count)
		{
			KxMath.ToActive(root.mCourseDescs[1], true);
		}
		this.mBallCount = 0;
		this.mBallFail = 0;
	}

	public override void Execute(CourseRoot root)
	{
		base.Execute(root);
		if (root.mUIComb)
		{
			root.mUIComb.text = GamePlayer.main.gainComb.ToString();
		}
	}

	public override void Exit(CourseRoot root)
	{
		base.Exit(root);
	}

	public override void OnGoalin(params object[] args)
	{
		if (!this.mIsPlaying)
		{
			return;
		}
		base.OnGoalin(args);
		this.mBallCount++;
		// Pass: the combo reached mCombZ, so play stops, the next button hides and the note dialog
		// leads on.
		if (GamePlayer.main.gainComb >= base.mRoot.mCombZ)
		{
			UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_CourseNote, this.OnUIEventNote);
			this.mIsPlaying = false;
			KxMath.ToActive(base.mRoot.mUINext, false);
		}
		else if (this.mBallCount <= base.mRoot.mCombX)
		{
			// Within the first mCombX balls each unsuccessful goal adds a miss; with mCombX 5 and
			// mCombM 3, the third such miss opens the retry dialog.
			if (!GameComb.gInstance.isSuccess)
			{
				this.mBallFail++;
				if (this.mBallFail >= base.mRoot.mCombM)
				{
					UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Course2StartNote, this.OnUIEventNote2);
					base.mRoot.mShoot.Exit();
					this.mIsPlaying = false;
				}
			}
		}
		else if (this.mBallCount >= base.mRoot.mCombY && GamePlayer.main.gainComb == 0)
		{
			// Past mCombY balls with the combo still at zero also forces a retry.
			UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Course2StartNote, this.OnUIEventNote2);
			base.mRoot.mShoot.Exit();
			this.mIsPlaying = false;
		}
	}

	public void OnUIEventStart(UIxEvent uiEvent)
	{
		if (uiEvent.eventID == UIxEventID.OK)
		{
			this.mIsPlaying = true;
			KxMath.ToActive(base.mRoot.mUINext, true);
		}
	}

	public void OnUIEventNote(UIxEvent uiEvent)
	{
		if (uiEvent.eventID == UIxEventID.OK)
		{
			KxEventManager.Instance.Send(UserEventId.UI_Coin, new object[]
			{
				GamePlayer.main.userCoin
			});
			base.mRoot.ChangeState(CourseRoot.State.Course3);
			base.mRoot.mShoot.Exit();
			base.mRoot.ResetBall();
		}
	}

	public void OnUIEventNote2(UIxEvent uiEvent)
	{
		if (uiEvent.eventID == UIxEventID.OK)
		{
			// Retry restarts counting from zero without leaving the state.
			this.mIsPlaying = true;
			this.mBallCount = 0;
			this.mBallFail = 0;
		}
	}

	public override void OnUIEvent(params object[] args)
	{
		UIxEvent uiEvent = (UIxEvent)args[0];
		if (uiEvent.eventID == UIxEventID.OK)
		{
			// Clears the finish flag so Course3's note dialog takes the loading branches instead
			// of moving to Course4.
			CourseRoot.gInstance.mIsFinish = false;
			base.mRoot.ChangeState(CourseRoot.State.Course3);
		}
	}
}
