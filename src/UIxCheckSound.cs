/*
 * Toggles the saved sound setting. UpdateSound mirrors it on the checkbox and mutes or unmutes all
 * audio through the global AudioListener volume, both at start and on click.
 */
using UnityEngine;

public class UIxCheckSound : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		UpdateSound();
	}

	
	void OnClick()
	{
		GameCommon.gIsSound.Set(!GameCommon.gIsSound.Get());
		UpdateSound();
	}

	void UpdateSound()
	{
		GetComponent<UICheckbox>().isChecked = GameCommon.gIsSound.Get();

		if (GameCommon.gIsSound.Get())
		{
			AudioListener.volume = 1;
		}
		else
		{
			AudioListener.volume = 0;
		}
	}
}
