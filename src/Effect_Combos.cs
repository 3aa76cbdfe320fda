/*
 * Shows a combo counter popup that reacts to GamePlayer.main.gainComb. Start finds the number and
 * "combo" children in standy, and the first Update moves to working. In working, the count is
 * polled each frame and compared with the last value seen. When it rises, the number text is
 * updated and the tween durations are taken from GameComb.gInstance.cellTime. For counts of 3 or
 * more, a colour and size tier is picked and the tweens on both children restart. When the count
 * falls, the stored value is only resynced.
 */
using UnityEngine;

public class Effect_Combos : MonoBehaviour {

    enum state
    {
        standy,
        working,
        end
    }

    /// <summary>
    /// Set once in standy by child name. m_ComboLable and m_ComboTweenScale are components on
    /// m_ComboNum, so the label's tweens and m_ComboNum's tweens are the same components.
    /// </summary>
    GameObject m_Combo;
    GameObject m_ComboNum;
    UILabel m_ComboLable;
    TweenScale m_ComboTweenScale;

    int m_Value;
    int m_OldValue;
    Color m_Col;

    state m_State;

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
                    // Lookups run only once, from Start, so both children must already exist under
                    // this transform at that point.
                    m_Combo = transform.FindChild("UI_Combo").gameObject;
                    m_ComboNum = transform.FindChild("UI_ComboNUM").gameObject;
                    m_ComboLable = m_ComboNum.GetComponent<UILabel>();
                    m_ComboTweenScale = m_ComboNum.GetComponent<TweenScale>();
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
                    // standy lasts exactly one frame after Start before polling begins.
                    SetState(state.working);
                }
                break;
            case state.working:
                {
                    m_Value = GamePlayer.main.gainComb;
                    // m_OldValue starts at 0, so the first combo of 1 counts as a rise.
                    if (m_Value != m_OldValue)
                    {
                        if (m_Value > m_OldValue)
                        {
                            m_OldValue = m_Value;

                            m_ComboLable.text = m_Value.ToString();

                            // Durations are reset on every rise so they follow the current
                            // cellTime. The combo word's fade and move take 1.5 times as long, for
                            // example 0.6 s when cellTime is 0.4 s.
                            m_ComboLable.GetComponent<TweenAlpha>().duration = GameComb.gInstance.cellTime;
                            m_ComboLable.GetComponent<TweenScale>().duration = GameComb.gInstance.cellTime;
                            m_Combo.GetComponent<TweenAlpha>().duration = GameComb.gInstance.cellTime*1.5f;
                            m_Combo.GetComponent<TweenScale>().duration = GameComb.gInstance.cellTime;
                            m_Combo.GetComponent<TweenPosition>().duration = GameComb.gInstance.cellTime * 1.5f;

                            // Counts of 1 and 2 still update the text and durations but play no
                            // animation.
                            if (m_Value >= 3)
                            {
                                // Tiers are 3 to 4 white at scale 1, 5 to 7 blue at 1.2, 8 to 9
                                // green at 1.3, 10 to 11 yellow at 1.4, and 12 or more red at 1.4.
                                // The scale goes on this transform, so both children grow
                                // together.
                                if (m_Value >= 3 && m_Value < 5)
                                {
                                    m_ComboLable.color = new Color(1, 1, 1, 1);
                                    transform.localScale = Vector3.one;
                                }
                                else if (m_Value >= 5 && m_Value < 8)
                                {
                                    m_ComboLable.color = new Color(0.55f, 0.84f, 1, 1);
                                    transform.localScale = Vector3.one*1.2f;
                                }
                                else if (m_Value >= 8 && m_Value < 10)
                                {
                                    m_ComboLable.color = new Color(0.26f, 1, 0.33f, 1);
                                    transform.localScale = Vector3.one * 1.3f;
                                }
                                else if (m_Value >= 10 && m_Value < 12)
                                {
                                    m_ComboLable.color = new Color(0.96f, 1, 0.27f, 1);
                                    transform.localScale = Vector3.one * 1.4f;
                                }
                                else
                                {
                                    m_ComboLable.color = new Color(1, 0.19f, 0.19f, 1);
                                    transform.localScale = Vector3.one * 1.4f;
                                }

                                m_ComboNum.GetComponent<UILabel>().enabled = true;
                                // Reset then Play(true) restarts each tween from its start, so
                                // every new combo replays the pop even if the previous one has not
                                // finished.
                                m_ComboTweenScale.Reset();
                                m_ComboTweenScale.Play(true);
                                m_ComboNum.GetComponent<TweenAlpha>().Reset();
                                m_ComboNum.GetComponent<TweenAlpha>().Play(true);

                                m_Combo.GetComponent<UILabel>().enabled = true;
                                m_Combo.GetComponent<TweenScale>().Reset();
                                m_Combo.GetComponent<TweenScale>().Play(true);
                                m_Combo.GetComponent<TweenAlpha>().Reset();
                                m_Combo.GetComponent<TweenAlpha>().Play(true);
                                m_Combo.GetComponent<TweenPosition>().Reset();
                                m_Combo.GetComponent<TweenPosition>().Play(true);
                            }
                                
                        }
                        else
                            m_OldValue = m_Value;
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

}
