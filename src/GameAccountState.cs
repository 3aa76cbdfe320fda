/*
 * Settles a finished game. Start registers the component with GameRoot as the Account state. On
 * entry it pays out coins, switches the music, stores score and bomb records per scene name, and
 * opens the result dialog that suits the level type.
 */
using KxTool;
using UnityEngine;

public class GameAccountState : GameState
{
	private void Start()
	{
		if (GameRoot.gInstance)
		{
			GameRoot.gInstance.Add(GameRoot.State.Account, this);
		}
	}

	public override void Enter(GameRoot root)
	{
		root.Play();
		if (GameCommon.gCurrentLevel != GameLevelType.Arcade && GameCommon.gCurrentLevel != GameLevelType.war)
		{
			// Outside Arcade and war, half the score becomes bonus coins, truncated: a score of
			// 301 adds 150.
			GamePlayer.main.gainCoin += (int)(GamePlayer.main.gainScore * 0.5f);
		}
		GamePlayer.main.userCoin += GamePlayer.main.gainCoin;
		if (root.mSounds.MusicStart)
		{
			root.mSounds.MusicStart.Playing(0.5f);
		}
		if (root.mSounds.MusicGame)
		{
			root.mSounds.MusicGame.Stoping(0.5f);
		}
		// Only a strictly higher score sets a new record; a tie leaves gIsRecord false.
		if (GamePlayer.main.gainScore > GamePlayer.GetMaxScore(Application.loadedLevelName))
		{
			GamePlayer.SetMaxScore(Application.loadedLevelName, GamePlayer.main.gainScore);
			GameCommon.gIsRecord = true;
		}
		else
		{
			GameCommon.gIsRecord = false;
		}
		if (GamePlayer.main.gainBombMax > GamePlayer.GetMaxBomb(Application.loadedLevelName))
		{
			GamePlayer.SetMaxBomb(Application.loadedLevelName, GamePlayer.main.gainBombMax);
		}
		KxMath.ToActive(root.mDialogScore, false);
		KxEventManager.Instance.Send(UserEventId.Game_Arcade_End);
		if (GameCommon.gCurrentLevel == GameLevelType.Arcade || GameCommon.gCurrentLevel == GameLevelType.Survival)
		{
			// The PlayerPrefs key persists, so the player info dialog appears only on the first
			// Arcade or Survival result.
			if (!PlayerPrefs.HasKey("FirstSetName"))
			{
				PlayerPrefs.SetString("FirstSetName", "True");
				UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_PlayerInfo, null);
			}
			else
			{
				UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Account, null);
			}
		}
		else
		{
			UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Account_Fancy, null);
		}
	}

	public override void Execute(GameRoot root)
	{
	}

	public override void Exit(GameRoot root)
	{
	}
}
