using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class GameTest : MonoBehaviour 
{
	bool isSending = false;
	bool isTimelineCb = false ;
	
	void Start()
	{
		GamePlugin.gInstance.Start ();
	}

	void OnGUI()
	{
		if (GUI.Button (new Rect (100, 100, 200, 40), "微信 文本 朋友"))
		{
			GamePlugin.gInstance.WxSendText ("微信 文本 朋友" ,false);
		}
		

		if (GUI.Button (new Rect (100, 200, 200, 40), "微信 文本 朋友群"))
		{
			GamePlugin.gInstance.WxSendText ("微信 文本 朋友群", true);
		}

	
		// The isSending check stops a second capture from starting while one is still being
		// written or shared.
		if (GUI.Button (new Rect (100, 300, 200, 40), "微信 图片 朋友") && !isSending)
		{
			isTimelineCb = false;
			isSending = true;
			
			StartCoroutine (captureAndShare ());
		}

		if (GUI.Button (new Rect (100, 400, 200, 40), "微信 图片 朋友群") && !isSending)
		{
			isTimelineCb = true;
			isSending = true;
			
			StartCoroutine (captureAndShare());
		}
	}

	IEnumerator captureAndShare()
	{
		// CaptureScreenshot writes the file later and relative to the persistent data path, so the
		// loop polls for that path before sharing; an earlier capture's file is deleted first, else
		// the loop would end at once.
		string imgPath = Application.persistentDataPath + "/Screenshot.png";
		File.Delete (imgPath);
		Application.CaptureScreenshot ("Screenshot.png");

		while (!File.Exists (imgPath)) {
			yield return null;
		}
		// The share gets a quarter of the screen size for each side.
		GamePlugin.gInstance.WxSendImge (imgPath, Screen.width / 4, Screen.height / 4, isTimelineCb);
		isTimelineCb = false;
		isSending = false;
	}
}
