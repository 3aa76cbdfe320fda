/*
 * Scrolls the main texture offset along x by two units per second of game time.
 */
using UnityEngine;

public class Effect_Rainbow : MonoBehaviour
{
    #region 临时变量

    private Vector2 m_TempVec2 = Vector2.zero;

    #endregion

    void Update()
    {
        m_TempVec2.x = Time.time * 2;
        renderer.material.SetTextureOffset("_MainTex", m_TempVec2);
    }
}
