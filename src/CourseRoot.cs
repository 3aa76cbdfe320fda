/*
 * Scene controller for the course levels. Start builds one state object per State value, all
 * sharing this root, and starts in Course1. It also sets global game flags and the combo cell
 * time, and stores each ball's starting position. Update then drives the state machine every
 * frame. The static gInstance lets states reach the root; it is reset, and the event manager
 * cleared, when the component is disabled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using KxTool;

public class CourseRoot : MonoBehaviour
{
	public enum State
	{
		Course1,
		Course2,
		Course3,
		Course4,
		Course5
	}

	private KxStateMachine<CourseRoot> mStateMachine;

	private Dictionary<State, KxState<CourseRoot>> mStates;

	public GameHandle mHandle;

	public GameObject mMagnet;

	public GameObject mUINext;

	public GameObject mBasket;

	public UILabel mUIGoalin;

	public UILabel mUIComb;

	public float mPowerAdd;

	public float mPowerReduce;

	public float mPowerMax;

	/// <summary>
	/// Number of opening balls in Course2 during which misses are counted.
	/// </summary>
	public int mCombX;

	/// <summary>
	/// Ball count in Course2 from which a combo still at zero forces a retry.
	/// </summary>
	public int mCombY;

	/// <summary>
	/// Combo that completes Course2.
	/// </summary>
	public int mCombZ;

	/// <summary>
	/// Misses within the first mCombX balls that force a retry in Course2.
	/// </summary>
	public int mCombM;

	/// <summary>
	/// Copied to GameComb.cellTime in Start.
	/// </summary>
	public float mCombN;

	public GameShoot mShoot;

	public List<GameObject> mPropPres;

	public List<GameObject> mCourseDescs;

	public List<GameObject> mBalls;

	/// <summary>
	/// Last state passed to ChangeState that had a registered object.
	/// </summary>
	public State mState;

	public bool mIsFinish;

	public static CourseRoot gInstance = null;

	/// <summary>
	/// Start positions captured once in Start, in the same order as mBalls.
	/// </summary>
	private List<Vector3> mBallPositions;

	private void Start()
	{
		CourseRoot.gInstance = this;
		this.mStateMachine = new KxStateMachine<CourseRoot>(this);
		this.mStates = new Dictionary<State, KxState<CourseRoot>>();
		// Overwrites any mShoot assigned in the inspector; the states use this instance.
		this.mShoot = new GameShootCourse(this.mHandle);
		this.mStates.Add(CourseRoot.State.Course1, new Course1State(this));
		this.mStates.Add(CourseRoot.State.Course2, new Course2State(this));
		this.mStates.Add(CourseRoot.State.Course3, new Course3State(this));
		this.mStates.Add(CourseRoot.State.Course4, new Course4State(this));
		this.mStates.Add(CourseRoot.State.Course5, new Course5State(this));
		this.ChangeState(CourseRoot.State.Course1);
		KxEventManager.Instance.Send(UserEventId.Game_Arcade_Start);
		KxEventManager.Instance.Add(UserEventId.Prop_Magnet, this.OnProp_Magnet);
		GameComb.gInstance.cellTime = this.mCombN;
		GameCommon.gIsPlaying = true;
		GameCommon.gDifficulty = 1f;
		GameCommon.gIsFirstArcade.Set(true);
		GameCommon.gIsFirstSurvival.Set(true);
		// Enum.Parse throws ArgumentException if the loaded scene name is not a GameLevelType
		// member.
		GameCommon.gCurrentLevel = (GameLevelType)Enum.Parse(typeof(GameLevelType), Application.loadedLevelName);
		this.mBallPositions = new List<Vector3>();
		foreach (GameObject current in this.mBalls)
		{
			this.mBallPositions.Add(current.transform.position);
		}
	}

	private void OnDisable()
	{
		KxEventManager.Instance.Clear();
		CourseRoot.gInstance = null;
	}

	private void Update()
	{
		if (this.mStateMachine != null)
		{
			this.mStateMachine.Update();
		}
		// In Unity, Escape is also the Android back key; it opens the exit dialog in any state.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_ExitCourse, null);
		}
	}

	public void ChangeState(State state)
	{
		if (this.mStates.ContainsKey(state))
		{
			this.mState = state;
			this.mStateMachine.ChangeState(this.mStates[state]);
		}
	}

	private void OnProp_Magnet(params object[] args)
	{
		KxMath.ToActive(this.mMagnet, (bool)args[0]);
	}

	public void ResetBall()
	{
		int index = 0;
		foreach (GameObject current in this.mBalls)
		{
			// The index follows list order, so mBalls must not gain entries after Start or the
			// lookup goes out of range.
			current.transform.position = this.mBallPositions[index++];
		}
	}
}
