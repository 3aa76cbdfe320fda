/*
 * Each frame turns the object about Axis in local space, Speed degrees per second.
 */
using UnityEngine;

/// <summary>
/// 自动旋转
/// </summary>
public class AutoRotate : MonoBehaviour {
    public float Speed;
    public Vector3 Axis=new Vector3(1f, 0,0);
    void Update()
    {
        transform.Rotate(Axis, Time.deltaTime * Speed);
    }
}
