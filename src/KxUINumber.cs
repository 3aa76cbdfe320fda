/*
 * Rolls a UILabel's number toward a target in accountCount equal steps, one every timeCell seconds
 * after a half-second delay, playing the optional sound on each step.
 */
using UnityEngine;

[AddComponentMenu("KxTool/UI/KxUINumber")]
public class KxUINumber : MonoBehaviour
{
	public KxSound sound;

    // 数字滚动帧数
    public int accountCount;
    public float timeCell;

    // 当前数字的显示
	float currentNumber;
	// 目标数字
	float targetNumber;
	float accountSpace;
	int currentStep;

    bool isPlaying;

	UILabel uiText;

	void Start()
	{
		uiText = GetComponent<UILabel>();
		// There is always at least one step, so the step size in Add never divides by zero.
		accountCount = Mathf.Clamp(accountCount, 1, int.MaxValue);
		// 调节显示的速度
		InvokeRepeating("UpdateNumber", 0.5f, timeCell);
	}

	void UpdateNumber()
	{
        if (!isPlaying)
        {
            return;
        }

		if(currentStep < accountCount){
			currentNumber += accountSpace;
			currentStep++;
			SetText(currentNumber.ToString("0"));
			if(sound){
				sound.Play();
			}
		}else{
            isPlaying = false;
		}
	}

    // 初始化显示
	public void Init(float nb)
	{
		currentNumber = nb;
		targetNumber = nb;
		SetText(currentNumber.ToString("0"));
	}
	
    // 增加
	public void Add(float nb)
	{
        if (Mathf.Abs(nb) > 0)
        {
            targetNumber += nb;
            // 移动分点
            accountSpace = (targetNumber - currentNumber) / accountCount;
            currentStep = 0;
            isPlaying = true;
        }else{
            SetText(currentNumber.ToString("0"));
        }
	}
	
    // 减少
	public void Minus(float nb)
	{
		Add(-nb);
	}

    public void SetNumber(float nb)
    {
        // Rolls to an absolute value by adding its difference from the current target.
        Add(nb - targetNumber);
    }

	void SetText(string text)
	{
		if (!uiText)
		{
			uiText = GetComponent<UILabel>();
		}
		uiText.text = text;
	}
}
