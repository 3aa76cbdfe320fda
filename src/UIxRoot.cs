/*
 * Window manager serving open and close requests from UIxEventMachine. Awake registers every child
 * UIxWindow, inactive ones included, under the UIxWindowID that matches its object name. OnEnable
 * installs the handlers and OnDisable clears the machine. An ID with no registered window gets a
 * new item, which loads its prefab when opened.
 */
using UnityEngine;
using KxTool;
using System.Collections.Generic;
using System;

//UI管理器
public class UIxRoot : MonoBehaviour {

	public delegate void OnTestEvent();

	//获得UI实例
	public Dictionary<UIxWindowID,UIxWindowItem> windows;

	//==========
	void Awake () {
		windows = new Dictionary<UIxWindowID, UIxWindowItem>();

		UIxWindow[] uis = GetComponentsInChildren<UIxWindow>(true);
		if(uis != null){
			foreach(UIxWindow ui in uis){
				// Two children with the same name make Add throw, and a name outside UIxWindowID
				// makes Enum.Parse throw.
				windows.Add((UIxWindowID)Enum.Parse(typeof(UIxWindowID),ui.name),new UIxWindowItem(ui));
			}
		}
	}
	
	void OnEnable () {
		UIxEventMachine.gInstance.OnClose = CloseWindow;
		UIxEventMachine.gInstance.OnOpen = OpenWindow;
	}
	
	void OnDisable () {
		UIxEventMachine.gInstance.Clear();
	}

	

	//==========
    void OpenWindow(UIxWindowID key, UIxEventMachine.CallBackToParent parent, params object[] args){
		if(windows.ContainsKey(key)){
			windows[key].Create(transform,parent,args);
		}else{
			UIxWindowItem item = new UIxWindowItem(key);
			item.Create(transform,parent,args);
			windows.Add(key,item);
		}
	}
	
	void CloseWindow(UIxWindowID key){
		if (windows.ContainsKey(key)){
			// Closing a window that was never registered does nothing.
			windows[key].Remove();
		}
	}
}
