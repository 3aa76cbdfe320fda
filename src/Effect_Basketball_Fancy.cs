/*
 * Drives a basketball for another mode with a simpler form of the same event-driven state machine.
 * Once its normal material and four fire prefabs are assigned, it shows the normal look and fades
 * its tint by whether the machine is on. Each shot spawns a fire effect chosen by the player's
 * gainPower. When IsDisappear is set, the ball starts blinking after Duration seconds, and its
 * visible spells shrink each frame so the blinking speeds up. Magnet and Hot stop the tint fade
 * but keep the position reset and blinking. The optional delete event, or the end state, destroys
 * the ball.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effect_Basketball_Fancy : MonoBehaviour
{

	#region state

	private enum state
	{
		standy,
		Normal,
		Magnet,
		Hot,
		end
	}
	private state m_State = state.standy;
	public bool MachineOn = false;
	#endregion

	#region param
	//消失速度控制
	public Color m_Color1 = new Color(0.2f, 0.2f, 0.2f, 1);
	public Color m_Color2 = new Color(0.7f, 0.7f, 0.7f, 1);
	/// <summary>
	/// Seconds of normal display before blinking starts, when IsDisappear is true.
	/// </summary>
	public float Duration = 5;
	/// <summary>
	/// Length of the hidden part of each blink.
	/// </summary>
	private float HideDuration = 0.05f;
	/// <summary>
	/// Length of the visible part of each blink; it shrinks toward HideDuration every blinking
	/// frame and is not reset by this class.
	/// </summary>
	private float ShowDuration = 0.5f;
	//消失速度计算
	private Color m_TempColor;
	//消失控制
	public float Delay;
	public bool IsDisappear = false;
	public bool mCanDelete = false;
	/// <summary>
	/// mClock0 waits out Duration; mClock1 and mClock2 time the hidden and visible parts of a
	/// blink.
	/// </summary>
	private float mClock0 = 0;
	private float mClock1 = 0;
	private float mClock2 = 0;
	//资源
	#region res
	public Material NormalMat;
	public GameObject FireEffect1Prefab;
	public GameObject FireEffect2Prefab;
	public GameObject FireEffect3Prefab;
	public GameObject FireEffect4Prefab;
	public Effect_Thunder MagnetParticlePrefab;
	#endregion
	#endregion


	#region state service

	void Start()
	{
		SetState(state.standy);
	}

	void Update()
	{
		UpdateState();
	}
	private void SetState(state s)
	{
		m_State = s;
		if (m_State == state.standy)
		{
			m_TempColor = m_Color1;
		}
		else if (m_State == state.Normal)
		{
			renderer.material = NormalMat;
			renderer.material.SetColor("_Color", m_TempColor);
		}
		else if (m_State == state.Magnet)
		{
		}
		else if (m_State == state.Hot)
		{
		}
		else if (m_State == state.end)
		{

		}
	}
	private void UpdateState()
	{
		if (m_State == state.standy)
		{
			// Waits until the normal material and every fire prefab are assigned.
			if (NormalMat != null && FireEffect1Prefab != null
				&& FireEffect2Prefab != null && FireEffect3Prefab != null && FireEffect4Prefab != null)
			{
				SetState(state.Normal);
			}
		}
		else if (m_State == state.Normal)
		{
			if (MachineOn == true)
			{
				// Each frame moves the tint 10% of the way toward its target, and MachineOn picks
				// m_Color2 or m_Color1 as that target.
				m_TempColor = Color.Lerp(m_TempColor, m_Color2, 0.1f);
				renderer.material.SetColor("_Color", m_TempColor);
			}
			else
			{
				m_TempColor = Color.Lerp(m_TempColor, m_Color1, 0.1f);
				renderer.material.SetColor("_Color", m_TempColor);
			}
		
			InitBallPos();
			// The flag is checked every frame, so clearing it stops the blink where it is.
			if (IsDisappear == true)
			{
				FlashObject();
			}
		}
		else if (m_State == state.Magnet)
		{
			InitBallPos();
			if (IsDisappear == true)
			{
				FlashObject();
			}
		}
		else if (m_State == state.Hot)
		{
			InitBallPos();
			if (IsDisappear == true)
			{
				FlashObject();
			}
		}
		else if (m_State == state.end)
		{
			// The end state destroys the ball at once, with no delete effect.
			Destroy(gameObject);
		}
	}
	#endregion

	#region event

	private void OnEnable()
	{
		KxEventManager.Instance.Add(UserEventId.Effect_Goalin, OnBallGoal);
		KxEventManager.Instance.Add(UserEventId.Effect_Ball_Attracted, OnBallAttracted);
		KxEventManager.Instance.Add(UserEventId.Effect_ShootBall, OnSetShootBall);
		KxEventManager.Instance.Add(UserEventId.Effect_PickBall, OnSetPickBall);
		KxEventManager.Instance.Add(UserEventId.Prop_Magnet, OnSetBallMagnet);
		KxEventManager.Instance.Add(UserEventId.Prop_Rainbow, OnSetBallHot);
		KxEventManager.Instance.Add(UserEventId.Game_Arcade_Start, OnArcadeStart);
		KxEventManager.Instance.Add(UserEventId.Game_Arcade_End, OnArcadeEnd);
		// The delete event is subscribed only when mCanDelete is true at enable time, and
		// OnDisable checks the flag again before removing it.
		if (mCanDelete == true)
		{
			KxEventManager.Instance.Add(UserEventId.Effect_DeleteBall, OnPropDelete);
		}
	}
	private void OnDisable()
	{
		KxEventManager.Instance.Remove(UserEventId.Effect_Goalin, OnBallGoal);
		KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Attracted, OnBallAttracted);
		KxEventManager.Instance.Remove(UserEventId.Effect_ShootBall, OnSetShootBall);
		KxEventManager.Instance.Remove(UserEventId.Effect_PickBall, OnSetPickBall);
		KxEventManager.Instance.Remove(UserEventId.Prop_Magnet, OnSetBallMagnet);
		KxEventManager.Instance.Remove(UserEventId.Prop_Rainbow, OnSetBallHot);
		KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Start, OnArcadeStart);
		KxEventManager.Instance.Remove(UserEventId.Game_Arcade_End, OnArcadeEnd);
		if (mCanDelete == true)
		{
			KxEventManager.Instance.Remove(UserEventId.Effect_DeleteBall, OnPropDelete);
		}
	}

	private void OnPropDelete(params object[] args)
	{
		SetState(state.end);
	}
	private void OnBallGoal(params object[] args)
	{
		// Ignores goals by other balls; a goal here only plays the sound and does not reset the
		// blink timers.
		if ((GameObject)args[0] != this.gameObject) return;

		audio.Play();
	}
	private void OnBallAttracted(params object[] args)
	{
		if ((GameObject)args[0] != this.gameObject) return;
		// Lightning runs from the transform in args[1] to this ball.
		Effect_Thunder o = Instantiate(MagnetParticlePrefab) as Effect_Thunder;
		o.Source = (Transform)args[1];
		o.Target = transform;
	}
	private void OnSetShootBall(params object[] args)
	{
		if ((GameObject)args[0] != this.gameObject) return;
		GetComponent<Rigidbody>().AddTorque(-100,0,0);
		// Below 3 spawns nothing, 3 up to 10 fire 1, 10 up to 25 fire 2, 25 up to 60 fire 3, and
		// 60 or more fire 4. For example, 12 spawns FireEffect2, and negative values spawn
		// nothing.
		if (GamePlayer.main.gainPower >= 0 && GamePlayer.main.gainPower < 3)
		{
		}
		else if (GamePlayer.main.gainPower >= 3 && GamePlayer.main.gainPower < 10)
		{
			GameObject o = Instantiate(FireEffect1Prefab) as GameObject;
			o.transform.position = transform.position;
			// Parented so the fire moves with the ball.
			o.transform.parent = transform;
		}
		else if (GamePlayer.main.gainPower >= 10 && GamePlayer.main.gainPower < 25)
		{
			GameObject o = Instantiate(FireEffect2Prefab) as GameObject;
			o.transform.position = transform.position;
			o.transform.parent = transform;
		}
		else if (GamePlayer.main.gainPower >= 25 && GamePlayer.main.gainPower < 60)
		{
			GameObject o = Instantiate(FireEffect3Prefab) as GameObject;
			o.transform.position = transform.position;
			o.transform.parent = transform;
		}
		else if (GamePlayer.main.gainPower >= 60)
		{
			GameObject o = Instantiate(FireEffect4Prefab) as GameObject;
			o.transform.position = transform.position;
			o.transform.parent = transform;
		}
	}
	private void OnSetPickBall(params object[] args)
	{
		if ((GameObject)args[0] != this.gameObject) return;
		if (GameCommon.gIsQuake.Get())
		{
			GamePlugin.gInstance.Vibrator(50);
		}

	}
	private void OnSetBallMagnet(params object[] args)
	{
		if ((bool )args[0] == true)
		{
			SetState(state.Magnet);
		}
		else
		{
			// Returning to Normal re-applies NormalMat with the current tint.
			SetState(state.Normal);
		}

	}
	private void OnSetBallHot(params object[] args)
	{
		if ((bool)args[0] == true)
		{
			SetState(state.Hot);
		}
		else
		{
			SetState(state.Normal);
		}

	}
	private void OnArcadeStart(params object[] args)
	{
		// Only changes the fade target and leaves the state unchanged.
		MachineOn = true;
	}
	private void OnArcadeEnd(params object[] args)
	{
		MachineOn = false;
	}

	#endregion
	#region fuction
	/// <summary>
	/// Once Duration has passed, cycles hidden for HideDuration and then shown for ShowDuration,
	/// zeroing mClock1 to start the next cycle. mClock2 is zeroed on every hidden frame, so each
	/// visible spell is timed from its start.
	/// </summary>
	private void FlashObject()
	{

		//计算消失时间
		if (mClock0 < Duration)
		{
			mClock0 += Time.deltaTime;
			return;
		}
		if (mClock1 < HideDuration)
		{
			mClock1 += Time.deltaTime;

			renderer.enabled = false;
			mClock2 = 0;
		}
		else if (mClock2 < ShowDuration)
		{
			mClock2 += Time.deltaTime;

			renderer.enabled = true;
		}
		else
		{
			mClock1 = 0;
		}
		// Lerping 6% per frame shrinks the visible spell: 0.5 becomes 0.473, then about 0.448,
		// tending toward 0.05.
		ShowDuration = Mathf.Lerp(ShowDuration, HideDuration, 0.06f);
	}
	private void InitBallPos()
	{
		// Puts a ball that has fallen below y = -10 back at a fixed position.
		if (transform.position.y < -10)
		{
			transform.position = new Vector3(0.00f, 2f, -6.26f);
		}
	}
	#endregion
}
