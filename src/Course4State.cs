/*
 * Shows a closing dialog and, on OK, reports the current scene to GamePlugin as a finished level.
 * It then requests the reward scene while the first-course flag is set, clearing it, and the title
 * scene otherwise.
 */
using KxTool;
using UnityEngine;

public class Course4State : KxState<CourseRoot>
{
	/// <summary>
	/// Unlike CoursePlayState, the root is not kept.
	/// </summary>
	public Course4State(CourseRoot root)
	{
	}

	public override void Enter(CourseRoot root)
	{
		UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Course4Start, this.OnUIEventStart);
	}

	public override void Execute(CourseRoot root)
	{
	}

	public override void Exit(CourseRoot root)
	{
	}

	public void OnUIEventStart(UIxEvent uiEvent)
	{
		if (uiEvent.eventID == UIxEventID.OK)
		{
			GamePlugin.gInstance.CollectFinishLevel(Application.loadedLevelName);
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
}
