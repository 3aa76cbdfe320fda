/*
 * A tool pickup ball whose ToolType decides what scoring it grants. On start it spawns its looping
 * effect as a child. While working it pulses its rim colour, keeps the tool panel just toward the
 * camera, and runs its life timer and blinking. It listens for event-bus messages whose first
 * argument is a GameObject and reacts only to its own. A pickup spawns an effect and may vibrate,
 * a delete ends it, a shot spins it, and a goal sends the matching reward event and ends it as a
 * success. Entering end spawns the success or delete effect, and the next Update destroys the
 * object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effect_ToolBall : MonoBehaviour
{
    public enum ToolType
    {
        Magnet,
        Rainbow,
        Large,
        AddBall1,
        AddBall2,
        AddBall3,
        AddBall4,
        Coin,
        Reward,
        Drug,
    }
    /// <summary>
    /// Decides which event OnGoalin sends, and whether the reward toggle is listened to in OnEnable
    /// and OnDisable.
    /// </summary>
    public ToolType mToolType;

    enum state
    {
        standy,
        Working,
        end,
    }

    #region 变量区
    public Color Color0 = Color.black;
    public Color Color1 = Color.gray;
    /// <summary>
    /// Total life in seconds. The ball is steady for the first NormalDuration, which is 4, and
    /// blinks from then until Duration is reached.
    /// </summary>
    public float Duration = 5;

    private state m_State;
    private float m_Offset;
    private float NormalDuration = 4;
    private float HideDuration = 0.05f;
    private float ShowDuration = 1;
    /// <summary>
    /// mClock0 counts total life, mClock1 counts time hidden in the current blink, and mClock2
    /// counts time shown in it.
    /// </summary>
    private float mClock0 = 0;
    private float mClock1 = 0;
    private float mClock2 = 0;
    #endregion

    #region 组件
    public GameObject EffectPrefab;
    public GameObject PickupEffectPrefab;
    public GameObject DeleteEffectPrefab;

    public GameObject SuccessEffectPrefab;

    public GameObject mToolPanel;
    #endregion

    /// <summary>
    /// Set only in OnGoalin, where it chooses the success effect over the delete effect on ending.
    /// </summary>
    private bool mIsSuccess;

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
                    if (EffectPrefab != null)
                    {
                        GameObject effectobj = Instantiate(EffectPrefab) as GameObject;
                        effectobj.transform.position = transform.position;
                        effectobj.transform.parent = transform;
                    }
                    break;
                }
            case state.Working:
                {
                    break;
                }
            case state.end:
                {
                    // A coin ball that ends while the Reward prop is active sends
                    // Prop_AddCoinBall, whichever path led to end.
                    if (mToolType == ToolType.Coin)
                    {
                        if (GameCommon.gIsProping[GamePropType.Reward])
                        {
                            KxEventManager.Instance.Send(UserEventId.Prop_AddCoinBall);
                        }
                    }
                    // A success with no success prefab falls through to the delete effect, if one
                    // is set.
                    if (mIsSuccess && SuccessEffectPrefab != null)
                    {
                        GameObject successObject = Instantiate(SuccessEffectPrefab) as GameObject;
                        successObject.transform.position = transform.position;
                    }
                    else
                    {
                        if (DeleteEffectPrefab != null)
                        {
                            GameObject failObject = Instantiate(DeleteEffectPrefab) as GameObject;
                            failObject.transform.position = transform.position;
                        }
                    }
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
                    SetState(state.Working);
                    break;
                }
            case state.Working:
                {
                    // |sin(5t)| repeats every π/5, about 0.63 s, so the rim colour swings from
                    // Color0 to Color1 and back at that rate.
                    m_Offset = Mathf.Abs(Mathf.Sin(Time.time * 5));
                    renderer.material.SetColor("_RimColor", Color.Lerp(Color0, Color1, m_Offset));

                    if (mToolPanel != null)
                    {
                        // The panel sits 5% of the way from the ball toward the camera.
                        mToolPanel.transform.position = transform.position + (Camera.main.transform.position - transform.position) * 0.05f;
                    }
                    FlashObject();
                    break;
                }
            case state.end:
                {
                    Destroy(this.gameObject);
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
        KxEventManager.Instance.Add(UserEventId.Effect_PickBall, OnPickToolBall);
        KxEventManager.Instance.Add(UserEventId.Effect_DeleteToolBall, OnDeleteObject);
        KxEventManager.Instance.Add(UserEventId.Effect_Goalin, OnGoalin);
        KxEventManager.Instance.Add(UserEventId.Effect_ShootBall, OnSetShootBall);

        if (mToolType == ToolType.Coin)
        {
            KxEventManager.Instance.Add(UserEventId.Effect_Ball_Reward, OnReward);
        }
    }

    void OnDisable()
    {
        KxEventManager.Instance.Remove(UserEventId.Effect_PickBall, OnPickToolBall);
        KxEventManager.Instance.Remove(UserEventId.Effect_DeleteToolBall, OnDeleteObject);
        KxEventManager.Instance.Remove(UserEventId.Effect_Goalin, OnGoalin);
        KxEventManager.Instance.Remove(UserEventId.Effect_ShootBall, OnSetShootBall);

        if (mToolType == ToolType.Coin)
        {
            KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Reward, OnReward);
        }

    }
    #endregion

    void OnPickToolBall(params object[] args)
    {
        // These events reach every tool ball, so each one compares args[0] with its own GameObject
        // and ignores the rest.
        if ((GameObject)args[0] != this.gameObject) return;

        if (PickupEffectPrefab != null)
        {
            GameObject pickupobj = Instantiate(PickupEffectPrefab) as GameObject;
            pickupobj.transform.position = transform.position;
        }

        // The pickup vibration is 50; the goal vibrations below are 200 or 500, depending on the
        // tool.
        if (GameCommon.gIsQuake.Get())
        {
            GamePlugin.gInstance.Vibrator(50);
        }
    }

    void OnDeleteObject(params object[] args)
    {
        if ((GameObject)args[0] != this.gameObject) return;

        SetState(state.end);
    }

    void OnSetShootBall(params object[] args)
    {
        if ((GameObject)args[0] != this.gameObject) return;

        // Each shoot event adds one torque impulse of −100 about the x axis.
        this.rigidbody.AddTorque(-100, 0, 0);
    }

    void OnGoalin(params object[] args)
    {
        if ((GameObject)args[0] != this.gameObject) return;

        // AddBall1 and AddBall2 both send AddBall. AddBall3 and AddBall4 reach default, which
        // sends no event, but the ball is still marked a success below. Coin and Drug send their
        // events without vibration.
        switch (mToolType)
        {
            case ToolType.Magnet:
                {
                    KxEventManager.Instance.Send(UserEventId.Effect_Ball_Prop, GamePropType.Magnet);

                    if (GameCommon.gIsQuake.Get())
                    {
                        GamePlugin.gInstance.Vibrator(200);
                    }
                    break;
                }
            case ToolType.Large:
                {
                    KxEventManager.Instance.Send(UserEventId.Effect_Ball_Prop, GamePropType.Large);

                    if (GameCommon.gIsQuake.Get())
                    {
                        GamePlugin.gInstance.Vibrator(200);
                    }
                    break;
                }
            case ToolType.Rainbow:
                {
                    KxEventManager.Instance.Send(UserEventId.Effect_Ball_Prop, GamePropType.Rainbow);

                    if (GameCommon.gIsQuake.Get())
                    {
                        GamePlugin.gInstance.Vibrator(500);
                    }
                    break;
                }
            case ToolType.AddBall1:
                {
                    KxEventManager.Instance.Send(UserEventId.Effect_Ball_Prop, GamePropType.AddBall);

                    if (GameCommon.gIsQuake.Get())
                    {
                        GamePlugin.gInstance.Vibrator(200);
                    }
                    break;
                }
            case ToolType.AddBall2:
                {
                    KxEventManager.Instance.Send(UserEventId.Effect_Ball_Prop, GamePropType.AddBall);

                    if (GameCommon.gIsQuake.Get())
                    {
                        GamePlugin.gInstance.Vibrator(200);
                    }
                    break;
                }
            case ToolType.Coin:
                {
                    KxEventManager.Instance.Send(UserEventId.Effect_Ball_Gold);
                    break;
                }
            case ToolType.Drug:
                {
                    KxEventManager.Instance.Send(UserEventId.Effect_Ball_AddHeart);
                    break;
                }
            case ToolType.Reward:
                {
                    KxEventManager.Instance.Send(UserEventId.Effect_Ball_Prop, GamePropType.Reward);

                    if (GameCommon.gIsQuake.Get())
                    {
                        GamePlugin.gInstance.Vibrator(500);
                    }
                    break;
                }
            default:
                break;
        }

        mIsSuccess = true;
        SetState(state.end);
    }

    void OnReward(params object[] args)
    {
        // args[0] is a bool written into the shared Reward flag. When it is false the coin ball
        // ends, and because the flag was just cleared, the end step does not send
        // Prop_AddCoinBall.
        GameCommon.gIsProping[GamePropType.Reward] = (bool)args[0];
        if (!GameCommon.gIsProping[GamePropType.Reward])
        {
            SetState(state.end);
        }
    }

    #endregion

    void FlashObject()
    {
        // For the first NormalDuration seconds only the life clock advances and the ball stays
        // visible.
        if (mClock0 < NormalDuration)
        {
            mClock0 += Time.deltaTime;
            return;
        }
        else if (mClock0 < Duration)
        {
            mClock0 += Time.deltaTime;
        }
        else
        {
            SetState(state.end);
        }

        // Each blink hides the ball for HideDuration (0.05 s), then shows it for ShowDuration,
        // then resets mClock1 to start the next blink.
        if (mClock1 < HideDuration)
        {
            mClock1 += Time.deltaTime;
            renderer.enabled = false;
            mClock2 = 0.0f;
        }
        else
        {
            if (mClock2 < ShowDuration)
            {
                mClock2 += Time.deltaTime;
                renderer.enabled = true;
            }
            else
            {
                mClock1 = 0.0f;
            }
        }
        // ShowDuration moves 2% toward HideDuration on each blinking frame, so blinks speed up;
        // from 1 it becomes 1 + (0.05 − 1) × 0.02 = 0.981 after one frame.
        ShowDuration = Mathf.Lerp(ShowDuration, HideDuration, 0.02f);
    }
}
