// The Title scene: the menu, stamina and money counters.
using UnityEngine;

public static partial class Scenes
{
	static void Title()
	{
		Common();
		Make("""{"name":"GameTitle","components":[{"type":"GameTitle"}]}""");
		Make("""
			{"name":"Top","children":[
			{"name":"Power","components":[{"type":"UIxOwnPower","uiTime":"Power/Time","uiCount":"Power/Count"}],"children":[
				{"name":"Time","components":[{"type":"UILabel"}]},{"name":"Count","components":[{"type":"UILabel"}]}]},
			{"name":"Coin","components":[{"type":"UILabel"},{"type":"KxUINumber","accountCount":10,"timeCell":0.05},{"type":"UIxNumUpdate","mType":"Coin"}]},
			{"name":"Jewel","components":[{"type":"UILabel"},{"type":"KxUINumber","accountCount":10,"timeCell":0.05},{"type":"UIxNumUpdate","mType":"Jewel"}]}]}
			""");
		Make("""
			{"name":"Menu","children":[
			{"name":"Arcade","components":[{"type":"KxUILoadScene","mSceneID":3},{"type":"UILabel","text":"街机模式"}]},
			{"name":"Survival","components":[{"type":"KxUILoadScene","mSceneID":4},{"type":"UILabel","text":"生存模式"}]},
			{"name":"war","components":[{"type":"KxUILoadScene","mSceneID":7},{"type":"UILabel","text":"双人对战"}]},
			{"name":"FancyChapters","components":[{"type":"KxUILoadScene","mSceneID":8},{"type":"UILabel","text":"花式挑战"}]},
			{"name":"Course","components":[{"type":"KxUILoadScene","mSceneID":5},{"type":"UILabel","text":"教程"}]},
			{"name":"Dialog_Setting","components":[{"type":"UIxEvent","eventID":"Open","message":"Dialog_Setting"}]},
			{"name":"Dialog_Task","components":[{"type":"UIxEvent","eventID":"Open","message":"Dialog_Task"}]},
			{"name":"Dialog_Rank","components":[{"type":"UIxEvent","eventID":"Open","message":"Dialog_Rank"}]},
			{"name":"Dialog_Shop_Cash","components":[{"type":"UIxEvent","eventID":"Open","message":"Dialog_Shop_Cash"}]},
			{"name":"Dialog_PlayerInfo","components":[{"type":"UIxEvent","eventID":"Open","message":"Dialog_PlayerInfo"}]}]}
			""");
	}
}
