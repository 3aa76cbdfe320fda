/*
 * Animates a pair of turbine models, their brightness glows and their flame particles from a Power
 * value set by another component. On start it finds the six children and makes each pair share one
 * material instance, so one SetColor or SetFloat updates both. It sets the turbine render queue to
 * 2004, below the glow and flames at 2005. On the next frame it enters working and plays its
 * audio. While working it eases Speed toward Power and derives the rotation, texture offset, tint,
 * glow alpha, particle emission, volume and pitch from Speed.
 */
using UnityEngine;

public class Effect_Turbine : MonoBehaviour
{
    enum state
    {
        standy,
        working,
        end,
    }

    #region 变量区
    /// <summary>
    /// Written from outside each frame; the survival machine sets it to five times its own power.
    /// </summary>
    public float Power;

    private float Speed;
    private state m_State;
    #endregion

    #region 组件
    private Transform TurbineTran01, BrightnessTran01, FlamesParticle01;
    private Transform TurbineTran02, BrightnessTran02, FlamesParticle02;
    private Color m_BrightnessColor;
    private Material m_BrightnessMat;
    private Material m_TurbineMat;
    private Material m_FlamesParticleMat;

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
                    TurbineTran01 = transform.Find("TurbineModel01");
                    TurbineTran02 = transform.Find("TurbineModel02");
                    BrightnessTran01 = transform.Find("Brightness01");
                    BrightnessTran02 = transform.Find("Brightness02");
                    FlamesParticle01 = transform.Find("FlamesParticle01");
                    FlamesParticle02 = transform.Find("FlamesParticle02");

                    m_BrightnessMat = BrightnessTran01.gameObject.renderer.material;
                    m_BrightnessMat.renderQueue = 2005;
                    m_BrightnessColor = m_BrightnessMat.GetColor("_TintColor");
                    // Reusing 01's material on 02 means later changes to m_BrightnessMat reach
                    // both glows; the turbine and flame materials are shared the same way below.
                    BrightnessTran02.gameObject.renderer.material = m_BrightnessMat;

                    m_TurbineMat = TurbineTran01.gameObject.renderer.material;
                    m_TurbineMat.renderQueue = 2004;
                    TurbineTran02.gameObject.renderer.material = m_TurbineMat;

                    m_FlamesParticleMat = FlamesParticle01.gameObject.particleSystem.renderer.material;
                    m_FlamesParticleMat.renderQueue = 2005;
                    FlamesParticle02.gameObject.particleSystem.renderer.material = m_FlamesParticleMat;
                    break;
                }
            case state.working:
                {
                    audio.Play();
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
                    if (TurbineTran01 != null && BrightnessTran01 != null && FlamesParticle01 != null)
                        SetState(state.working);
                    break;
                }
            case state.working:
                {
                    // Each frame closes 3·dt of the gap, so with Speed 0, Power 1 and dt 0.02,
                    // Speed becomes 0.06.
                    Speed = Mathf.Lerp(Speed, Power, Time.deltaTime * 3.0f);
                    // Spins at 80 degrees per second per unit of Speed, so Speed 1 gives 80°/s.
                    TurbineTran01.Rotate(Vector3.up, Speed * 80 * Time.deltaTime);
                    TurbineTran02.Rotate(Vector3.up, Speed * 80 * Time.deltaTime);

                    m_TurbineMat.SetFloat("_Offset", Speed * 0.2f);
                    // The tint grows with Speed but is capped at white once Speed reaches 1.
                    m_TurbineMat.SetColor("_Color", Color.white * Mathf.Min(Speed, 1));
                    // The glow scale pulses between 1.5 and 2.5 whatever the speed.
                    float temp = 2 + Mathf.Sin(Time.time * 40) * 0.5f;
                    BrightnessTran01.localScale = Vector3.one * temp;
                    BrightnessTran02.localScale = Vector3.one * temp;

                    m_BrightnessColor.a = Speed * 0.2f;
                    m_BrightnessMat.SetColor("_TintColor", m_BrightnessColor);

                    FlamesParticle01.gameObject.particleSystem.emissionRate = 40 * Speed;
                    FlamesParticle02.gameObject.particleSystem.emissionRate = 40 * Speed;

                    // At zero speed the sound is muted; otherwise Speed 1 gives volume 0.14 and
                    // pitch 0.6.
                    if (Speed <= 0.0f)
                    {
                        audio.volume = 0.0f;
                        audio.pitch = 0.0f;
                    }
                    else
                    {
                        audio.volume = 0.1f + Speed * 0.04f;
                        audio.pitch = 0.2f + Speed * 0.4f;
                    }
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
