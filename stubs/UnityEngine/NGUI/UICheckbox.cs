// Stand-in for NGUI 2's UICheckbox: a click toggles isChecked; each change is announced as
// functionName ("OnActivate", with the new state) sent to eventReceiver (this object when none
// is set). Before Start, isChecked only sets the starting state.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked = true;
	bool mStarted;

	public bool isChecked
	{
		get { return mStarted ? mChecked : startsChecked; }
		set { if (!mStarted) startsChecked = value; else Set(value, false); }
	}

	void Start()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		mStarted = true;
		Set(startsChecked, true);
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }

	void Set(bool state, bool force)
	{
		if (mChecked == state && !force) return;
		mChecked = state;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
	}
}
