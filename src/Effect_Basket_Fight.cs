/*
 * Runs the hoop's visual effects as a small state machine driven by game events. Start enters
 * standy, which puts mSmallPre back as the current hoop with its default materials. The first
 * Update then moves to Normal, where the basket and net colour fades toward m_Color2 while
 * MachineOn is set and back toward m_Color1 otherwise. Handlers added in OnEnable and removed in
 * OnDisable spawn particle prefabs, switch states and swap the hoop's materials. Colour changes go
 * through the BasketMat and NetMat objects themselves, so they reach whatever renders with those
 * materials.
 */
using UnityEngine;

public class Effect_Basket_Fight : MonoBehaviour {

    private enum state { standy, Normal, BigBasket, Magnet, Rainbow,end }

    private state m_State;

    public bool MachineOn = false;
    public GameObject mLargePre;

    public GameObject mSmallPre;
    public GameObject mBigBasketParticlePre01;
    public GameObject mBigBasketParticlePre02;
    public GameObject mMagnetParticlePre01;
    public GameObject mAddBallParticlePre;
    public GameObject mRainBowParticlePre01;
    public GameObject mRainBowParticlePre02;
    public GameObject mGoalInParticlePre;

    public GameObject mScoreRainbow;

    public HingeJoint mJoint;

    GameObject mCurrent;

    public Material BasketMat;
    public Material NetMat;
    public Material BasketMat01;
    public Material NetMat01;

    public Color m_Color1 = new Color(0.2f, 0.2f, 0.2f, 1.0f);
    public Color m_Color2 = new Color(0.7f, 0.7f, 0.7f, 1.0f);

    Color m_TempColor;

    bool m_IsRainbow = false;

    void Start()
    {
        SetState(state.standy);    
    }

    // Update is called once per frame
    void Update()
    {
        UpdateState();
    }

    void SetState(state s)
    {
        m_State = s;
        if (m_State == state.standy)
        {

            Vector3 tempPos = Vector3.zero;

            // Any other hoop held in mCurrent is destroyed before the small hoop takes over;
            // mSmallPre itself is never destroyed here.
            if (mCurrent && mCurrent != mSmallPre)
            {
                Destroy(mCurrent);

                mCurrent = null;
            }

            // tempPos starts at zero and only y and z are copied, so the hoop is moved to x = 0 at
            // its current height and depth, e.g. (1.5, 3, 4) becomes (0, 3, 4).
            tempPos.y = mSmallPre.transform.position.y;
            tempPos.z = mSmallPre.transform.position.z;
            mSmallPre.transform.position = tempPos;

            m_TempColor = m_Color1;
            // Restores the default materials, since a machine reward may have swapped in
            // BasketMat01 and NetMat01.
            mSmallPre.transform.FindChild("Basket").renderer.material = BasketMat;
            mSmallPre.transform.FindChild("BasketNet").renderer.material = NetMat;
            mCurrent = mSmallPre;
            BasketMat.SetColor("_RimColor", Color.gray);
            NetMat.SetColor("_RimColor", Color.gray);
            
        }

        else if (m_State == state.Normal)
        {
        }
        else if (m_State == state.BigBasket)
        {
            
        }
        else if (m_State == state.Magnet)
        { 
                 
        }
        else if (m_State == state.Rainbow)
        {
            
        }
        else if (m_State == state.end)
        {
        
        }
    }

    void UpdateState()
    {

        if (m_State == state.standy)
        {
                // standy lasts a single frame: the first Update after the reset moves straight to
                // Normal.
                SetState(state.Normal);
        }

        else if (m_State == state.Normal)
        {

            if (MachineOn)
            {
                // Lerp with 0.1 closes 10% of the remaining gap each frame, so fading a channel
                // from 0.2 to 0.7 gives 0.25, then 0.295, and so on; the speed depends on frame
                // rate.
                m_TempColor = Color.Lerp(m_TempColor, m_Color2, 0.1f);
            }

            else
            {
                m_TempColor = Color.Lerp(m_TempColor, m_Color1, 0.1f);
            }

            // Written every Normal frame, so the colour follows MachineOn even if it flips
            // mid-fade. While a reward material is on the hoop, the fade does not show on it.
            BasketMat.SetColor("_Color", m_TempColor);
            NetMat.SetColor("_Color", m_TempColor); 
          
        }

        else if (m_State == state.BigBasket)
        {
            
        }

        else if (m_State == state.Magnet)
        {

        }

        else if (m_State == state.Rainbow)
        {

        }

        else if (m_State == state.end)
        {
            // In end, the next Update destroys the hoop's whole GameObject.
            Destroy(gameObject);
        }

    }

