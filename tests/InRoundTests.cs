using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs 6, 8, 17 and 18 in an arcade round: in-round props, pause and exits, share, analytics (and the app going to the background);
/// and the share test screen, GameTest.</summary>
public class InRoundTests
{
	const string Seen = ",\"gIsFirstArcade\":\"False\",\"FirstSetName\":\"True\"";
	const string Play = "wait 3\nclick Menu/Arcade\nwait 2\nclick Dialog_Shop_Prop/Start\nclick Dialog_CutDownPower/OK\nwait 3\nclick Dialog_Start_Big_Arcade/OK\n";

	static int Number(string screen, string label)
	{
		return int.Parse(Regex.Match(screen, label + ": (\\d+)").Groups[1].Value);
	}

	[Fact]
	public void HeldPropsAreBoughtWithJewelsOrOfferedAsAPackAndRewardRainsCoinBalls()
	{
		string data = HostRun.NewUser(Seen + ",\"gJewel\":\"8\"");
		// levels 2 and 3 are reached before the clock falls under 3 s (no chance roll): the reward ball comes at 60 s of play
		string[] s = HostRun.Run(data, Play + "press Dialog_Prop/Rainbow\ngoal\npress Dialog_Prop/Magnet\nwait 2\nclick Dialog_Open_Shop_Prop/OK\nclick Dialog_Open_Shop_Prop/NO\n"
			+ "wait 22\ngoal 6\nclick Dialog_Start_Little/OK\nwait 21\ngoal 6\nclick Dialog_Start_Little/OK\nwait 15\ngoal PropBallReward(Clone)\ngoal ToolBasketballGold(Clone)",
			ArcadeTests.NoServer).Split("\n> ");
		// none held: 6 jewels buy 3 rainbows, one used at once; a goal then scores 1 x 2
		Assert.Contains("Dialog_Prop/Rainbow/Label: 2\n", s[8]);
		Assert.Contains("Dialog_Prop/DeleteJewel/Num: -6\n", s[8]);
		Assert.Contains("Hud/ScoreAll: 2\n", s[9]);
		// 2 jewels left, a magnet costs 5: the pack is offered and the round waits
		Assert.Contains("windows: Dialog_Prop, Dialog_Open_Shop_Prop\n", s[10]);
		Assert.Contains("Dialog_Open_Shop_Prop/Note1: 购买磁铁道具包\n", s[10]);
		Assert.Equal(Number(s[10], "Hud/Clock"), Number(s[11], "Hud/Clock"));
		Assert.Contains("analytics: Event ArcadePayment FailPay\npay: YD06 1", s[12]);
		Assert.Contains("windows: Dialog_Prop\n", s[13]);
		Assert.Contains("Dialog_Prop/Reward: 奖励时间\n", s[s.Length - 3]);
		Assert.Equal(200, Number(s[s.Length - 2], "Hud/Coin") - Number(s[s.Length - 3], "Hud/Coin"));
		Assert.Equal("2", HostRun.Saved(data, "gJewel"));
	}

	[Fact]
	public void PauseAndEscapeStopTheClockThenResumeRestartOrLeave()
	{
		string[] s = HostRun.Run(HostRun.NewUser(Seen), Play + "wait 2\nclick Hud/Dialog_Pause\nwait 5\nclick Dialog_Pause/Continue\nwait 2\nkey Escape\nwait 5\n"
			+ "click Dialog_ExitCourse/NO\nwait 2\nclick Hud/Dialog_Pause\nclick Dialog_Pause/Again\nwait 2\nkey Escape\nclick Dialog_ExitCourse/OK\nwait 2").Split("\n> ");
		// the pause window takes time and sound down; Continue gives them back
		Assert.Contains("volume: 0.33\n", s[9]);
		Assert.Equal(Number(s[9], "Hud/Clock"), Number(s[10], "Hud/Clock"));
		Assert.DoesNotContain("volume:", s[11]);
		Assert.Equal(Number(s[11], "Hud/Clock") - 2, Number(s[12], "Hud/Clock"));
		Assert.Contains("windows: Dialog_Prop, Dialog_ExitCourse\n", s[13]);
		Assert.Equal(Number(s[13], "Hud/Clock"), Number(s[14], "Hud/Clock"));
		Assert.Equal(Number(s[15], "Hud/Clock") - 2, Number(s[16], "Hud/Clock"));
		// Again gives the sound back and reloads the round at its prop shop; Escape there and OK leave for the title
		Assert.DoesNotContain("volume:", s[18]);
		Assert.Contains("scene: Arcade\nwindows: Dialog_Shop_Prop\n", s[19]);
		Assert.Contains("scene: Title", s[22]);
	}

