/*
 * A serializable ScriptableObject asset holding data file names and the lists of levels, shop
 * props, cash and jewels, fancy, survival and load-reward entries, names and portraits. OnUpdate
 * does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameConfiguration : ScriptableObject
{
	public List<GameLevelFile> levels;
	public string propFile;
	public string cashFile;
	public string jewelFile;
	public string survivalFile;
	public string fancyFile;
    public string loadFile;

	public string nameFile;
	public string portraitFile;

	public List<GameLevel> levelList;
	public List<ShopPropData> propList;
	public List<ShopCashData> cashList;
	public List<ShopJewelData> jewelList;
	public List<FancyData> fancyList;
	public List<SurvivalData> survivalList;
    public List<LoadRewardData> loadList;
	
	public List<string> nameList;
	public List<string> portraitList;
	
	
	public void OnUpdate()
	{
	}
}
