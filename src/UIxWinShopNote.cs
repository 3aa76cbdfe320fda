/*
 * A note shown when a currency is short. OnUIInt shows the panel for buyType 0 (power), 1 (coin)
 * or 2 (jewel). It also writes that number as the message of every child UIxEvent, including
 * inactive ones.
 */
using UnityEngine;

/// <summary>
/// UIx window shop note.
/// </summary>

public class UIxWinShopNote : UIxWindow {

	public GameObject uiPower;
	public GameObject uiCoin;
	public GameObject uiJewel;

	private int buyType;

	public override void OnUIInt(params object[] args) {
		if (args != null && args.Length > 0) {

			buyType = (int)args[0];

			KxTool.KxMath.ToActive(uiPower, buyType == 0);
			KxTool.KxMath.ToActive(uiCoin, buyType == 1);
			KxTool.KxMath.ToActive(uiJewel, buyType == 2);

			UIxEvent[] uiEvents = GetComponentsInChildren<UIxEvent>(true);
			if (uiEvents != null) {
				foreach (UIxEvent uiEvent in uiEvents) {
					uiEvent.message = buyType.ToString();
				}
			}
		}
	}
}
