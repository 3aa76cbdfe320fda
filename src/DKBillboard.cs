using UnityEngine;

/// <summary>
/// 攻击标记
/// </summary>
public class DKBillboard : MonoBehaviour {
    /// <summary>
    /// Needs a camera tagged MainCamera, since Camera.main is null otherwise.
    /// </summary>
    void Update()
    {
        //使自己的前方面向摄像头
        transform.LookAt(Camera.main.transform.position);
    }
}
