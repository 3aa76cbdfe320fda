/*
 * Holds the game's shared static state: per-run values such as difficulty, revive count, current
 * state and level, per-prop active flags and counts, and player settings each built from a string
 * key and a default value. Classes read and write these fields directly, so a value set in one
 * scene stays until something overwrites it.
 */
using UnityEngine;
using System.Collections.Generic;
using KxTool;

public class GameCommon
{
	//游戏数据
	public static float gBallTime;			//篮球停留时间
	public static float gDifficulty;		//游戏的难度值
	public static int gScoreScale = 1;		//总得分的乘积
	public static int gNeedCoin;			//需要的金币数量
	public static int gNeedJewel;			//需要的钻石数量
	public static int gReviveCount;			//复活次数
	public static int gFancyID;				//章节ID
	public static bool gIsSuccess;			//章节是否成功
	public static bool gIsRecord;			//记录是否创造新纪录
	public static bool gIsPropMagnet;		//磁场球的状态(意义不明)
	public static bool gIsPlaying;			//是否游戏中
	public static bool gIsExiting;			//是否退出游戏
	public static bool gIsFirstLoad = true;	//是否是第一次加载场景
	public static GameRoot.State gCurrentState = GameRoot.State.Wait;			//当前游戏状态
	public static GameLevelType gCurrentLevel = GameLevelType.Arcade;			//当前章节类型
	public static List<GamePropType> gPropList = new List<GamePropType>(); //得到的道具列表(目前用户选择自定义的道具Bug811)
	/// <summary>
	/// Only the five listed prop types exist as keys; indexing another type throws
	/// KeyNotFoundException, so a new prop type must be added here and in gPropCounts.
	/// </summary>
	public static Dictionary<GamePropType, bool> gIsProping = new Dictionary<GamePropType, bool>(){ 
		{ GamePropType.Magnet, false}, //磁性球
		{ GamePropType.Large, false }, //大球
		{ GamePropType.Rainbow, false }, //彩虹得分
		{ GamePropType.AddBall, false },
		{ GamePropType.Reward, false }
	};								//道具状态列表
	public static Dictionary<GamePropType, int> gPropCounts = new Dictionary<GamePropType, int>(){ 
		{ GamePropType.Magnet, 0}, //磁性球
		{ GamePropType.Large, 0}, //大球
		{ GamePropType.Rainbow, 0}, //彩虹得分
		{ GamePropType.AddBall, 0},
		{ GamePropType.Reward, 0}
	};	//道具数量列表
	
	//玩家数据
	public static KxPlayerData<bool> gIsSound = new KxPlayerData<bool>("gIsSound", true); //玩家是否静音
	public static KxPlayerData<bool> gIsQuake = new KxPlayerData<bool>("gIsQuake", true); //玩家是否真动
	public static KxPlayerData<bool> gIsFirstArcade = new KxPlayerData<bool>("gIsFirstArcade", true); //玩家是否初次游玩练习模式
	public static KxPlayerData<bool> gIsFirstSurvival = new KxPlayerData<bool>("gIsFirstSurvival", true); //玩家是否初次游玩生存模式
	public static KxPlayerData<bool> gIsFirstCourse = new KxPlayerData<bool>("gIsFirstCourse", true); //玩家是否初次加载游戏
	public static KxPlayerData<bool> gIsFirstRevive = new KxPlayerData<bool>("gIsFirstRevive", true); //玩家是否第一次复活
	public static KxPlayerData<int> gLoadDay = new KxPlayerData<int>("gLoadDay", 0); //玩家累计签到登录次数
	public static KxPlayerDataNetwork<int> gUserPortrait = new KxPlayerDataNetwork<int>("gUserPortrait", 9); //玩家使用的头像
	/// <summary>
	/// The empty default name is replaced by a random one in GameDataLoad.Start.
	/// </summary>
	public static KxPlayerDataChinese gUserName = new KxPlayerDataChinese("gUserName", string.Empty); //玩家名字
	public static KxPlayerData<GameLanguageType> gLanguage = new KxPlayerData<GameLanguageType>("gLanguage", GameLanguageType.Chinese); //玩家选择的语言是什么
}
