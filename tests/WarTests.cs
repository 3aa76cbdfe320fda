using System;
using System.IO;
using Xunit;

public class WarTests
{
	[Fact]
	public void AWarRoundCountsGoalsPerPlayerAndShowsBothScores()
	{
		string data = HostRun.NewData();
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"),
			"{\"string\":{\"gIsFirstCourse\":\"False\",\"gUserName\":\"a\",\"gLastTime\":\"" + DateTime.Now + "\"}}");
		string[] s = HostRun.Run(data, "wait 3\nclick Menu/war\nwait 2\nclick Dialog_Start_Big_War/OK\ngoal BasketballWar1\ngoal BasketballWar2\ngoal BasketballWar1\nwait 58\nwait 2").Split("\n> ");
		Assert.Contains("scene: war", s[3]);
		Assert.Contains("windows: Dialog_Start_Big_War", s[3]);
		Assert.Contains("Player1/Info/Score: 002", s[7]);
		Assert.Contains("Player2/Info/Score: 001", s[7]);
		Assert.DoesNotContain("Dialog_Account_War", s[8]);
		Assert.Contains("Dialog_Account_War/Score1: 2", s[9]);
		Assert.Contains("Dialog_Account_War/Score2: 1", s[9]);
		Assert.Contains("Dialog_Account_War/EffectSuccess1", s[9]);
		Assert.Contains("Dialog_Account_War/EffectFail2", s[9]);
	}
}
