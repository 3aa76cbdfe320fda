/*
 * Manages the basket hoop. It keeps one spawned hoop body (mCurrent) hung on mJoint, swaps between
 * the small and large prefabs on Prop_Large, and spawns particles for goals and props. It also
 * eases the basket and net tint brighter while the arcade machine runs. KxEventManager events
 * switch the state between Normal, BigBasket, Magnet and Rainbow. Only Normal does per-frame work,
 * so tinting pauses while a prop state is active. Tint changes go to the BasketMat and NetMat
 * objects themselves rather than to a single renderer. Each Update also records the basket's
 * horizontal speed in mMoveSpeedX.
 */
using UnityEngine;
using KxTool;

public class Effect_Basket : MonoBehaviour  {

    private state m_State;
    private enum state{
        standy,
        Normal,
        BigBasket,
        Magnet,
        Rainbow,
        end,
    }

    public bool MachineOn;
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

    /// <summary>
    /// Its connectedBody is the Rigidbody of the current hoop and is rewired whenever mCurrent is
    /// replaced.
    /// </summary>
    public HingeJoint mJoint;
    
    private GameObject mCurrent;
    public Material BasketMat;
    public Material NetMat;
    public Material BasketMat01;
    public Material NetMat01;

    /// <summary>
    /// Holds the current tint, eased toward m_Color1 or m_Color2 on each Normal frame.
    /// </summary>
    private Color m_TempColor;

    public Color m_Color1 = new Color(0.2f , 0.2f , 0.2f , 1);
    public Color m_Color2 = new Color(0.7f , 0.7f , 0.7f , 1);
    bool m_IsRainbow;
    /// <summary>
    /// Horizontal speed in units per second, taken from the position change over the last frame.
    /// </summary>
    public float mMoveSpeedX;

    private Vector3 mOldpos = Vector3.zero;
    void Start () {
        SetState(state.standy);
    }
    void Update () {
        UpdateState();
    }

    void SetState(state s){
        m_State = s;
        switch (m_State){
            case state.standy:
                Vector3 pos = Vector3.zero;
                // The old hoop's x is kept so the replacement appears where it was, while y and z
                // come from the prefab. With no connected body, x is 0.
                if(mJoint.connectedBody)
                    pos = mJoint.connectedBody.transform.position;
                if(mCurrent){
                    Destroy(mCurrent);
                    mCurrent = null;
                }
                pos.y = mSmallPre.transform.position.y;
                pos.z = mSmallPre.transform.position.z;
                // The prefab's own transform is moved before Instantiate so the copy spawns at
                // pos.
                mSmallPre.transform.position = pos;
                mCurrent = Instantiate(mSmallPre) as GameObject;
                if(mCurrent)
                    mJoint.connectedBody = mCurrent.GetComponentInChildren<Rigidbody>();

                m_TempColor = m_Color1;
                // FindChild needs children named exactly Basket and BasketNet. If one is missing
                // it returns null and the renderer access throws.
                mSmallPre.transform.FindChild("Basket").renderer.material = BasketMat;
                mSmallPre.transform.FindChild("BasketNet").renderer.material = NetMat;
                BasketMat.SetColor("_RimColor" , Color.gray);
                NetMat.SetColor("_RimColor" , Color.gray);
                break;
            case state.Normal :
            case state.BigBasket :
            case state.Magnet :
            case state.Rainbow :
            case state.end:
                break;
        }
        // mOldpos is reset on every state change. When the change happens inside UpdateState, such
        // as the standy-to-Normal step, that frame's mMoveSpeedX is 0.
        mOldpos = transform.position;
    }

    void UpdateState() {
        switch (m_State) {
            case state.standy:
                SetState(state.Normal);
                break;
            case state.Normal:
                if(MachineOn)
                    m_TempColor = Color.Lerp(m_TempColor , m_Color2 , 0.1f);
                else
                    m_TempColor = Color.Lerp(m_TempColor , m_Color1 , 0.1f);
                BasketMat.SetColor("_Color" , m_TempColor);
                NetMat.SetColor("_Color" , m_TempColor);
                break;
            // In the prop states the tint is left as it was.
            case state.BigBasket:
                break;
            case state.Magnet:
                break;
            case state.Rainbow:
                break;
            case state.end:
                Destroy(gameObject);
                break;
        }
        // For example, moving 0.05 during a 0.02 s frame gives 2.5 units per second.
        mMoveSpeedX = (transform.position.x - mOldpos.x) / Time.deltaTime;
        mOldpos = transform.position;
    }

