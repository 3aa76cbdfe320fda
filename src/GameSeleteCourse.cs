/*
 * When the scene starts it clears the first-course flag and opens a course dialog; OK loads the
 * course level, while NO loads either the reward scene or the title, depending on a saved
 * timestamp.
 */
using System;
using UnityEngine;

public class GameSeleteCourse : MonoBehaviour
{
	void Start()
	{
		GameCommon.gIsFirstCourse.Set (false);
		UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_IsCourse, OnWindCourse);
	}
	void OnWindCourse(UIxEvent uiEvent)
	{
		if (uiEvent.eventID == UIxEventID.OK)
		{
			KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Course.ToString());
		}
		else if (uiEvent.eventID == UIxEventID.NO)
		{
			if (PlayerPrefs.HasKey ("gLastTime"))
			{
				System.DateTime time = KxPlayerPrefs.GetDateTime ("gLastTime");
				// The saved time's year, month and day are each compared with today's; if any one
				// is smaller the reward scene loads, otherwise the title loads.
				if (time.Year < System.DateTime.Now.Year || (time.Month < System.DateTime.Now.Month || time.Day < System.DateTime.Now.Day))
				{
					KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.LoadReward.ToString());
				}
				else
				{
					KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
				}
			}
			else
			{
				KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.LoadReward.ToString());
			}
		}
	}
}
