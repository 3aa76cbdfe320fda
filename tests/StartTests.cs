/*
 * Checks where a start lands. A fresh data folder goes through Loading to the tutorial offer and
 * gets a save written. A save with the tutorial done goes to the reward scene if its last claim
 * was yesterday, and to Title if it was today. Saved writes such a save with the chosen gLastTime.
 */
using System;
using System.IO;
using Xunit;

public class StartTests
{
	static string Saved(string lastTime)
	{
		string data = HostRun.NewData();
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"),
			"{\"string\":{\"gIsFirstCourse\":\"False\",\"gUserName\":\"a\",\"gLastTime\":\"" + lastTime + "\"}}");
		return data;
	}

	[Fact]
	public void StartRoutesFirstRunToTheTutorialOfferThenByTheLastReward()
	{
		string data = HostRun.NewData();
		string first = HostRun.Run(data, "wait 1\nwait 2");
		string[] screens = first.Split("\n> ");
		Assert.Contains("scene: Loading", screens[1]);
		Assert.Contains("scene: IsCourse", screens[2]);
		Assert.Contains("windows: Dialog_IsCourse", screens[2]);
		// The first run already stores a user name in the new save.
		Assert.Contains("gUserName", File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")));

		Assert.Contains("scene: LoadReward", HostRun.Last(HostRun.Run(Saved(DateTime.Now.AddDays(-1).ToString()), "wait 3")));
		Assert.Contains("scene: Title", HostRun.Last(HostRun.Run(Saved(DateTime.Now.ToString()), "wait 3")));
	}
}
