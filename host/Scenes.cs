// The scenes the host builds: for each scene name only the root objects whose scripts drive it,
// with the fields those scripts need (as a Unity scene held them; Unity's scene files are not
// written). Windows come from src/Resources/UIpre, balls and hoops from src/Resources.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Builds the named scene with the builder of that name (a static method of Scenes), else the common roots.</summary>
	public static void Build(string scene)
	{
		MethodInfo builder = typeof(Scenes).GetMethod(scene, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, Type.EmptyTypes);
		if (builder != null) builder.Invoke(null, null);
		else Common();
	}

	public static GameObject Make(string json) { return Player.BuildFromJson(json); }

	/// <summary>The coin and jewel counters of a top bar, kept up to date by UIxNumUpdate.</summary>
	const string Money = """
		{"name":"Coin","components":[{"type":"UILabel"},{"type":"KxUINumber","accountCount":10,"timeCell":0.05},{"type":"UIxNumUpdate","mType":"Coin"}]},
		{"name":"Jewel","components":[{"type":"UILabel"},{"type":"KxUINumber","accountCount":10,"timeCell":0.05},{"type":"UIxNumUpdate","mType":"Jewel"}]},
		""";

	/// <summary>What every scene holds: the window root, the scene loader, the network pump.</summary>
	public static void Common()
	{
		Make("""{"name":"UIxRoot","components":[{"type":"UIxRoot"},{"type":"UIxSoundRoot"}]}""");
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

	/// <summary>The WeChat share test screen (started with --scene GameTest): its OnGUI buttons.</summary>
	static void GameTest()
	{
		Make("""{"name":"GameTest","components":[{"type":"GameTest"}]}""");
	}

	static void Exit()
	{
		Make("""{"name":"GameExit","components":[{"type":"GameExit","delay":1}]}""");
	}
}
