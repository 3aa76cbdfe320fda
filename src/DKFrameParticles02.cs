/*
 * Does the same cell stepping for a UITexture on this object, setting its uvRect to one cell every
 * m_Clock seconds, starting from the top-left.
 */
using UnityEngine;

/// <summary>
/// UI序列帧(从左上角开始)
/// </summary>
public class DKFrameParticles02 : MonoBehaviour {
    void Start()
    {
        m_Tex = gameObject.GetComponent<UITexture>();
        // Here Columns divides the height and Row the width, which is the reverse of the 3D
        // version. The top row therefore starts at (Columns-1)/Columns.
        m_TopOffset = Columns;
        m_TopOffset = (m_TopOffset - 1f) / m_TopOffset;
        m_Rect.height = 1f / Columns;
        m_Rect.width = 1f / Row;



        InvokeRepeating("UpdateFrameParticles", 0f, m_Clock);
    }
    Vector2 m_Vec2;
    int m_CurrentID = 0;
    public float m_Clock = 0.2f;
    public int Row = 4;//行
    public int Columns = 4; //列

    float m_TopOffset = 0;
    UITexture m_Tex;

    Rect m_Rect = new Rect(0, 0, 0, 0);

    void UpdateFrameParticles()
    {
        // The first call shows cell 1, because the counter is raised before the rect is built.
        m_CurrentID++;
        if (m_CurrentID > Row * Columns - 1)
        {
            m_CurrentID = 0;
        }
        m_Rect.x = (float)(m_CurrentID % Row) / Row;
        // With Row and Columns both 4, ID 5 gives x = 1/4 = 0.25 and y = 0.75 - 1/4 = 0.5.
        m_Rect.y = m_TopOffset - ((float)(m_CurrentID / Row))/Columns;
        m_Rect.height = 1f / Columns;
        m_Rect.width = 1f / Row;

        m_Tex.uvRect = m_Rect;
    }
}
