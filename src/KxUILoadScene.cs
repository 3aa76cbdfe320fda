/*
 * On click, sends a Loading event carrying mSceneID through KxEventManager.
 */
using UnityEngine;

using KxTool;

// 调入场景添加到按钮等事件上
[AddComponentMenu("KxTool/UI/KxUILoadScene")]
public class KxUILoadScene : MonoBehaviour 
{
	// 调用的场景ID
	public int mSceneID;
    // 加载界面
	public KxUILoading mLading;

	void OnClick()
	{
        KxEventManager.Instance.Send(UserEventId.Loading, mSceneID);
	}
}
