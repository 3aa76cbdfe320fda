/*
 * A simpler basket that only uses the small hoop prefab. It spawns one copy, hangs it on mJoint,
 * follows m_Tran each frame if set, and eases the hoop tint toward bright or dark depending on
 * whether the arcade machine is running. On entering Normal, BasketMat and NetMat are re-read from
 * the spawned hoop's renderers through renderer.material, which in Unity gives each renderer its
 * own material instance. Tinting therefore acts on that hoop's own copies, and they are destroyed
 * with the hoop when it is replaced. Prop_Large respawns the small hoop whatever its argument.
 */
using UnityEngine;
using KxTool;

public class Effect_Basket_Fancy : MonoBehaviour  {

    private state m_State;
    private enum state{
        standy,
        Normal,
        end,
    }

    public bool MachineOn;
    /// <summary>
    /// This is an optional anchor. When it is set, the basket snaps to its position on every Normal
    /// frame.
    /// </summary>
    public Transform m_Tran;
    public GameObject mSmallPre;
    public GameObject mGoalInParticlePre;
    public HingeJoint mJoint;
    
    private GameObject mCurrent;
    public Material BasketMat;
    public Material NetMat;

    private Color m_TempColor;

    public Color m_Color1 = new Color(0.2f , 0.2f , 0.2f , 1);
    public Color m_Color2 = new Color(0.7f , 0.7f , 0.7f , 1);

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
                if(mJoint.connectedBody)
                    pos = mJoint.connectedBody.transform.position;
                if(mCurrent){
                    Destroy(mCurrent);
                    // Destroying the hoop does not destroy material instances taken from its
                    // renderers, so they are destroyed here. On the first call mCurrent is null,
                    // so the inspector-assigned materials are left alone.
                    Destroy(BasketMat);
                    Destroy(NetMat);
                    mCurrent = null;
                }
                pos.y = mSmallPre.transform.position.y;
                pos.z = mSmallPre.transform.position.z;
                mSmallPre.transform.position = pos;
                mCurrent = Instantiate(mSmallPre) as GameObject;
                if(mCurrent)
                    mJoint.connectedBody = mCurrent.GetComponentInChildren<Rigidbody>();

                m_TempColor = m_Color1;
                break;
            case state.Normal:
                // Normal re-reads the materials from the current hoop, so it must run after every
                // respawn with mCurrent already set.
                BasketMat = mCurrent.transform.FindChild("Basket").renderer.material;
                NetMat = mCurrent.transform.FindChild("BasketNet").renderer.material;
                break;
            case state.end:
                break;
        }
    }

    void UpdateState() {
        switch (m_State) {
            case state.standy:
                SetState(state.Normal);
                break;
            case state.Normal:
                // The anchor is applied before tinting on each Normal frame.
                if(m_Tran != null)
                    transform.position = m_Tran.position;
                if(MachineOn)
                    m_TempColor = Color.Lerp(m_TempColor , m_Color2 , 0.1f);
                else
                    m_TempColor = Color.Lerp(m_TempColor , m_Color1 , 0.1f);
                BasketMat.SetColor("_Color" , m_TempColor);
                NetMat.SetColor("_Color" , m_TempColor);
                break;
            case state.end:
                Destroy(gameObject);
                break;
        }
    }

    void OnEnable() {
        KxEventManager.Instance.Add(UserEventId.Effect_Goalin, OnGoalIn);
        KxEventManager.Instance.Add(UserEventId.Prop_Large, OnProp_Large);
        KxEventManager.Instance.Add(UserEventId.Effect_Ball_Normal ,OnSetNormal);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_Start ,OnArcadeStart);
        KxEventManager.Instance.Add(UserEventId.Game_Arcade_End ,OnArcadeEnd);
    }

    void OnDisable() {
        KxEventManager.Instance.Remove(UserEventId.Effect_Goalin, OnGoalIn);
        KxEventManager.Instance.Remove(UserEventId.Prop_Large, OnProp_Large);
        KxEventManager.Instance.Remove(UserEventId.Effect_Ball_Normal ,OnSetNormal);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_Start ,OnArcadeStart);
        KxEventManager.Instance.Remove(UserEventId.Game_Arcade_End ,OnArcadeEnd);
    }

    //　事件
    void OnGoalIn(params System.Object[] args)
    {
        // args[1] names the scoring basket, so any other basket ignores the event.
        if((GameObject)args[1] != gameObject) return;
        GameObject go = Instantiate(mGoalInParticlePre) as GameObject;
        go.transform.position = transform.position - new Vector3(0,0.2f,0);
        // Parenting keeps the goal particle attached as the basket follows m_Tran.
        go.transform.parent = transform;
    }
    void OnSetNormal(params System.Object[] args){
        SetState(state.Normal);
    }
    /// <summary>
    /// args is ignored, so both true and false rebuild the small hoop at the old x.
    /// </summary>
    void OnProp_Large(params System.Object[] args){
        Vector3 pos = Vector3.zero;
        if(mJoint.connectedBody)
            pos = mJoint.connectedBody.transform.position;
        if(mCurrent){
            Destroy(mCurrent);
            Destroy(BasketMat);
            Destroy(NetMat);
            mCurrent = null;
        }
        pos.y = mSmallPre.transform.position.y;
        pos.z = mSmallPre.transform.position.z;
        mSmallPre.transform.position = pos;
        mCurrent = Instantiate(mSmallPre) as GameObject;
        // SetState(state.Normal) must come after Instantiate, because Normal reads the new hoop's
        // renderers. The joint is reconnected afterwards.
        SetState(state.Normal);
        if(mCurrent)
            mJoint.connectedBody = mCurrent.GetComponentInChildren<Rigidbody>();
    }
    void OnArcadeStart(params System.Object[] args){
        // MachineOn chooses which colour the tint eases toward.
        MachineOn = true;
    }
    void OnArcadeEnd(params System.Object[] args){
        MachineOn = false;
    }
}
