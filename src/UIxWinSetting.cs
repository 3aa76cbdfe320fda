/*
 * Shows the stored user name when the window starts; on close, saves the label's text as the new
 * name if it is not empty and differs.
 */
using UnityEngine;

/// <summary>
/// UIx window setting.
/// </summary>

public class UIxWinSetting : UIxWindow {

	public UILabel mUserName;

	protected override void OnUIStart() {
		base.OnUIStart();

		if (mUserName) {
			mUserName.text = GameCommon.gUserName.Get();
		}
	}

	protected override void OnUIDisable() {
		base.OnUIDisable();

		if (mUserName) {
			string name = GameCommon.gUserName.Get();
			if (mUserName.text != string.Empty && mUserName.text != name) {
				GameCommon.gUserName.Set(mUserName.text);
			}
		}
	}
}
