/*
 * Displays up to three life indicators from uiList, which needs at least three entries. OnEnable
 * resets all three before SetNum lights any of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIxLive : MonoBehaviour
{
	public string uiName1;
	public string uiName2;

	public List<Effect_Live> uiList = null;

	/// <summary>
	/// Lights the first nb indicators and dims the rest, so 2 lights slots 0 and 1. Values outside
	/// 0 to 3 change nothing.
	/// </summary>
	public void SetNum(int nb)
	{
		if (nb == 0)
		{
			uiList[0].SetLive(false);
			uiList[1].SetLive(false);
			uiList[2].SetLive(false);
		}
		else if (nb == 1)
		{
			uiList[0].SetLive(true);
			uiList[1].SetLive(false);
			uiList[2].SetLive(false);
		}
		else if (nb == 2)
		{
			uiList[0].SetLive(true);
			uiList[1].SetLive(true);
			uiList[2].SetLive(false);
		}
		else if (nb == 3)
		{
			uiList[0].SetLive(true);
			uiList[1].SetLive(true);
			uiList[2].SetLive(true);
		}
	}

	void OnEnable()
	{
		uiList[0].Reset();
		uiList[1].Reset();
		uiList[2].Reset();
	}
}
