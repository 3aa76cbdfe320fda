/*
 * Plays a two-player war match. Enter creates or re-enters one touch-shooting state per player,
 * sets the clock to 60, zeroes both scores and labels, shows each player's pause and info UI, and
 * listens for Goalin. Each frame the clock is ticked first, and once it reports done, control
 * moves to Account before either shooter runs. Goal events credit a player by the goal object's
 * layer and are forwarded as Effect_Goalin. Exit hides that UI, drops the listener and exits both
 * shooters.
 */
using UnityEngine;
using KxTool;

/// <summary>
/// Game war play state.
/// </summary>
public class GameWarPlayState : KxMonoState<GameWarRoot> 
{
	protected GameWarShootState mShoot1 = null;
	protected GameWarShootState mShoot2 = null;

	protected AnimationState mState;

	void Start()
	{
		if (GameWarRoot.gInstance) 
		{
			GameWarRoot.gInstance.Add (GameWarRoot.State.Play, this);
		}
	}

	public override void Enter (GameWarRoot root)
	{
		// Shooters are built on the first Enter and reused in later matches; each is bound to its
		// player's handle and the shared main camera.
		if (null != mShoot1)
		{
			mShoot1.Enter (root);
		}
		else
		{
			mShoot1 = new GameWarShootState (root.mPlayer1.handle, root.mMainCamera);
			mShoot1.Enter (root);
		}

		if (null != mShoot2) 
		{
			mShoot2.Enter (root);
		}
		else
		{
			mShoot2 = new GameWarShootState (root.mPlayer2.handle, root.mMainCamera);
			mShoot2.Enter (root);
		}

		if (root.mClock)
		{
			root.mClock.SetTime (60);
		}

		root.mPlayer1.uiScore.text = "000";
		root.mPlayer2.uiScore.text = "000";

		GamePlayer.Get (0).gainScore = 0;
		GamePlayer.Get (1).gainScore = 0;

		GamePlugin.gInstance.CollectStartLevel (Application.loadedLevelName);

		KxMath.ToActive (root.mPlayer1.uiPause, true);
		KxMath.ToActive (root.mPlayer2.uiPause, true);
		KxMath.ToActive (root.mPlayer1.uiInfo, true);
		KxMath.ToActive (root.mPlayer2.uiInfo, true);


		KxEventManager.Instance.Add (UserEventId.Goalin, OnGoalin);
		KxEventManager.Instance.Send (UserEventId.Game_Arcade_Start);
	}

	public override void Execute (GameWarRoot root)
	{
		// UpdateTime returning false ends the match, and the return skips shooting for that frame.
		if (!root.mClock.UpdateTime ())
		{
			GameWarRoot.gInstance.ChangeState (GameWarRoot.State.Account);

			return;
		}

		if (null != mShoot1)
		{
			mShoot1.Execute (root);
		}

		if (null != mShoot2)
		{
			mShoot2.Execute (root);
		}
	}

	public override void Exit (GameWarRoot root)
	{
		if (null != mShoot1)
		{
			mShoot1.Exit (root);
		}

		if (null != mShoot2)
		{
			mShoot2.Exit (root);
		}

		KxMath.ToActive (root.mPlayer1.uiPause, false);
		KxMath.ToActive (root.mPlayer2.uiPause, false);
		KxMath.ToActive (root.mPlayer1.uiInfo, false);
		KxMath.ToActive (root.mPlayer2.uiInfo, false);

		KxEventManager.Instance.Remove (UserEventId.Goalin, OnGoalin);

		GamePlugin.gInstance.CollectFinishLevel (Application.loadedLevelName);
	}

	/// <summary>
	/// 进球
	/// </summary>
	/// <param name="args">Arguments.</param>
	private void OnGoalin(params object[] args)
	{
		// args[0] must be a GameObject or null; any other type makes the cast throw before the
		// effect event is sent.
		GameObject target = (GameObject)args [0];
		
		if (null != target) 
		{
			// Layer 9 scores for player 0 and layer 10 for player 1; any other layer scores
			// nothing.
			if (9 == target.layer) 
			{
				GamePlayer.Get(0).gainScore++;

				if (GameWarRoot.gInstance.mPlayer1.uiScore) 
				{
					GameWarRoot.gInstance.mPlayer1.uiScore.text = UIxTool.ToString (GamePlayer.Get (0).gainScore, 3);
				}
 			} 
			else if (10 == target.layer) 
			{
				GamePlayer.Get(1).gainScore++;

				if (GameWarRoot.gInstance.mPlayer2.uiScore) 
				{
					GameWarRoot.gInstance.mPlayer2.uiScore.text = UIxTool.ToString (GamePlayer.Get (1).gainScore, 3);
				}
			}
		}

		// Sent for every goal event, including a null target or one on an unscored layer.
		KxEventManager.Instance.Send (UserEventId.Effect_Goalin, args);
	}
}
