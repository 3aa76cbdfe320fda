/*
 * A single prop button that shows a charge count, a jewel price and a cooldown fill. Start loads
 * the price, pack size and cooldown from shop data and grants one charge if the type is in
 * GameCommon.gPropList. Pressing while idle spends a charge, or buys countJewel charges with
 * jewels, or opens the prop shop when jewels are short. Play switches the effect on or off,
 * refreshes the widgets, records the state in GameCommon.gIsProping and sends the prop's event.
 * Update advances the cooldown and calls Play(false) once it runs out.
 */
using UnityEngine;
using KxTool;

public class UIxWinPropNode : MonoBehaviour {

	public GamePropType propType;
	public UIxDeleteJewel uiDeleteJewel;

	private UILabel uiCount;
	private UILabel uiJewel;
	private UISprite uiBackground;

	private GameObject uiJewelRoot;

    private int buyJewel;
    private int countJewel;

	private int propCount;
	private float propTime;

	private bool isPlaying = false;

    /// <summary>
    /// The 10-second default is overwritten in Start by the shop data's cdTime.
    /// </summary>
    private float propCDTime = 10f;

	// Use this for initialization
	void Start () {

        ShopPropData data = GameData.gInstance.GetPropShop((int)propType);
        buyJewel = data.buyJewel;
        countJewel = data.countJewel;
        propCDTime = data.cdTime;

        if (GameCommon.gPropList.Contains(propType)) {
            propCount = 1;
        }

		if (!uiCount) {
			uiCount = transform.FindChild("Label").GetComponent<UILabel>();
		}

		if (!uiJewelRoot) {
			uiJewelRoot = transform.FindChild("Jewel").gameObject;
			uiJewel = uiJewelRoot.GetComponentInChildren<UILabel>();
			uiJewel.text = buyJewel.ToString();
		}

		if (!uiBackground) {
			uiBackground = transform.FindChild("Background1").GetComponent<UISprite>();
		}

		if (uiBackground) { 
			uiBackground.fillAmount = 0f; 
		}

		if (uiCount) {
			uiCount.text = propCount.ToString();
			KxMath.ToActive(uiCount, propCount > 0);
		}

		if (uiJewelRoot) {
			KxMath.ToActive(uiJewelRoot, propCount == 0);
		}
	}

	// Update is called once per frame
	void Update () {
		if (isPlaying) {
			// The fill shrinks linearly; with a cooldown of 10 and propTime 5, fillAmount is 1 -
			// 5/10 = 0.5. The effect stops on the first frame after propTime exceeds the cooldown.
			if (propTime > propCDTime) {
				Play(false);
			}
			else {
				propTime += Time.deltaTime;
				if (uiBackground) {
					uiBackground.fillAmount = 1f - propTime / propCDTime;
				}
			}
		}
	}

	void OnPress(bool isPressed) {
		if (isPressed && !isPlaying) {
			if (propCount > 0) {
				propCount--;
				propTime = 0f;

				Play(true);
				GamePlugin.gInstance.CollectUser(propType.ToString(), 1, 0.0d);
			}
			else {
				// Buying goes through Add with isUser true, so one bought charge is used right
				// away; with countJewel 3 and no charges left, the count ends at 0 + 3 - 1 = 2 and
				// the effect starts.
				if (GamePlayer.main.userJewel >= buyJewel) {
					GamePlayer.main.userJewel -= buyJewel;
					Add(countJewel, true);
					uiDeleteJewel.SetNum(buyJewel);
				}
				else {
                    UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Open_Shop_Prop, null, propType);
				}
			}
		}
	}

	/// <summary>
	/// With isUser true, one of the nb charges is consumed immediately: if the effect is already
	/// running its timer restarts, otherwise Play(true) starts it. With isUser false the count only
	/// grows and the widgets refresh. For example, Add(1, true) while playing leaves the count
	/// unchanged and resets the cooldown.
	/// </summary>
	public void Add(int nb, bool isUser) {
		if (isUser) {
			if (isPlaying) {
				propCount += nb;
				propCount--;
				propTime = 0f;

				if (uiCount) {
					uiCount.text = propCount.ToString();
				}
			}
			else {
				propCount += nb;
				propCount--;
				propTime = 0f;

				Play(true);
			}
		}
		else {
			propCount += nb;

			if (uiCount) {
				uiCount.text = propCount.ToString();
				KxMath.ToActive(uiCount, propCount > 0);
			}

			if (uiJewelRoot) {
				KxMath.ToActive(uiJewelRoot, propCount <= 0);
			}
		}
	}

	private void Play(bool value) {
		// Returning early on an unchanged state keeps the widgets and the prop event from being
		// sent twice.
		if (isPlaying == value) {
			return;
		}

		isPlaying = value;

		if (uiCount) {
			uiCount.text = propCount.ToString();
			KxMath.ToActive(uiCount, propCount > 0);
		}

		if (uiBackground) {
			uiBackground.fillAmount = value ? 1 : 0;
		}

		if (uiJewelRoot) {
			// The jewel price shows only when no charges remain and the effect is not running.
			KxMath.ToActive(uiJewelRoot, propCount <= 0 && !value);
		}

		GameCommon.gIsProping[propType] = value;

		// Types without a case here, such as Reward, only update gIsProping and send no event.
		switch(propType) {

		case GamePropType.Magnet:
			KxEventManager.Instance.Send(UserEventId.Prop_Magnet, value);
			break;

		case GamePropType.Large:
			KxEventManager.Instance.Send(UserEventId.Prop_Large, value);
			break;

		case GamePropType.Rainbow:
			KxEventManager.Instance.Send(UserEventId.Prop_Rainbow, value);
			break;

		case GamePropType.AddBall:
			KxEventManager.Instance.Send(UserEventId.Prop_AddBall, value);
			break;

		}
	}
}
