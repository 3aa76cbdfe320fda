using UnityEngine;
using System.Collections;

/// <summary>加载场景进度
/// <para>加载场景后销毁本脚本所在对象</para></summary>
public class KxLoading : MonoBehaviour {

    /// <summary>加载动画界面</summary>
    public GameObject loadAnimation;
    /// <summary>异步回调函数</summary>
    private AsyncOperation async;
    /// <summary>场景名</summary>
    private string loadName = string.Empty;
    /// <summary>场景序号</summary>
    private int loadIndex = -1;
    /// <summary>是否正在加载</summary>
    private bool isLoading;
	



  #region ——科学安全的异步加载方式V2——

	void OnEnable() {
        //将加载监听代理添加到消息队列中
        KxEventManager.Instance.Add(UserEventId.Loading, OnLoading);
	}
	
	void OnDisable () {
        //摘除加载监听代理
        KxEventManager.Instance.Remove(UserEventId.Loading, OnLoading);
	}
	
    //异步加载场景 from [Name]
    IEnumerator loadSceneFromName() {
		async = Application.LoadLevelAsync( loadName );
        yield return async;
    }

    //异步加载场景 from [Index]
    IEnumerator loadSceneFromIndex() {
        async = Application.LoadLevelAsync( loadIndex );
        yield return async;
    }

    /// <summary>加载场景消息处理函数,场景名或场景序号</summary>
    void OnLoading( params object[] args ) {
		// Later load requests are ignored once a load has started; isLoading is never reset here,
		// so this object handles only one load. A refused request leaves it false, so a later one
		// can still load.
		if ( isLoading ) {
            return;
		}
        object arg = args[0];
		KxTool.KxMath.ToActive(loadAnimation, true);
		// Resets the time scale to 1 so a paused game (timeScale 0) does not stall the loading
		// animation or coroutines.
		Time.timeScale = 1;
		
		if (arg.GetType()== typeof(string)) {
            loadName = (string)args[0];
			isLoading = Application.CanStreamedLevelBeLoaded(loadName);
			if( isLoading ){
				StartCoroutine( loadSceneFromName( ));
			}
        } else if (arg.GetType() == typeof(int)) {
            loadIndex = (int)args[0];
            isLoading = Application.CanStreamedLevelBeLoaded(loadIndex);
            if ( isLoading ) {
                StartCoroutine( loadSceneFromIndex( ));
            }
        }
        // 未能加载时收起加载动画
        KxTool.KxMath.ToActive(loadAnimation, isLoading);
    }
#endregion ——科学安全的异步加载方式——
}
