/*
 * Counts maxTime down each time UpdateTime is called and shows the whole seconds on every label.
 * SetTime rearms both the one-shot countdown sound and the one-shot ending event.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIxClock : MonoBehaviour
{
	public List<UILabel> uiList;

	public float maxTime = 0;

	public KxSound countDown;
	public float countDownTime;

	bool isFirstDown = false;

	bool isFirstPause = false;

	// Use this for initialization
	void Start ()
	{
		isFirstPause = true;
	}

	public void SetTime(float t)
	{
		maxTime = t;
		isFirstDown = true;
		isFirstPause = true;
		SetNum((int)maxTime);
	}

	public bool UpdateTime()
	{
		if (maxTime > 0)
		{
			maxTime -= Time.deltaTime;

			// The cast truncates, so 4.7 seconds shows as 4.
			SetNum((int)maxTime);

			// The sound plays once, when remaining time first drops below countDownTime. Only
			// SetTime resets isFirstDown.
			if (maxTime < countDownTime && countDown && isFirstDown)
			{
				countDown.Play();
				isFirstDown = false;
			}
			return true;
		}
		else
		{
			SetNum(0);

			// Game_Arcade_Ending is sent only on the first call after time runs out; later calls
			// just show 0 and return false.
			if (isFirstPause)
			{
				isFirstPause = false;
				KxEventManager.Instance.Send(UserEventId.Game_Arcade_Ending);
			}
			return false;
		}
	}

	public void SetNum(int nb)
	{
		string str = UIxTool.ToString(nb, 3);

		foreach (UILabel node in uiList)
		{
			node.text = str;
		}
	}
}
