/*
 * Holds one window's GameObject and creates it on demand. An item built from a scene UIxWindow
 * reuses that object. An item built from an ID loads the UIpre/ID prefab from Resources on its
 * first Create and instantiates it under the given parent. Every Create activates the window and
 * passes it the callback and args. Remove destroys only the instance and keeps the prefab; Destroy
 * also drops the prefab and unloads unused assets.
 */
using UnityEngine;
using System;
using KxTool;

[Serializable]
public class UIxWindowItem  {
	
	UIxWindowID windowID;
	GameObject instance;
	GameObject pre;

	public UIxWindowItem(UIxWindowID key){
		windowID = key;
	}
	
	public UIxWindowItem(UIxWindow obj){
		instance = obj.gameObject;
		windowID = (UIxWindowID)Enum.Parse(typeof(UIxWindowID),obj.name);
	}

	//===
	public void Create(Transform parent,UIxEventMachine.CallBackToParent callBack,params object[] args){
		if(instance){
			KxMath.ToActive(instance,true);
			UIxWindow ui = instance.GetComponent<UIxWindow>();
			if(ui){
				ui.OnParentEvent = callBack;
				ui.OnUIInt(args);
			}
			return;
		}
		if(pre == null){
			pre = Resources.Load("UIpre/" + windowID.ToString()) as GameObject;
		}
		// If no prefab is found at that path, Create does nothing.
		if(pre != null && instance == null){
			instance = GameObject.Instantiate(pre) as GameObject;
			instance.transform.parent = parent;
			// The prefab's stored position, rotation and scale become the instance's local values
			// under the new parent.
			instance.transform.localPosition = instance.transform.position;
			instance.transform.localRotation = instance.transform.rotation;
			instance.transform.localScale = instance.transform.lossyScale;
			KxMath.ToActive(instance,true);

			UIxWindow ui = instance.GetComponent<UIxWindow>();
			if(ui){
				ui.OnParentEvent = callBack;
				ui.OnUIInt(args);
			}
		}
	}

    //===
    public void Remove() {
        if (instance) {
            GameObject.Destroy(instance);
            // A scene window removed this way is destroyed too, so the next Create loads its
            // prefab instead.
            instance = null;
        }
    }

	public void Destroy(){
		if(instance){
			GameObject.Destroy(instance);
			instance = null;
		}
		pre = null;
        Resources.UnloadUnusedAssets();
		GC.Collect();
	}
}
