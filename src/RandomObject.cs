/*
 * Weighted random choice over a list of prefabs. Init sums the chances and must run again whenever
 * pres changes. GetRandom walks the list subtracting chances, and the indexer returns null for an
 * out-of-range index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using KxTool;

/// <summary>
/// 随机定义类
/// </summary>
[Serializable]
public class RandomObject
{
	[Serializable]
	public class Child
	{
		public float chance;
		public GameObject pre;
	}
	
	public List<Child> pres;
	private float allPercent;
	
	public void Init()
	{
		allPercent = 0f;
		foreach(Child obj in pres)
		{
			allPercent += obj.chance;
		}
	}
	
	public int GetRandom()
	{
		float temp = UnityEngine.Random.value * allPercent;
		for(int i=0; i<pres.Count; i++)
		{
			if(temp < pres[i].chance)
			{
				return i;
			}
			else
			{
				temp -= pres[i].chance;
			}
		}
		return 0;
	}
	
	public GameObject this[int index]
	{
		get
		{
			if(index >= 0 && index < pres.Count)
			{
				return pres[index].pre;
			}
			return null;
		}
	}
}
