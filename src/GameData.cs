/*
 * Loads the game configuration once into a lazily created singleton and answers lookups over it:
 * levels and props per level type, survival stages, chapters, shop entries, daily rewards, names
 * and portraits. Most lookups return null or an empty string for an unknown key or an out-of-range
 * index instead of throwing. GetLevel also remembers the last level it returned for
 * GetCurrentLevelData, and the random pickers reseed Unity's generator after each draw.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using KxTool;

public class GameData
{
	//资源
	private static GameData instance = null;
	public static GameData gInstance { get { if(instance == null) { instance = new GameData(); } return instance; } }
	
	//数据
	private Dictionary<GameLevelType, GameLevel> levelList;
	private List<ShopPropData> propList;
	private List<ShopCashData> cashList;
	private List<ShopJewelData> jewelList;
	private List<FancyData> fancyList;
	private List<SurvivalData> survivalList;
	private List<LoadRewardData> loadList;
	private List<string> nameList;
	private List<string> portraitList;
	private LevelData currentLevelData;
	
	public GameData()
	{
		// The lists are copied out of the loaded asset, then unused assets are unloaded and a
		// garbage collection is forced so the asset itself can be released.
		GameConfiguration assets = Resources.Load("Configuration") as GameConfiguration;
		
		levelList = new Dictionary<GameLevelType, GameLevel>();
		propList = new List<ShopPropData>(assets.propList);
		cashList = new List<ShopCashData>(assets.cashList);
		jewelList = new List<ShopJewelData>(assets.jewelList);
		fancyList = new List<FancyData>(assets.fancyList);
		survivalList = new List<SurvivalData>(assets.survivalList);
		loadList = new List<LoadRewardData>(assets.loadList);
		nameList = new List<string>(assets.nameList);
		portraitList = new List<string>(assets.portraitList);
		
		foreach(GameLevel level in assets.levelList)
		{
			// Dictionary.Add throws ArgumentException if two levels share the same key.
			levelList.Add(level.key, level);
		}
		
		assets = null;
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	
	public List<PropData> GetProps(GameLevelType key)
	{
		if(levelList.ContainsKey(key))
		{
			return levelList[key].props;
		}
		return null;
	}
	
	public PropData GetProp(int id, GameLevelType key)
	{
		if(levelList.ContainsKey(key) && id >= 0 && id < levelList[key].props.Count)
		{
			return levelList[key].props[id];
		}
		return null;
	}
	
	public PropData GetProp(int id)
	{
		return GetProp(id, GameCommon.gCurrentLevel);
	}
	
	public List<LevelData> GetLevels(GameLevelType key)
	{
		if(levelList.ContainsKey(key))
		{
			return levelList[key].levels;
		}
		return null;
	}
	
	public LevelData GetLevel(int id, GameLevelType key)
	{
		if(levelList.ContainsKey(key) && id >= 0 && id < levelList[key].levels.Count)
		{
			// currentLevelData only changes on a successful lookup; an invalid id returns null but
			// leaves the previous level as current.
			if(currentLevelData != levelList[key].levels[id])
			{
				this.currentLevelData = levelList[key].levels[id];
			}
			return this.currentLevelData;
		}
		return null;
	}
	
	public LevelData GetLevel(int id)
	{
		return GetLevel(id, GameCommon.gCurrentLevel);
	}
	
	public LevelData GetCurrentLevelData()
	{
		return currentLevelData;
	}
	
	/// <summary>
	/// 随机一个道具
	/// </summary>
	/// <returns>
	/// The random prop.
	/// </returns>
	public int GetRandomProp(GameLevelType key, params int[] noValids)
	{
		//得到该章节道具列表
		List<PropData> list = GetProps(key);
		List<PropData> prop = new List<PropData>();
		float sumProbability = 0f;
		if(list == null)
		{
			return 0; //返回篮球得分
		}
		
		//得到该章节可用道具列表
		for(int i=0; i<list.Count; i++)
		{
			// Indices in noValids refer to positions in the full list and are left out of both the
			// sum and the draw.
			bool isValid = true;
			foreach(int v in noValids)
			{
				if(i == v)
				{
					isValid = false;
				}
			}
			
			if(isValid)
			{
				//道具列表
				sumProbability += list[i].probability;
				prop.Add(list[i]);
			}
		}
		
		//随机概率值
		float temp = UnityEngine.Random.value * sumProbability;
		UnityEngine.Random.seed = KxMath.GetRandomSeed();
		// Weighted pick: with probabilities 1, 2, 1 and index 1 excluded, the sum is 2, so temp
		// below 1 returns index 0 and the rest returns index 2, which is the index in the full
		// list.
		for(int i=0; i<prop.Count; i++)
		{
			if(temp < prop[i].probability)
			{
				//得到当前概率所以返回 (完整列表中的序号)
				return list.IndexOf(prop[i]);
			}
			else
			{
				//减小概率值
				temp -= prop[i].probability;
			}
		}
		// Reached when the loop falls through, for example when every prop is excluded and nothing
		// is drawn.
		return 0;
	}
	
	public int GetRandomProp(params int[] noValids)
	{
		return GetRandomProp(GameCommon.gCurrentLevel, noValids);
	}
	
	public SurvivalData GetSurvival(int id)
	{
		if(survivalList == null)
		{
			return null;
		}
		
		if(id >= 0 && id < survivalList.Count)
		{
			return survivalList[id];
		}
		return null;
	}
	
	public SurvivalData GetSurvival(float time)
	{
		if(survivalList == null)
		{
			return null;
		}
		
		foreach(SurvivalData obj in survivalList)
		{
			// Returns the first entry in list order whose timePoint exceeds time: with points 30
			// and 60, time 45 gives the 60 entry and time 60 or more gives null.
			if(time < obj.timePoint)
			{
				return obj;
			}
		}
		
		return null;
	}
	
	public FancyData GetFancy(int id)
	{
		if(fancyList == null)
		{
			return null;
		}
		
		if(id >= 0 && id < fancyList.Count)
		{
			return fancyList[id];
		}
		return null;
	}
	
	public ShopPropData GetPropShop(int id)
	{
		if(propList == null)
		{
			return null;
		}
		
		if(id >= 0 && id < propList.Count)
		{
			return propList[id];
		}
		return null;
	}
	
	public List<ShopPropData> GetCoinShops()
	{
		return propList;
	}
	
	public ShopCashData GetCashShop(int id)
	{
		if(cashList == null)
		{
			return null;
		}
		
		if(id >= 0 && id < cashList.Count)
		{
			return cashList[id];
		}
		return null;
	}
	
	public List<ShopCashData> GetCashShops()
	{
		return cashList;
	}
	
	public LoadRewardData GetLoadReward(int day)
	{
		if(loadList == null)
		{
			return null;
		}
		
		if(day >= 0 && day < loadList.Count)
		{
			return loadList[day];
		}
		
		return null;
	}
	
	public string GetRandomName()
	{
		if(nameList.Count > 0)
		{
			// Random.value can be exactly 1, which makes i equal to Count, hence the bound check
			// falling through to the empty string.
			int i = (int)(UnityEngine.Random.value * nameList.Count);
			UnityEngine.Random.seed = KxMath.GetRandomSeed();
			if(i < nameList.Count)
			{
				return nameList[i];
			}
		}
		return string.Empty;
	}
	
	public string GetPortrait(int id)
	{
		if(id < portraitList.Count)
		{
			return portraitList[id];
		}
		return string.Empty;
	}
	
	public ShopJewelData GetJewelShop(ShopJewelType id)
	{
		if((int)id < jewelList.Count)
		{
			return jewelList[(int)id];
		}
		return null;
	}
}
