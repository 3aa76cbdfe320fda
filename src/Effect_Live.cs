/*
 * A life icon that shows sprite uiName1 while alive and uiName2 once lost. SetLive flips m_IsShow
 * and plays the tweens. The state machine waits m_Clock seconds before swapping to the lost
 * sprite, so the tween plays on the old image first. A regained life swaps back on the next frame.
 * Reset forces the alive state and updates the sprite at once.
 */
using UnityEngine;

public class Effect_Live : MonoBehaviour
{
    enum state
    {
        standy,
        show,
        unShow,
        end
    }

    UISprite m_Sprite;
    public string uiName1;
    public string uiName2;


    TweenScale m_TweenScale;
    TweenPosition m_TweenPosition;

    /// <summary>
    /// The delay in seconds between losing the life and showing uiName2.
    /// </summary>
    float m_Clock = 0.5f;
    float m_CurrentTime;
    bool m_IsShow = true;

    state m_State;

    // Use this for initialization
    void Start()
    {
        SetState(state.standy);
    }

    // Update is called once per frame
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
                    m_TweenScale = gameObject.GetComponent<TweenScale>();
                    m_TweenPosition = gameObject.GetComponent<TweenPosition>();
                    m_Sprite = gameObject.GetComponent<UISprite>();

                    // Kept disabled so the tweens do not run until SetLive resets and plays them.
                    m_TweenScale.enabled = false;
                    m_TweenPosition.enabled = false;
                }
                break;
            case state.show:
                {
                    Show();
                }
                break;
            case state.unShow:
                {
                    // Show() picks the sprite from m_IsShow, so entering either show or unShow
                    // applies whichever sprite matches the current flag.
                    Show();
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
                    SetState(state.show);
                }
                break;
            case state.show:
                {
                    // The timer runs only while the life is lost, and it is checked before being
                    // increased. The swap therefore happens on the first frame after at least 0.5
                    // s has built up, and the timer returns to 0.
                    if (!m_IsShow)
                    {
                        if (m_CurrentTime >= m_Clock)
                        {
                            m_CurrentTime = 0;
                            SetState(state.unShow);
                        }
                        m_CurrentTime += Time.deltaTime;
                    }
                }
                break;
            case state.unShow:
                {
                    // Going back to show runs Show() again, which restores uiName1.
                    if (m_IsShow)
                    {
                        SetState(state.show);
                    }
                }
                break;
            case state.end:
                {
                    Destroy(gameObject);
                }
                break;
        }
    }

    public void SetLive(bool b)
    {
        // Repeating the current value does nothing, so the tweens do not replay.
        if (m_IsShow == b)
            return;

        m_IsShow = b;

        // Losing plays both scale and move. Regaining plays only the scale tween.
        if (!m_IsShow)
        {
            m_TweenScale.Reset();
            m_TweenScale.Play(true);

            m_TweenPosition.Reset();
            m_TweenPosition.Play(true);
        }
        else
        {
            m_TweenScale.Reset();
            m_TweenScale.Play(true);
        }
    }

    void Show()
    {
        // Guards against calls made before standy has cached the sprite, such as Reset before
        // Start.
        if (m_Sprite == null)
            return;

        if (m_IsShow)
        {
            m_Sprite.spriteName = uiName1;
        }
        else
        {
            m_Sprite.spriteName = uiName2;
        }
    }

    public void Reset()
    {
        SetLive(true);
        Show();
    }
}
