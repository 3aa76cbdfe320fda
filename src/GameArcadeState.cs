/*
 * Runs the arcade mode on top of GamePlayState: each play frame it spawns reward props on a timer,
 * releases queued coin balls and moves to the next level once the score reaches the target. Enter
 * subscribes two event handlers that Exit removes again. OnReward switches the shared Reward flag
 * on or off, spawning coins and pausing the combo timer when it turns on. OnRewardAddBall queues
 * delayed coins, and CreateCoin spawns them only while that flag is still set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using KxTool;

public class GameArcadeState : GamePlayState
{
	/// <summary>
	/// Delayed coin: it adds up frame time, and once more than cell seconds have passed it spawns
	/// one coin through the owning state and returns false so the caller drops it.
	/// </summary>
	public class RewardBall
	{
		private float time;
		private float cell;
		
		public RewardBall(float _cell)
		{
			time = 0f;
			cell = _cell;
		}
		
		public bool Update(GameArcadeState root)
		{
			time += Time.deltaTime;
			if(time > cell)
			{
				root.CreateCoin();
				return false;
			}
			return true;
		}
	}
	
	public float mSurplus;
	
	private float mRewardTime;
	private int mRewardCount;
	private bool mRewardIsBrush;
	private GameObject mPreBallCoin;
	private List<RewardBall> mRewardBallList = new List<RewardBall>();
	
	public GameArcadeState() { }
	
	public override void Enter(GameRoot root) 
	{
		base.Enter(root);
		BrushProp(0);
		mRewardTime = 0f;
		mRewardCount = 0;
		mRewardIsBrush = false;
		mRewardBallList.Clear();
		
		KxEventManager.Instance.Add(UserEventId.Effect_Ball_Reward, OnReward);
		KxEventManager.Instance.Add(UserEventId.Prop_AddCoinBall, OnRewardAddBall);
		
		UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Prop);
		GameCommon.gIsProping[GamePropType.Reward] = false;
	}
	
	public override bool OnStatePlay(GameRoot root)
	{
		if(base.OnStatePlay(root))
		{
			UpdateBrushProp(root);
			
			// At most one expired ball is removed per frame, and the break is required because
			// removing from a list inside its foreach would invalidate the enumerator.
			foreach(RewardBall reward in mRewardBallList)
			{
				if(!reward.Update(this))
				{
					mRewardBallList.Remove(reward);
					break;
				}
			}
			
			if(GamePlayer.main.gainScore >= GamePlayer.main.targetScore)
			{
				// Leftover clock time is paid out as coins, truncated: 10 seconds with mSurplus
				// 0.5 gives 5 coins.
				GamePlayer.main.gainCoin += (int)(root.mUIClock.maxTime * mSurplus);
				NextLevel(root);
			}
			return true;
		}
		return false;
	}
	
	public override bool OnStateRevive(GameRoot root)
	{
		// mIsFirst makes this branch run once; a revive dialog is offered while the revives used
		// are below the configured count, otherwise the game goes to the account state.
		if(mIsFirst)
		{
			mIsFirst = false;
			if(GameCommon.gReviveCount < root.mRevives.Count)
			{
				mShoot.Exit();
				UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Revive);
			}
			else
			{
				root.ChangeState(GameRoot.State.Account);
			}
		}
		return true;
	}
	
	public override void Exit(GameRoot root)
	{
		base.Exit(root);
		KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Reward, OnReward);
		KxEventManager.Instance.Remove(UserEventId.Prop_AddCoinBall, OnRewardAddBall);
		UIxEventMachine.gInstance.Close(UIxWindowID.Dialog_Prop);
	}
	
	private void OnReward(params object[] args)
	{
		GameCommon.gIsProping[GamePropType.Reward] = (bool)args[0];
		if(GameCommon.gIsProping[GamePropType.Reward])
		{
			for(int i=0; i<8; i++)
			{
				CreateCoin();
			}
			GameComb.gInstance.Pause();
		}
		else
		{
			// Ending the reward period resumes combo checks after 2 seconds and discards coins
			// still queued.
			GameComb.gInstance.Delay(2f);
			mRewardBallList.Clear();
		}
	}
	
	private void OnRewardAddBall(params object[] args)
	{
		if(GameCommon.gIsProping[GamePropType.Reward])
		{
			mRewardBallList.Add(new RewardBall(0.5f));
		}
	}
	
	public override void OnRevive(params object[] args)
	{
		// Clearing mRewardIsBrush lets the low-time reward chance fire again after a revive.
		GameRoot.gInstance.mUIClock.SetTime(30f);
		mRewardIsBrush = false;
		ChangeState(State.Play);
	}
	
	private void NextLevel(GameRoot root)
	{
		GameData data = GameData.gInstance;
		GamePlayer main = GamePlayer.main;
		
		// The level counter is incremented before the lookup, so a missing entry past the last
		// level ends the run.
		LevelData levelData = data.GetLevel(++main.gainLevel);
		if(levelData != null)
		{
			GamePlayer.main.targetScore += levelData.target;
			
			root.SetScore(GamePlayer.main.targetScore - GamePlayer.main.gainScore);
			root.SetScoreAll(GamePlayer.main.gainScore);
			root.SetClock(levelData.timeCell);
			root.SetLevel(levelData.name);
			root.SetTarget(GamePlayer.main.targetScore);
			root.SetCoin(GamePlayer.main.gainCoin);
			if(root.mAnimation)
			{
				root.mAnimation[levelData.animation].speed = levelData.animationSpeed;
				if(!root.mAnimation.isPlaying)
				{
					root.mAnimation.Play();
				}
			}
			
			UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Start_Little);
		}
		else
		{
			root.ChangeState(GameRoot.State.Account);
		}
	}
	
	public override void UpdateBrushProp(GameRoot root)
	{
		base.UpdateBrushProp(root);
		
		// Reward prop schedule: first after 60 seconds, the second 90 seconds later, then every
		// 150 seconds; the timer only advances on frames where nothing spawned.
		if(mRewardTime >= 60f && mRewardCount == 0)
		{
			mRewardTime = 0f;
			mRewardCount += 1;
			Instantiate( root.mPropPres[5] );
		}
		else if(mRewardTime >= 90f && mRewardCount == 1)
		{
			mRewardTime = 0f;
			mRewardCount += 1;
			Instantiate( root.mPropPres[5] );
		}
		else if(mRewardTime >= 150f)
		{
			mRewardTime = 0f;
			mRewardCount += 1;
			Instantiate( root.mPropPres[5] );
		}
		else
		{
			mRewardTime += Time.deltaTime;
		}
		
		if(!mRewardIsBrush && !GameCommon.gIsProping[GamePropType.Reward] && root.mUIClock.maxTime < 3f)
		{
			mRewardIsBrush = true;
			// Range(0,100) yields 0 to 99, so values 0 to 60 give a 61 percent chance; this check
			// runs once until mRewardIsBrush is cleared.
			if(UnityEngine.Random.Range(0,100) <= 60)
			{
				mRewardTime = 0f;
				mRewardCount += 1;
				Instantiate( root.mPropPres[5] );
			}
		}
	}
	
	public void CreateCoin()
	{
		if(!mPreBallCoin)
		{
			mPreBallCoin = Resources.Load("ToolBasketballGold") as GameObject;
		}
		if(mPreBallCoin && GameCommon.gIsProping[GamePropType.Reward])
		{
			Instantiate(mPreBallCoin);
		}
	}
}
