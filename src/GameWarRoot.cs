/*
 * Scene root for the war mode, kept as a single global instance. It holds the camera, the two
 * players' handles and UI, the clock and the sounds, and drives a KxMonoStateMachine every frame.
 * State components register themselves in a State-keyed table from their own Start methods, and
 * ChangeState ignores any key not registered. Awake resets shared player and game globals, and
 * disabling clears all event listeners and the global reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using KxTool;

public class GameWarRoot : MonoBehaviour 
{
	public static GameWarRoot gInstance = null;

	[Serializable]
	public class WarPlayer
	{
		public GameHandle handle;

		public GameObject uiPause;
		public GameObject uiInfo;
		public UILabel uiScore;
	}




	public enum State
	{
		Wait = 0,
		Start,
		Level,
		Play,
		Account,
		Revive,
	}

	public Camera mMainCamera;

	public WarPlayer mPlayer1;
	public WarPlayer mPlayer2;

	public UIxClock mClock;
	public GameSoundPre mSounds;
	

	private KxMonoStateMachine<GameWarRoot> mStateMachine = null;
	private Dictionary<State, KxMonoState<GameWarRoot>> mStates = null;

	void Awake()
	{
		mStateMachine = new KxMonoStateMachine<GameWarRoot> (this);

		GameWarRoot.gInstance = this;

		KxMath.gIsLoading = false;
		
		GameCommon.gIsPlaying = true;
		GameCommon.gCurrentLevel = (GameLevelType)GameLevelType.Parse (typeof(GameLevelType), Application.loadedLevelName);


		GamePlayer.main.gainPower = 0;
		GamePlayer.main.gainComb = 0;
		GamePlayer.main.gainLevel = 0;
		GamePlayer.main.gainScore = 0;
		GamePlayer.main.gainCoin = 0;
	}

	void Start()
	{
		
	}

	void Update()
	{
		if (null != mStateMachine) 
		{
			mStateMachine.Update ();
		}

		if (Input.GetKeyUp (KeyCode.Escape))
		{
			UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_ExitWar);
		}
	}

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
		KxEventManager.Instance.Clear ();

		GameWarRoot.gInstance = null;
	}

	//time scale
	public void Play()
	{
		Time.timeScale = 1.0f;
		KxEventManager.Instance.Send (UserEventId.Game_Arcade_Pause, false);
	}

	public void Pause()
	{
		// Pause uses a near-zero scale rather than zero; both Pause and Play broadcast
		// Game_Arcade_Pause with the new paused flag.
		Time.timeScale = 0.0001f;
		KxEventManager.Instance.Send (UserEventId.Game_Arcade_Pause, true);
	}

	public void ChangeState(State state)
	{
		// mStates is created only when the first state registers, so this needs a registration to
		// have happened first.
		if (mStates.ContainsKey (state))
		{
			mStateMachine.ChangeState (mStates [state]);
		}
	}
	
	public void Add(State key, KxMonoState<GameWarRoot> value)
	{
		if (null == mStates) 
		{
			mStates = new Dictionary<State, KxMonoState<GameWarRoot>>();
		}
		
		if (!mStates.ContainsKey (key)) 
		{
			mStates.Add (key, value);
		}
	}
	
	/// <summary>
	/// Unlike Add, SetState also makes a newly keyed value the machine's current state;
	/// GameWarStartState registers this way. A repeated key changes nothing.
	/// </summary>
	public void SetState(State key, KxMonoState<GameWarRoot> value)
	{
		if (null == mStates) 
		{
			mStates = new Dictionary<State, KxMonoState<GameWarRoot>>();
		}
		
		if (!mStates.ContainsKey (key)) 
		{
			mStateMachine.SetCurrentState (value);
			mStates.Add (key, value);
		}
	}
}
