/*
 * Waiting state registered with GameRoot as Wait. Entering it sets the player level to -1, zeroes
 * score, combo, power and the revive count, and fades the start music in. Execute moves to Start
 * once isStart is set, and leaving fades the music out.
 */
using UnityEngine;

/// <summary>
/// Game wait state.
/// </summary>
public class GameWaitState : GameState 
{
	/// <summary>
	/// Set from outside; Execute clears it before changing state, so each set causes one
	/// transition.
	/// </summary>
	public bool isStart = false;

	void Start()
	{
		if (GameRoot.gInstance) 
		{
			GameRoot.gInstance.SetState (GameRoot.State.Wait, this);
		}
	}

	public override void Enter (GameRoot root)
	{
		GamePlayer.main.gainLevel = -1;
		GamePlayer.main.gainScore = 0;
		GamePlayer.main.gainComb = 0;
		GamePlayer.main.gainPower = 0;
		GamePlayer.main.gainCombMax = 0;

		GameCommon.gReviveCount = 0;

		//music
		if (root.mSounds.MusicStart) 
		{
			root.mSounds.MusicStart.Playing (0.5f);
		}
	}

	public override void Execute (GameRoot root)
	{
		if (isStart)
		{
			isStart = false;
			GameRoot.gInstance.ChangeState (GameRoot.State.Start);
		}
	}

	public override void Exit (GameRoot root)
	{
		//music
		if (root.mSounds.MusicStart) 
		{
			root.mSounds.MusicStart.Stoping (0.5f);
		}
	}
}
