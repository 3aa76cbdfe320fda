/*
 * Singleton event hub keyed by UIxWindowID that adds open and close requests to KxEventMachine.
 * Open and Close forward to the OnOpen and OnClose delegates, which UIxRoot assigns when it is
 * enabled and Clear removes, so any request made while no delegate is set is dropped. The string
 * overloads parse the key as a UIxWindowID member name before forwarding.
 */
using UnityEngine;
using KxTool;
using System;

public class UIxEventMachine : KxTool.KxEventMachine<UIxWindowID> {

	public delegate void CallBackToClose(UIxWindowID key);
	public delegate void CallBackToOpen(UIxWindowID key,CallBackToParent parent,params object[] _args);
	public delegate void CallBackToParent(UIxEvent uiEvent);

	public CallBackToClose OnClose;
	public CallBackToOpen OnOpen;

	private static UIxEventMachine instance = null;
	/// <summary>
	/// Created lazily on first access, after which every caller shares the same instance.
	/// </summary>
	public static UIxEventMachine gInstance{
		get{
			if(instance == null){
				instance = new UIxEventMachine();
			}
			return instance;
		}
	}
	
	public override void Clear ()
	{
		base.Clear ();
		OnClose = null;
		OnOpen = null;
	}

	//=================
	public void Close(UIxWindowID key){
		if(OnClose != null){
			OnClose(key);
		}
	}

	public void Open(UIxWindowID key , CallBackToParent parent = null, params object[] args){
		if(OnOpen != null){
			OnOpen(key,parent,args);
		}
	}

	//=================
	public void Close(string key){
		// An empty key is only logged. Any other name that is not a UIxWindowID member makes
		// Enum.Parse throw.
		if(key != string.Empty){
			Close((UIxWindowID)Enum.Parse(typeof(UIxWindowID), key));
		}else{
			KxDebug.Log("打开窗口名为空");
		}
	}
	
	public void Open(string key , CallBackToParent parent = null, params object[] args){
		if(key != string.Empty){
			Open((UIxWindowID)Enum.Parse(typeof(UIxWindowID),key),parent,args);
		}else{
			KxDebug.Log("打开窗口名为空");
		}
	}
	
	//===============================
	public void Add(string key,OnEvent function)
	{
		base.Add((UIxWindowID)Enum.Parse(typeof(UIxWindowID),key),function);
	}
	
	public void Remove(string key , OnEvent function)
	{
		base.Remove((UIxWindowID)Enum.Parse(typeof(UIxWindowID), key), function);
	}
	
	public void Send(string key,params object[] args)
	{
		base.Send((UIxWindowID)Enum.Parse(typeof(UIxWindowID),key),args);
	}
}
