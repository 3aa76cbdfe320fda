/*
 * A modal note for one prop type. Enabling it pauses GameRoot and, when sound is on, lowers the
 * listener volume to 0.2; disabling it resumes the game and restores full volume. OnUIInt shows
 * only the note object matching the type. OK starts payment for the first cash-shop entry that
 * offers that prop.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UIx window prop note.
/// </summary>

public class UIxWinPropNote : UIxWindow {

	public GamePropType propType;

	public GameObject uiNote1;
	public GameObject uiNote2;
	public GameObject uiNote3;
	public GameObject uiNote4;

	// Use this for initialization
	protected override void OnUIEnable () {
		if (GameRoot.gInstance) { 
			GameRoot.gInstance.Pause(); 
		}

		if (GameCommon.gIsSound.Get()) {
			AudioListener.volume = 0.2f;
		}
	}

	protected override void OnUIDisable() {
		if (GameRoot.gInstance) { 
			GameRoot.gInstance.Play(); 
		}

		if (GameCommon.gIsSound.Get()) {
			AudioListener.volume = 1f;
		}
	}

	public override void OnUIInt(params object[] args) {
		propType = (GamePropType)(int)args[0];

        KxTool.KxMath.ToActive(uiNote1, propType == GamePropType.Magnet);
        KxTool.KxMath.ToActive(uiNote2, propType == GamePropType.Large);
        KxTool.KxMath.ToActive(uiNote3, propType == GamePropType.Rainbow);
        KxTool.KxMath.ToActive(uiNote4, propType == GamePropType.AddBall);

		switch (propType) {

		case GamePropType.Magnet:
			break;

		case GamePropType.Large:
			break;

		case GamePropType.Rainbow:
			break;

		case GamePropType.AddBall:
			break;
		}
	}

	protected override void OnUIEvent(UIxEvent uiEvent) {
		if (uiEvent.eventID == UIxEventID.OK) {
            
            List<ShopCashData> dataList = GameData.gInstance.GetCashShops();
            if (dataList != null) {
                // i is the entry's position in the cash-shop list, which Pay receives. A match at
                // the third entry calls Pay(2); if nothing matches, no payment starts.
                int i = 0;
                foreach (ShopCashData data in dataList) {
                    if (data.prop == propType) {
                        GamePlugin.gInstance.Pay(i);
                        break;
                    }
                    i++;
                }
            }
            return;
		}
		if (uiEvent.eventID == UIxEventID.NO) {
			return;
		}
	}

}
