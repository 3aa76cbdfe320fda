/*
 * Draws a lightning effect between Source and Target. On start it finds its ThunderBall and
 * ThunderLine children and reparents itself under Target. It waits until both ends are set. Each
 * frame it then stretches the line over the distance, centres it between the ends, aims it at
 * Target, and places the ball slightly toward the camera from Target. A Duration of zero keeps it
 * running. Otherwise, after Duration seconds it hides both children and destroys itself once its
 * audio has stopped.
 */
using UnityEngine;

public class Effect_Thunder : MonoBehaviour
{
    enum state
    {
        standy,
        working,
        end,
    }

    #region 变量区
    public float Offset = 0.05f;
    public Transform Source;
    public Transform Target;
    public float Duration;

    private float m_Clock;
    private state m_State;
    #endregion

    #region 组件
    private Transform ThunderBallTran;
    private Transform ThunderLineTran;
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
                    ThunderBallTran = transform.Find("ThunderBall");
                    ThunderLineTran = transform.Find("ThunderLine");
                    // Parenting under Target makes the effect object follow the target and be
                    // destroyed along with it.
                    transform.parent = Target;
                    break;
                }
            case state.working:
                {
                    ThunderBallTran.gameObject.SetActive(true);
                    ThunderLineTran.gameObject.SetActive(true);
                    break;
                }
            case state.end:
                {
                    ThunderBallTran.gameObject.SetActive(false);
                    ThunderLineTran.gameObject.SetActive(false);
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
                    if (Source != null && Target != null)
                        SetState(state.working);
                    break;
                }
            case state.working:
                {
                    float temp = Mathf.Max(Vector3.Distance(Source.position, Target.position), 0.0f);
                    // The x and z scale equal the distance and y stays 2, so ends 3 units apart
                    // give (3, 2, 3).
                    ThunderLineTran.localScale = new Vector3(temp, 2.0f, temp);

                    Vector3 effectPos = Vector3.Lerp(Target.position, Source.position, 0.5f);
                    ThunderLineTran.position = effectPos;
                    ThunderLineTran.LookAt(Target.position);

                    // Offset 0.05 puts the ball 5% of the way from Target toward the camera.
                    ThunderBallTran.position = Target.position + (Camera.main.transform.position - Target.position) * Offset;

                    // With a Duration of zero the clock never runs, so the effect stays in
                    // working.
                    if (Duration == 0) return;

                    // The clock grows only while it is below Duration, so end is entered on the
                    // first frame after it reaches Duration.
                    if (Duration <= m_Clock)
                    {
                        SetState(state.end);
                    }
                    else m_Clock += Time.deltaTime;

                    break;
                }
            case state.end:
                {
                    if (!audio.isPlaying)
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
