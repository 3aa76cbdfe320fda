/*
 * Runs the third lesson, which is built around the magnet prop. While playing, a prop ball from
 * mPropPres[0] is kept in the scene. An Effect_Ball_Prop event naming the magnet type makes
 * OnAddProp start a timer and broadcast Prop_Magnet true. After the timer runs out, Execute
 * broadcasts Prop_Magnet false, which ends the lesson through the note dialog. Handlers subscribed
 * in Enter are removed in Exit, which also hides the magnet and destroys any leftover prop ball.
 */
using System;
using System.Collections.Generic;
using KxTool;
using UnityEngine;

public class Course3State : CoursePlayState
{
	private GameObject mPropball;

	/// <summary>
	/// Set by any Prop_Magnet event; once it is true the prop ball is no longer respawned.
	/// </summary>
	private bool mIsMagneting;

	/// <summary>
	/// True while the magnet timer in Execute is running.
	/// </summary>
	private bool mIsProping;

	/// <summary>
	/// Seconds accumulated from Time.deltaTime while mIsProping is set.
	/// </summary>
	private float mPropTime;

	public Course3State(CourseRoot root) : base(root)
	{
	}

	public override void Enter(CourseRoot root)
	{
		base.Enter(root);
		UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Course3Start, this.OnUIEventStart);
		KxEventManager.Instance.Add(UserEventId.Prop_Magnet, this.OnProp_Magnet);
		KxEventManager.Instance.Add(UserEventId.Effect_Ball_Prop, this.OnAddProp);
		foreach (GameObject current in root.mCourseDescs)
		{
			KxMath.ToActive(current, false);
		}
		if (2 < root.mCourseDescs.Count)
		{
			KxMath.ToActive(root.mCourseDescs[2], true);
		}
	}

	public override void Execute(CourseRoot root)
	{
		base.Execute(root);
		// Respawns the prop ball whenever it is missing; Unity's null check also treats a
		// destroyed object as missing.
		if (this.mIsPlaying && !this.mIsMagneting && !this.mPropball)
		{
			this.mPropball = (UnityEngine.Object.Instantiate(base.mRoot.mPropPres[0]) as GameObject);
		}
		if (this.mIsProping)
		{
			// After more than 8 seconds, announces the magnet's end once by clearing mIsProping.
			if (this.mPropTime > 8f)
			{
				KxEventManager.Instance.Send(UserEventId.Prop_Magnet, new object[]
				{
					false
				});
				this.mIsProping = false;
			}
			else
			{
				this.mPropTime += Time.deltaTime;
			}
		}
	}

	public override void Exit(CourseRoot root)
	{
		base.Exit(root);
		KxEventManager.Instance.Remove(UserEventId.Prop_Magnet, this.OnProp_Magnet);
		KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Prop, this.OnAddProp);
		KxMath.ToActive(root.mMagnet, false);
		if (this.mPropball)
		{
			UnityEngine.Object.DestroyObject(this.mPropball);
			this.mPropball = null;
		}
	}

	private void OnProp_Magnet(params object[] args)
	{
		// A false value marks the magnet's end and closes the lesson; both values set
		// mIsMagneting. CourseRoot also listens to this event to show or hide mMagnet.
		if (!(bool)args[0])
		{
			this.mIsPlaying = false;
			UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_CourseNote, this.OnUIEventNote);
			KxMath.ToActive(base.mRoot.mUINext, false);
		}
		this.mIsMagneting = true;
	}

	public void OnUIEventStart(UIxEvent uiEvent)
	{
		if (uiEvent.eventID == UIxEventID.OK)
		{
			this.mPropball = (UnityEngine.Object.Instantiate(base.mRoot.mPropPres[0]) as GameObject);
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
			base.mRoot.mShoot.Exit();
			base.mRoot.ResetBall();
			// If the finish flag is set, Course4 follows. Otherwise the first completed course
			// loads the reward scene and clears the flag, so later runs go to Title.
			if (CourseRoot.gInstance.mIsFinish)
			{
				base.mRoot.ChangeState(CourseRoot.State.Course4);
			}
			else if (GameCommon.gIsFirstCourse.Get())
			{
				GameCommon.gIsFirstCourse.Set(false);
				KxEventManager.Instance.Send(UserEventId.Loading, new object[]
				{
					"LoadReward"
				});
			}
			else
			{
				KxEventManager.Instance.Send(UserEventId.Loading, new object[]
				{
					"Title"
				});
			}
		}
	}

	public override void OnUIEvent(params object[] args)
	{
		// Same loading choice as the note dialog, without the Course4 branch.
		UIxEvent uiEvent = (UIxEvent)args[0];
		if (uiEvent.eventID == UIxEventID.OK)
		{
			if (GameCommon.gIsFirstCourse.Get())
			{
				GameCommon.gIsFirstCourse.Set(false);
				KxEventManager.Instance.Send(UserEventId.Loading, new object[]
				{
					"LoadReward"
				});
			}
			else
			{
				KxEventManager.Instance.Send(UserEventId.Loading, new object[]
				{
					"Title"
				});
			}
		}
	}

	private void OnAddProp(params object[] args)
	{
		// args[0] is unboxed as int before the enum cast, so the sender must pass a boxed int;
		// only the magnet type is handled.
		GamePropType gamePropType = (GamePropType)((int)args[0]);
		if (gamePropType == GamePropType.Magnet)
		{
			this.mIsProping = true;
			KxEventManager.Instance.Send(UserEventId.Prop_Magnet, new object[]
			{
				true
			});
		}
	}
}
