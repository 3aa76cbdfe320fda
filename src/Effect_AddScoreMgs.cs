/*
 * Pools the "+score" popups shown on a goal. Each Effect_Goalin event reuses the first inactive
 * object in mScoreList, or makes a new copy of mAddScoreUI under this transform and adds it to the
 * list. It then passes the event's third argument to that object's Effect_AddScoreUI as the
 * number. A popup deactivates itself when finished, which returns it to the pool. Game_Arcade_End
 * destroys them all and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
using KxTool;


public class Effect_AddScoreMgs : MonoBehaviour {
    public GameObject mAddScoreUI;
	public List<GameObject> mScoreList;
    private state m_State;
    private enum state{
        standy,
        Working,
        end,
    }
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
        KxEventManager.Instance.Add(UserEventId.Effect_Goalin, OnGoalin);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_End , OnEnd);
    }
    void OnDisable() {
        KxEventManager.Instance.Remove(UserEventId.Effect_Goalin, OnGoalin);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_End, OnEnd);
    }
    
        // 事件
    void OnGoalin(params System.Object[] args) {
        foreach(GameObject i in mScoreList){
            // An inactive entry is a popup that has finished. Only the first free one is used, and
            // the return skips creating a new one.
            if(!i.gameObject.activeSelf){
                i.SetActive(true);
                // args[2] must be a boxed int, otherwise the cast throws.
                i.GetComponent<Effect_AddScoreUI>().SetNum((int)args[2]);
                return;
            }
        }
        GameObject go = Instantiate(mAddScoreUI) as GameObject;
        go.transform.parent = this.transform;
        go.SetActive(true);
        go.GetComponent<Effect_AddScoreUI>().SetNum((int)args[2]);
        // New popups join the pool, so the list only grows until OnEnd clears it.
        mScoreList.Add(go);
    }

    void OnEnd(params System.Object[] args) {
        foreach(GameObject i in mScoreList){
            // Destroy takes effect at the end of the frame, so the list is cleared to keep
            // OnGoalin from reusing destroyed entries.
            Destroy(i);
        }
        mScoreList.Clear();
    }
}
