// The scenes the host builds: for each scene name only the root objects whose scripts drive it,
// with the fields those scripts need (as a Unity scene held them; Unity's scene files are not
// written). Windows come from src/Resources/UIpre, balls and hoops from src/Resources.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action>
	{
		{ "Loading", Loading }, { "IsCourse", IsCourse }, { "LoadReward", LoadReward }, { "Title", Title }, { "Exit", Exit },
	};

	public static void Build(string scene)
	{
		Action builder;
		if (sBuilders.TryGetValue(scene, out builder)) builder();
		else Common();
	}

	public static void Add(string scene, Action builder) { sBuilders[scene] = builder; }

	static GameObject Make(string json) { return Player.BuildFromJson(json); }

	/// <summary>What every scene holds: the window root, the scene loader, the network pump.</summary>
	static void Common()
	{
		Make("""{"name":"UIxRoot","components":[{"type":"UIxRoot"}]}""");
		Make("""{"name":"KxLoading","components":[{"type":"KxLoading","loadAnimation":"Loading"}],"children":[{"name":"Loading","active":false,"components":[{"type":"UILabel","text":"加载中"}]}]}""");
		Make("""{"name":"KxToolRoot","components":[{"type":"KxTool.KxToolRoot"}]}""");
	}

	static void Loading()
	{
		Make("""{"name":"UmengManager","components":[{"type":"UmengManager"}]}""");
		Make("""{"name":"GameDataLoad","components":[{"type":"GameDataLoad"}]}""");
		Make("""{"name":"UIxLoading","components":[{"type":"UIxLoading","uiList":["Tip0","Tip1"]}],"children":[{"name":"Tip0","components":[{"type":"UILabel","text":"投篮小提示: 连续进球有连击"}]},{"name":"Tip1","components":[{"type":"UILabel","text":"投篮小提示: 道具球有奖励"}]}]}""");
		Make("""{"name":"KxLoading","components":[{"type":"KxLoading"}]}""");
	}

	static void IsCourse()
	{
		Common();
		Make("""{"name":"GameSeleteCourse","components":[{"type":"GameSeleteCourse"}]}""");
	}

	static void LoadReward()
	{
		Common();
		List<string> nodes = new List<string>(), paths = new List<string>();
		for (int i = 0; i < 7; i++)
		{
			nodes.Add("{\"name\":\"Node" + i + "\",\"components\":[{\"type\":\"UIxLoadRewardNode\"},{\"type\":\"UILabel\",\"text\":\"第" + (i + 1) + "天\"}]}");
			paths.Add("\"Node" + i + "\"");
		}
		Make("{\"name\":\"UIxLoadReward\",\"components\":[{\"type\":\"UIxLoadReward\",\"uiList\":[" + string.Join(",", paths) + "]}],\"children\":[" + string.Join(",", nodes)
			+ ",{\"name\":\"OK\",\"components\":[{\"type\":\"UIButton\"},{\"type\":\"UILabel\",\"text\":\"领取\"}]}]}");
	}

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

	static void Exit()
	{
		Make("""{"name":"GameExit","components":[{"type":"GameExit","delay":1}]}""");
	}
}
