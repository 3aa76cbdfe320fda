/*
 * Shows one task row: a description, a reward count, a coin or jewel icon and a finished mark.
 */
using UnityEngine;

public class UIxWinTaskNode : MonoBehaviour
{
    public GameObject uiCoin;
    public UILabel uiDesc;
    public GameObject uiJewel;
    public GameObject uiOK;
    public UILabel uiReward;

    /// <summary>
    /// Any reference not assigned in the inspector is looked up once by child name and kept in its
    /// field for later calls.
    /// </summary>
    public void Set(string desc, int rewardCount, int rewardType, int finish)
    {
        if (!this.uiDesc)
        {
            this.uiDesc = base.transform.FindChild("Desc").GetComponent<UILabel>();
            this.uiDesc.text = desc;
        }
        else
        {
            this.uiDesc.text = desc;
        }
        if (!this.uiReward)
        {
            this.uiReward = base.transform.FindChild("RewardCount").GetComponent<UILabel>();
            this.uiReward.text = rewardCount.ToString();
        }
        else
        {
            this.uiReward.text = rewardCount.ToString();
        }
        if (!this.uiCoin)
        {
            this.uiCoin = base.transform.FindChild("Coin").gameObject;
        }
        if (!this.uiJewel)
        {
            this.uiJewel = base.transform.FindChild("Jewel").gameObject;
        }
        if (!this.uiOK)
        {
            this.uiOK = base.transform.FindChild(@"Sprite (UI_Task_02)").gameObject;
        }
        // Type 0 shows the jewel icon and type 1 the coin icon, which matches how UIxWinTaskNote
        // credits rewards. Any other type leaves both icons as they were.
        switch (rewardType)
        {
            case 0:
                KxTool.KxMath.ToActive(this.uiCoin, false);
                KxTool.KxMath.ToActive(this.uiJewel, true);
                break;

            case 1:
                KxTool.KxMath.ToActive(this.uiCoin, true);
                KxTool.KxMath.ToActive(this.uiJewel, false);
                break;
        }
        // The finished mark shows for any finish above zero; e.g. 1 shows it, while 0 or -1 hides
        // it.
        KxTool.KxMath.ToActive(this.uiOK, finish > 0);
    }
}
