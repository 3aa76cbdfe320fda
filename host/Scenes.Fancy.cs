// The fancy chapters: the chapter select (GameFancyChapters with Dialog_Fancy under the window root)
// and the five stages.
using UnityEngine;

public static partial class Scenes
{
	static void FancyChapters()
	{
		Common();
		Make("""{"name":"GameFancyChapters","components":[{"type":"GameFancyChapters"}]}""");
		Make("""
			{"name":"Top","children":[
			{"name":"Power","components":[{"type":"UIxOwnPower","uiTime":"Power/Time","uiCount":"Power/Count"}],"children":[
				{"name":"Time","components":[{"type":"UILabel"}]},{"name":"Count","components":[{"type":"UILabel"}]}]},
			""" + Money + """
			{"name":"Title","components":[{"type":"KxUILoadScene","mSceneID":2},{"type":"UILabel","text":"返回"}]}]}
			""");
		// The scene held the chapter window open under the window root.
		UIxEventMachine.gInstance.Open(UIxWindowID.Dialog_Fancy);
	}

	static void Fancy01() { FancyStage(GameLevelType.Fancy01); }
	static void Fancy02() { FancyStage(GameLevelType.Fancy02); }
	static void Fancy03() { FancyStage(GameLevelType.Fancy03); }
	static void Fancy04() { FancyStage(GameLevelType.Fancy04); }
	static void Fancy05() { FancyStage(GameLevelType.Fancy05); }

	/// <summary>A stage is an arcade court of its own: the fancy machine, HoopFancy, one BasketballFancy, GameShootFancy's play state and GameStart.</summary>
	static void FancyStage(GameLevelType stage)
	{
		Court(stage, "HoopFancy", "BasketballFancy", 1, """{"type":"GamePlayState"},{"type":"GameStart"}""");
	}
}
