/*
 * Implements the platform hooks on Android by calling static methods of a Java plugin class
 * through Unity's JNI wrappers. The constructor caches the current activity and the plugin class
 * and runs the plugin's Init. The overrides that call the plugin first check that the handles they
 * need are present, and most pass the activity as context. A payment is refused while one is
 * pending, the device ID comes from the plugin and is stored in PlayerPrefs, and the IP address is
 * fetched once and cached.
 */
using UnityEngine;
using KxTool;

public class GamePluginAndroid : GamePlugin
{
    private AndroidJavaClass instance_plugin;
    private AndroidJavaObject instance_context;

    public GamePluginAndroid()
    {
        // The UnityPlayer class handle is disposed once the activity is read, while the plugin
        // class handle is kept for the object's lifetime.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            instance_context = jc.GetStatic<AndroidJavaObject>("currentActivity");
            instance_plugin = new AndroidJavaClass("com.alvovan.UnityPlugin.UnityPluginMain");
            instance_plugin.CallStatic("Init", instance_context);
        }
    }

    public override SIMType GetMainSim()
    {
        if (instance_plugin != null)
        {
            // The Java side returns a SIMType name as text; Enum.Parse throws if it isn't an
            // exact, case-sensitive match.
            return (SIMType)System.Enum.Parse(typeof(SIMType), instance_plugin.CallStatic<string>("GetMainSim"));
        }
        return SIMType.unknow;
    }

    public override void InitFreelook()
    {
        if (instance_plugin != null && instance_context != null)
        {
            instance_plugin.CallStatic("InitFreelook", instance_context);
        }
    }

    public override void InitYidong(string appID, string appkey)
    {
        if (instance_plugin != null && instance_context != null)
        {
            instance_plugin.CallStatic("InitYidong", instance_context, appID, appkey);
        }
    }

    public override void InitXiaomi(int appID, string appkey)
    {
    }

    public override void InitQQ(string appkey)
    {
        if (instance_plugin != null && instance_context != null)
        {
            instance_plugin.CallStatic("InitWeChat", instance_context, appkey);
        }
    }

    public override void Pay(int Id)
    {
        // A second call while a payment is pending is ignored. isPaying is set even when no shop
        // data or plugin exists, and stays set until PayEnd.
        if(isPaying)
        {
            return;
        }

        isPaying = true;
        payId = Id;

        ShopCashData data = GameData.gInstance.GetCashShop(Id);
        if (data != null && instance_plugin != null && instance_context != null)
        {
            // Starts the purchase with the shop entry's Yidong pay code and quantity.
            instance_plugin.CallStatic("PayForMM", instance_context, data.payCodeYidong, data.payNumYidong);
        }
    }


    public override string GetUDID()
    {
        if (UUID == string.Empty)
        {
            if (!PlayerPrefs.HasKey("Alvovan_UDID"))
            {
                // Unlike the base class, the ID comes from the plugin rather than .NET network
                // interfaces; an empty result is not stored.
                if(instance_plugin != null)
                {
                    UUID = instance_plugin.CallStatic<string>("GetMacAddress");
                    if (UUID != string.Empty)
                    {
                        PlayerPrefs.SetString("Alvovan_UDID", UUID);
                    }
                }
            }
            else
            {
                UUID = PlayerPrefs.GetString("Alvovan_UDID");
            }
        }
        return UUID;
    }

    public override string GetIpAddress(string host)
    {
        // Only the first non-empty lookup is kept, so later calls return it whatever host they
        // pass.
        if(IpAddress == string.Empty && instance_plugin != null)
        {
            IpAddress = instance_plugin.CallStatic<string>("GetIPAddress", host);
        }
        return IpAddress;
    }

    public override void Vibrator(long milliseconds)
    {
        if(instance_plugin != null && instance_context != null)
        {
            instance_plugin.CallStatic("Vibrator", instance_context, milliseconds);
            KxDebug.Log("Vibrator" + milliseconds);
        }
    }

    public override void WxSendText(string text, bool isTimelineCb)
    {
        if(instance_plugin != null && instance_context != null)
        {
            // The Java method takes the timeline choice as 1 or 0 rather than a bool.
            if(isTimelineCb)
            {
                instance_plugin.CallStatic("WxSendText", instance_context, text, 1);
            }
            else
            {
                instance_plugin.CallStatic("WxSendText", instance_context, text, 0);
            }
        }
    }

    public override void WxSendImge(string path, int size_w, int size_h, bool isTimelineCb)
    {
        if (instance_plugin != null && instance_context != null)
        {
            if (isTimelineCb)
            {
                instance_plugin.CallStatic("WxSendImge", instance_context, path, size_w, size_h, 1);
            }
            else
            {
                instance_plugin.CallStatic("WxSendImge", instance_context, path, size_w, size_h, 0);
            }
        }
    }
}
