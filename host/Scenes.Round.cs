// The rounds: Arcade and Survival on one court (camera, hoop, balls, the round's labels, GameRoot).
using UnityEngine;

public static partial class Scenes
{
	static void Arcade()
	{
		Court("Hoop", "Basketball", 3, """{"type":"GameArcadeState","mSurplus":2}""",
			"PropBallMagnet", "PropBallLarge", "PropBallRainbow", "PropBallAddBall", "ToolBasketballGold", "PropBallReward");
	}

	static void Survival()
	{
		Court("Hoop", null, 0, """{"type":"GameSurvivalState"}""", "PropBallMagnet", "PropBallLarge", "PropBallRainbow", "PropBallHeart", "ToolBasketballGold");
	}

	/// <summary>
	/// A court: the common roots, a MainCamera, the hoop and `balls` balls from those prefabs, the round's
	/// labels (`Hud`: clock, lives, coins, total score, level, combo; `Hud/DialogScore`: points still needed and
	/// target; `Hud/Dialog_Pause` the pause button) and GameRoot with GameWaitState, GameStartState,
	/// the play state given as a component JSON (`states`, more may follow after a comma), GameAccountState.
	/// </summary>
	public static GameRoot Court(string hoop, string ball, int balls, string states, params string[] propPres)
	{
		Common();
		Make("""{"name":"Main Camera","tag":"MainCamera","position":[0,2.5,-9],"components":[{"type":"Camera"}]}""");
		GameObject basket = (GameObject)Object.Instantiate(Resources.Load(hoop));
		basket.name = hoop;
		for (int i = 0; i < balls; i++)
		{
			GameObject b = (GameObject)Object.Instantiate(Resources.Load(ball));
			b.name = "Ball" + i;
			b.transform.position += new Vector3(0.3f * (i - (balls - 1) / 2f), 0f, 0f);
		}
		string lives = "";
		for (int i = 0; i < 3; i++)
			lives += (i > 0 ? "," : "") + "{\"name\":\"Live" + i + "\",\"components\":[{\"type\":\"UISprite\",\"spriteName\":\"Heart\"},{\"type\":\"TweenScale\",\"from\":[1.5,1.5,1.5]},{\"type\":\"TweenPosition\"},{\"type\":\"Effect_Live\",\"uiName1\":\"Heart\",\"uiName2\":\"HeartEmpty\"}]}";
		GameObject hud = Make("""
			{"name":"Hud","children":[
			{"name":"Clock","components":[{"type":"UILabel","text":"000"},{"type":"UIxTime","countDownTime":5}]},
			{"name":"Level","components":[{"type":"UILabel"}]},
			{"name":"ScoreAll","components":[{"type":"UILabel","text":"0"},{"type":"KxUINumber","accountCount":1,"timeCell":0.05}]},
			{"name":"Coin","components":[{"type":"UILabel","text":"0"},{"type":"KxUINumber","accountCount":1,"timeCell":0.05}]},
			{"name":"Combo","components":[{"type":"Effect_Combos"}],"children":[
			 {"name":"UI_Combo","components":[{"type":"UILabel","text":"连击"},{"type":"TweenScale"},{"type":"TweenAlpha","to":0},{"type":"TweenPosition"}]},
			 {"name":"UI_ComboNUM","components":[{"type":"UILabel","text":"0"},{"type":"TweenScale"},{"type":"TweenAlpha","to":0}]}]},
			{"name":"DialogScore","children":[{"name":"Score","components":[{"type":"UILabel"}]},{"name":"Target","components":[{"type":"UILabel"}]}]},
			{"name":"Dialog_Pause","active":false,"components":[{"type":"UIxEvent","eventID":"Open","message":"Dialog_Pause"},{"type":"UILabel","text":"暂停"}]},
			{"name":"Live","components":[{"type":"UIxLive","uiList":["Live/Live0","Live/Live1","Live/Live2"]}],"children":[
			""" + lives + "]}]}");
		string pres = "";
		foreach (string p in propPres) pres += (pres == "" ? "" : ",") + "\"@res:" + p + "\"";
		GameRoot root = Make("""
			{"name":"GameRoot","components":[{"type":"GameRoot","mBasket":"HOOP","mDialogScore":"Hud/DialogScore",
			"mUILive":"Hud/Live","mUIClock":"Hud/Clock","mUIScore":"Hud/DialogScore/Score","mUITarget":"Hud/DialogScore/Target","mUILevel":"Hud/Level",
			"mUIScoreAll":"Hud/ScoreAll","mUICoin":"Hud/Coin","mRevives":[5,4,4],"mPropPres":[PRES],
			"mHandle":{"xDistance":0.05,"yDistance":300,"zDistance":150,"rayRadius":0.1,"rayDistance":20,"rayHeight":2.5,"rayMask":{"value":256},"camera":"Main Camera"}},
			{"type":"GameWaitState"},{"type":"GameStartState"},STATES,{"type":"GameAccountState"}]}
			""".Replace("HOOP", hoop).Replace("PRES", pres).Replace("STATES", states)).GetComponent<GameRoot>();
		root.mButtonPause = hud.transform.Find("Dialog_Pause").gameObject;
		Transform magnet = basket.transform.Find("Magnet");
		if (magnet != null) root.mMagnet = magnet.gameObject;
		return root;
	}
}
