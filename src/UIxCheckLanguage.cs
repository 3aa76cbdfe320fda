/*
 * Acts as a radio-style language checkbox. A click stores this language, then refreshes this box
 * and every peer in otherList, so only boxes matching the stored language stay checked.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIxCheckLanguage : MonoBehaviour
{
	public GameLanguageType language ;



	UICheckbox checkBox = null;

	public List<UIxCheckLanguage> otherList = null;
	// Use this for initialization
	void Start ()
	{
		checkBox = GetComponent<UICheckbox>();

		if (checkBox)
		{
			checkBox.isChecked = (GameCommon.gLanguage.Get() == language);
		}
	}

	
	void OnClick()
	{
		GameCommon.gLanguage.Set(language);
		UpdateUI();


		// The language is already saved before the peers are refreshed, and otherList has to be
		// assigned for this loop to run.
		foreach (UIxCheckLanguage node in otherList)
		{
			node.UpdateUI();
		}
	}


	public void UpdateUI()
	{
		if (checkBox)
		{
			checkBox.isChecked = (GameCommon.gLanguage.Get() == language);
		}
	}
}
