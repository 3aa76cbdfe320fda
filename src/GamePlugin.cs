/*
 * Bridges the game to platform services. gInstance builds one platform-specific subclass, and this
 * base class serves other platforms with Umeng analytics and empty or logging stubs. Start runs
 * the setup sequence: it reads the SIM type, conditionally sets up Freelook, then runs the Yidong,
 * QQ and Umeng setups, each a virtual hook the subclasses can override. Pay and PayEnd share the
 * isPaying flag and payId with the subclasses. The Collect methods forward purchases, bonuses,
 * level progress and custom events to Umeng.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using KxTool;

public class GamePlugin
{
    private static GamePlugin instance = null;
    /// <summary>
    /// The singleton is built for the platform: Android, iOS, or the plain one elsewhere (editor).
    /// </summary>
    public static GamePlugin gInstance
    {
        get
        {
            if (instance == null)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    instance = new GamePluginAndroid();
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    instance = new GamePluginIOS();
                }
                else
                {
                    instance = new GamePlugin();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Set by Pay and cleared only by PayEnd; both platform subclasses refuse a new payment while
    /// it is true.
    /// </summary>
    protected bool isPaying;
    public int payId;
    protected SIMType mainSim = SIMType.unknow;
    protected string IpAddress = string.Empty;
    /// <summary>
    /// Cached device ID; an empty string means it has not been obtained yet, so GetUDID will look
    /// it up again.
    /// </summary>
    protected string UUID = string.Empty;

    public virtual void Start()
    {
        // The base GetMainSim returns unknow, so on the plain platform Freelook setup is skipped.
        mainSim = GetMainSim();
        // Freelook is set up only when the SIM type is known and is not Liantong.
        if (mainSim != SIMType.Liantong && mainSim != SIMType.unknow)
        {
            InitFreelook();
        }
        InitYidong("YOUR_YIDONG_APP_ID", "YOUR_YIDONG_APP_KEY");     
        InitQQ("YOUR_WECHAT_APP_ID");
        InitUMeng();
    }

    public virtual SIMType GetMainSim() { return SIMType.unknow; }

    public virtual void InitFreelook() { }

    public virtual void InitYidong(string appID, string appkey) { }

    public virtual void InitXiaomi(int appID, string appkey) { }

    public virtual void InitQQ(string appkey) { }

    public virtual void InitUMeng() { Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "App Store"); }

    public virtual void Pay(int Id)
    {
        // The base version records the payment without checking for one already in progress and
        // starts no purchase.
        payId = Id;
        isPaying = true;
    }

    public virtual void PayEnd()
    {
        isPaying = false;
    }

    public virtual string GetUDID()
    {
        // Lookup order is the cached field, then the stored preference, then the first network
        // interface whose physical address text is non-empty, which is saved for later runs. If no
        // address is found or enumeration throws, the field stays empty and the next call tries
        // again.
        if(UUID == string.Empty)
        {
            if (!PlayerPrefs.HasKey("Alvovan_UDID"))
            {
                try
                {
                    foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        PhysicalAddress physicalAddress = networkInterface.GetPhysicalAddress();
                        if (physicalAddress.ToString() != string.Empty)
                        {
                            UUID = physicalAddress.ToString();
                            if (UUID != string.Empty)
                            {
                                PlayerPrefs.SetString("Alvovan_UDID", UUID);
                            }
                            break;
                        }
                    }
                }
                catch (System.Exception e)
                {
                    KxDebug.Log(e.Message);
                }
            }
            else
            {
                UUID = PlayerPrefs.GetString("Alvovan_UDID");
            }
        }
        return UUID;
    }

    public virtual string GetIpAddress(string host)
    {
        // Returns whatever is cached; the base class never fills it and ignores host.
        return IpAddress;
    }

    public virtual void Vibrator(long milliseconds)
    {
        KxDebug.Log("PC_Vibrate");
    }

    public virtual void WxSendText(string text, bool isTimelineCb)
    {

    }

    public virtual void WxSendImge(string path, int size_w, int size_h, bool isTimelineCb)
    {

    }

    public virtual void CollectPay(double cash, GamePaySource source, double coin)
    {
        // The game's source enum is cast to Umeng's, so their numeric values must line up; the
        // same holds for GameBonusSource in CollectBonus.
        Umeng.GA.Pay(cash, (Umeng.GA.PaySource)source, coin);
    }

    public virtual void CollectPay(double cash, GamePaySource source, string item, int amount, double price)
    {
        Umeng.GA.Pay(cash, (Umeng.GA.PaySource)source, item, amount, price);
    }

    public virtual void CollectBuy(string item, int amount, double price)
    {
        Umeng.GA.Buy(item, amount, price);
    }

    public virtual void CollectUser(string item, int amount, double price)
    {
        Umeng.GA.Use(item, amount, price);
    }

    public virtual void CollectStartLevel(string levelName)
    {
        Umeng.GA.StartLevel(levelName);
    }

    public virtual void CollectFinishLevel(string levelName)
    {
        Umeng.GA.FinishLevel(levelName);
    }

    public virtual void CollectFailLevel(string levelName)
    {
        Umeng.GA.FailLevel(levelName);
    }

    public virtual void CollectBonus(double coin, GameBonusSource source)
    {
        Umeng.GA.Bonus(coin, (Umeng.GA.BonusSource)source);
    }

    public virtual void CollectBonus(string item, int amount, double price, GameBonusSource source)
    {
        Umeng.GA.Bonus(item, amount, price, (Umeng.GA.BonusSource)source);
    }

    public virtual void CollectEvent(string eventId)
    {
        Umeng.Analytics.Event(eventId);
    }

    public virtual void CollectEvent(string eventId, string label)
    {
        Umeng.Analytics.Event(eventId, label);
    }

    public virtual void CollectEvent(string eventId, Dictionary<string, string> attributes)
    {
        Umeng.Analytics.Event(eventId, attributes);
    }

    public virtual void CollectEvent(string eventId, Dictionary<string, string> attributes, int value)
    {
        Umeng.Analytics.Event(eventId, attributes, value);
    }

    protected bool isPause = true;
    /// <summary>
    /// Alternates on each call, starting with pause: the first call pauses the analytics session,
    /// the second resumes it with the stored app key and channel, and so on.
    /// </summary>
    public virtual void CollectPause()
    {
        if(isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }

        isPause = !isPause;
    }

    public virtual void CollectQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
