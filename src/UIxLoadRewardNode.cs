/*
 * Day node that tints every child widget gray when disabled; enabling it changes nothing.
 */
using UnityEngine;

public class UIxLoadRewardNode : MonoBehaviour {

	void Start () {
	
	}

	public void SetEnable(bool value){
		if(!value){
			UIWidget[] ws = GetComponentsInChildren<UIWidget>();
			foreach(UIWidget w in ws){
				w.color = Color.gray;
			}
		}
	}
}
