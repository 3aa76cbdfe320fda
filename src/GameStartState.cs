/*
 * Start state of the game root: it registers itself under State.Start, resets the player's gains
 * and shows level 0 on entry, opens the big start dialog for the current mode after delayTime, and
 * fades the start music on exit.
 */
using UnityEngine;

public class GameStartState : GameState
{
	public float delayTime = 1f;
	float elapseTime;
	bool isFirst;

	void Start()
	{
		if (GameRoot.gInstance)
		GameRoot.gInstance.Add(GameRoot.State.Start, this);
	}
	
	public override void Enter(GameRoot root)
	{
		elapseTime = 0f;
		isFirst = true;
		GamePlayer.main.gainLevel = 0;
		GamePlayer.main.gainComb = 0;
		GamePlayer.main.gainPower = 0;
		GamePlayer.main.gainScore = 0;
		GamePlayer.main.gainCoin = 0;
		root.SetCoin (GamePlayer.main.gainCoin);
		LevelData level = GameData.gInstance.GetLevel(GamePlayer.main.gainLevel);
		if (level != null)
		{
			root.SetScore(level.target);
			root.SetTarget(level.target);
			root.SetClock(level.timeCell);
			root.SetLevel(level.name);
			root.SetScoreAll(GamePlayer.main.gainScore);
			root.SetLife(3);
		}
		KxTool.KxMath.ToActive(root.mDialogScore, true);
	}
	
	public override void Execute(GameRoot root)
	{
		// The dialog opens once per entry; isFirst stays false until Enter runs again.
		if (isFirst)
		{
			if (elapseTime < delayTime)
			{
				elapseTime += Time.deltaTime;
			}
			else
			{
				isFirst = false;
				elapseTime = 0f;
				if (GameCommon.gCurrentLevel == GameLevelType.Arcade)
				{
					UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Start_Big_Arcade);
				}
				else if (GameCommon.gCurrentLevel == GameLevelType.Survival)
				{
					UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Start_Big_Survival);
				}
				else
				{
					// Any mode other than Arcade or Survival gets the Fancy dialog.
					UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Start_Big_Fancy);
				}
			}
		}
	}
	
	public override void Exit(GameRoot root)
	{
		if (root.mSounds.MusicStart)
		{
			root.mSounds.MusicStart.Stoping(0.5f);
		}
	}
}
