/*
 * Records itself in gInstance on Awake and, each frame, calls Update on
 * KxNetworkEventMachine.gInstance and then on NwSocket.gInstance.
 */
using UnityEngine;
using KxTool;

/// <summary>组件导入框架</summary>
namespace  KxTool{

  public class KxToolRoot: MonoBehaviour {
  /// <summary>场景唯一实例对象</summary>
  public static KxToolRoot gInstance;
  
    void Awake() {
      gInstance = this;
    }
    
    void Update() {
      KxNetworkEventMachine.gInstance.Update();
      NwSocket.gInstance.Update();
    }
  }
}
