/*
 * Keeps one persistent object that reports the app lifecycle to Umeng analytics: a resume on wake,
 * a pause or resume as the app is backgrounded or restored, and a kill notice on quit.
 */
using UnityEngine;
public class UmengManager : MonoBehaviour
{
    private bool isPause = true;
    // Use this for initialization
    void Awake()
    {
        // Survives scene loads, so the pause and quit callbacks keep firing for the whole session.
        DontDestroyOnLoad(transform.gameObject);
        //初始化的方法已经写在C#层，无需在代理层初始化
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        //手机App程序切换的时候会调用该方法<OnApplicationPause();【true暂停】【false恢复】>
        isPause = pauseStatus;
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
