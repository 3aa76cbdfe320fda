/*
 * Forwards its click to the parent object as OnClick carrying this node's Id.
 */
using UnityEngine;

public class UIxWinPortraitNode : MonoBehaviour
{
    public int Id;

    void OnClick()
    {
        transform.parent.SendMessage("OnClick", Id);
    }
}
