/*
 * Plays a heart effect whenever the Effect_Ball_AddHeart event arrives. It plays the attached
 * audio, picks one of three target transforms from GamePlayer.main.gainLife, and replays the
 * transform, scale and alpha tweens on this GameObject. Start caches those tweens and disables
 * them, so they stay idle until an event plays them. The first Update moves the state to Working,
 * and it stays there.
 */
using UnityEngine;
using KxTool;

public class Effect_AddHeartUI : MonoBehaviour
{
    public Transform tran1;
    public Transform tran2;
    public Transform tran3;
    private state m_State;
    private enum state{
        standy,
        Working,
        end,
    }
    private TweenTransform mTweenTransform;
    private TweenScale mTweenScale;
    private TweenAlpha mTweenAlpha;
    void Start () {
        SetState(state.standy);
    }
    void Update () {
        UpdateState();
    }
    void SetState(state s){
        m_State = s;
        switch (m_State){
            case state.standy:
                // All three tweens are looked up on this GameObject only. OnShow uses these cached
                // references.
                mTweenTransform = gameObject.GetComponent<TweenTransform>();
                mTweenScale =  gameObject.GetComponent<TweenScale>();
                mTweenAlpha =  gameObject.GetComponent<TweenAlpha>();
                mTweenTransform.enabled = false;
                mTweenScale.enabled =false;
                mTweenAlpha.enabled = false;
                break;
            case state.Working:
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
                break;
            case state.end:
                Destroy(gameObject);
                break;
        }
    }


    // 消息
    void OnEnable() {
        KxEventManager.Instance.Add(UserEventId.Effect_Ball_AddHeart, OnShow);
    }
    void OnDisable() {
        KxEventManager.Instance.Remove(UserEventId.Effect_Ball_AddHeart, OnShow);
    }


    // 事件
    void OnShow(params System.Object[] args) {
        audio.Play();
        int gainlife = GamePlayer.main.gainLife;
        // A gainLife of 0, 1 or 2 selects tran1, tran2 or tran3. Any other value keeps whatever
        // target the tween already had.
        if (gainlife == 0) {
            mTweenTransform.to = tran1;
        }
        else if( gainlife == 1){
            mTweenTransform.to = tran2;
        }
        else if(gainlife == 2){
            mTweenTransform.to = tran3;
        }
        // Reset is called before each Play(true), so a repeated event replays the tween forward
        // from its start.
        mTweenTransform.Reset();
        mTweenTransform.Play(true);
        mTweenScale.Reset();
        mTweenScale.Play(true);
        mTweenAlpha.Reset();
        mTweenAlpha.Play(true);
    }
}
