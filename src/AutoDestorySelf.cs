/*
 * Destroys the game object this component sits on whenever DestroySalf runs.
 */
using UnityEngine;

/// <summary>
/// 自动销毁
/// </summary>
public class AutoDestorySelf : MonoBehaviour
{
    void DestroySalf()
    {
        Destroy(this.gameObject);
    }
}
