/*
 * Each time the object is enabled, shows the saved user portrait on the first child UISprite.
 */
using UnityEngine;

public class UIxButtonPortrait : MonoBehaviour
{
	void OnEnable()
	{
		string portraitSprite = GameData.gInstance.GetPortrait(GameCommon.gUserPortrait.Get());
		GetComponentInChildren<UISprite>().spriteName = portraitSprite;
	}
}
