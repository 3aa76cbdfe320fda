/*
 * Keeps a growing list of world-space segments filled by Add and redraws all of them each frame
 * with immediate-mode GL lines in OnPostRender. The lines use a material built in Start from an
 * inline blended shader with depth writes and culling off. Segments are never removed, so every
 * added one stays drawn for the life of the object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>3D线段画线工具</summary>
public class KxLine: MonoBehaviour {
    /// <summary>线段材质</summary>
    private Material mLineMaterial;
    /// <summary>线段队列容器</summary>
    private List<Segment> mSegments;




  #region ——内部成员——

    /// <summary>线段数据结构</summary>
    public class Segment {

        public Vector3 p1;
        public Vector3 p2;
        public Color   color;

        public Segment() {
            Init(Vector3.zero, Vector3.zero, Color.white);
        }

        public Segment(Vector3 _p1, Vector3 _p2, Color _color) {
            Init(_p1, _p2, _color);
        }
        
        private void Init(Vector3 _p1, Vector3 _p2, Color _color){
            p1 = _p1;
            p2 = _p2;
            color = _color;
        }
    }

  #endregion




  #region ——系统函数——

    /// <summary>
    /// The list is created in Awake rather than Start, so Add works even when another script calls
    /// it from its own Start.
    /// </summary>
    void Awake() {
        mSegments = new List<Segment>();
    }

    void Start() {
        /* 若是出现材质引用错误的BUG,请将Shader材质至于默认存在的对象下,例如:主相机对象
         * shader代码如果是自己写的,也可以直接使用如下代码并存储为材质球 */
        mLineMaterial = new Material("Shader \"Lines/Colored Blended\" {" +
            "SubShader { Pass { " +
            "    Blend SrcAlpha OneMinusSrcAlpha " +
            "    ZWrite Off Cull Off Fog { Mode Off } " +
            "    BindChannels { " +
            "     Bind \"vertex\", vertex Bind \"color\", color }" +
            "} } }");
        // These flags hide the material and shader in the editor and keep them from being saved,
        // which is why OnDestroy frees them by hand.
        mLineMaterial.hideFlags = HideFlags.HideAndDontSave;
        mLineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
    }

    // Will be called after all regular rendering is done
    void OnPostRender() {
        // Apply the line material
        mLineMaterial.SetPass(0);
            
        // GL.LINES takes vertices in pairs, so each segment supplies exactly two.
        GL.Begin(GL.LINES);
        // Draw lines
        foreach (Segment item in mSegments) {
            // A color set before the pair applies to both vertices, so each segment is drawn in
            // one flat color.
            GL.Color( item.color );
            GL.Vertex(item.p1); 
            GL.Vertex(item.p2);
        }
        GL.End();
    }

    void OnDestroy() {
        // HideAndDontSave 的材质和着色器不会随场景卸载,随本对象销毁
        if (mLineMaterial) {
            Destroy(mLineMaterial.shader);
            Destroy(mLineMaterial);
        }
    }
  #endregion ——系统函数——




  #region ——成员函数——

    /// <summary>添加线段</summary>
    public void Add(Vector3 begin, Vector3 end) {
        // Segments added here are always white.
        mSegments.Add(new Segment(begin, end, Color.white));
    }
  #endregion ——成员函数——
}
