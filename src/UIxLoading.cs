/*
 * Shows one randomly chosen object from uiList, hides the rest, and then reseeds Unity's random
 * generator.
 */
using UnityEngine;
using System.Collections.Generic;
using KxTool;

public class UIxLoading : MonoBehaviour {

	public List<GameObject> uiList;

	void Start () {
		int value = (int)(Random.value * uiList.Count);
		Random.seed = KxMath.GetRandomSeed();
		foreach(GameObject go in uiList){
			KxMath.ToActive(go,false);
		}
		// Random.value can be exactly 1, which gives an index equal to Count.
		if(value < uiList.Count){
			KxMath.ToActive(uiList[value],true);
		}
	}
}
