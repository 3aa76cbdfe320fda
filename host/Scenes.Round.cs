// The rounds: Arcade and Survival on one court (camera, hoop, balls, the round's labels, GameRoot).
using UnityEngine;

public static partial class Scenes
{
	static void Arcade()
	{
		Court(GameLevelType.Arcade, "Hoop", "Basketball", 3, """{"type":"GameArcadeState","mSurplus":2}""",
			"PropBallMagnet", "PropBallLarge", "PropBallRainbow", "PropBallAddBall", "ToolBasketballGold", "PropBallReward");
	}

	static void Survival()
	{
		Court(GameLevelType.Survival, "Hoop", null, 0, """{"type":"GameSurvivalState"}""", "PropBallMagnet", "PropBallLarge", "PropBallRainbow", "PropBallHeart", "ToolBasketballGold");
	}

	/// <summary>
	/// A court: the common roots, a MainCamera, the hoop and `balls` balls from those prefabs, the round's
	/// labels (`Hud`: clock, lives, coins, total score, level, combo; `Hud/DialogScore`: points still needed and
	/// target; `Hud/Dialog_Pause` the pause button) and GameRoot with GameWaitState, GameStartState,
	/// the play state given as a component JSON (`states`, more may follow after a comma), GameAccountState.
	/// The effects: the ground, the machine for the `level` type and the combo lights (Scenes.Effects.cs), and
	/// on the HUD the score pop-ups (`Hud/AddScore`), the heart that flies to a life (Survival) and the
	/// number pop of the total score and coins.
	/// </summary>
	public static GameRoot Court(GameLevelType level, string hoop, string ball, int balls, string states, params string[] propPres)
	{
		Common();
		Make("""{"name":"Main Camera","tag":"MainCamera","position":[0,2.5,-9],"components":[{"type":"Camera"}]}""");
		Ground();
		Backdrop(level);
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
			{"name":"ScoreAll","components":[{"type":"UILabel","text":"0"},{"type":"KxUINumber","accountCount":1,"timeCell":0.05},{"type":"Effect_Front_Bibrationlobal"}]},
			{"name":"Coin","components":[{"type":"UILabel","text":"0"},{"type":"KxUINumber","accountCount":1,"timeCell":0.05},{"type":"Effect_Front_Bibrationlobal"}]},
			{"name":"AddScore","components":[{"type":"Effect_AddScoreMgs","mAddScoreUI":"AddScore/AddScoreUI"}],"children":[{"name":"AddScoreUI","active":false,"components":[
			 {"type":"UILabel"},{"type":"TweenAlpha","to":0},{"type":"TweenScale","from":[1.5,1.5,1.5]},{"type":"TweenPosition","to":[0,60,0],"duration":0.8},{"type":"Effect_AddScoreUI"}]}]},
			{"name":"ComboFlame","components":[{"type":"UITexture"},{"type":"DKFrameParticles02"}]},HEART
			{"name":"Combo","components":[{"type":"Effect_Combos"}],"children":[
			 {"name":"UI_Combo","components":[{"type":"UILabel","text":"连击"},{"type":"TweenScale"},{"type":"TweenAlpha","to":0},{"type":"TweenPosition"}]},
			 {"name":"UI_ComboNUM","components":[{"type":"UILabel","text":"0"},{"type":"TweenScale"},{"type":"TweenAlpha","to":0}]}]},
			{"name":"DialogScore","children":[{"name":"Score","components":[{"type":"UILabel"}]},{"name":"Target","components":[{"type":"UILabel"}]}]},
			{"name":"Dialog_Pause","active":false,"components":[{"type":"UIxEvent","eventID":"Open","message":"Dialog_Pause"},{"type":"UILabel","text":"暂停"}]},
			{"name":"Live","components":[{"type":"UIxLive","uiList":["Live/Live0","Live/Live1","Live/Live2"]}],"children":[
			""".Replace("HEART", level != GameLevelType.Survival ? "" : """
			{"name":"AddHeart","components":[{"type":"AudioSource"},{"type":"TweenTransform"},{"type":"TweenScale","from":[2,2,2]},{"type":"TweenAlpha","from":0},
			 {"type":"Effect_AddHeartUI","tran1":"Live/Live0","tran2":"Live/Live1","tran3":"Live/Live2"}]},
			""") + lives + "]}]}");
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
