/*
 * At start sets the render queue to RenderQueue, either on the particle system's material or on
 * every material of the renderer.
 */
using UnityEngine;

/// <summary>
/// 设置最上层
/// </summary>
public class SetRenderQueue : MonoBehaviour
{
    public bool IsParticle;
    public int RenderQueue = 2000;
	void Start () {
        Traverse(transform);
	}
    /// <summary>
    /// 遍历所有孩子
    /// </summary>
    /// <param name="tran"></param>
    void Traverse(Transform tran)
    {
        // Works on this object's own components; the tran argument is not read.
        if (IsParticle)
        {
            particleSystem.renderer.material.renderQueue = RenderQueue;
        }
        else
        {
            // Accessing renderer.materials gives per-object material instances, so other objects
            // that share the materials keep their queue.
            for (int i = 0; i < renderer.materials.Length; i++)
            {
                renderer.materials[i].renderQueue = RenderQueue;
            }
        }
    }
}
