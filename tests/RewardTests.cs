/*
 * Scripts the game through HostRun to test the daily login reward across three runs on one save
 * folder. The runs share state only through PlayerPrefs.json. Prefs reads that file's string
 * section, and NextDay rewrites it between runs. NextDay pushes the last claim back a day and can
 * optionally set the day counter.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class RewardTests
{
	static JsonNode Prefs(string data) { return JsonNode.Parse(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")))["string"]; }

	/// <summary>The save as the game left it, with the last claim moved to yesterday (and the day set).</summary>
	static void NextDay(string data, string loadDay = null)
	{
		JsonNode all = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")));
		all["string"]["gLastTime"] = DateTime.Now.AddDays(-1).ToString();
		if (loadDay != null) all["string"]["gLoadDay"] = loadDay;
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), all.ToJsonString());
	}

	[Fact]
	public void DailyRewardPaysTodaysNodeAndAdvancesTheDay()
	{
		string data = HostRun.NewData();
		// Splitting on the prompt gives one element per command after the first, each starting
		// with its command. So s[3] is the screen after the first "wait 1", s[4] after the OK
		// click and s[5] after the last wait.
		string[] s = HostRun.Run(data, "wait 3\nclick Dialog_IsCourse/NO\nwait 1\nclick UIxLoadReward/OK\nwait 1").Split("\n> ");
		Assert.Contains("scene: LoadReward", s[3]);
		Assert.Contains("UIxLoadReward/Node0: 第1天\n", s[3]);
		Assert.Contains("UIxLoadReward/Node1: 第2天 (dimmed)", s[3]);
		Assert.Contains("analytics: Bonus Coin 1 200", s[4]);
		Assert.DoesNotContain("Bonus Jewel", s[4]);
		Assert.Contains("scene: Title", s[5]);
		// Day one pays 200 coins, as the analytics line shows, which gives 40200.
		Assert.Equal("40200", (string)Prefs(data)["gCoin"]);
		Assert.Equal("1", (string)Prefs(data)["gLoadDay"]);
		Assert.Equal(DateTime.Now.Date, DateTime.Parse((string)Prefs(data)["gLastTime"]).Date);

		NextDay(data);
		string next = HostRun.Last(HostRun.Run(data, "wait 3"));
		Assert.Contains("UIxLoadReward/Node1: 第2天\n", next);
		Assert.Contains("UIxLoadReward/Node0: 第1天 (dimmed)", next);

		// The seventh day pays coins and jewels and wraps to the first.
		NextDay(data, "6");
		s = HostRun.Run(data, "wait 3\nclick UIxLoadReward/OK\nwait 1").Split("\n> ");
		Assert.Contains("UIxLoadReward/Node6: 第7天\n", s[1]);
		Assert.Contains("analytics: Bonus Jewel 1 5", s[2]);
		// The seventh day adds 1000 coins to the 40200 left by day one.
		Assert.Equal("41200", (string)Prefs(data)["gCoin"]);
		Assert.Equal("25", (string)Prefs(data)["gJewel"]);
		// The counter goes back to 0 instead of reaching 7.
		Assert.Equal("0", (string)Prefs(data)["gLoadDay"]);
	}
}
