/*
 * Plays its audio at start if saved sound is on, then switches the listed particle objects on two
 * at a time, one pair every m_Interval seconds. Once every pair is on, it waits until it has no
 * child transforms and then destroys itself.
 */
using UnityEngine;

/// <summary>
/// 庆祝过关 粒子效果
/// </summary>
public class CongratsParticle : MonoBehaviour {
    public float m_Clock = 0;
    private float m_NextTime = 0;
    public float m_Interval = 0.2f;     //间隔
    private int m_EnableID = 0;
    public System.Collections.Generic.List<GameObject> m_Particles = new System.Collections.Generic.List<GameObject>();  

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        //保存声音开
        if (KxSoundManager.gSaveSound.Get())
        {
            this.audio.Play();
        }   
    }

    /// <summary>
    /// 调度
    /// </summary>
    void Update () {
        //所有的粒子执行完毕
        if (m_EnableID >= m_Particles.Count)
        {
            //完全销毁之后,自己销毁自己
            if (gameObject.transform.childCount == 0)
            {
                Destroy(gameObject);
            }
            return;
        }
        // The clock starts at 0 and m_NextTime at 0, so the first pair opens on the first Update.
        m_Clock += Time.deltaTime;
        
        //打开一对
        if (m_Clock >= m_NextTime)
        {
            m_Particles[m_EnableID].SetActive(true);
            m_Particles[m_EnableID + 1].SetActive(true);
            m_EnableID += 2;
            // The schedule steps from 0, so with an interval of 0.2 the pairs open at 0, 0.2 and
            // 0.4 seconds. A long frame still opens only one pair.
            m_NextTime += m_Interval;
        }
    }
}