    void OnEnable() {
        KxEventManager.Instance.Add(UserEventId.Effect_Goalin, OnGoalIn);
        KxEventManager.Instance.Add(UserEventId.Prop_Large, OnProp_Large);
        KxEventManager.Instance.Add(UserEventId.Effect_Ball_Normal ,OnSetNormal);
        KxEventManager.Instance.Add(UserEventId.Prop_AddBall ,OnSetAddBall);
        KxEventManager.Instance.Add(UserEventId.Prop_Magnet ,OnSetMagnet);
        KxEventManager.Instance.Add(UserEventId.Prop_Rainbow ,OnSetRainbow);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_Start ,OnArcadeStart);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_End ,OnArcadeEnd);
        // Each handler added here is removed with the same delegate in OnDisable, so events only
        // reach an enabled basket.
        KxEventManager.Instance.Add(UserEventId.Effect_Ball_Reward ,OnMachineReward);
    }

    void OnDisable() {
        KxEventManager.Instance.Remove(UserEventId.Effect_Goalin, OnGoalIn);
        KxEventManager.Instance.Remove(UserEventId.Prop_Large, OnProp_Large);
        KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Normal ,OnSetNormal);
        KxEventManager.Instance.Remove(UserEventId.Prop_AddBall ,OnSetAddBall);
        KxEventManager.Instance.Remove(UserEventId.Prop_Magnet ,OnSetMagnet);
        KxEventManager.Instance.Remove(UserEventId.Prop_Rainbow ,OnSetRainbow);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Start ,OnArcadeStart);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_End ,OnArcadeEnd);
        KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Reward ,OnMachineReward);
    }

    //　事件
    void OnGoalIn(params System.Object[] args)
    {
        // args[1] names the basket that scored, so any other basket returns here.
        if((GameObject)args[1] != gameObject) return;
        GameObject go = Instantiate(mGoalInParticlePre) as GameObject;
        // The particle sits 0.2 below the basket and is parented so it moves with it.
        go.transform.position = transform.position - new Vector3(0,0.2f,0);
        go.transform.parent = transform;
        BasketMat.SetColor("_RimColor" , Color.gray);
        if(m_IsRainbow){
            // While Rainbow is on, each goal also spawns mScoreRainbow at the prefab's own
            // transform, without a parent.
            Instantiate(mScoreRainbow);
        }
    }
    void OnSetNormal(params System.Object[] args){
        SetState(state.Normal);
    }
    void OnSetMagnet(params System.Object[] args){
        // args[0] true adds the magnet particle and enters Magnet. False returns to Normal without
        // a particle.
        if((bool)args[0]){
            GameObject go = Instantiate(mMagnetParticlePre01) as GameObject;
            go.transform.position = transform.position - new Vector3(0,0.2f,1);
            go.transform.parent = transform;
            SetState(state.Magnet);
        }
        else{
            SetState(state.Normal);
        }
    }
    void OnSetAddBall(params System.Object[] args){
        // Only the true case does anything. False spawns nothing and leaves the state unchanged.
        if((bool)args[0]){
            GameObject go = Instantiate(mAddBallParticlePre) as GameObject;
            go.transform.position = transform.position+new Vector3(0,1f,0);
            go.transform.parent = transform;
        }
    }

    void OnSetRainbow(params System.Object[] args){
        if((bool)args[0]){
            Instantiate(mRainBowParticlePre01);
            SetState(state.Rainbow);
            // OnGoalIn reads m_IsRainbow. The Rainbow state itself does no per-frame work.
            m_IsRainbow = true;
        }
        else{
            Instantiate(mRainBowParticlePre02);
            SetState(state.Normal);
            m_IsRainbow = false;
        }
    }
    /// <summary>
    /// This is the same rebuild as standy: keep x, destroy the old hoop, spawn the large or small
    /// prefab according to args[0], then reconnect the joint.
    /// </summary>
    void OnProp_Large(params System.Object[] args){
        Vector3 pos = Vector3.zero;
        if(mJoint.connectedBody)
            pos = mJoint.connectedBody.transform.position;
        if(mCurrent){
            Destroy(mCurrent);
            mCurrent = null;
        }
        if((bool)args[0]){
            pos.y = mLargePre.transform.position.y;
            pos.z = mLargePre.transform.position.z;
            mLargePre.transform.position = pos;
            mCurrent = Instantiate(mLargePre) as GameObject;
            GameObject go = Instantiate(mBigBasketParticlePre01) as GameObject;
            go.transform.position = transform.position - new Vector3(0,0.2f,1);
            go.transform.parent = transform;
            SetState(state.BigBasket);
        }
        else{
            pos.y = mSmallPre.transform.position.y;
            pos.z = mSmallPre.transform.position.z;
            mSmallPre.transform.position = pos;
            mCurrent = Instantiate(mSmallPre) as GameObject;
            GameObject go = Instantiate(mBigBasketParticlePre02) as GameObject;
            go.transform.position = transform.position - new Vector3(0,0.2f,1);
            go.transform.parent = transform;
            SetState(state.Normal);
        }
        // The joint takes the first Rigidbody in the new hoop's hierarchy. If there is none,
        // connectedBody becomes null and the next swap uses x 0.
        if(mCurrent)
            mJoint.connectedBody = mCurrent.GetComponentInChildren<Rigidbody>();
    }

    void OnMachineReward(params System.Object[] args){
        if((bool)args[0]){
            // This needs mCurrent, which exists after Start. The 01 materials are never tinted,
            // because Normal only colours BasketMat and NetMat.
            mCurrent.transform.FindChild("Basket").gameObject.renderer.material = BasketMat01;
            mCurrent.transform.FindChild("BasketNet").gameObject.renderer.material = NetMat01;
        }
        else{
            mCurrent.transform.FindChild("Basket").gameObject.renderer.material = BasketMat;
            mCurrent.transform.FindChild("BasketNet").gameObject.renderer.material = NetMat;
        }
    }

    void OnArcadeStart(params System.Object[] args){
        // MachineOn chooses which colour the Normal tint eases toward.
        MachineOn = true;
    }
    void OnArcadeEnd(params System.Object[] args){
        MachineOn = false;
    }
}
