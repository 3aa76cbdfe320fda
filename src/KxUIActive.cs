/*
 * On click, activates every object in activeList and then deactivates every object in cancelList
 * through KxMath.ToActive, so an object that is in both lists ends up inactive.
 */
using UnityEngine;
using System.Collections.Generic;

using KxTool;

// 切换显示隐藏
[AddComponentMenu("KxTool/UI/KxUIActive")]
public class KxUIActive : MonoBehaviour
{
    // 需要显示的对象
    public List<GameObject> activeList;
    // 需要隐藏的对象
    public List<GameObject> cancelList;

    void OnClick()
    {
        foreach (GameObject go in activeList)
        {
            KxMath.ToActive(go, true);
        }

        foreach (GameObject go in cancelList)
        {
            KxMath.ToActive(go, false);
        }
    }
}
