/*
 * Startup loader: after a fixed 2 second wait it sends one Loading event naming the next scene
 * type, chosen from the first-run flag and the last stored visit time. On start it also fixes the
 * frame rate, starts the plugin and gives an unnamed player a random name.
 */
using UnityEngine;
using System.Collections;
using System;
using KxTool;

/// <summary>
/// 游戏数据加载类
/// </summary>
public class GameDataLoad : MonoBehaviour
{
	public GameDataLoad() { }

	//等待资源加载
	IEnumerator OnLoading()
	{
		yield return new WaitForSeconds(2f);
		// A first run goes to IsCourse; otherwise a missing stored time or an earlier date goes to
		// LoadReward, else to Title.
		if(!GameCommon.gIsFirstCourse.Get())
		{
			if(PlayerPrefs.HasKey("gLastTime"))
			{
				DateTime lastTime = KxPlayerPrefs.GetDateTime("gLastTime");
				// The fields are compared one by one.
				if(lastTime.Year < DateTime.Now.Year ||
				   lastTime.Month < DateTime.Now.Month ||
				   lastTime.Day < DateTime.Now.Day )
				{
					KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.LoadReward.ToString());
				}
				else
				{
					KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
				}
			}
			else
			{
				KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.LoadReward.ToString());
			}
		}
		else
		{
			KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.IsCourse.ToString());
		}
	}

	private void Start()
	{
		Application.targetFrameRate = 60;
		GamePlugin.gInstance.Start();
		StartCoroutine(OnLoading());
		
		if(GameCommon.gUserName.Get() == string.Empty) 
		{ 
			string name = GameData.gInstance.GetRandomName();
			GameCommon.gUserName.Set(name);
		}
	}
	
	private void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus == false) //false:进入游戏 || true:退出游戏
		{
			return;
		}
		GamePlugin.gInstance.CollectEvent("GameExit", Application.loadedLevelName);
	}
}
