/*
 * Drives the arcade machine's visuals from one power value. The machine waits in standy until all
 * linked effects are assigned, then moves to off. In off, power decays each frame and grows while
 * MachineOn is set; at 0.2 it switches to on, which shows the thunder line and plays audio. In on,
 * power eases toward a target that grows with the player's gained power, and falls back to off
 * once MachineOn clears and power drops under 0.2. The power is fed each frame to the turbine, the
 * background and foreground offsets, and, only in on, the electricity wall.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effect_Machine_Survival : MonoBehaviour
{
    enum state
    {
        standy,
        off,
        on,
        end,
    }

    #region 变量区
    /// <summary>
    /// Set and cleared only by the arcade start and end events registered in OnEnable.
    /// </summary>
    public bool MachineOn;
    /// <summary>
    /// In on it is the player's gainPower times 0.1; in off it is held at zero.
    /// </summary>
    public float ComboValue;

    private float m_Power = 0.0f;
    private state m_State;

    public Effect_Combo Combo;
    public Effect_Turbine Turbine;
    public Effect_Background Background;
    public Effect_Frontground Frontground;
    public Effect_ElectricityWall ElectricityWall;
    public GameObject ThunderLine;
    #endregion

    void Start()
    {
        SetState(state.standy);
    }

    void Update()
    {
        UpdateState();
    }

    void SetState(state s)
    {
        m_State = s;
        switch (m_State)
        {
            case state.standy:
                {
                    m_Power = 0.0f;
                    break;
                }
            case state.off:
                {
                    ThunderLine.SetActive(false);
                    break;
                }
            case state.on:
                {
                    ThunderLine.SetActive(true);
                    audio.Play();
                    break;
                }
            case state.end:
                {
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    void UpdateState()
    {
        switch (m_State)
        {
            case state.standy:
                {
                    // Leaves standy only once every linked effect and the thunder line are
                    // assigned, since the off and on branches use them all without checks.
                    if (Turbine != null && Background != null && Frontground != null && ElectricityWall != null && ThunderLine != null)
                        SetState(state.off);
                    break;
                }
            case state.off:
                {
                    ComboValue = 0;

                    Turbine.Power = m_Power * 5;
                    Background.Offset = m_Power;
                    Frontground.Offset = m_Power;

                    ElectricityWall.Power = 0;

                    //引擎吓弱
                    m_Power = Mathf.Max(m_Power - 0.005f, 0.0f);

                    // While MachineOn is set the net change is +0.005 per frame (−0.005 then
                    // +0.01), so power reaches 0.2 from zero after about 40 frames.
                    if (MachineOn)
                    {
                        m_Power += 0.01f;
                        if (m_Power >= 0.2)
                        {
                            SetState(state.on);
                        }
                    }
                    break;
                }
            case state.on:
                {
                    ComboValue = GamePlayer.main.gainPower * 0.1f;

                    Turbine.Power = m_Power * 5;
                    Background.Offset = m_Power;
                    Frontground.Offset = m_Power;

                    // The wall gets power times 18, so the threshold power of 0.2 gives 3.6; in
                    // off it is held at 0.
                    ElectricityWall.Power = m_Power * 18;
                    if (!MachineOn)
                    {
                        //引擎吓弱
                        m_Power -= 0.01f;
                        if (m_Power < 0.2)
                        {

                            SetState(state.off);
                            audio.Stop();
                        }
                    }
                    else
                    {
                        // The target is 0.2 plus 0.8 times ComboValue, and each frame closes 2.5%
                        // of the gap. With ComboValue 0.5 the target is 0.6, so power at 0.2 moves
                        // to 0.21.
                        m_Power = Mathf.Lerp(m_Power, (0.2f + ComboValue * 0.8f), 0.025f);
                    }
                    break;
                }
            case state.end:
                {
                    Destroy(gameObject);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    #region Event

    #region Event_Register
    void OnEnable()
    {
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_Start, OnMachineUp);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_End, OnMachineEnd);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_ComboFail, OnComboFail);

    }
    void OnDisable()
    {
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Start, OnMachineUp);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_End, OnMachineEnd);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_ComboFail, OnComboFail);
    }

    #endregion

    void OnMachineUp(params object[] args)
    {
        MachineOn = true;
    }
    void OnComboFail(params object[] args)
    {

        // args[0] is read as an int count. The combo sound plays only when that count is above 10
        // and the Reward prop is not active.
        if (!GameCommon.gIsProping[GamePropType.Reward] && ((int)args[0]) > 10)
        {
            Combo.audio.Play();
        }
    }
    void OnMachineEnd(params object[] args)
    {
        MachineOn = false;
    }
    #endregion
}
