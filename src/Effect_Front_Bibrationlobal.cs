/*
 * Pops a UILabel: whenever its text changes, the scale jumps to 1.5 times the starting scale and
 * then eases back.
 */
using UnityEngine;

public class Effect_Front_Bibrationlobal : MonoBehaviour {

    string mOldText = string.Empty;
    UILabel mLable;
    Vector3 mScale;

    // Use this for initialization
    void Start () {
        mLable = GetComponent<UILabel>();
        mScale = transform.localScale;
    }

    // Update is called once per frame
    void Update () {

        if (mOldText != mLable.text)
        {
            transform.localScale = mScale * 1.5f;
            mOldText = mLable.text;
        }
        
        // The blend factor is deltaTime times 10. At 60 fps that closes about a sixth of the gap
        // per frame.
        transform.localScale = Vector3.Lerp(transform.localScale,mScale,Time.deltaTime*10);
    }
}
