/*
 * Per-scene controller for gameplay scenes: it marks play as active, derives the current level
 * type from the scene name, opens the exit dialog on Escape, pumps the event manager each frame
 * and applies purchase results.
 */
using UnityEngine;
using System;
using KxTool;

public class GameFancyChapters : MonoBehaviour 
{
	public GameFancyChapters() { }
	
	private void Start() 
	{
		GameCommon.gIsPlaying = true;
		// Enum.Parse throws if the scene name is not a GameLevelType member.
		GameCommon.gCurrentLevel = (GameLevelType)Enum.Parse(typeof(GameLevelType), Application.loadedLevelName);
	}
	
	private void Update() 
	{
		if(Input.GetKeyUp( KeyCode.Escape ))
		{
			UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Exit);
		}
		
		KxEventManager.Instance.Update(); //用于多条件的事件控制
	}
	
	void OnPay(string state)
	{
		PayState payState = (PayState)Enum.Parse(typeof(PayState), state);
		if(payState == PayState.SUCCESS)
		{
			ShopCashData data = GameData.gInstance.GetCashShop(GamePlugin.gInstance.payId);
			if(data != null)
			{
				if(data.coin > 0)
				{
					GamePlayer.main.userCoin += data.coin;
					KxEventManager.Instance.Send(UserEventId.UI_Coin, GamePlayer.main.userCoin);
				}
				
				if(data.jewel > 0)
				{
					GamePlayer.main.userJewel += data.jewel;
					KxEventManager.Instance.Send(UserEventId.UI_Jewel, GamePlayer.main.userJewel);
				}
				
				if(data.power > 0)
				{
					KxManualValue.gInstance.userPower += data.power;
					KxEventManager.Instance.Send(UserEventId.UI_Power, KxManualValue.gInstance.userPower);
				}
			}
		}
		// PayEnd runs for every state, successful or not; only positive coin, jewel and power
		// amounts are granted and announced.
		GamePlugin.gInstance.PayEnd();
	}
}
