/*
 * Splits an Offset, set from outside each frame, across two materials. Below 0.2, Mat1 is shown
 * with Offset times 5, mapping 0 to 0.2 onto 0 to 1. Above 0.2, Mat2 is swapped in with (Offset
 * minus 0.2) times 1.25, mapping 0.2 to 1.0 onto 0 to 1.
 */
using UnityEngine;

public class Effect_Frontground : MonoBehaviour {

    enum state
    {
        standy,
        working,
        end
    }

    state m_State;

    public float Offset;
    public Material Mat1;
    public Material Mat2;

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
                    renderer.material = Mat1;
                }
                break;
            case state.working:
                {
                    renderer.material = Mat2;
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
                    // At exactly 0.2 neither branch switches, so whichever material is showing
                    // stays. Mat1 then gets 1.0, or Mat2 gets 0. An Offset of 0.6 in working gives
                    // 0.5.
                    if (Offset > 0.2f)
                        SetState(state.working);
                    else
                        Mat1.SetFloat("_Offset", Offset * 5);
                }
                break;
            case state.working:
                {
                    if (Offset < 0.2f)
                        SetState(state.standy);
                    else
                        Mat2.SetFloat("_Offset", (Offset - 0.2f) * 1.25f);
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
