/*
 * Fills the unlock dialog's message at Start. Whether the player can afford chapter gFancyID picks
 * the OK or NO text, and the saved language picks the Chinese or English variant. Missing data or
 * another language leaves the label unchanged.
 */
using KxTool;
using UnityEngine;

public class UIxWinFancyNote : UIxWindow
{
    public UILabel uiMessage;

    public void SetMessage(string text)
    {
        if (uiMessage)
        {
            uiMessage.text = text;
        }
    }

    void Start()
    {
        FancyData data = GameData.gInstance.GetFancy(GameCommon.gFancyID);
        // Uses the same affordability test as UIxWinFancyNode.OnDeblock, so the message matches
        // what unlocking will do.
        if (data != null && GamePlayer.main.userCoin >= data.coin && GamePlayer.main.userJewel >= data.jewel)
        { 
            if (GameCommon.gLanguage.Get() == GameLanguageType.Chinese)
            {
                SetMessage(data.noteOK_C);
            }
            else if (GameCommon.gLanguage.Get() == GameLanguageType.English)
            {
                SetMessage(data.noteOK_E);
            }
        }
        else if (data != null)
        {
            if (GameCommon.gLanguage.Get() == GameLanguageType.Chinese)
            {
                SetMessage(data.noteNO_C);
            }
            else if (GameCommon.gLanguage.Get() == GameLanguageType.English)
            {
                SetMessage(data.noteNO_E);
            }
        }
    }
}
