/*
 * Forces a full garbage collection on each Update whose frame count is a multiple of 50.
 */
using UnityEngine;

/// <summary>内存回收工具</summary>
public class KxMemoryCollect : MonoBehaviour {

    void Update() {
        if (Time.frameCount % 50 == 0) {
            /* 这样在实际的游戏环境中，就会比较平缓的进行GC操作，基本不会存在卡顿的问题 */
            System.GC.Collect();
        }
    }
}
