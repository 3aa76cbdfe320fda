/*
 * End-of-match state for the two-player war mode. On entering, it fades game music out and start
 * music in, broadcasts Game_Arcade_End, opens the war account dialog and forces a garbage
 * collection.
 */
using UnityEngine;
using System;

/// <summary>
/// Game war account state.
/// </summary>
public class GameWarAccountState : KxMonoState<GameWarRoot> 
{
	void Start()
	{
		if (GameWarRoot.gInstance) 
		{
			// Add ignores a key that is already registered.
			GameWarRoot.gInstance.Add (GameWarRoot.State.Account, this);
		}
	}

	public override void Enter (GameWarRoot root)
	{	
		if (root.mSounds.MusicStart) 
		{
			root.mSounds.MusicStart.Playing (0.5f);
		}

		if (root.mSounds.MusicGame) 
		{
			root.mSounds.MusicGame.Stoping (0.5f);
		}

		KxEventManager.Instance.Send (UserEventId.Game_Arcade_End);

		UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Account_War);

		System.GC.Collect();
	}

	public override void Execute (GameWarRoot root)
	{
		
	}

	public override void Exit (GameWarRoot root)
	{
		
	}

}
