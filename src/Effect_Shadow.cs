/*
 * Keeps a shadow under its parent object. On the first frame it hides the renderer and captures
 * the rotation, parent and tint colour. From the next frame on, it places itself at the ground
 * height found by a downward ray from the parent, keeps the captured rotation, and grows and fades
 * as the parent rises.
 */
using UnityEngine;

public class Effect_Shadow : MonoBehaviour
{
    enum state
    {
        standy,
        working,
        end,
    }

    #region 临时变量

    private Quaternion mRot;
    private Transform mFatherTran;
    private Vector3 mPos;
    private Color mColor;
    private float mBaseAlpha;
    private float rayHeight;

    state m_State;

    #endregion

    void Start()
    {
        SetState(state.standy);
    }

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
                    // This world rotation is reapplied every frame, so the shadow does not turn
                    // with its parent.
                    mRot = transform.rotation;
                    mFatherTran = transform.parent;
                    renderer.enabled = false;
                    mColor = renderer.material.GetColor("_TintColor");
                    mBaseAlpha = mColor.a;
                    break;
                }
            case state.working:
                {
                    renderer.enabled = true;
                    break;
                }
            case state.end:
                {
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    void UpdateState()
    {
        switch (m_State)
        {
            case state.standy:
                {
                    SetState(state.working);
                    break;
                }
            case state.working:
                {
                    mPos = mFatherTran.position;
                    rayHeight = GameGround.gInstance.RayHeight(mFatherTran.position, Vector3.down);

                    //产生阴影消失效果。
                    float temp = ((mPos.y - rayHeight) * 0.4f + 1) * 2.5f;
                    transform.localScale = Vector3.one * temp;

                    // Alpha is the base alpha × (1 − 0.5h) × 0.25, so h = 0 gives a quarter of the
                    // base alpha and h = 2 gives zero.
                    temp = ((-(mPos.y - rayHeight) * 0.5f) + 1) * 0.25f;
                    mColor.a = mBaseAlpha * temp;

                    renderer.material.SetColor("_TintColor", mColor);
                    mPos.y = rayHeight;
                    transform.position = mPos;
                    transform.rotation = mRot;
                    break;
                }
            case state.end:
                {
                    Destroy(gameObject);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
}
