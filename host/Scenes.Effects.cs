// The effect objects of a court that the round's events drive: the ground under the balls' shadows,
// the machine behind the hoop (Arcade: turbine, backgrounds, fire wall; Survival: turbine, backgrounds,
// electricity wall; Fancy: the lit machine and its wheel) and the combo light row. Art is absent:
// renderers and materials are blank placeholders, particle systems are ParticleSystem components.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The ground line Effect_Shadow puts the balls' shadows on (y = 0 along the court).</summary>
	static void Ground()
	{
		Make("""{"name":"GameGround","components":[{"type":"GameGround","points":[[0,0,-20],[0,0,20]]}]}""");
	}

	/// <summary>What both machines drive: the turbine pair, the back and front scenery, the thunder line.</summary>
	const string MachineParts = """
		{"name":"Turbine","components":[{"type":"AudioSource"},{"type":"Effect_Turbine"}],"children":[
		{"name":"TurbineModel01","components":[{"type":"Renderer"}]},{"name":"TurbineModel02","components":[{"type":"Renderer"}]},
		{"name":"Brightness01","components":[{"type":"Renderer"}]},{"name":"Brightness02","components":[{"type":"Renderer"}]},
		{"name":"FlamesParticle01","components":[{"type":"ParticleSystem"}]},{"name":"FlamesParticle02","components":[{"type":"ParticleSystem"}]}]},
		{"name":"Background","components":[{"type":"Renderer"},{"type":"Effect_Background"}]},
		{"name":"Frontground","components":[{"type":"Renderer"},{"type":"Effect_Frontground","Mat1":"Frontground1","Mat2":"Frontground2"}]},
		{"name":"ThunderLine","active":false,"components":[{"type":"Renderer"},{"type":"DKFrameParticles"}]}
		""";

	/// <summary>The machine behind the hoop for the level type, and the combo light row.</summary>
	static void Backdrop(GameLevelType level)
	{
		string links = "\"Turbine\":\"Turbine\",\"Background\":\"Background\",\"Frontground\":\"Frontground\",\"ThunderLine\":\"ThunderLine\"";
		if (level == GameLevelType.Arcade)
		{
			string walls = "";
			for (int i = 1; i <= 3; i++)
				foreach (string side in new[] { "L", "R" })
					walls += (walls == "" ? "" : ",") + "{\"name\":\"FireWall0" + i + side + "\",\"components\":[{\"type\":\"ParticleSystem\",\"playOnAwake\":false}]}";
			Make("""
				{"name":"Machine","components":[{"type":"AudioSource"},{"type":"Effect_Machine",LINKS,"Combo":"Combo","FireWall":"FireWall",
				"RewardStars":"RewardStars","RewardStart":"@res:EffectReward","RewardEnd":"@res:EffectReward","RewardBackground":"RewardBackground","RewardFrontground":"RewardFrontground"}],
				"children":[PARTS,
				{"name":"Combo","components":[{"type":"Renderer"},{"type":"AudioSource"},{"type":"Effect_Combo"}]},
				{"name":"FireWall","components":[{"type":"AudioSource"},{"type":"Effect_Camera_Vibrationlobal","Play_On_Awake":false},{"type":"Effect_FireWall"}],"children":[WALLS]},
				{"name":"RewardStars","components":[{"type":"ParticleSystem","playOnAwake":false}]},
				{"name":"RewardBackground","active":false,"components":[{"type":"Renderer"}]},{"name":"RewardFrontground","active":false,"components":[{"type":"Renderer"}]}]}
				""".Replace("LINKS", links).Replace("PARTS", MachineParts).Replace("WALLS", walls));
		}
		else if (level == GameLevelType.Survival)
		{
			Make("""
				{"name":"Machine","components":[{"type":"AudioSource"},{"type":"Effect_Machine_Survival",LINKS,"Combo":"Combo","ElectricityWall":"ElectricityWall"}],
				"children":[PARTS,
				{"name":"Combo","components":[{"type":"AudioSource"},{"type":"Effect_Combo_Survival"}],"children":[{"name":"ElectricityL","components":[{"type":"Renderer"}]},{"name":"ElectricityR","components":[{"type":"Renderer"}]}]},
				{"name":"ElectricityWall","components":[{"type":"ParticleEmitter"},{"type":"AudioSource"},{"type":"Effect_ElectricityWall"}]}]}
				""".Replace("LINKS", links).Replace("PARTS", MachineParts));
		}
		else
		{
			Make("""
				{"name":"Machine","components":[{"type":"Renderer"},{"type":"AudioSource"},{"type":"Effect_Machine_Fancy"}],"children":[
				{"name":"Wheel","components":[{"type":"Renderer"},{"type":"Effect_FancyWheel"},{"type":"AutoRotate","Speed":30,"Axis":[0,0,1]}]},
				{"name":"Lights","components":[{"type":"Animation"},{"type":"Effect_Animation","AnimationName":"Lights"}]}]}
				""");
		}
		// The combo light row: the lamps below the combo lit, the wall effect at the combo, a number per goal.
		string nodes = "", paths = "";
		for (int i = 0; i < 10; i++)
		{
			nodes += (i > 0 ? "," : "") + """
				{"name":"Led#","components":[{"type":"EffectLedNode","ledL":"Led#/L","ledR":"Led#/R","ledMaterial":"LedOn","defaultMaterial":"LedOff",
				"XNUM":"@res:EffectXNum","RNUM":"@res:EffectRNum","wall":"Led#/Wall"}],"children":[{"name":"L","components":[{"type":"Renderer"}]},{"name":"R","components":[{"type":"Renderer"}]},
				{"name":"Wall","components":[{"type":"ParticleSystem","playOnAwake":false},{"type":"EffectParticle","effectList":["Led#/Wall"]}]}]}
				""".Replace("#", i.ToString());
			paths += (i > 0 ? "," : "") + "\"Led" + i + "\"";
		}
		Make("{\"name\":\"Leds\",\"components\":[{\"type\":\"EffectLed\",\"effectList\":[" + paths + "]}],\"children\":[" + nodes + "]}");
	}
}
