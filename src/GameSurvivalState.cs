/*
 * Runs survival play on top of the GamePlayState base. Each frame it adds to the elapsed time and
 * asks GameData for the SurvivalData row for that time, then spawns Bombball prefabs until that
 * row's count is reached. Bomb and heart events are registered in Enter and removed in Exit. They
 * lower or raise a life counter clamped to 0..3, and reaching zero while in Play switches to
 * Revive. Revive opens the revive dialog while revives remain and otherwise goes to Account, and
 * OnRevive returns to Play with full lives.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSurvivalState : GamePlayState
{
	private float mElapseTime = 0;

	private GameObject mPreBallBomb = null;

	public GameSurvivalState () 
	{
		
	}

	public override void Enter (GameRoot root)
	{
		mElapseTime = 0;

		// Lives start at 3 and both bomb counters at zero, so the first UpdateBomb spawns the
		// first row's full count.
		GamePlayer.main.gainLife = 3;
		GamePlayer.main.gainBomb = 0;
		GamePlayer.main.gainBombMax = 0;

		base.Enter (root);

		KxEventManager.Instance.Add (UserEventId.Effect_Bomb, OnBomb);
		KxEventManager.Instance.Add (UserEventId.Effect_Ball_AddHeart, OnProp_Drug);

		root.SetLife (GamePlayer.main.gainLife);
		BrushProp ();

		// The prefab is loaded on the first Enter and reused on later ones.
		if (!mPreBallBomb) 
		{
			mPreBallBomb = Resources.Load ("Bombball") as GameObject;
		}

		UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Prop);
	}

	public override bool OnStatePlay (GameRoot root)
	{
		mShoot.Execute ();
		GameComb.gInstance.Execute ();

		// Power is half the combo, capped at 30: a combo of 40 gives 20, and a combo of 80 gives
		// 30.
		GamePlayer.main.gainPower = Mathf.Min (GamePlayer.main.gainComb * 0.5f, 30);
		mElapseTime += Time.deltaTime;

		UpdateBomb(root);
		UpdateBrushProp (root);

		return true;
	}

	public override bool OnStateRevive (GameRoot root)
	{
		// Revives are offered while gReviveCount is below the number of entries in root.mRevives.
		if (GameCommon.gReviveCount < root.mRevives.Count) 
		{
			mShoot.Exit ();
			UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Revive);
		} 
		else 
		{
			root.ChangeState (GameRoot.State.Account);
		}

		return true;
	}

	public override void Exit (GameRoot root)
	{
		base.Exit (root);
		KxEventManager.Instance.Remove (UserEventId.Effect_Bomb, OnBomb);
		KxEventManager.Instance.Remove (UserEventId.Effect_Ball_AddHeart, OnProp_Drug);

		UIxEventMachine.gInstance.Close (UIxWindowID.Dialog_Prop);
	}

	private void UpdateBomb(GameRoot root)
	{
		SurvivalData data = GameData.gInstance.GetSurvival (mElapseTime);

		if (null != data)
		{
			// Spawns only when the row's count exceeds the bombs still counted, topping up the
			// difference: a count of 5 with 3 counted spawns 2. OnBomb decrements gainBomb, so
			// detonated bombs are replaced here.
			if (data.count > GamePlayer.main.gainBomb) 
			{
				GameCommon.gBallTime = data.timeCell;

				for (int i = 0, count = data.count - GamePlayer.main.gainBomb; i < count; ++i) 
				{
					GameObject.Instantiate (mPreBallBomb);
				}

				GamePlayer.main.gainBomb = data.count;
				GamePlayer.main.gainBombMax = data.count;
			}
		}
	}

	//bomb!!!
	private void OnBomb(params object[] args)
	{
		GamePlayer.main.gainLife--;
		GamePlayer.main.gainLife = Mathf.Clamp (GamePlayer.main.gainLife, 0, 3);
		GamePlayer.main.gainBomb--;
		GameRoot.gInstance.mUILive.SetNum (GamePlayer.main.gainLife);

		// Only a Play state switches to Revive, so several bombs landing at once raise the
		// dialog once.
		if (0 >= GamePlayer.main.gainLife && State.Play == mState) {
			ChangeState (State.Revive);
		}
	}

	public override void OnRevive (params object[] args)
	{
		ChangeState (State.Play);

		GamePlayer.main.gainLife = 3;
		GameRoot.gInstance.SetLife (GamePlayer.main.gainLife);
	}

	//add life
	private void OnProp_Drug(params object[] args)
	{
		GamePlayer.main.gainLife++;
		GamePlayer.main.gainLife = Mathf.Clamp (GamePlayer.main.gainLife, 0, 3);
		GameRoot.gInstance.SetLife (GamePlayer.main.gainLife);
	}

	public override void BrushProp ()
	{
		// At full lives the prop is drawn with argument 3, otherwise with no argument; the chosen
		// id is kept in mBrushId.
		if (3 == GamePlayer.main.gainLife) 
		{
			mBrushId = GameData.gInstance.GetRandomProp (3);
			BrushProp (mBrushId);
		} 
		else 
		{
			mBrushId = GameData.gInstance.GetRandomProp ();
			BrushProp (mBrushId);
		}
	}
}
