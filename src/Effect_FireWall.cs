/*
 * Shows one of three left/right pairs of fire particle systems based on the combo level. In
 * standy, Start finds the six children by name and gets the vibration component on this object.
 * Update waits until all six are found, then moves to working. In working, GetComboLevel() is
 * polled and the active pair is switched only when the level changes. Level 2 lights pair 01,
 * level 3 pair 02, level 4 pair 03, and levels 0 and 1 light none. Rising to level 2 or above also
 * shakes and plays the sound.
 */
using UnityEngine;

public class Effect_FireWall : MonoBehaviour {

    enum state
    {
        standy,
        working,
        end
    }

    state m_State;

    public float Power;

    /// <summary>
    /// Each left/right pair is always played or stopped together.
    /// </summary>
    ParticleSystem FireWall01L;
    ParticleSystem FireWall01R;

    ParticleSystem FireWall02L;
    ParticleSystem FireWall02R;

    ParticleSystem FireWall03L;
    ParticleSystem FireWall03R;

    /// <summary>
    /// Taken from this same GameObject, so the component must be present before a level rises to 2
    /// or more.
    /// </summary>
    Effect_Camera_Vibrationlobal m_Vib;

    int m_Level;
    int m_OldLevel;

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
                    FireWall01L = this.transform.Find("FireWall01L").particleSystem;
                    FireWall01R = this.transform.Find("FireWall01R").particleSystem;

                    FireWall02L = this.transform.Find("FireWall02L").particleSystem;
                    FireWall02R = this.transform.Find("FireWall02R").particleSystem;

                    FireWall03L = this.transform.Find("FireWall03L").particleSystem;
                    FireWall03R = this.transform.Find("FireWall03R").particleSystem;

                    m_Vib = GetComponent<Effect_Camera_Vibrationlobal>();
                }
                break;
            case state.working:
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
                    // Stays in standy until all six systems are non-null, so UpdateWorking never
                    // runs before they are set.
                    if (FireWall01L != null && FireWall01R != null &&
                        FireWall02L != null && FireWall02R != null &&
                        FireWall03L != null && FireWall03R != null)
                    {
                        SetState(state.working);
                    }
                }
                break;
            case state.working:
                {
                    UpdateWorking();
                }
                break;
            case state.end:
                {
                    Destroy(gameObject);
                }
                break;
        }
    }

    void UpdateWorking()
    {
        m_Level = GamePlayer.main.GetComboLevel();

        // m_OldLevel starts at 0, so nothing changes until the level first differs from 0.
        if (m_Level == m_OldLevel)
            return;

        // Only upward moves that land on 2 or higher shake and play sound. For example, 1 to 2
        // does, 0 to 1 does not, and 4 to 3 does not.
        if (m_Level > m_OldLevel)
        {
            if (m_Level > 1)
            {
                m_Vib.Vibrationloval();
                audio.Play();
            }
        }

        // Recorded before the switch, so a level outside 0 to 4 is remembered even though no case
        // handles it.
        m_OldLevel = m_Level;

        // Every case sets all six systems explicitly. A jump such as 4 to 2 therefore stops pair
        // 03 and starts pair 01 in one step.
        switch (m_Level)
        {
            case 0:
                {
                    FireWall01L.Stop();
                    FireWall01R.Stop();

                    FireWall02L.Stop();
                    FireWall02R.Stop();

                    FireWall03L.Stop();
                    FireWall03R.Stop();
                }
                break;
            case 1:
                {
                    FireWall01L.Stop();
                    FireWall01R.Stop();

                    FireWall02L.Stop();
                    FireWall02R.Stop();

                    FireWall03L.Stop();
                    FireWall03R.Stop();
                }
                break;
            case 2:
                {
                    FireWall01L.Play();
                    FireWall01R.Play();

                    FireWall02L.Stop();
                    FireWall02R.Stop();

                    FireWall03L.Stop();
                    FireWall03R.Stop();
                }
                break;
            case 3:
                {
                    FireWall01L.Stop();
                    FireWall01R.Stop();

                    FireWall02L.Play();
                    FireWall02R.Play();

                    FireWall03L.Stop();
                    FireWall03R.Stop();
                }
                break;
            case 4:
                {
                    FireWall01L.Stop();
                    FireWall01R.Stop();

                    FireWall02L.Stop();
                    FireWall02R.Stop();

                    FireWall03L.Play();
                    FireWall03R.Play();
                }
                break;
        }
    }
}
