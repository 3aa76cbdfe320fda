/*
 * Plays a Row by Columns sprite sheet by moving the material's main texture offset to the next
 * cell every m_Clock seconds, left to right and then row by row down from the top, looping at the
 * end.
 */
using UnityEngine;

/// <summary>
/// 3D序列帧
/// </summary>
public class DKFrameParticles : MonoBehaviour {
    void Start()
    {
        m_TopOffset = Row;
        // Offset of the top row: Row 4 gives 0.75.
        m_TopOffset = (m_TopOffset - 1f) / m_TopOffset;
        InvokeRepeating("UpdateFrameParticles", 0f, m_Clock);
    }
    Vector2 m_Vec2;
    int m_CurrentID = 0;
    public float m_Clock = 0.2f;
    public int Row = 4;//行
    public int Columns = 4; //列

    float m_TopOffset = 0;
    void UpdateFrameParticles()
    {
        // The counter is raised before it is used, so the first call shows cell 1.
        m_CurrentID++;
        if (m_CurrentID > Row * Columns - 1)
        {
            m_CurrentID = 0;
        }

        // Integer division picks the row: ID 5 with 4 columns is row 1, so y = 0.75 - 0.25 = 0.5.
        m_Vec2.y = m_TopOffset - m_CurrentID / Columns * (1f / Row);
        m_Vec2.x = (m_CurrentID % Columns) * ((1f / Columns));


        renderer.material.SetTextureOffset("_MainTex", m_Vec2);
    }
}
