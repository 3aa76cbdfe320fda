// The Title scene: the menu, stamina and money counters, the portrait (opens the settings, where
// name and portrait are changed; Dialog_PlayerInfo belongs to a round's first result).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The title screen: the common roots, GameTitle, a top bar and the mode menu.
	/// </summary>
	static void Title()
	{
		Common();
		Make("""{"name":"GameTitle","components":[{"type":"GameTitle"}]}""");
		// Top bar: Power shows time, count and five heart sprites. The shared coin and jewel
		// counters are spliced in before Portrait, and Portrait opens Dialog_Setting through
		// UIxEvent.
		Make("""
			{"name":"Top","children":[
			{"name":"Power","components":[{"type":"UIxOwnPower","uiTime":"Power/Time","uiCount":"Power/Count","uiHearts":["Power/Heart0","Power/Heart1","Power/Heart2","Power/Heart3","Power/Heart4"]}],"children":[
				{"name":"Time","components":[{"type":"UILabel"}]},{"name":"Count","components":[{"type":"UILabel"}]},
				{"name":"Heart0","components":[{"type":"UISprite","spriteName":"Heart"}]},{"name":"Heart1","components":[{"type":"UISprite","spriteName":"Heart"}]},{"name":"Heart2","components":[{"type":"UISprite","spriteName":"Heart"}]},{"name":"Heart3","components":[{"type":"UISprite","spriteName":"Heart"}]},{"name":"Heart4","components":[{"type":"UISprite","spriteName":"Heart"}]}]},
			""" + Money + """
			{"name":"Portrait","components":[{"type":"UIxEvent","eventID":"Open","message":"Dialog_Setting"},{"type":"UIxButtonPortrait"},{"type":"UISprite"}]}]}
			""");
		// Each mode button loads a scene by the mSceneID paired with its label (3, 4, 7, 8, 5).
		// The last two entries open windows named by their message.
		Make("""
			{"name":"Menu","children":[
			{"name":"Arcade","components":[{"type":"KxUILoadScene","mSceneID":3},{"type":"UILabel","text":"街机模式"}]},
			{"name":"Survival","components":[{"type":"KxUILoadScene","mSceneID":4},{"type":"UILabel","text":"生存模式"}]},
			{"name":"war","components":[{"type":"KxUILoadScene","mSceneID":7},{"type":"UILabel","text":"双人对战"}]},
			{"name":"FancyChapters","components":[{"type":"KxUILoadScene","mSceneID":8},{"type":"UILabel","text":"花式挑战"}]},
			{"name":"Course","components":[{"type":"KxUILoadScene","mSceneID":5},{"type":"UILabel","text":"教程"}]},
			{"name":"Dialog_Setting","components":[{"type":"UIxEvent","eventID":"Open","message":"Dialog_Setting"}]},
			{"name":"Dialog_Task","components":[{"type":"UIxEvent","eventID":"Open","message":"Dialog_Task"}]}]}
			""");
	}
}
