/*
 * Drives one game scene. A per-scene singleton owns a state machine: states register themselves
 * through Add or SetState, ChangeState switches between them, and Update ticks the machine only
 * while play is active. Prop effects arrive as events from a shared event manager and change the
 * balls, the magnet object, the score scale or the coins. Public setters push score, time, lives
 * and coins to UI widgets and skip any widget left unassigned. Pause and Play toggle a global
 * playing flag, the time scale and a pause event, and the exit dialog and payment callback route
 * their results through the same events and the analytics plugin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KxTool;

public class GameRoot : MonoBehaviour
{
	delegate void OnEvent();

	public enum State
	{
		Wait, Start, Play, Account,
	}

	public GameHandle mHandle;
	public GameObject mButtonPause;
	public GameObject mDialogScore;
	public GameObject mMagnet;
	public GameObject mBasket;
	public UIxLive mUILive;
	public UIxTime mUIClock;
	public UILabel mUIScore;
	public UILabel mUILevel;
	public UILabel mUITarget;
	public KxUINumber mUIScoreAll;
	public KxUINumber mUICoin;
	public Animation mAnimation;
	public GameSoundPre mSounds;
	public List<GameObject> mPropPres;
	public List<int> mRevives;
	public float mPowerAdd;
	public float mPowerReduce;
	public float mPowerMax;

	KxMonoStateMachine<GameRoot> mStateMachine;
	/// <summary>
	/// Created lazily by Add or SetState, so ChangeState can only reach states registered through
	/// one of them.
	/// </summary>
	Dictionary<State, GameState> mStates;

	GameObject mPreBallAdd;
	GameObject mPreBallCoin;

	/// <summary>
	/// Set in Awake and cleared in OnDisable, so other code sees null once this scene's root is
	/// disabled.
	/// </summary>
	public static GameRoot gInstance = null;

	void Awake()
	{
		gInstance = this;
		mStateMachine = new KxMonoStateMachine<GameRoot>(this);
		KxTool.KxMath.gIsLoading = false;
		GameCommon.gIsPlaying = true;
		GameCommon.gIsExiting = false;
		GameCommon.gDifficulty = 0f;
		// The loaded scene's name must match a GameLevelType member exactly, or Enum.Parse throws
		// and the level type stays unset.
		GameCommon.gCurrentLevel = (GameLevelType)System.Enum.Parse(typeof(GameLevelType), Application.loadedLevelName);
	}

	void Start()
	{
		if (GameCommon.gCurrentLevel == GameLevelType.Arcade) {
			// A persistent first-time flag is cleared before its dialog opens, so the course-start
			// dialog shows once per mode and later runs open the prop shop instead.
			if (GameCommon.gIsFirstArcade.Get ()) {
				GameCommon.gIsFirstArcade.Set (false);
				UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Course5Start, null);
			} else {
				UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Shop_Prop, null);
			}
		}
		if (GameCommon.gCurrentLevel == GameLevelType.Survival) {
			if (GameCommon.gIsFirstSurvival.Get ()) {
				GameCommon.gIsFirstSurvival.Set (false);
				UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Course6Start, null);
			} else {
				UIxEventMachine.gInstance.Open (UIxWindowID.Dialog_Shop_Prop, null);
			}
		}
	}

	void OnEnable()
	{
		KxEventManager.Instance.Add(UserEventId.Prop_AddBall, OnProp_AddBall);
		KxEventManager.Instance.Add(UserEventId.Prop_Magnet, OnProp_Magnet);
		KxEventManager.Instance.Add(UserEventId.Prop_Rainbow, OnProp_RainBow);
		KxEventManager.Instance.Add(UserEventId.Effect_Ball_Gold, OnProp_Coin);
	}

	void OnDisable()
	{
		// Calls Clear on the shared manager rather than removing only the four handlers added in
		// OnEnable.
		KxEventManager.Instance.Clear();
		gInstance = null;
	}

	public void ChangeState(State state)
	{
		// Unregistered states are ignored, which leaves both gCurrentState and the machine
		// unchanged.
		if (mStates.ContainsKey(state))
		{
			GameCommon.gCurrentState = state;
			mStateMachine.ChangeState(mStates[state]);
		}
	}

	void Update()
	{
		if (GameCommon.gIsPlaying && !GameCommon.gIsExiting)
		{
			mStateMachine.Update();
		}

		// Key checks run even while paused, so Escape reopens the exit dialog and pauses again at
		// any time.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_ExitCourse, OnExit);
			Pause();
		}

		if (Input.GetKeyUp(KeyCode.S))
		{
			StartCoroutine(CaptureAndShare());
		}
	}

	void OnProp_AddBall(params object[] args)
	{
		if ((bool)args[0])
		{
			if (!mPreBallAdd)
			{
				mPreBallAdd = Resources.Load ("BasketballBlue") as GameObject;
			}
			if (mPreBallAdd)
			{
				// The integer Range excludes its upper bound, so two to four extra balls are
				// spawned.
				int count = Random.Range (2, 5);
				Random.seed = KxMath.GetRandomSeed();
				for (int i = 0; i < count; i++)
				{
					GameObject.Instantiate (mPreBallAdd);
				}
			}
		}
		else
		{
			// A false argument ends the prop, and the balls are removed by whoever listens for
			// Effect_DeleteBall.
			KxEventManager.Instance.Send(UserEventId.Effect_DeleteBall);
		}
	}

	void OnProp_Magnet(params object[] args)
	{
		KxTool.KxMath.ToActive(mMagnet, (bool)args[0]);
	}

	void OnProp_RainBow(params object[] args)
	{
		if ((bool)args[0])
		{
			GameCommon.gScoreScale = 2;
		}
		else
		{
			GameCommon.gScoreScale = 1;
		}
	}

	void OnProp_Coin(params object[] args)
	{
		// Each gold-ball event adds a flat 200 to the run's coin total before the counter is
		// refreshed.
		GamePlayer.main.gainCoin += 200;
		SetCoin(GamePlayer.main.gainCoin);
	}

	void OnProp_Init(params object[] args)
	{
	}

	public void Play()
	{
		GameCommon.gIsPlaying = true;
		Time.timeScale = 1f;

		KxEventManager.Instance.Send(UserEventId.Game_Arcade_Pause, false);
	}

	public void Pause()
	{
		GameCommon.gIsPlaying = false;
		// A very small time scale is used rather than zero, and gIsPlaying already stops the state
		// machine from ticking.
		Time.timeScale = 0.0001f;

		KxEventManager.Instance.Send(UserEventId.Game_Arcade_Pause, true);
	}

	public void Add(State key, GameState value)
	{
		if (mStates == null)
		{
			mStates = new Dictionary<State, GameState>();
		}
		if (!mStates.ContainsKey(key))
		{
			mStates.Add(key, value);
		}
	}

	public void SetState(State key, GameState value)
	{
		if (mStates == null)
		{
			mStates = new Dictionary<State, GameState>();
		}
		if (!mStates.ContainsKey(key))
		{
			// The machine's current state is replaced only when the key is new, so a duplicate key
			// leaves both the dictionary and the machine untouched.
			mStateMachine.SetCurrentState(value);
			mStates.Add(key, value);
		}
	}

	public void SetScore(int nb)
	{
		if (mUIScore)
		{
			// Scores cap at "999", and lower values are zero-padded to three digits, so 7 shows as
			// "007".
			if (nb >= 999)
			{
				mUIScore.text = "999";
			}
			else
			{
				mUIScore.text = nb.ToString("D3");
			}
		}
	}

	public void SetScoreAll(int nb)
	{
		if (mUIScoreAll)
		{
			mUIScoreAll.SetNumber(nb);
		}
	}

	public void SetTarget(int nb)
	{
		if (mUITarget)
		{
			mUITarget.text = nb.ToString();
		}
	}

	public void SetLevel(string level)
	{
		if (mUILevel)
		{
			mUILevel.text = level;
		}
	}

	public void SetClock(float time)
	{
		if (mUIClock)
		{
			mUIClock.SetTime(time);
		}
	}

	public void SetCoin(int coin)
	{
		if (mUICoin)
		{
			mUICoin.SetNumber(coin);
		}
	}

	public void SetLife(int nb)
	{
		if (mUILive)
		{
			mUILive.SetNum(nb);
		}
	}

	void OnPay(string state)
	{
		PayState payState = (PayState)System.Enum.Parse (typeof(PayState), state);
		if (payState == PayState.SUCCESS)
		{
			ShopCashData tmp = GameData.gInstance.GetCashShop (GamePlugin.gInstance.payId);
			// PaySuccess is broadcast before the null check, so listeners may receive a null
			// entry.
			KxEventManager.Instance.Send (UserEventId.PaySuccess, tmp);
			if (tmp != null)
			{
				if (tmp.coin > 0)
				{
					GamePlayer.main.userCoin += tmp.coin;
					// The UI receives the balance minus the amount currently needed, for example
					// 500 coins with gNeedCoin of 120 shows 380.
					KxEventManager.Instance.Send (UserEventId.UI_Coin, (GamePlayer.main.userCoin - GameCommon.gNeedCoin));
				}
				if (tmp.jewel > 0)
				{
					GamePlayer.main.userJewel += tmp.jewel;
					KxEventManager.Instance.Send (UserEventId.UI_Jewel, (GamePlayer.main.userJewel - GameCommon.gNeedJewel));
				}
				if (tmp.power > 0)
				{
					KxManualValue.gInstance.userPower += tmp.power;
					KxEventManager.Instance.Send (UserEventId.UI_Power, KxManualValue.gInstance.userPower);
				}
				if (tmp.prop == GamePropType.None)
				{
					if (tmp.Id == 7 || tmp.Id == 8)
					{
						GamePlugin.gInstance.CollectEvent (Application.loadedLevelName + "Payment", "Resurrection_" + GameCommon.gReviveCount);
					}
					else
					{
						GamePlugin.gInstance.CollectEvent ("ShopPayment", "Jewel_" + tmp.jewel);
					}
				}
				else
				{
					// The counter is incremented first, so buying a prop that was held twice logs
					// "<prop>_3".
					GameCommon.gPropCounts[tmp.prop]++;
					GamePlugin.gInstance.CollectEvent (Application.loadedLevelName + "Payment", tmp.prop + "_" + GameCommon.gPropCounts[tmp.prop]);
				}
				GamePlugin.gInstance.CollectPay(tmp.cash, GamePaySource.移动, tmp.jewel);
			}
		}
		else
		{
			ShopCashData tmp = GameData.gInstance.GetCashShop (GamePlugin.gInstance.payId);
			if (tmp != null)
			{
				if (tmp.prop == GamePropType.None)
				{
					if (tmp.Id == 7 || tmp.Id == 8)
					{
						GamePlugin.gInstance.CollectEvent (Application.loadedLevelName + "Payment", "FailPay");
					}
					else
					{
						GamePlugin.gInstance.CollectEvent ("ShopPayment", "FailPay");
					}
				}
				else
				{
					GamePlugin.gInstance.CollectEvent (Application.loadedLevelName + "Payment", "FailPay");
				}
			}
		}
		// Runs after both the success and failure branches, so the plugin's payment is always
		// closed once the state string parses.
		GamePlugin.gInstance.PayEnd ();
	}
	void OnApplicationPause(bool pauseStatus)
	{
		// Only going into the background is logged, and only in Arcade and Survival, together with
		// the current game state.
		if (pauseStatus == false)
		{
			return;
		}

		if (GameCommon.gCurrentLevel == GameLevelType.Arcade || GameCommon.gCurrentLevel == GameLevelType.Survival)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Level", Application.loadedLevelName);
			dictionary.Add("State", GameCommon.gCurrentState.ToString());
			GamePlugin.gInstance.CollectEvent("GameExit", dictionary);
		}
	}
	void OnExit(UIxEvent uiEvent)
	{
		if (uiEvent.eventID == UIxEventID.OK)
		{
			// OK returns Arcade and Survival to Title and every other level to FancyChapters, NO
			// resumes play, and any other result leaves the game paused.
			if (GameCommon.gCurrentLevel == GameLevelType.Arcade || GameCommon.gCurrentLevel == GameLevelType.Survival)
			{
				KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.Title.ToString());
			}
			else
			{
				KxEventManager.Instance.Send(UserEventId.Loading, GameLevelType.FancyChapters.ToString());
			}
		}
		else if (uiEvent.eventID == UIxEventID.NO)
		{
			Play();
		}
	}

	IEnumerator CaptureAndShare()
	{
		string imgPath = Application.persistentDataPath + "/Screenshot.png";
		// The old file is deleted first so the existence check below waits for the new capture
		// instead of finding a stale image.
		System.IO.File.Delete(imgPath);
		Application.CaptureScreenshot("Screenshot.png", 2);
		// Polls once per frame until the screenshot file appears at imgPath, and only then sends
		// it through the plugin.
		while(!System.IO.File.Exists(imgPath))
		{
			yield return null;
		}
		GamePlugin.gInstance.WxSendImge(imgPath, 99, 99, true);
	}
}
