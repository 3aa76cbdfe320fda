/*
 * Runs one basketball's look and feedback through a state machine. Start enters standy and caches
 * the HotLight child. Update holds there until every material and fire prefab is assigned, then
 * moves to Normal. In Normal the ball's colour fades with MachineOn. Magnet and Hot reuse the same
 * per-frame work, and Hot also pulses a glow. Every state after standy returns a ball that has
 * fallen out of the scene and can blink it. Per-ball events are filtered by comparing args[0] with
 * this GameObject, while prop events apply to every ball. mCanDelete decides whether the ball
 * listens for the delete event or the reward event.
 */
using UnityEngine;

public class Effect_Basketball : MonoBehaviour {

    public float Delay = 5f;

    private enum state { standy, Normal, Magnet, Hot,end}

    public bool IsDisappear = false;
    public bool mCanDelete = false;

    private state m_State;

    public bool MachineOn = false;

    public Material NormalMat;
    public Material HotMat;
    public GameObject FireEffect1Prefab;
    public GameObject FireEffect2Prefab;
    public GameObject FireEffect3Prefab;
    public GameObject FireEffect4Prefab;

    public GameObject DeleteEffectPrefab;

    public Effect_Thunder MagnetParticlePrefab;
    GameObject HotLight;
    private float mClock0;
    private float mClock1;
    private float mClock2;
    public float Duration = 5f;
    private float HideDuration = 0.05f;
    private float ShowDuration = 0.5f;

    public Color m_Color1 = new Color(0.2f, 0.2f, 0.2f, 1.0f);
    public Color m_Color2 = new Color(0.7f, 0.7f, 0.7f, 1.0f);

    private int m_Level;

    private Color m_TempColor;

    private Color HotMatColor;


    void Start()
    {
        SetState(state.standy);

        if (!mCanDelete)
        {
            // Subscribed from Start to OnDestroy rather than in OnEnable and OnDisable, so the
            // handler stays registered even while the reward handler has the ball inactive.
            KxEventManager.Instance.Add(UserEventId.Effect_Ball_Reward, OnArcadeReward);
        }
    }

    void OnDestroy()
    {
        if (!mCanDelete)
        {
            KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Reward, OnArcadeReward);
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateState();
    }

    void SetState(state s)
    {
        m_State = s;
        if (m_State == state.standy)
        {
            m_TempColor = m_Color1;

            // Cached once. Hot, the rainbow-off handler and the Hot exit in UpdateState all rely
            // on this reference.
            HotLight = transform.FindChild("HotLight").gameObject; 
            

        }

        else if (m_State == state.Normal)
        {
            // Reading renderer.material gives this renderer its own material instance, so unlike
            // the hoop, colour changes affect only this ball.
            renderer.material = NormalMat;
            // Applies the current fade colour right away, so a ball returning from Hot does not
            // show NormalMat's stored colour for a frame.
            renderer.material.SetColor("_Color", m_TempColor);
        }
        else if (m_State == state.Magnet)
        {
            // blingbling 

        }
        else if (m_State == state.Hot)
        {
            renderer.material = HotMat;
            HotLight.SetActive(true);

            
        }
        else if (m_State == state.end)
        {
            // The delete effect is placed at the ball but not parented, so it outlives the ball.
            // The ball itself is destroyed on the next Update in end.
            if (DeleteEffectPrefab != null)
            {
                GameObject DeleteEffect = (GameObject)Instantiate(DeleteEffectPrefab);
                DeleteEffect.transform.position = this.transform.position;
            }
        }
        
    }

