// What the screen would show, as text: the scene, the open windows, the sound volume when not
// full, every active label's path and text (a checkbox's mark after it; none at alpha 0) and every
// named sprite (with the part of it shown), then what analytics and the plug-in were told since the
// last print.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class View
{
	static int sCalls, sPays, sShares, sVibrations;

	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		List<string> windows = new List<string>();
		List<string> labels = new List<string>();
		foreach (GameObject root in Player.Roots)
		{
			foreach (UIxWindow window in root.GetComponentsInChildren<UIxWindow>()) windows.Add(window.name);
			foreach (UILabel label in root.GetComponentsInChildren<UILabel>()) if (label.color.a > 0f) labels.Add(Path(label.transform) + ": " + label.text + (Grey(label.color) ? " (dimmed)" : "") + Mark(label.GetComponent<UICheckbox>()));
			foreach (UISprite sprite in root.GetComponentsInChildren<UISprite>()) if (!string.IsNullOrEmpty(sprite.spriteName)) labels.Add(Path(sprite.transform) + ": <" + sprite.spriteName + ">" + (sprite.fillAmount < 1f ? " " + (int)(sprite.fillAmount * 100) + "%" : ""));
		}
		text.AppendLine("scene: " + Application.loadedLevelName);
		text.AppendLine("windows: " + string.Join(", ", windows));
		if (AudioListener.volume != 1f) text.AppendLine("volume: " + AudioListener.volume);
		foreach (string label in labels) text.AppendLine("  " + label);
		foreach (string button in Player.Buttons) text.AppendLine("button: " + button);
		sCalls = Since("analytics", Umeng.Analytics.Calls, sCalls, text);
		sPays = Since("pay", com.alvovan.UnityPlugin.UnityPluginMain.Pays, sPays, text);
		sShares = Since("share", com.alvovan.UnityPlugin.UnityPluginMain.Shares, sShares, text);
		sVibrations = Since("vibrate", com.alvovan.UnityPlugin.UnityPluginMain.Vibrations, sVibrations, text);
		return text.ToString();
	}

	static string Mark(UICheckbox box) { return box == null ? "" : box.isChecked ? " [x]" : " [ ]"; }

	static bool Grey(Color c) { return c.r < 1f && c.r == c.g && c.g == c.b; }

	static int Since<T>(string what, List<T> list, int seen, StringBuilder text)
	{
		for (int i = seen; i < list.Count; i++) text.AppendLine(what + ": " + list[i]);
		return list.Count;
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
