/*
 * Drives one basketball in survival mode through a small state machine run from Update. It waits
 * until its materials and effect prefabs are assigned, then shows the normal or rainbow look. It
 * counts down a lifetime taken from GameCommon.gBallTime and flashes ever faster through the
 * second half of that time. At the end it spawns a delete effect and destroys itself. Events
 * received through KxEventManager switch the state, restart the countdown on a goal or revive,
 * pause it, and spawn combo fire, magnet lightning and vibration. The timers and the HotLight
 * child are shared by both flash methods and reset together in InitlizedObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effect_BasketballSurvival : MonoBehaviour
{

	#region state

	/// <summary>
	/// Lifecycle states: standy waits for assets, and end shows the delete effect and destroys the
	/// object.
	/// </summary>
	private enum state
	{
		standy,
		Normal,
		Magnet,
		Rainbow,
		end
	}
	private state m_State = state.standy;
	
	public bool MachineOn = false;
	#endregion

	#region param
	//消失速度控制
	public Color m_Color1 = new Color(0.2f, 0.2f, 0.2f, 1);
	public Color m_Color2 = new Color(0.7f, 0.7f, 0.7f, 1);
	//消失速度计算
	private int m_Level=0;
	private Color m_TempColor;
	//消失控制
	private float m_EndCurrentTime;
	/// <summary>
	/// Lifetime in seconds before the end phase starts; replaced by GameCommon.gBallTime in standy.
	/// </summary>
	private float m_Clock = 100;
	/// <summary>
	/// Length in seconds of the end phase, during which the ball glows steadily before it is
	/// removed.
	/// </summary>
	private float m_EndClock = 1;
	/// <summary>
	/// Seconds of lifetime elapsed, not advanced while paused, and zeroed by InitlizedObject.
	/// </summary>
	private float m_CurrentTime = 0;
	private bool m_Pause=false;
	public float Delay;
	public bool mCanDelete = false;
	public Color mColorOffset0 = new Color(1, 0, 0, 1);
	public Color mColorOffset1 = new Color(1, 0, 0, 1);
	/// <summary>
	/// mClock0 counts the quiet first half of the lifetime; mClock1 then drives the flash pattern.
	/// </summary>
	private float mClock0 = 0;
	private float mClock1 = 0;
	/// <summary>
	/// Base rim colour with zero alpha, restored on reset and used as the low end of the rim flash.
	/// </summary>
	private Color mRimColor=new Color(0.1f,0.1f,0.1f,0);
	//资源
	#region res
	public Material NormalMat;
	public Material MagnetMat;
	public Material RainbowMat;
	public GameObject FireEffect1Prefab;
	public GameObject FireEffect2Prefab;
	public GameObject FireEffect3Prefab;
	public GameObject FireEffect4Prefab;
	public GameObject RainbowEffectPrefab;
	public GameObject DeleteEffectPrefab;
	public Effect_Thunder MagnetParticlePrefab;
	public ParticleSystem LightEffect;
	/// <summary>
	/// Child object found by name in standy, then toggled as a glow during flashing and in the
	/// rainbow look.
	/// </summary>
	private GameObject HotLight;
	#endregion
	#endregion


	#region s

	void Start()
	{
		SetState(state.standy);
	}

	void Update()
	{
		UpdateState();
	}
	/// <summary>
	/// Sets the state and applies its one-time setup; the per-frame work for each state is in
	/// UpdateState.
	/// </summary>
	private void SetState(state s)
	{
		m_State = s;
		if (m_State == state.standy)
		{
			m_TempColor = m_Color1;
			// The lifetime is read from the shared game setting each time the ball enters standy.
			// HotLight must be found here because the flash and rainbow code use it without a
			// lookup.
			m_Clock = GameCommon.gBallTime;
			HotLight = transform.FindChild("HotLight").gameObject;
		}
		else if (m_State == state.Normal)
		{
			// Re-applies the tint held in m_TempColor, so returning from rainbow or magnet keeps
			// the current fade.
			renderer.material = NormalMat;
			renderer.material.SetColor("_Color", m_TempColor);
		}
		else if (m_State == state.Magnet)
		{
		}
		else if (m_State == state.Rainbow)
		{
			renderer.material = RainbowMat;
			HotLight.renderer.enabled = true;
		}
		else if (m_State == state.end)
		{
			// Freezing the body and disabling its collider keep the ball still and out of play
			// until UpdateState removes it. The phone vibrates for 500 only when the quake setting
			// is on.
			gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			gameObject.GetComponent<Rigidbody>().collider.enabled=false;
			gameObject.GetComponent<Effect_Object_Vibratior>().Vibrationloval();

			if (GameCommon.gIsQuake.Get())
			{
				GamePlugin.gInstance.Vibrator(500);
			}
		}
	}
	private void UpdateState()
	{
		if (m_State == state.standy)
		{
			// Stays in standy until every listed material and prefab is assigned, so the later
			// states can use them.
			if (NormalMat != null && MagnetMat != null && RainbowMat != null && FireEffect1Prefab != null
				&& FireEffect2Prefab != null && FireEffect3Prefab != null && FireEffect4Prefab != null && RainbowEffectPrefab != null)
			{
				if (GameCommon.gIsProping[GamePropType.Rainbow] == true)
				{
					SetState(state.Rainbow);
				}
				else
				{
					SetState(state.Normal);
				}
			}
		}
		else if (m_State == state.Normal)
		{
			if (MachineOn == true)
			{
				
				// Eases the tint 10% of the remaining distance toward the target each frame, so
				// the rate depends on frame rate. For example, 0.2 grey moves to 0.25, then 0.295,
				// approaching 0.7.
				m_TempColor = Color.Lerp(m_TempColor, m_Color2, 0.1f);

				renderer.material.SetColor("_Color", m_TempColor);

			}
			else
			{
				m_TempColor = Color.Lerp(m_TempColor, m_Color1, 0.1f);
				renderer.material.SetColor("_Color", m_TempColor);
			}
		
			// Normal and Magnet share the full countdown with flashing, while Rainbow uses the
			// variant that leaves _Color alone.
			InitBallPos();
			FlashObject();
		}
		else if (m_State == state.Magnet)
		{
			InitBallPos();
			FlashObject();
		}
		else if (m_State == state.Rainbow)
		{
			// The glow follows a sine with a period of about 0.31 s (2π/20) and swings between -1
			// and 1 times white.
			renderer.material.SetColor("_GlowColor", Color.white * Mathf.Sin(Time.time * 20));
			InitBallPos();
			FlashHotObject();
		}
		else if (m_State == state.end)
		{
			// Runs on the next Update after SetState(end). It spawns the delete effect at the
			// ball, announces Effect_Bomb and removes the ball. Destroy takes effect at the end of
			// the frame, so this runs once.
			GameObject o = Instantiate(DeleteEffectPrefab) as GameObject;
			o.transform.position = transform.position;
			KxEventManager.Instance.Send(UserEventId.Effect_Bomb);
			Destroy(gameObject);
		}
	}
	#endregion
	#region event

	/// <summary>
	/// Subscribes to game events while enabled; OnDisable removes the same handlers, so a disabled
	/// ball receives none.
	/// </summary>
	private void OnEnable()
	{
		KxEventManager.Instance.Add(UserEventId.Effect_Goalin, OnBallGoal);
		KxEventManager.Instance.Add(UserEventId.Effect_Ball_Attracted, OnBallAttracted);
		KxEventManager.Instance.Add(UserEventId.Effect_ShootBall, OnSetShootBall);
		KxEventManager.Instance.Add(UserEventId.Effect_PickBall, OnSetPickBall);
		KxEventManager.Instance.Add(UserEventId.Prop_Magnet, OnSetBallMagnet);
		KxEventManager.Instance.Add(UserEventId.Prop_Rainbow, OnSetBallRainbow);
		KxEventManager.Instance.Add(UserEventId.Game_Arcade_Start, OnArcadeStart);
		KxEventManager.Instance.Add(UserEventId.Game_Arcade_End, OnArcadeEnd);
		KxEventManager.Instance.Add(UserEventId.Game_Arcade_Revive, InitlizedObject); 
		KxEventManager.Instance.Add(UserEventId.Game_Arcade_Pause, OnPause); 
	}

	
	private void OnDisable()
	{
		KxEventManager.Instance.Remove(UserEventId.Effect_Goalin, OnBallGoal);
		KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Attracted, OnBallAttracted);
		KxEventManager.Instance.Remove(UserEventId.Effect_ShootBall, OnSetShootBall);
		KxEventManager.Instance.Remove(UserEventId.Effect_PickBall, OnSetPickBall);
		KxEventManager.Instance.Remove(UserEventId.Prop_Magnet, OnSetBallMagnet);
		KxEventManager.Instance.Remove(UserEventId.Prop_Rainbow, OnSetBallRainbow);
		KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Start, OnArcadeStart);
		KxEventManager.Instance.Remove(UserEventId.Game_Arcade_End, OnArcadeEnd);
		KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Revive, InitlizedObject); 
		KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Pause, OnPause); 
	}

	private void OnPropDelete(params object[] args)
	{
		SetState(state.end);
	}
	private void OnBallGoal(params object[] args)
	{
		// Ball events go to every ball, and args[0] names the ball concerned, so the other balls
		// ignore the event.
		if ((GameObject)args[0] != this.gameObject) return;
		// A goal restarts the full lifetime and clears the flash and end-phase effects.
		InitlizedObject();
		audio.Play();
	}
	private void OnBallAttracted(params object[] args)
	{
		if ((GameObject)args[0] != this.gameObject) return;
		// Spawns lightning from the attracting transform in args[1] to this ball.
		Effect_Thunder o = Instantiate(MagnetParticlePrefab) as Effect_Thunder;
		o.Source = (Transform)args[1];
		o.Target = transform;
		if (GameCommon.gIsQuake.Get())
		{
			GamePlugin.gInstance.Vibrator(200);
		}
	}
	private void OnSetShootBall(params object[] args)
	{
		if ((GameObject)args[0] != this.gameObject) return;
		// Spins the ball about the x axis on every shot.
		GetComponent<Rigidbody>().AddTorque(-100,0,0 );
		// Level 0, or any value above 4, spawns no fire effect.
		m_Level = GamePlayer.main.GetComboLevel();
		if (m_Level == 0)
		{
		}
		else if (m_Level == 1)
		{
			GameObject o = Instantiate(FireEffect1Prefab) as GameObject;
			o.transform.position = transform.position;
			// Parented so the fire follows the ball and is destroyed along with it.
			o.transform.parent = transform;
		}
		else if (m_Level == 2)
		{
			GameObject o = Instantiate(FireEffect2Prefab) as GameObject;
			o.transform.position = transform.position;
			o.transform.parent = transform;
		}
		else if (m_Level == 3)
		{
			GameObject o = Instantiate(FireEffect3Prefab) as GameObject;
			o.transform.position = transform.position;
			o.transform.parent = transform;
		}
		else if (m_Level == 4)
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
	/// <summary>
	/// A true args[0] enters Magnet, which keeps the current material. False returns to Rainbow if
	/// that prop is still active, otherwise to Normal.
	/// </summary>
	private void OnSetBallMagnet(params object[] args)
	{
		if ((bool)args[0] == true)
		{
			SetState(state.Magnet);
		}
		else
		{
			if (GameCommon.gIsProping[GamePropType.Rainbow] == true)
			{
				SetState(state.Rainbow);
			}
			else
			{
				SetState(state.Normal);
			}
		}

	}
	private void OnSetBallRainbow(params object[] args)
	{
		if ((bool)args[0] == true)
		{
			SetState(state.Rainbow);
		}
		else
		{
			// Turned off here because SetState(Normal) does not touch HotLight.
			HotLight.renderer.enabled = false;
			SetState(state.Normal);
		}

	}
	private void OnArcadeStart(params object[] args)
	{
		// The Normal state then fades the tint toward m_Color2.
		MachineOn = true;
		SetState(state.Normal);
	}
	private void OnArcadeEnd(params object[] args)
	{
		MachineOn = false;
		// Ending the arcade round sends every enabled ball through the end state.
		SetState(state.end);
	}

	#endregion
	#region fuction
	/// <summary>
	/// Lifetime countdown with flashing for Normal and Magnet. With m_Clock = 10, nothing shows for
	/// the first 5 s and the ball flashes until 10 s. It then glows steadily for 1 s with
	/// LightEffect playing, and finally enters end.
	/// </summary>
	private void FlashObject()
	{
		//暂停控制
		if (m_Pause == true)return;
		m_CurrentTime += Time.deltaTime;
		// Once past the lifetime, the end phase runs for m_EndClock seconds with a fixed glow and
		// returns before the flash code.
		if (m_CurrentTime > m_Clock)
		{
			if (m_EndClock <= m_EndCurrentTime)
			{
				SetState(state.end);
			}
			else
			{
				m_EndCurrentTime += Time.deltaTime;
				if (LightEffect.isStopped == true)
				{
					LightEffect.Play(true);
				}
				HotLight.renderer.enabled = true;
				renderer.material.SetColor("_RimColor", mColorOffset0);
				renderer.material.SetColor("_Color", Color.gray + mColorOffset1);
				return;
			}
		}
		// mClock0 stops at half of m_Clock, so flashing begins halfway through the lifetime.
		if (mClock0 < (m_Clock * 1/2))
		{
			mClock0 += Time.deltaTime;
			return;
		}


		mClock1 += Time.deltaTime;
		// Squaring the clock makes the sine speed up over time. At mClock1 = 1 the angle is 7 rad
		// and blend is about 0.66, so HotLight is on. Negative halves are clipped to 0, leaving
		// dark gaps between flashes.
		float blend = Mathf.Sin(mClock1*mClock1*7f);
		blend = Mathf.Max(blend, 0);
		if (blend > 0.5f)
		{
			HotLight.renderer.enabled = true;
		}
		else
		{
			HotLight.renderer.enabled = false;
		}
		renderer.material.SetColor("_RimColor", Color.Lerp(mRimColor, mColorOffset0,blend));
		renderer.material.SetColor("_Color", Color.gray + mColorOffset1 * blend);

	}
	/// <summary>
	/// Uses the same timing as FlashObject for the rainbow look, but only the rim colour flashes;
	/// HotLight and _Color are left to the rainbow setup.
	/// </summary>
	private void FlashHotObject()
	{
		//暂停控制
		if (m_Pause == true ) return;
		m_CurrentTime += Time.deltaTime;
		if (m_CurrentTime > m_Clock)
		{
			if (m_EndClock <= m_EndCurrentTime)
			{
				SetState(state.end);
			}
			else
			{
				m_EndCurrentTime += Time.deltaTime;
				if (LightEffect.isStopped == true)
				{
					LightEffect.Play(true);
				}
				renderer.material.SetColor("_RimColor", mColorOffset0);
				return;
			}
		}
		if (mClock0 < (m_Clock * 1 / 2))
		{
			mClock0 += Time.deltaTime;
			return;
		}

		mClock1 += Time.deltaTime;
		float blend = Mathf.Sin(mClock1 * mClock1 * 7f);
		blend = Mathf.Max(blend, 0);
		renderer.material.SetColor("_RimColor", Color.Lerp(mRimColor, mColorOffset0, blend));

	}
	/// <summary>
	/// Restarts the lifetime: it stops the end-phase particles, clears the rim glow and zeroes all
	/// four timers. HotLight stays on only for the rainbow look. Called on a goal and on revive.
	/// </summary>
	private void InitlizedObject(params object[] args)
	{

		if (LightEffect.isStopped == false)
		{
			LightEffect.Stop() ;
		}
		renderer.material.SetColor("_RimColor", mRimColor);
		HotLight.renderer.enabled = m_State == state.Rainbow;
		m_CurrentTime = 0;
		m_EndCurrentTime = 0;
		mClock0 = 0;
		mClock1 = 0;
	}
	private void OnPause(params object[] args)
	{
		// A true args[0] freezes the countdown, while each state's colour updates keep running.
		m_Pause = (bool)args[0];
	}
	/// <summary>
	/// Puts a ball that has fallen below y = -10 back at a fixed position.
	/// </summary>
	private void InitBallPos()
	{
		if (transform.position.y < -10)
		{
			transform.position = new Vector3(0.00f, 2f, -6.26f);
		}
	}
	#endregion
}
