/*
 * Power display with a row of hearts. Each frame, Update ticks KxManualValue and broadcasts
 * UI_Power when the tick reports a change; this component receives that broadcast through OnEvent.
 * Update then refreshes the countdown text and the heart fills. SetNum shows either the timer
 * label or the count label, depending on how the value compares with minPower.
 */
using UnityEngine;
using System.Collections.Generic;
using KxTool;

public class UIxOwnPower : MonoBehaviour {

    public UILabel uiTime;
    public UILabel uiCount;
    public List<UISprite> uiHearts;
    
    void OnEnable(){
        KxEventManager.Instance.Add(UserEventId.UI_Power,OnEvent);
        SetNum(KxManualValue.gInstance.userPower);
    }

    void OnDisable(){
        KxEventManager.Instance.Remove(UserEventId.UI_Power, OnEvent);
    }

    void Update() {
        if (KxManualValue.gInstance.Update()) {
            KxEventManager.Instance.Send(UserEventId.UI_Power, KxManualValue.gInstance.userPower);
        }
        if (uiTime) {
            uiTime.text = KxManualValue.gInstance.GetTimeText();
        }

        // Hearts below userPower are full, the heart at index userPower shows the partial
        // fillAmount, and the rest are empty. For example, power 2 with four hearts gives 1, 1,
        // fillAmount, 0.
        int max = KxManualValue.gInstance.userPower;
        int i = 0;
        foreach(UISprite s in uiHearts){
            if(i < max){//亮
                s.fillAmount = 1;
            }else if(i==max){
                s.fillAmount = KxManualValue.gInstance.fillAmount;
            }else{//灭
                s.fillAmount = 0;
            }
            i++;
        }
    }

    //event
    void OnEvent(params object[] args) {
        SetNum((int)args[0]);
    }

    /// <summary>
    /// Below minPower only the timer shows. At minPower the count reads MAX. Above it the count
    /// shows the surplus, so nb 7 with minPower 5 displays +2.
    /// </summary>
    void SetNum(int nb) {
        int minPower = KxManualValue.gInstance.minPower;
        if (nb < minPower) {
            KxMath.ToActive(uiCount, false);
            KxMath.ToActive(uiTime, true);
        } else if (nb == minPower) {
            KxMath.ToActive(uiTime, false);
            KxMath.ToActive(uiCount, true);
            if (uiCount) {
                uiCount.text = "MAX";
            }
        } else {
            KxMath.ToActive(uiTime, false);
            KxMath.ToActive(uiCount, true);
            if (uiCount) {
                uiCount.text = "+" + (nb - minPower);
            }
        }
    }
}
