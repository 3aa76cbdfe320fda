/*
 * Shows the saved quake setting on start and flips it on each click, then re-reads it for display.
 */
using UnityEngine;

public class UIxCheckQuake : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		GetComponent<UICheckbox>().isChecked = GameCommon.gIsQuake.Get();
	}

	
	void OnClick()
	{
		GameCommon.gIsQuake.Set(!GameCommon.gIsQuake.Get());

		GetComponent<UICheckbox>().isChecked = GameCommon.gIsQuake.Get();
	}
}
