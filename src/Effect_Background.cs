/*
 * Writes the public Offset field into the material's _Offset shader property every frame. Start
 * passes through standy straight into working, so each Update sets the value from then on.
 */
using UnityEngine;
using KxTool;

public class Effect_Background : MonoBehaviour {
	public float Offset ;

    private state m_State;
    private enum state{
        standy,
        working,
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
            SetState(state.working);
                break;
            case state.working:
                break;
            case state.end:
                break;
        }
    }

    void UpdateState(){
        switch (m_State){
            case state.standy:
                break;
            case state.working:
                // The value is multiplied by five and capped at 1. For example, Offset 0.1 gives
                // 0.5, and any Offset of 0.2 or more gives 1. There is no lower bound.
                renderer.material.SetFloat("_Offset", Mathf.Min(Offset * 5 , 1f));
                break;
            case state.end:
                Destroy(gameObject);
                break;
        }
    }
}