    void UpdateState()
    {

        if (m_State == state.standy)
        {
            // Until all six references are assigned the ball stays in standy, with no colour fade,
            // fall check or blinking.
            if (NormalMat != null && HotMat != null && FireEffect1Prefab != null && FireEffect2Prefab != null && FireEffect3Prefab != null && FireEffect4Prefab != null )
            {
                SetState(state.Normal);
            }
        }

        else if (m_State == state.Normal)
        {

            if (MachineOn)
            {
                // Same 10%-per-frame fade as the hoop, applied to this ball's own material.
                m_TempColor = Color.Lerp(m_TempColor, m_Color2, 0.1f);
                renderer.material.SetColor("_Color", m_TempColor);
            }

            else
            {
                m_TempColor = Color.Lerp(m_TempColor, m_Color1, 0.1f);
                renderer.material.SetColor("_Color", m_TempColor);
            }


            // Runs every frame in Normal, Magnet and Hot, so a ball that falls is brought back
            // whatever its state.
            InitBallPos();
            if (IsDisappear)
            {
                FlashObject();
            }
        }

        else if (m_State == state.Magnet)
        {
            // blingbling 
            InitBallPos();
            if (IsDisappear)
            {
                FlashObject();
            }
        }

        else if (m_State == state.Hot)
        {
            // sin(t·20) repeats about every 0.31 s, so the glow swings between -white and +white
            // about three times a second.
            renderer.material.SetColor("_GlowColor", Color.white * Mathf.Sin(Time.time * 20));
            InitBallPos();
            if (IsDisappear)
            {
                FlashObject();
            }

            // Hot ends by itself once the rainbow prop flag clears, even without a rainbow-off
            // event.
            if (!GameCommon.gIsProping[GamePropType.Rainbow])
            {
                HotLight.SetActive(false);
                SetState(state.Normal);
            }
        }

        else if (m_State == state.end)
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        KxEventManager.Instance.Add(UserEventId.Effect_Goalin, OnBallGoal);
        KxEventManager.Instance.Add(UserEventId.Effect_Ball_Attracted, OnBallAttracted);
        KxEventManager.Instance.Add(UserEventId.Effect_ShootBall, OnSetShootBall);
        KxEventManager.Instance.Add(UserEventId.Effect_PickBall, OnSetPickBall);
        KxEventManager.Instance.Add(UserEventId.Prop_Magnet, OnSetBallMagnet);
        KxEventManager.Instance.Add(UserEventId.Prop_Rainbow, OnSetBallHot);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_Start, OnArcadeStart);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_End, OnArcadeEnd);

        // Only balls with mCanDelete listen for deletion, and the flag is read at enable time.
        if (mCanDelete)
        {
            KxEventManager.Instance.Add(UserEventId.Effect_DeleteBall, OnPropDelete);
        }
        
    }

    void OnDisable()
    {
        KxEventManager.Instance.Remove(UserEventId.Effect_Goalin, OnBallGoal);
        KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Attracted, OnBallAttracted);
        KxEventManager.Instance.Remove(UserEventId.Effect_ShootBall, OnSetShootBall);
        KxEventManager.Instance.Remove(UserEventId.Effect_PickBall, OnSetPickBall);
        KxEventManager.Instance.Remove(UserEventId.Prop_Magnet, OnSetBallMagnet);
        KxEventManager.Instance.Remove(UserEventId.Prop_Rainbow, OnSetBallHot);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Start, OnArcadeStart);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_End, OnArcadeEnd);

        if (mCanDelete)
        {
            KxEventManager.Instance.Remove(UserEventId.Effect_DeleteBall, OnPropDelete);
        }
    }

    void OnPropDelete(params System.Object[] args)
    {
        SetState(state.end);
    }

    void OnBallGoal(params System.Object[] args)
    {
        if ((GameObject)args[0] != gameObject)
        {
            return;
        }

        // Plays this ball's own AudioSource, but only for the ball named in args[0].
        audio.Play();
    }

    void OnBallAttracted(params System.Object[] args)
    {
        if ((GameObject)args[0] != gameObject)
        {
            return;
        }

        // The thunder effect runs from the magnet transform passed in args[1] to this ball.
        Effect_Thunder Clone = (Effect_Thunder)Instantiate(MagnetParticlePrefab);
        Clone.Source = (Transform)args[1];
        Clone.Target = this.transform;

        // The attraction buzz lasts 200, four times the 50 used when a ball is picked up.
        if (GameCommon.gIsQuake.Get())
        {
            GamePlugin.gInstance.Vibrator(200);
        }
    }

    void OnSetShootBall(params System.Object[] args)
    {

        if ((GameObject)args[0] != gameObject)
        {
            return;
        }

        // Torque is applied about the world x axis on every shot, whatever the combo level.
        rigidbody.AddTorque(-100,0,0);

        m_Level = GamePlayer.main.GetComboLevel();


        // The combo level picks the fire effect: for example, level 3 spawns FireEffect3Prefab,
        // parented to the ball. Any level outside 1 to 4 adds nothing.
        if (m_Level == 0)
        {
            return;
        }

        else if (m_Level == 1)
        {
            GameObject Effect = (GameObject)Instantiate(FireEffect1Prefab);
            Effect.transform.position = this.transform.position;
            Effect.transform.parent = this.transform;
        }

        else if (m_Level == 2)
        {
            GameObject clone = (GameObject)Instantiate(FireEffect2Prefab);
            clone.transform.position = this.transform.position;
            clone.transform.parent = this.transform;
        }

        else if (m_Level == 3)
        {
            GameObject clone = (GameObject)Instantiate(FireEffect3Prefab);
            clone.transform.position = this.transform.position;
            clone.transform.parent = this.transform;
        }

        else if (m_Level == 4)
        {
            GameObject clone = (GameObject)Instantiate(FireEffect4Prefab);
            clone.transform.position = this.transform.position;
            clone.transform.parent = this.transform;
        }
    }

    void OnSetPickBall(params System.Object[] args)
    {
        if ((GameObject)args[0] != gameObject)
        {
            return;
        }

        if (GameCommon.gIsQuake.Get())
        {
            GamePlugin.gInstance.Vibrator(50);
        }

    }

    void OnSetBallMagnet(params System.Object[] args)
    {
        if ((bool)args[0])
        {
            SetState(state.Magnet);
        }

        else if (GameCommon.gIsProping[GamePropType.Rainbow])
        {
            SetState(state.Hot);
        }

        else
        {
            SetState(state.Normal);
        }
    }

    void OnSetBallHot(params System.Object[] args)
    {
        if ((bool)args[0])
        {
            SetState(state.Hot);
        }

        else
        {
            // The light is switched off here because entering Normal does not touch HotLight.
            HotLight.SetActive(false);
            SetState(state.Normal);
        }
    }

    private void OnArcadeStart(params object[] args)
    {
        MachineOn = true;
    }

    private void OnArcadeEnd(params object[] args)
    {
        MachineOn = false;
    }

    private void OnArcadeReward(params object[] args)
    {
        // The inverse of args[0] is passed, so a true reward flag goes with false.
        KxTool.KxMath.ToActive(gameObject, !(bool)args[0]);
    }

    private void FlashObject()
    {
        // mClock0 is never reset, so the Duration wait (5 s by default) happens once; after that,
        // every call runs the blink cycle.
        if (mClock0 < Duration) // 5 second
        {
            mClock0 += Time.deltaTime;
            return;
        }

        // The renderer is hidden for HideDuration and mClock2 is zeroed, so each shown phase
        // starts fresh.
        if (mClock1 < HideDuration) // 0.05 second
        {
            mClock1 += Time.deltaTime;
            renderer.enabled = false;
            mClock2 = 0;
        }


        else if (mClock2 < ShowDuration) // 0.5 second
        {
            mClock2 += Time.deltaTime;
            renderer.enabled = true;
        }

        else
        {
            // Resetting mClock1 starts the next hidden phase on the following frame.
            mClock1 = 0;
        }

        // ShowDuration moves 6% toward HideDuration each frame, so the blinks speed up, e.g. 0.5
        // becomes 0.473 after one frame and heads toward 0.05.
        ShowDuration = Mathf.Lerp(ShowDuration, HideDuration, 0.06f);
    }

    void InitBallPos()
    {
        // A ball below y = -10 is put back at a fixed point; only its position changes, not its
        // velocity.
        if (this.transform.position.y < -10.0f)
        {
            this.transform.position = new Vector3(0f, 2f, -6.26f);
        }
    }

}