	[Fact]
	public void KeySCapturesTheScreenAndTheResultWindowSharesIt()
	{
		string data = HostRun.NewUser(Seen);
		string[] s = HostRun.Run(data, Play + "key S\nwait 1\nkey S\nwait 1").Split("\n> ");
		// each press shares the picture its own capture wrote, a frame later, not the one already there
		string shared = "share: Image 1 99x99 " + Path.Combine(data, "Screenshot.png");
		Assert.Contains(shared, s[9]);
		Assert.DoesNotContain("share:", s[10]);
		Assert.Contains(shared, s[11]);

		s = HostRun.Run(data, Play + "wait 31\nclick Dialog_Revive/Exit\nclick Dialog_Account/Game_Share\nwait 1", ArcadeTests.NoServer).Split("\n> ");
		Assert.Contains(shared, s[11]);
	}

	[Fact]
	public void GameTestsButtonsShareTextAndOnePictureAtATime()
	{
		string data = HostRun.NewData();
		string[] s = HostRun.Run(data, "click 微信 文本 朋友\nclick 微信 文本 朋友群\nclick 微信 图片 朋友群\nclick 微信 图片 朋友\nwait 1\nclick 微信 图片 朋友\nwait 1", scene: "GameTest").Split("\n> ");
		Assert.Contains("scene: GameTest\nwindows: \nbutton: 微信 文本 朋友\nbutton: 微信 文本 朋友群\nbutton: 微信 图片 朋友\nbutton: 微信 图片 朋友群\n", s[0]);
		Assert.Contains("share: Text 0 微信 文本 朋友", s[1]);
		Assert.Contains("share: Text 1 微信 文本 朋友群", s[2]);
		// the picture is shared once its capture is written; a tap meanwhile is ignored
		Assert.DoesNotContain("share:", s[3]);
		Assert.Contains("share: Image 1 200x120 " + Path.Combine(data, "Screenshot.png"), s[4]);
		Assert.DoesNotContain("share: Image 0", s[4] + s[5]);
		// a second picture waits for its own capture, not the file the first one left
		Assert.DoesNotContain("share:", s[6]);
		Assert.Contains("share: Image 0 200x120 ", s[7]);
	}

	[Fact]
	public void AnalyticsHearTheBuyTheLevelStartTheUseAndTheFinish()
	{
		string[] s = HostRun.Run(HostRun.NewUser(Seen), Play.Replace("Start\n", "Magnet\nclick Dialog_Shop_Prop/Start\n") + "press Dialog_Prop/Magnet\nwait 31\nclick Dialog_Revive/Exit\npause\nresume",
			ArcadeTests.NoServer).Split("\n> ");
		Assert.Contains("analytics: Buy Magnet1@Arcade 1 1005", s[5]);
		Assert.Contains("analytics: StartLevel Arcade\nanalytics: Event BuyTool {道具种类=Arcade_Magnet_3,钱种类=宝石} 3", s[8]);
		Assert.Contains("analytics: Use Magnet 1 0", s[9]);
		Assert.Contains("analytics: FinishLevel Arcade", s[11]);
		Assert.Contains("analytics: onPause\nanalytics: Event GameExit {Level=Arcade,State=Account}", s[12]);
		Assert.Contains("analytics: onResume", s[13]);
		// the engine's not-paused call at start is reported as a resume, the pause after it as a pause
		s = HostRun.Run(HostRun.NewData(), "resume\npause").Split("\n> ");
		Assert.Contains("analytics: onResume", s[1]);
		Assert.Contains("analytics: onPause\nanalytics: Event GameExit Loading", s[2]);
	}
}
