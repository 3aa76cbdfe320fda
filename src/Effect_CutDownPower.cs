/*
 * Plays a one-shot effect as soon as it spawns. Start caches the alpha, position and scale tweens
 * and disables them, then enters Show at once. Show plays the audio and restarts all three tweens.
 * There is no Update here, and nothing in this class calls UpdateState. OnShow replays the effect
 * by entering Show again.
 */
using UnityEngine;

public class Effect_CutDownPower : MonoBehaviour {

    enum state
    {
        standy,
        Show,
        end
    }

    TweenAlpha m_TweenAlpha;
    TweenPosition m_TweenPosition;
    TweenScale m_TweenScale;

    state m_State;

    // Use this for initialization
    void Start () {
        // standy must come first because Show uses the tween references that standy caches.
        SetState(state.standy);
        SetState(state.Show);
	}

    void SetState(state s)
    {
        m_State = s;

        switch (m_State)
        {
            case state.standy:
                {
                    m_TweenAlpha = gameObject.GetComponent<TweenAlpha>();
                    m_TweenPosition = gameObject.GetComponent<TweenPosition>();
                    m_TweenScale = gameObject.GetComponent<TweenScale>();

                    // Disabling the tweens keeps them from running on their own before Show resets
                    // and plays them.
                    m_TweenAlpha.enabled = false;
                    m_TweenPosition.enabled = false;
                    m_TweenScale.enabled = false;
                }
                break;
            case state.Show:
                {
                    audio.Play();
                    m_TweenAlpha.Reset();
                    m_TweenAlpha.Play(true);
                    m_TweenPosition.Reset();
                    m_TweenPosition.Play(true);
                    m_TweenScale.Reset();
                    m_TweenScale.Play(true);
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

                }
                break;
            case state.Show:
                {
                    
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
    /// Each call restarts the sound and all three tweens from the beginning.
    /// </summary>
    void OnShow()
    {
        SetState(state.Show);
    }
}
