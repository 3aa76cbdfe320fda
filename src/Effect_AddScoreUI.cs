/*
 * Shows one "+N" popup. SetNum writes the label and resets the state to standy, and the next
 * Update restarts the alpha, scale and position tweens. After the position tween's delay plus
 * duration, the object deactivates itself so Effect_AddScoreMgs can reuse it. Because m_State
 * defaults to standy, an enabled popup also starts its tweens on its first Update.
 */
using UnityEngine;

public class Effect_AddScoreUI : MonoBehaviour {
    private TweenAlpha mTweenAlpha;
    private TweenScale mTweenScale;
    private TweenPosition mTweenPos;
    public float mClock;
    public float mCurrentTime;
    
    public state m_State;
    public enum state{
        standy,
        Working,
        end,
    }
    
    void Update () {
        UpdateState();
    }
        void SetState(state s){
        m_State = s;
        switch (m_State){
            case state.standy:
                mCurrentTime = 0;
                break;
            case state.Working:
                mTweenAlpha = GetComponent<TweenAlpha>();
                mTweenAlpha.Reset();
                mTweenAlpha.Play(true);

                mTweenScale = GetComponent<TweenScale>();
                mTweenScale.Reset();
                mTweenScale.Play(true);

                mTweenPos = GetComponent<TweenPosition>();
                mTweenPos.Reset();
                mTweenPos.Play(true);
                
                // Only the position tween sets the lifetime. For example, delay 0.2 plus duration
                // 0.8 gives 1.0 s.
                mClock = mTweenPos.delay + mTweenPos.duration;
                
                break;
            case state.end:
                break;
        }
    }
    void UpdateState(){
        switch (m_State){
            case state.standy:
                SetState(state.Working);
                break;
            case state.Working:
                mCurrentTime += Time.deltaTime;
                // The comparison is strict, so the popup stays visible for more than mClock
                // seconds of summed frame time.
                if(mCurrentTime > mClock)
                    SetState(state.end);
                break;
            case state.end:
                // It is deactivated rather than destroyed so it stays in the pool. Update stops
                // while it is inactive, and SetNum restarts it.
                gameObject.SetActive(false);
                break;
        }
    }
    
    public void SetNum(int num){
        GetComponent<UILabel>().text = "+" + num.ToString();
        
        // This also zeroes mCurrentTime, so a reused popup times its full lifetime again.
        SetState(state.standy);
    }
    
}
