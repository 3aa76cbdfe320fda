/*
 * On click, an Open event opens the window named in message; the click is then sent to the parent
 * window's channel, closing that window when isExit is set, or to Dialog_Common when there is no
 * parent.
 */
using UnityEngine;

public class UIxEvent : MonoBehaviour {

	public UIxEventID eventID;
	public string message;
    public bool isExit;

	protected UIxWindow parent;

	void OnClick(){
		if(eventID == UIxEventID.Open){
			UIxEventMachine.gInstance.Open(message,null);
		}
		if(parent){
			UIxEventMachine.gInstance.Send(parent.name,this);
            if (isExit) {
                UIxEventMachine.gInstance.Close(parent.name);
            }
		}else{
			UIxEventMachine.gInstance.Send(UIxWindowID.Dialog_Common,this);
		}
	}

	public void SetParent(UIxWindow p){
		parent = p;
	}
}
