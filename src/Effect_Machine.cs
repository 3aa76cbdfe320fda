/*
 * Central driver for the machine visuals. It keeps a power level, m_Power, and each frame pushes
 * values derived from it into Combo, Turbine, Background, Frontground and FireWall. Arcade start
 * and end events set MachineOn. In off, power decays but charges while the machine is on, and at
 * 0.2 it enters on. On turns on ThunderLine and the audio and eases power toward a target set by
 * gainPower. A reward event switches to the reward scenery and holds fixed values until the reward
 * ends. standy waits until every core reference is assigned.
 */
using UnityEngine;

public class Effect_Machine : MonoBehaviour {

    enum state
    {
        standy,
        off,
        on,
        reward,
        end
    }

    state m_State;
    /// <summary>
    /// 0.2 is the threshold between the off and on states.
    /// </summary>
    float m_Power;

    public bool MachineOn;
    public float ComboValue;


    public Effect_Combo Combo;
    public Effect_Turbine Turbine;
    public Effect_Background Background;
    public Effect_Frontground Frontground;
    public Effect_FireWall FireWall;
    public GameObject ThunderLine;

    
    public GameObject RewardStars;
    public GameObject RewardStart;
    public GameObject RewardEnd;
    public GameObject RewardBackground;
    public GameObject RewardFrontground;
    

    // Use this for initialization
    void Start () {
        SetState(state.standy);
	}

    // Update is called once per frame
    void Update () {
        UpdateState();
	}

    void SetState(state s)
    {
        m_State = s;

        switch (m_State)
        {
            case state.standy:
                {
                    m_Power = 0;
                }
                break;
            case state.off:
                {
                    ThunderLine.SetActive(false);
                }
                break;
            case state.on:
                {
                    ThunderLine.SetActive(true);
                    audio.Play();
                }
                break;
            case state.reward:
                {

                }
                break;
            case state.end:
                {

                }
                break;
        }
    }

    void UpdateState()
    {
        switch (m_State)
        {
            case state.standy:
                {
                    // The reward objects are not part of this check.
                    if (Combo != null && Turbine != null && Background != null && Frontground != null && FireWall != null && ThunderLine != null)
                        SetState(state.off);
                }
                break;
            case state.off:
                {
                    // Outputs are written before power changes, so they lag the power update by
                    // one frame.
                    ComboValue = 0;
                    Combo.m_Combo = 0;
                    Turbine.Power = m_Power * 5;
                    Background.Offset = m_Power;
                    Frontground.Offset = m_Power;
                    FireWall.Power = 0;
                    // While MachineOn, each frame subtracts 0.005 and then adds 0.01, a net gain
                    // of 0.005. From 0, power reaches 0.2 after about 40 frames.
                    m_Power = Mathf.Max(m_Power - 0.005f, 0);

                    if (MachineOn)
                    {
                        m_Power += 0.01f;
                        if (m_Power >= 0.2)
                        {
                            SetState(state.on);
                        }
                    }
                }
                break;
            case state.on:
                {
                    ComboValue = GamePlayer.main.gainPower * 0.1f;
                    // Power from 0.2 to 1.0 maps to Combo 0 to 1. FireWall gets 18 times power,
                    // for example 0.5 gives 9.
                    Combo.m_Combo = (m_Power-0.2f)*1.25f;
                    Turbine.Power = m_Power*5;
                    Background.Offset = m_Power;
                    Frontground.Offset = m_Power;
                    FireWall.Power = m_Power*18;

                    if (!MachineOn)
                    {
                        // After the arcade ends, power falls 0.01 per frame. Below 0.2 the machine
                        // enters off, the audio stops, and the slower 0.005 decay continues.
                        m_Power -= 0.01f;
                        if (m_Power < 0.2)
                        {
                            SetState(state.off);

                            audio.Stop();
                        }
                    }
                    else
                    {
                        // Moves 2.5% of the way to the target each frame. For example, gainPower 5
                        // gives ComboValue 0.5 and a target of 0.6.
                        m_Power = Mathf.Lerp(m_Power, 0.2f + ComboValue * 0.8f, 0.025f);
                    }
                }
                break;
            case state.reward:
                {
                    // These fixed values are written every frame. Background and Frontground are
                    // not updated while they are inactive.
                    Combo.m_Combo = 1;
                    Turbine.Power = 8;
                    FireWall.Power = 12;
                }
                break;
            case state.end:
                {
                    Destroy(gameObject);
                }
                break;
        }
    }

    void OnEnable()
    {
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_Start, OnMachineUp);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_End, OnMachineEnd);

        KxEventManager.Instance.Add(UserEventId.Effect_Ball_Reward, OnMachineReward);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_ComboFail, OnComboFail);
    }

    void OnDisable()
    {
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Start, OnMachineUp);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_End, OnMachineEnd);
        KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Reward, OnMachineReward);

        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_ComboFail, OnComboFail);
    }

    void OnComboFail(params object[] args)
    {
        // Plays the Combo's sound when a combo above 10 breaks, unless the Reward prop is active.
        // args[0] must be a boxed int.
        if (!GameCommon.gIsProping[GamePropType.Reward])
        {
            if ((int)args[0] > 10)
            {
                Combo.audio.Play();
            }
        }
    }

    void OnMachineUp(params object[] args)
    {
        MachineOn = true;
    }

    void OnMachineEnd(params object[] args)
    {
        MachineOn = false;
    }

    void OnMachineReward(params object[] args)
    {
        // args[0] must be a boxed bool: true starts the reward and false ends it.
        if((bool)args[0] == true)
        {
            Frontground.gameObject.SetActive(false);
            Background.gameObject.SetActive(false);
            RewardBackground.SetActive(true);
            RewardFrontground.SetActive(true);

            Instantiate(RewardStart);
            RewardStars.particleSystem.Play();

            SetState(state.reward);
        }
        else
        {
            Frontground.gameObject.SetActive(true);
            Background.gameObject.SetActive(true);
            RewardBackground.SetActive(false);
            RewardFrontground.SetActive(false); 
            
            Instantiate(RewardEnd);
            RewardStars.particleSystem.Stop();

            // Always returns to on, which reactivates ThunderLine and restarts the audio. If the
            // arcade has already ended, on then decays back to off.
            SetState(state.on);
        }
    }
}
