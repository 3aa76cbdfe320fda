/*
 * Tracks a persisted count under gPower that refills by one unit per cellTime seconds (900 by
 * default) up to minPower. The start of the current refill is persisted under gPowerTime, so time
 * passed while the game was closed also counts. Update is meant to be polled: below the cap it
 * sets fillAmount from that clock and, after at least one full interval, adds the whole units
 * earned and restarts the clock. GetTimeText formats the time left using the elapseTime stored by
 * the last Update.
 */
using System;
using UnityEngine;

namespace KxTool
{
    public class KxManualValue
    {
        protected KxPlayerData<int> manualValue =  new KxPlayerData<int>("gPower",5);
        protected KxPlayerData<DateTime> lastTime = new KxPlayerData<DateTime>("gPowerTime", System.DateTime.Now);
        public int minPower = 5;
        protected float elapseTime; 
        protected float cellTime = 900;

        public float maxTime
        { 
            set { 
                if(value > 0) { 
                    cellTime = value;
                } 
            } 
        }
        public float fillAmount;
        public int userPower
        {
            set 
            { 
                // The clock starts only when the count drops from the cap or above to below it.
                // Spending more while already refilling keeps the earlier start time.
                if (value < minPower && manualValue.Get() >= minPower) {
                    lastTime.Set(System.DateTime.Now);
                }
                manualValue.Set(value);
            }
            get { return manualValue.Get(); }
        }

        public int overplus
        {
            get
            {
                return Math.Max(0, manualValue.Get() - minPower);
            }
        }


        public KxManualValue()
        {
            // Reading both values here loads them from storage, or writes the defaults of 5 and
            // the current time when the keys are absent.
            manualValue.Get();
            lastTime.Get();
        }

        private static KxManualValue instance = null;

        public static KxManualValue gInstance
        {
            get
            {
                if (instance == null) instance = new KxManualValue();
                return instance;
            }
        }

        public bool Update()
        {
            if (manualValue.Get() < minPower)
            {
                elapseTime = (float)(System.DateTime.Now - lastTime.Get()).TotalSeconds;
                fillAmount = elapseTime / cellTime;
                if (fillAmount >= 1)
                {
                    lastTime.Set(System.DateTime.Now);
                    // Example: with cellTime 900 and 2000 seconds since lastTime, fillAmount is
                    // about 2.22, so 2 units are added, clamped to minPower. Restarting the clock
                    // drops the leftover 200 seconds.
                    manualValue.Set(Mathf.Clamp(manualValue.Get() + (int)fillAmount, 0, minPower));
                    return true;
                }
            }
            else
            {
                fillAmount = 1;
            }
            return false;
        }

        public string GetTimeText()
        {
            float left = cellTime - elapseTime;
            string text = string.Empty;
            // Example: 125.7 seconds left gives 02:05. Only left % 3600 is used for minutes, so
            // whole hours are not shown.
            int min = (int)((left % 3600) / 60);
            text += min / 10;
            text += min % 10;
            text += ":";
            int sec = (int)((left % 60));
            text += sec / 10;
            text += sec % 10;
            return text;
        }
    }
}
