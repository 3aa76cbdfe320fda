/*
 * Runs the first tutorial course. Enter opens the start dialog and shows only the first course
 * description. Pressing OK on that dialog starts play and shows the next button. Each goal counts
 * down the remaining-goal text. On the third goal play stops and the course note dialog opens.
 * Pressing OK on the note moves the root to Course2, exits the shooter and resets the ball.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Course1State : CoursePlayState
{
    /// <summary>
    /// Counts goals scored in this state. It starts at zero when the state object is built, and
    /// Enter does not reset it.
    /// </summary>
    private int mCount;

    public Course1State(CourseRoot root)
        : base(root)
    {
    }

    public override void Enter(CourseRoot root)
    {
        base.Enter(root);

        UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Course1Start, OnUIEventStart);

        // Every course description is hidden first and then only the first is shown, so an empty
        // list leaves them all hidden.
        foreach (var i in root.mCourseDescs)
            KxTool.KxMath.ToActive(i, false);

        if (0 < root.mCourseDescs.Count)
            KxTool.KxMath.ToActive(root.mCourseDescs[0], true);

        GamePlugin.gInstance.CollectStartLevel(Application.loadedLevelName);
    }

    public override void Exit(CourseRoot root)
    {
        base.Exit(root);

        UIxEventMachine.gInstance.Remove(UIxWindowID.Dialog_Common, OnUIEvent);
    }
    #region UI开始教学事件
    public void OnUIEventStart(UIxEvent uiEvent)
    {
        // Only OK starts play; any other event id leaves mIsPlaying and the next button unchanged.
        if (uiEvent.eventID == UIxEventID.OK)
        {
            mIsPlaying = true;
            KxTool.KxMath.ToActive(mRoot.mUINext, true);
            return;
        }
    }
    #endregion
    #region UI进入第二关事件
    //UI进入第二关事件
    public void OnUIEventNote(UIxEvent uiEvent)
    {
        if (uiEvent.eventID == UIxEventID.OK)
        {
            // The current coin count is sent before the switch. After the state change the shooter
            // is exited and the ball is reset.
            KxEventManager.Instance.Send(UserEventId.UI_Coin, GamePlayer.main.userCoin);
            mRoot.ChangeState(CourseRoot.State.Course2);
            mRoot.mShoot.Exit();
            mRoot.ResetBall();
            return;
        }
    }
    #endregion
    public override void OnUIEvent(params object[] args)
    {
        UIxEvent uiEvent = (UIxEvent)args[0];
        if (uiEvent.eventID == UIxEventID.OK)
        {
            CourseRoot.gInstance.mIsFinish = false;
            mRoot.ChangeState(CourseRoot.State.Course2);
        }
    }

    public override void OnGoalin(params object[] args)
    {
        base.OnGoalin(args);
        mCount++;
        if (mRoot.mUIGoalin)
        {
            // After one goal the text shows "2" and after three it shows "0"; the clamp keeps it
            // at "0" for any later goals.
            mRoot.mUIGoalin.text = Mathf.Clamp(3 - mCount, 0, 3).ToString();
        }
        // The equality test opens the note dialog once, on exactly the third goal; later goals do
        // not reopen it.
        if (mCount == 3)
        {
            UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_CourseNote, OnUIEventNote);
            mIsPlaying = false;
            KxTool.KxMath.ToActive(mRoot.mUINext, false);
        }
    }
}
