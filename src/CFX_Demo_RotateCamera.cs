/*
 * Orbits the object around rotationCenter about the world up axis at speed degrees per second. The
 * static rotating flag pauses or resumes every instance at once.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
    public static bool rotating = true;
    public Transform rotationCenter;
    public float speed = 30f;

    void Update()
    {
        if (rotating)
        {
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
        }
    }
}
