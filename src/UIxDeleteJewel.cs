/*
 * SetNum shows a negative count (SetNum(5) displays "-5"), activates the popup and restarts every
 * child tween. A click hides the popup again.
 */
using UnityEngine;

public class UIxDeleteJewel : MonoBehaviour
{
	public UILabel uiNum;

	public void SetNum(int nb)
	{
		
		if (uiNum)
		{
			uiNum.text = "-" + nb;
		}

		KxTool.KxMath.ToActive(gameObject, true);
	

		// Passing true includes inactive children, so tweens on hidden parts restart too.
		UITweener[] uiTweener = GetComponentsInChildren<UITweener>(true);
		if (uiTweener != null)
		{
			foreach (var node in uiTweener)
			{
				node.Reset();
				node.Play(true);
			}
		}
	}

	public void OnClick()
	{
		KxTool.KxMath.ToActive(gameObject, false);
	}


}
