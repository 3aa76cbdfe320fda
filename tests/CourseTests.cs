/*
 * Plays the tutorial from an empty save folder through the host and checks, screen by screen, each
 * stage's coin reward, that a stage replayed from the menu pays nothing, and the coins saved at
 * the end.
 */
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class CourseTests
{
	[Fact]
	public void TutorialStagesPayTheirCoinsOnce()
	{
		string data = HostRun.NewData();
		// s[k] is the screen printed after the k-th command and s[0] the one before any; with no
		// PlayerPrefs the host opens on the tutorial offer.
		string[] s = HostRun.Run(data, """
			wait 3
			click Dialog_IsCourse/OK
			wait 1
			click Dialog_Course1Start/OK
			goal 3
			click Dialog_CourseNote/OK
			click Dialog_Course2Start/OK
			wait 2
			goal
			wait 2
			goal
			click Dialog_Course2StartNote/OK
			goal 3
			click Dialog_CourseNote/OK
			click Dialog_Course3Start/OK
			goal PropBallMagnet(Clone)
			wait 7
			wait 2
			click Dialog_CourseNote/OK
			click Dialog_Course4Start/OK
			wait 1
			click Menu/Course
			wait 1
			click Dialog_Course1Start/OK
			goal 3
			key Escape
			click Dialog_ExitCourse/OK
			wait 1
			""").Split("\n> ");
		Assert.Contains("windows: Dialog_Course1Start", s[3]);
		Assert.Contains("CourseRoot/Goalin: 0", s[5]);
		Assert.Contains("Dialog_CourseNote/Item1/LabelY: 3000金币", s[5]);
		Assert.Contains("windows: Dialog_Course2StartNote", s[11]);
		Assert.Contains("Dialog_CourseNote/Item2/LabelY: 8000金币", s[13]);
		// Seven seconds alone end no stage; the third note only shows after the further two.
		Assert.DoesNotContain("Dialog_CourseNote", s[17]);
		Assert.Contains("Dialog_CourseNote/Item3/LabelY: 10000金币", s[18]);
		Assert.Contains("scene: Title", s[21]);
		// A replayed stage 1 shows a zero reward, so the saved total below holds each stage's
		// reward once.
		Assert.Contains("Dialog_CourseNote/Item1/LabelY: 0金币", s[25]);
		Assert.Contains("Dialog_ExitCourse", s[26]);
		Assert.Contains("scene: Title", s[28]);
		JsonNode prefs = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")))["string"];
		Assert.Equal("42100", (string)prefs["gCoin"]);
	}
}
