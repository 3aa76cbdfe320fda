// The two-player war court on one screen: GameWarRoot with its start, play and account states and
// the two players' handles (camera, touch plane) and score panels, the shared clock, the ground under
// the balls' shadows, one HoopWar, and one ball of each player (BasketballWar1 on layer 9, BasketballWar2 on layer 10).
using UnityEngine;

public static partial class Scenes
{
	static void war()
	{
		Common();
		Make("""{"name":"Main Camera","tag":"MainCamera","position":[0,2,-8],"components":[{"type":"Camera"}]}""");
		// Each player's camera looks at the court; its picture is shown on that player's half of the
		// screen (the plane a touch lands on).
		Make("""{"name":"Camera1","position":[0,2,-8],"components":[{"type":"Camera"}]}""");
		Make("""{"name":"Camera2","position":[0,2,-8],"components":[{"type":"Camera"}]}""");
		Make("""{"name":"Plane1","position":[-0.5,2,-7],"components":[{"type":"BoxCollider","size":[1,1,0.01]},{"type":"UIxWarPlane","mCamera":"Camera1"}]}""");
		Make("""{"name":"Plane2","position":[0.5,2,-7],"components":[{"type":"BoxCollider","size":[1,1,0.01]},{"type":"UIxWarPlane","mCamera":"Camera2"}]}""");
		Ground();
		((GameObject)Object.Instantiate(Resources.Load("HoopWar"))).name = "HoopWar";
		((GameObject)Object.Instantiate(Resources.Load("BasketballWar1"))).name = "BasketballWar1";
		((GameObject)Object.Instantiate(Resources.Load("BasketballWar2"))).name = "BasketballWar2";
		Make("""
			{"name":"GameWarRoot","components":[
			{"type":"GameWarRoot","mMainCamera":"Main Camera","mClock":"Clock",
				"mPlayer1":{"uiPause":"Player1/Pause","uiInfo":"Player1/Info","uiScore":"Player1/Info/Score",
					"handle":{"xDistance":0.5,"yDistance":300,"zDistance":300,"rayRadius":0.2,"rayDistance":20,"rayMask":{"value":512},"camera":"Camera1","plane":"Plane1"}},
				"mPlayer2":{"uiPause":"Player2/Pause","uiInfo":"Player2/Info","uiScore":"Player2/Info/Score",
					"handle":{"xDistance":0.5,"yDistance":300,"zDistance":300,"rayRadius":0.2,"rayDistance":20,"rayMask":{"value":1024},"camera":"Camera2","plane":"Plane2"}}},
			{"type":"GameWarStartState"},{"type":"GameWarPlayState"},{"type":"GameWarAccountState"}],
			"children":[
			{"name":"Clock","components":[{"type":"UILabel"},{"type":"UIxClock","uiList":["Clock"],"countDownTime":5}]},
			{"name":"Player1","children":[{"name":"Pause","active":false,"components":[{"type":"UILabel","text":"暂停"},{"type":"UIxEvent","eventID":"Open","message":"Dialog_Pause_War"}]},
				{"name":"Info","active":false,"children":[{"name":"Score","components":[{"type":"UILabel","text":"000"}]}]}]},
			{"name":"Player2","children":[{"name":"Pause","active":false,"components":[{"type":"UILabel","text":"暂停"},{"type":"UIxEvent","eventID":"Open","message":"Dialog_Pause_War"}]},
				{"name":"Info","active":false,"children":[{"name":"Score","components":[{"type":"UILabel","text":"000"}]}]}]}]}
			""");
	}
}
