/*
 * Daily login reward screen. Start greys every day node except the stored loadDay. The button
 * click records the current time, grants that day's coin and jewel reward, reports each nonzero
 * amount, advances loadDay, and sends a Loading event for Title.
 */
using UnityEngine;
using System.Collections.Generic;
using KxTool;

public class UIxLoadReward : MonoBehaviour {

	public List<UIxLoadRewardNode> uiList;

	void Start(){
		int loadDay = GameCommon.gLoadDay.Get();
		// uiList must hold at least seven nodes, one for each day index from 0 to 6.
		for(int i=0;i<7;i++){
			uiList[i].SetEnable(i == loadDay);
		}

		UIButton button = GetComponentInChildren<UIButton>();
		if(button){
			UIEventListener.Get(button.gameObject).onClick = OnButtonClick;
		}
	}

	void OnButtonClick(GameObject button){
		KxPlayerPrefs.Set("gLastTime",System.DateTime.Now);

		int loadDay = GameCommon.gLoadDay.Get();
		LoadRewardData ld = GameData.gInstance.GetLoadReward(loadDay);
		if(ld != null){
			GamePlayer.main.userCoin += ld.coin;
			GamePlayer.main.userJewel += ld.jewel;
			if(ld.coin>0){
				GamePlugin.gInstance.CollectBonus("Coin", 1, ld.coin, GameBonusSource.开发商赠送);
			}
			if(ld.jewel>0){
				GamePlugin.gInstance.CollectBonus("Jewel", 1, ld.jewel, GameBonusSource.开发商赠送);
			}
		}

		// Day 6 wraps to 0, so the rewards repeat every seven claims.
		if(++loadDay >= 7){
			loadDay = 0;
		}
        GameCommon.gLoadDay.Set(loadDay);
		KxEventManager.Instance.Send(UserEventId.Loading,"Title");
	}

	void OnApplicationPause(bool pauseStatus) {
		// Only the change into pause is reported, not the resume.
		if(!pauseStatus)return;
		GamePlugin.gInstance.CollectEvent("GameExit",Application.loadedLevelName);
	}
}
