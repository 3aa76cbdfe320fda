/*
 * Drives an electric wall effect from the combo level. The first Update moves from standy to
 * working. In working, GamePlayer.main.GetComboLevel() is polled each frame. Only when the level
 * changes does it restart the audio and apply particle energy, volume and pitch from a table for
 * levels 0 to 4. The end state stops the audio and destroys the object.
 */
using UnityEngine;

public class Effect_ElectricityWall : MonoBehaviour {

    enum state
    {
        standy,
        working,
        end
    }

    state m_State;

    public float Power;

    /// <summary>
    /// m_OldLevel starts at 0, so level 0 at startup counts as no change. The emitter and audio
    /// keep their scene settings until the level first differs.
    /// </summary>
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

                }
                break;
            case state.working:
                {

                }
                break;
            case state.end:
                {
                    audio.Stop();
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
                    SetState(state.working);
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

        if (m_Level == m_OldLevel)
            return;

        // The audio restarts on every change, drops included. At levels 0 and 1 the volume is set
        // to 0, so those restarts are silent.
        audio.Play();
        m_OldLevel = m_Level;
        
        // A level outside 0 to 4 still restarts the audio and updates m_OldLevel, but it keeps the
        // previous energy, volume and pitch.
        switch (m_Level)
        {
            case 0:
                {
                    particleEmitter.maxEnergy = 0;
                    audio.volume = 0.0f;
                    audio.pitch = 1.0f;
                }
                break;
            case 1:
                {
                    // Level 1 matches level 0 except for a slightly higher pitch.
                    particleEmitter.maxEnergy = 0;
                    audio.volume = 0.0f;
                    audio.pitch = 1.1f;
                }
                break;
            case 2:
                {
                    particleEmitter.maxEnergy = 0.05f;
                    audio.volume = 0.1f;
                    audio.pitch = 1.2f;
                }
                break;
            case 3:
                {
                    particleEmitter.maxEnergy = 0.15f;
                    audio.volume = 0.2f;
                    audio.pitch = 1.3f;
                }
                break;
            case 4:
                {
                    particleEmitter.maxEnergy = 0.3f;
                    audio.volume = 0.3f;
                    audio.pitch = 1.4f;
                }
                break;
        }
    }
}
