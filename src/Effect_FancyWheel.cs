/*
 * Fades a renderer's _Color between two colours depending on whether arcade play is running.
 * OnEnable subscribes to the arcade start and end events, which set MachineOn. standy seeds the
 * colour with m_Color1, and the first Update moves to Normal. From then on, each frame eases the
 * colour toward m_Color2 while on, or m_Color1 while off, and writes it to the material.
 */
using UnityEngine;

public class Effect_FancyWheel : MonoBehaviour {

    enum state
    {
        standy,
        Normal,
        end
    }
    state m_State;

    public bool MachineOn;

    /// <summary>
    /// These are public, so values set in the inspector replace the defaults shown.
    /// </summary>
    public Color m_Color1 = new Color(0.2f, 0.2f, 0.2f, 1);
    public Color m_Color2 = new Color(0.7f, 0.7f, 0.7f, 1);
    Color m_TempColor;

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
                    m_TempColor = m_Color1;
                }
                break;
            case state.Normal:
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
                    SetState(state.Normal);
                }
                break;
            case state.Normal:
                {
                    // Each frame closes 10% of the remaining gap, so the fade speed depends on
                    // frame rate. For example, a red channel of 0.2 moving toward 0.7 goes to
                    // 0.25, then 0.295.
                    if (MachineOn)
                        m_TempColor = Color.Lerp(m_TempColor, m_Color2, 0.1f);
                    else
                        m_TempColor = Color.Lerp(m_TempColor, m_Color1, 0.1f);

                    renderer.material.SetColor("_Color", m_TempColor);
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
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_Start, OnArcadeStart);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_End, OnArcadeEnd);
    }

    /// <summary>
    /// Removes the same handlers added in OnEnable, so a disabled object stops receiving arcade
    /// events.
    /// </summary>
    void OnDisable()
    {
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Start, OnArcadeStart);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_End, OnArcadeEnd);
    }

    void OnArcadeStart(params object[] args)
    {
        MachineOn = true;
    }

    void OnArcadeEnd(params object[] args)
    {
        MachineOn = false;
    }
}
