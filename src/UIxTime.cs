/*
 * Counts down a timer label. SetTime arms it, UpdateTime is polled to subtract elapsed time and
 * report whether time remains, and the countDown sound plays once when the remainder drops below
 * countDownTime.
 */
using UnityEngine;

public class UIxTime : MonoBehaviour
{
	public KxSound countDown = null;
	public float countDownTime;

	public float maxTime = 0;
	public bool isInfinite = false;

	UILabel uiTime = null;

	bool isFirstDown = false;

	// Use this for initialization
	void Start ()
	{
		uiTime = GetComponent<UILabel>();

		if (isInfinite)
		{
			uiTime.text = "999";
		}
	}

	public void SetTime(float t)
	{
		maxTime = t;
		isFirstDown = true;
		SetNum((int)maxTime);

		if (countDown)
		{
			countDown.Stop();
		}

	}

	/// <summary>
	/// Returns false only once maxTime reaches zero or below. Infinite mode always returns true
	/// without touching the label.
	/// </summary>
	public bool UpdateTime()
	{
		if (isInfinite)
		{
			return true;
		}


		if (maxTime > 0)
		{
			maxTime -= Time.deltaTime;

			SetNum((int)maxTime);

			// isFirstDown limits the warning sound to once per SetTime call.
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
			return false;
		}
	}



	public void SetNum(int nb)
	{
		if (uiTime)
		{
			if (nb >= 999)
			{
				uiTime.text = "999";
			}
			else
			{
				// Pads to three digits after truncating toward zero, so 7.9 seconds shows "007".
				uiTime.text = nb.ToString("D3");
			}
			
		}
	}
}