    void OnEnable()
    {
        // Every Add here is paired with a Remove in OnDisable, so a disabled or destroyed hoop
        // stops receiving events.
        KxEventManager.Instance.Add(UserEventId.Effect_Goalin, OnGoalIn);
        KxEventManager.Instance.Add(UserEventId.Prop_Large, OnProp_Large);
        KxEventManager.Instance.Add(UserEventId.Effect_Ball_Normal, OnSetNormal);
        KxEventManager.Instance.Add(UserEventId.Prop_AddBall, OnSetAddBall);
        KxEventManager.Instance.Add(UserEventId.Prop_Magnet, OnSetMagnet);
        KxEventManager.Instance.Add(UserEventId.Prop_Rainbow, OnSetRainbow);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_Start, OnArcadeStart);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_End, OnArcadeEnd);
        KxEventManager.Instance.Add(UserEventId.Effect_Ball_Reward, OnMachineReward);
    }

    void OnDisable()
    {
        KxEventManager.Instance.Remove(UserEventId.Effect_Goalin, OnGoalIn);
        KxEventManager.Instance.Remove(UserEventId.Prop_Large, OnProp_Large);
        KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Normal, OnSetNormal);
        KxEventManager.Instance.Remove(UserEventId.Prop_AddBall, OnSetAddBall);
        KxEventManager.Instance.Remove(UserEventId.Prop_Magnet, OnSetMagnet);
        KxEventManager.Instance.Remove(UserEventId.Prop_Rainbow, OnSetRainbow);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Start, OnArcadeStart);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_End, OnArcadeEnd);
        KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Reward, OnMachineReward);
    }

    void OnGoalIn(params System.Object[] args)
    {
        // args[1] carries the scoring hoop, while the ball script checks args[0] against itself.
        // Only the matching hoop reacts, which keeps several hoops apart.
        if ((GameObject)args[1] != gameObject)
        {
            return;
        }

        // The burst is placed 0.2 below the hoop and parented to it, so it moves with the hoop and
        // is destroyed with it.
        GameObject clone = (GameObject)Instantiate(mGoalInParticlePre);
        clone.transform.position = this.transform.position - new Vector3(0, 0.2f, 0);
        clone.transform.parent = this.transform;

        BasketMat.SetColor("_RimColor", Color.gray);

        // m_IsRainbow is set only by OnSetRainbow, so the extra score effect appears on each goal
        // only while rainbow is on.
        if (m_IsRainbow)
        {
            Instantiate(mScoreRainbow);
        }
       
    }

    void OnSetNormal(params System.Object[] args)
    {
        SetState(state.Normal);
    }

    void OnSetMagnet(params System.Object[] args)
    {
        // args[0] tells whether the prop is switching on; when it is off, the hoop simply returns
        // to Normal.
        if ((bool)args[0])
        {
            GameObject clone = (GameObject)Instantiate(mMagnetParticlePre01);
            clone.transform.position = this.transform.position - new Vector3(0, 0.2f, 1f);
            clone.transform.parent = this.transform;
            SetState(state.Magnet);
        }

        else
        {
            SetState(state.Normal);
        }
    }

    void OnSetAddBall(params System.Object[] args)
    {
        if ((bool)args[0])
        {
            GameObject clone = (GameObject)Instantiate(mAddBallParticlePre); 
            clone.transform.position = this.transform.position + new Vector3(0, 1f, 0);
            clone.transform.parent = this.transform;
        }
    }

    void OnSetRainbow(params System.Object[] args)
    {
        if ((bool)args[0])
        {
            // The rainbow particles are neither positioned nor parented, so they appear wherever
            // the prefab itself puts them.
            Instantiate(mRainBowParticlePre01);
            SetState(state.Rainbow);

            m_IsRainbow = true;
        }

        else
        {
            Instantiate(mRainBowParticlePre02);
            SetState(state.Normal);

            m_IsRainbow = false;
        }
    }

    void OnProp_Large(params System.Object[] args)
    {
        // mSmallPre is the hoop itself, not a prefab: only another hoop is destroyed here.
        if (mCurrent && mCurrent != mSmallPre)
        {
            Destroy(mCurrent);

            mCurrent = null;
        }

        // mCurrent is the small hoop from standy on, so a machine reward always finds a hoop.
        mCurrent = mSmallPre;
        // Goes straight to Normal and skips the standy reset, so the small hoop keeps its position
        // and current materials.
        SetState(state.Normal);
    }

    void OnMachineReward(params System.Object[] args)
    {
        // true swaps in the reward materials and false restores the defaults.
        if ((bool)args[0])
        {
            mCurrent.transform.FindChild("Basket").gameObject.renderer.material = BasketMat01;
            mCurrent.transform.FindChild("BasketNet").gameObject.renderer.material = NetMat01;
        }

        else
        {
            mCurrent.transform.FindChild("Basket").gameObject.renderer.material = BasketMat;
            mCurrent.transform.FindChild("BasketNet").gameObject.renderer.material = NetMat;
        }
    }

    private void OnArcadeStart(params object[] args)
    {
        // MachineOn is read on every Normal frame to choose the fade target colour.
        MachineOn = true;   
    }

    private void OnArcadeEnd(params object[] args)
    {
        MachineOn = false;
    }
}
