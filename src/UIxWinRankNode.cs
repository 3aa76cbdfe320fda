/*
 * Fills one leaderboard row's name, score and rank labels, and turns the portrait ID into a sprite
 * name through GameData.GetPortrait.
 */
using UnityEngine;

/// <summary>
/// UIx window rank node.
/// </summary>

public class UIxWinRankNode : MonoBehaviour {

	public UILabel uiName;
	public UILabel uiScore;
	public UILabel uiRank;
	public UISprite uiIcon;

	public void SetValue(string name, int icon, int score, int rank) {
		uiName.text = name;
		uiScore.text = score.ToString();
        uiIcon.spriteName = GameData.gInstance.GetPortrait(icon);
		uiRank.text = rank.ToString();
	}
}
