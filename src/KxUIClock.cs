/*
 * A countdown shown on a UILabel. Each UpdateClock call subtracts Time.deltaTime from maxTime and
 * rebuilds the text from the enabled minute, second and fraction fields, so it should be called
 * once per frame. It returns true while time remains, and false once time runs out, when each
 * enabled field shows 00.
 */
using UnityEngine;

// 计时器
[AddComponentMenu("KxTool/UI/KxUIClock")]
public class KxUIClock : MonoBehaviour
{
	// 是否有分钟
	public bool hasMinute;
	// 是否有秒钟
	public bool hasSecond;
	// 是否有毫秒
	public bool hasMillisecond = false;

	// 最大时间(<=0时停止播放)
	public float maxTime;

    #region 报警
    // 报警的时刻
    public float countDownTime;
    // 报警播放什么声音
    public KxSound countDown;
    #endregion

    UILabel uiText;

	void Start()
	{
		uiText = GetComponent<UILabel>();
	}

    // 设置时间
    public void SetTime(float time)
	{
		maxTime = time;
	}

	// 添加时间
	public void Add(float cellTime)
	{
		maxTime += cellTime;
	}

	// 更新时间
	public bool UpdateClock()
	{
		maxTime -= Time.deltaTime;
		string time = string.Empty;
		if(maxTime > 0) {

			if(hasMinute){
				if(time.Length > 0){
					time += ":";
				}
				// Minutes are counted within the hour and written as tens and units digits: 125.5
				// seconds shows 02, and then 05 for the seconds.
				int min = (int)((maxTime % (60f*60f))/60f);
				time += min / 10;
				time += min % 10;
			}
			if(hasSecond){
				if(time.Length > 0){
					time += ":";
				}
				int sec = (int)(maxTime % 60);
				time += sec / 10;
				time += sec % 10;
			}
			if(hasMillisecond){
				if(time.Length > 0){
					time += ":";
				}
				// The fraction of a second is scaled by 60, so this field runs from 00 to 59; half
				// a second shows 30.
				int msec = (int)((maxTime - (int)maxTime) * 60);
				time += msec / 10;
				time += msec % 10;
			}
			// 报警
			if((maxTime < countDownTime) && countDown)
			{
				// Plays on every call while the time is below countDownTime.
				countDown.Play();
			}
			SetText(time);

			return true;
		}

		if(hasMinute){
			if(time.Length > 0){
				time += ":";
			}
			time += "00";
		}
		if(hasSecond){
			if(time.Length > 0){
				time += ":";
			}
			time += "00";
		}
		if(hasMillisecond){
			if(time.Length > 0){
				time += ":";
			}
			time += "00";
		}
		SetText(time);

		return false;
	}

	void SetText(string text)
	{
		uiText.text = text;
	}
}
