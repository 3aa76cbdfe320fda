using Xunit;

/// <summary>Job 5: the survival round, as a new user past the start.</summary>
public class SurvivalTests
{
	[Fact]
	public void BombsCostTheThreeLivesThenTheAccountSavesTheBests()
	{
		string data = HostRun.NewUser();
		string[] s = HostRun.Run(data, "wait 3\nclick Menu/Survival\nwait 2\nclick Dialog_Course6Start/Dialog_Shop_Prop\nclick Dialog_Shop_Prop/Start\n"
			+ "click Dialog_CutDownPower/OK\nwait 2\nclick Dialog_Start_Big_Survival/OK\ngoal 4\nwait 14\nwait 14\nwait 14\nclick Dialog_Revive/Exit\nclick Dialog_PlayerInfo/OK\nwait 1",
			ArcadeTests.NoServer).Split("\n> ");
		Assert.Contains("windows: Dialog_Course6Start\n", s[3]);
		Assert.Contains("Dialog_Shop_Prop/Large", s[4]);
		Assert.DoesNotContain("Dialog_Shop_Prop/AddBall", s[4]);
		Assert.Contains("windows: Dialog_Start_Big_Survival\n", s[7]);
		Assert.Contains("Hud/Live/Live2: <Heart>", s[8]);
		Assert.Contains("Hud/ScoreAll: 9\n", s[9]);
		Assert.Contains("Hud/Combo/UI_ComboNUM: 4", s[9]);
		// a bomb lasts 12 s + 1 s of flashing (a goal restarts it): a life lost by 15 s, two by 29 s, the third by 43 s
		Assert.Contains("Hud/Live/Live1: <Heart>\n  Hud/Live/Live2: <HeartEmpty>", s[10]);
		Assert.Contains("vibrate: 500", s[10]);
		Assert.Contains("Hud/Live/Live0: <Heart>\n  Hud/Live/Live1: <HeartEmpty>", s[11]);
		Assert.Contains("windows: Dialog_Prop\n", s[11]);
		Assert.Contains("windows: Dialog_Prop, Dialog_Revive\n", s[12]);
		Assert.Contains("windows: Dialog_PlayerInfo\n", s[13]);
		// survival pays half the score; two bombs were on the court after 30 s
		Assert.Contains("Dialog_Account/Score: 9\n", s[15]);
		Assert.Contains("Dialog_Account/Coin: 4\n", s[15]);
		Assert.Contains("Dialog_Account/BombMax: 最大球数:2\n", s[15]);
		Assert.Equal("9", HostRun.Saved(data, "MaxSocre_Survival"));
		Assert.Equal("2", HostRun.Saved(data, "MaxBomb_Survival"));
		Assert.Equal("40004", HostRun.Saved(data, "gCoin"));

		// with vibration off in the settings a bomb only costs the life
		string last = HostRun.Last(HostRun.Run(HostRun.NewUser(",\"gIsFirstSurvival\":\"False\",\"gIsQuake\":\"False\""), "wait 3\nclick Menu/Survival\nwait 2\n"
			+ "click Dialog_Shop_Prop/Start\nclick Dialog_CutDownPower/OK\nwait 2\nclick Dialog_Start_Big_Survival/OK\nwait 15", ArcadeTests.NoServer));
		Assert.Contains("Hud/Live/Live2: <HeartEmpty>", last);
		Assert.DoesNotContain("vibrate:", last);
	}
}
