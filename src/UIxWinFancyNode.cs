/*
 * Represents one chapter button. Start loads its FancyData by eventID and opens a saved lock flag
 * keyed "FancyLock" plus the scene ID, with data.isLock as the default. It shows the LevelLock
 * child while locked. OnDeblock spends coins and jewels to clear the flag, or swaps the chapter
 * window for the cash shop.
 */
using KxTool;
using UnityEngine;

public class UIxWinFancyNode : MonoBehaviour
{
    public int eventID;

    FancyData data;
    KxPlayerData<bool> mIsLock;

    public bool IsLock
    {
        // mIsLock is assigned only when Start finds data, so this property needs Start to have run
        // with a valid eventID.
        get { return mIsLock.Get(); }
    }

    public int SceneId
    {
        get { return null == data ? 0 : data.sceneID; }
    }

    void Start()
    {
        data = GameData.gInstance.GetFancy(eventID);
        if (null == data)
        {
            return;
        }
        //默认为锁定状态
        mIsLock = new KxPlayerData<bool>("FancyLock" + data.sceneID, data.isLock);
        KxMath.ToActive(transform.FindChild("LevelLock"), mIsLock.Get());
    }

    public void OnDeblock()
    {
        if (null == data)
        {
            return;
        }
        // Both currencies must cover the price; nothing is deducted unless both do.
        if (GamePlayer.main.userCoin >= data.coin && GamePlayer.main.userJewel >= data.jewel)
        {
            GamePlayer.main.userCoin -= data.coin;
            GamePlayer.main.userJewel -= data.jewel;
            mIsLock.Set(false);
            KxMath.ToActive(transform.FindChild("LevelLock"), false);
        }
        else
        { 
            // When either currency is short, the chapter window closes and the cash shop opens on
            // index 2.
            UIxEventMachine.gInstance.Close(UIxWindowID.Dialog_Fancy);
            UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Shop_Cash, null, 2);
        }
    }
}
