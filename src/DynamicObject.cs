using UnityEngine;

/// <summary>
/// 炸弹模型
/// </summary>
public class DynamicObject : MonoBehaviour {
    /// <summary>
    /// Queue 2002 draws after default geometry (2000), and renderer.material makes a per-object
    /// copy.
    /// </summary>
    void Start()
    {
        //设置渲染队列
        renderer.material.renderQueue = 2002;
    }
}
