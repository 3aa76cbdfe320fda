/*
 * Runs the game headlessly to check war mode, where two players share one screen. The first test
 * scripts a whole round through HostRun and reads the text printed after each command. The second
 * drives Player and Program directly and listens to pick and shoot events to see which ball each
 * touch reaches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class WarTests
{
	[Fact]
	public void AWarRoundCountsGoalsPerPlayerAndShowsBothScores()
	{
		string data = HostRun.NewData();
		// The saved preferences are written before the run starts, so the game reads them on
		// launch.
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"),
			"{\"string\":{\"gIsFirstCourse\":\"False\",\"gUserName\":\"a\",\"gLastTime\":\"" + DateTime.Now + "\"}}");
		// Splitting on the prompt marker leaves text before the first prompt at index 0, so chunk
		// k holds what followed the k-th command, and s[7] comes after the third goal.
		string[] s = HostRun.Run(data, "wait 3\nclick Menu/war\nwait 2\nclick Dialog_Start_Big_War/OK\ngoal BasketballWar1\ngoal BasketballWar2\ngoal BasketballWar1\nwait 58\nwait 2").Split("\n> ");
		Assert.Contains("scene: war", s[3]);
		Assert.Contains("windows: Dialog_Start_Big_War", s[3]);
		Assert.Contains("Player1/Info/Score: 002", s[7]);
		Assert.Contains("Player2/Info/Score: 001", s[7]);
		// At 58 seconds the result dialog is still absent, and two seconds later it shows, so the
		// round ends between those reads.
		Assert.DoesNotContain("Dialog_Account_War", s[8]);
		Assert.Contains("Dialog_Account_War/Score1: 2", s[9]);
		Assert.Contains("Dialog_Account_War/Score2: 1", s[9]);
		Assert.Contains("Dialog_Account_War/EffectSuccess1", s[9]);
		Assert.Contains("Dialog_Account_War/EffectFail2", s[9]);
	}

	[Fact]
	public void ASwipeUpOnAPlayersHalfPicksAndThrowsThatPlayersBallOnly()
	{
		Player.BuildScene = Scenes.Build;
		Player.Start(HostRun.NewUser());
		foreach (string command in new[] { "wait 3", "click Menu/war", "wait 2", "click Dialog_Start_Big_War/OK", "wait 1" }) Program.Command(command);
		List<string> picked = new List<string>(), thrown = new List<string>();
		// The listeners are added after the war scene is open.
		KxEventManager.Instance.Add(UserEventId.Effect_PickBall, args => picked.Add(((GameObject)args[0]).name));
		KxEventManager.Instance.Add(UserEventId.Effect_ShootBall, args => thrown.Add(((GameObject)args[0]).name));
		// The rigidbodies are taken once, so later velocity checks read the same two balls.
		Rigidbody ball1 = Program.Find("BasketballWar1").rigidbody, ball2 = Program.Find("BasketballWar2").rigidbody;
		// player 1's touch plane is the left half of the screen, player 2's the right
		Program.Command("swipe 192 240 192 400");
		Assert.Equal(new[] { "BasketballWar1" }, picked);
		Assert.Equal(new[] { "BasketballWar1" }, thrown);
		Assert.True(ball1.velocity.y > 0f && ball1.velocity.z > 0f);
		Assert.Equal(0f, ball2.velocity.magnitude);
		Program.Command("swipe 608 240 608 400");
		Assert.Equal(new[] { "BasketballWar1", "BasketballWar2" }, thrown);
		Assert.True(ball2.velocity.y > 0f && ball2.velocity.z > 0f);
		// a downward swipe throws with no upward or forward force
		Vector3 before = ball1.velocity;
		Program.Command("swipe 192 400 192 240");
		Assert.Equal(3, thrown.Count);
		Assert.Equal(before.y, ball1.velocity.y);
		Assert.Equal(before.z, ball1.velocity.z);
		// a cancelled touch drops the held ball and is not thrown
		Player.Touch(new Vector2(608, 400), TouchPhase.Began);
		Program.Frame();
		// A held ball stays kinematic until the touch ends.
		Assert.True(ball2.isKinematic);
		Player.Touch(new Vector2(608, 440), TouchPhase.Canceled);
		Program.Frame();
		Assert.False(ball2.isKinematic);
		Assert.Equal(3, thrown.Count);
	}
}
