/*
 * Countdown into a war match, registered as the initial state. Entering resets the main player's
 * counters and sets the clock to 30, and once delayTime has passed the big start dialog opens a
 * single time. Leaving starts the game music.
 */
using UnityEngine;

/// <summary>
/// Game war start state.
/// </summary>
public class GameWarStartState : KxMonoState<GameWarRoot> 
{
	public float delayTime = 1.0f;

	private float elapseTime = 0;
	private bool isFirst = false;

	void Start()
	{
		if (GameWarRoot.gInstance) 
		{
			GameWarRoot.gInstance.SetState (GameWarRoot.State.Start, this);
		}
	}

	public override void Enter (GameWarRoot root)
	{
		GamePlayer.main.gainPower = 0;
		GamePlayer.main.gainComb = 0;
		GamePlayer.main.gainLevel = 0;
		GamePlayer.main.gainScore = 0;
		GamePlayer.main.gainCoin = 0;
		elapseTime = 0;
		isFirst = true;

		if (root.mClock) 
		{
			root.mClock.SetTime (30);
		}
	}

	public override void Execute (GameWarRoot root)
	{
		if (isFirst)
		{
			// Time accrues until it reaches delayTime: with 1.0 and 0.3-second frames, elapsed
			// goes 0.3, 0.6, 0.9, 1.2, and the dialog opens on the fifth frame.
			if (elapseTime < delayTime) 
			{
				elapseTime += Time.deltaTime;
			}
			else
			{
				isFirst = false;
				elapseTime = 0;
				UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Start_Big_War);
			}
		}
	}

	public override void Exit (GameWarRoot root)
	{
		if (root.mSounds.MusicGame) 
		{
			root.mSounds.MusicGame.Playing (0.5f);
		}
	}
}
