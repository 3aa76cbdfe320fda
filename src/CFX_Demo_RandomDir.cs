/*
 * Gives the object a random rotation once, on Awake. Each Euler angle is drawn between the
 * matching min and max components, so by default only yaw varies, from 0 to 360.
 */
using UnityEngine;

public class CFX_Demo_RandomDir : MonoBehaviour
{
    public Vector3 min = new Vector3(0, 0, 0);
    public Vector3 max = new Vector3(0, 360, 0);

    void Awake()
    {
        transform.eulerAngles = new Vector3(UnityEngine.Random.Range(min.x, max.x), UnityEngine.Random.Range(min.y, max.y), UnityEngine.Random.Range(min.z, max.z));
    }
}
