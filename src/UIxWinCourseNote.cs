/*
 * Pays the coin reward for the tutorial course that CourseRoot reports and shows only that
 * course's item. A saved flag per course records the payment, so later openings show a zero-coin
 * label and add nothing. Nothing happens without a CourseRoot instance, and states other than the
 * three courses leave the items unchanged.
 */
using KxTool;
using UnityEngine;

public class UIxWinCourseNote : UIxWindow
{
    public GameObject uiItem1;
    public GameObject uiItem2;
    public GameObject uiItem3;

    protected override void OnUIEnable()
    {
        if (!CourseRoot.gInstance) { return; }

        CourseRoot.State state = CourseRoot.gInstance.mState;
        if (state == CourseRoot.State.Course1)
        {
            // The flag defaults to false, meaning not yet paid, and is set to true before the
            // coins are added.
            KxPlayerData<bool> data = new KxPlayerData<bool>("gCourse1Coin", false);
            if (!data.Get())
            {
                data.Set(true);
                // Each item needs a child named LabelY carrying a UILabel for the reward text.
                uiItem1.transform.FindChild("LabelY").GetComponent<UILabel>().text = "3000金币";
                GamePlayer.main.userCoin += 300;
            }
            else
            {
                uiItem1.transform.FindChild("LabelY").GetComponent<UILabel>().text = "0金币";
            }
            // Only the item for the current course stays active.
            KxMath.ToActive(uiItem1, true);
            KxMath.ToActive(uiItem2, false);
            KxMath.ToActive(uiItem3, false);
        }
        else if (state == CourseRoot.State.Course2)
        {
            KxPlayerData<bool> data = new KxPlayerData<bool>("gCourse2Coin", false);
            if (!data.Get())
            {
                data.Set(true);
                uiItem2.transform.FindChild("LabelY").GetComponent<UILabel>().text = "8000金币";
                GamePlayer.main.userCoin += 800;
            }
            else
            {
                uiItem2.transform.FindChild("LabelY").GetComponent<UILabel>().text = "0金币";
            }
            KxMath.ToActive(uiItem1, false);
            KxMath.ToActive(uiItem2, true);
            KxMath.ToActive(uiItem3, false);
        }
        else if (state == CourseRoot.State.Course3)
        {
            KxPlayerData<bool> data = new KxPlayerData<bool>("gCourse3Coin", false);
            if (!data.Get())
            {
                data.Set(true);
                uiItem3.transform.FindChild("LabelY").GetComponent<UILabel>().text = "10000金币";
                GamePlayer.main.userCoin += 1000;
            }
            else
            {
                uiItem3.transform.FindChild("LabelY").GetComponent<UILabel>().text = "0金币";
            }
            KxMath.ToActive(uiItem1, false);
            KxMath.ToActive(uiItem2, false);
            KxMath.ToActive(uiItem3, true);
        }
    }
}
