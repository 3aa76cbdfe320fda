/*
 * Marks play as active and sets the current level by parsing the loaded scene's name as a
 * GameLevelType; Escape opens the exit dialog.
 */
using UnityEngine;

/// <summary>
/// Game title.
/// </summary>
public class GameTitle : MonoBehaviour 
{
	void Start()
	{	
		GameCommon.gIsPlaying = true;
		GameCommon.gCurrentLevel = (GameLevelType)(GameLevelType.Parse (typeof(GameLevelType), Application.loadedLevelName));
	}

	void Update()
	{
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Exit);
		}
	}
}
