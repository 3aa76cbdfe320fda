/*
 * Drives a material's _Offset from arcade events. Start caches the renderer's material in standy,
 * and the first Update moves to off. Game_Arcade_Start enters on, which plays the audio and raises
 * the power by 2 per second up to 1. Game_Arcade_End enters off, which lowers it by 2 per second
 * down to 0.3.
 */
using UnityEngine;

public class Effect_Machine_Fancy : MonoBehaviour {

    enum state
    {
        standy,
        off,
        on,
        end
    }

    state m_State;

    public bool MachineOn;
    /// <summary>
    /// Starts at 0, but the floor of 0.3 in off lifts it to 0.3 on the first off frame.
    /// </summary>
    float m_Power;

    Material m_Mat;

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
                    m_Mat = renderer.material;
                }
                break;
            case state.off:
                {
                    
                }
                break;
            case state.on:
                {
                    // Plays on every entry to on, including repeated start events.
                    audio.Play();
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
                    SetState(state.off);
                }
                break;
            case state.off:
                {
                    // Power never drops below 0.3 here. From 1.0 it takes 0.35 s to reach that
                    // floor.
                    m_Power = Mathf.Max(m_Power - Time.deltaTime*2, 0.3f);
                    m_Mat.SetFloat("_Offset", m_Power);
                }
                break;
            case state.on:
                {
                    // Capped at 1.0. From 0.3 it takes 0.35 s to get there.
                    m_Power = Mathf.Min(m_Power + Time.deltaTime * 2, 1.0f);
                    m_Mat.SetFloat("_Offset", m_Power);
                }
                break;
            case state.end:
                {
                    Destroy(gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// Paired with OnDisable, so the handlers are registered only while the object is enabled.
    /// </summary>
    void OnEnable()
    {
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_Start, OnMachineUp);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_End, OnMachineEnd);
    }

    void OnDisable()
    {
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Start, OnMachineUp);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_End, OnMachineEnd);
    }

    void OnMachineUp(params object[] args)
    {
        SetState(state.on);
    }

    void OnMachineEnd(params object[] args)
    {
        SetState(state.off);
    }
}
