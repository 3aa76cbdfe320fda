/*
 * Fades in all child widgets over 1/mSpeed seconds, then loads a scene by name if one is set and
 * by ID otherwise. Load resets the fade, sets timeScale to 1 so the fade driven by deltaTime moves
 * forward, and activates the object.
 */
using UnityEngine;

using KxTool;

// 这个要放在根结点下，在Start前就开始加载界面
[AddComponentMenu("KxTool/UI/KxUILoading")]
public class KxUILoading : MonoBehaviour 
{
	// 当前加载的ID
	public int mSceneID;

    // 当前加载的场景名字
    public string mSceneName;

	float mElapseTime = 0;
	UIWidget[] mList;
		
	// 加载场景的速度
	public float mSpeed = 1.0f;
	
	void Start()
	{
		mList = GetComponentsInChildren<UIWidget>();
	}
	
	void Update()
	{
		mElapseTime += Time.deltaTime * mSpeed;
		if (mElapseTime < 1f)
		{
			foreach(UIWidget widget in mList){
                widget.alpha = mElapseTime;
            }
		}
		else
		{
			foreach(UIWidget widget in mList) {
				widget.alpha = 1f;
			}

            // A name set earlier wins over an ID passed later to Load(int), because Load(int) does
            // not change mSceneName.
            if (mSceneName != string.Empty)
            {
                KxMath.LoadScene(mSceneName);
            }
            else
            {
                KxMath.LoadScene(mSceneID);
            }
		}
	}

    // 传入场景的ID
	public void Load(int scene)
	{
        Time.timeScale = 1f;
		mSceneID = scene;
		mElapseTime = 0;
        KxMath.ToActive(this.gameObject, true);
	}

    // 传入场景的名字
    public void Load(string scene)
    {
        Time.timeScale = 1f;
        mSceneName = scene;
        mElapseTime = 0;
        KxMath.ToActive(this.gameObject, true);
    }
}
