using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Jobs 4 and 7: the arcade round and the revive offer, as a new user past the start.</summary>
public class ArcadeTests
{
	// Nothing listens there, so the score upload takes its failure path.
	public const string NoServer = "127.0.0.1:1";



	[Fact]
	public void ArcadeRoundScoresCombosPaysTheLevelBonusAndKeepsTheBest()
	{
		string data = HostRun.NewUser();
		string[] s = HostRun.Run(data, "wait 3\nclick Menu/Arcade\nwait 2\nclick Dialog_Course5Start/Dialog_Shop_Prop\nclick Dialog_Shop_Prop/Magnet\nwait 1\n"
			+ "click Dialog_Shop_Prop/Start\nclick Dialog_CutDownPower/OK\nwait 2\nclick Dialog_Start_Big_Arcade/OK\ngoal 5\nclick Dialog_Start_Little/OK\nwait 31\n"
			+ "click Dialog_Revive/Exit\nclick Dialog_PlayerInfo/OK\nwait 1\nclick Dialog_Account/Game_Again\nclick Dialog_Shop_Prop/Start\nclick Dialog_CutDownPower/OK\nwait 2\n"
			+ "click Dialog_Start_Big_Arcade/OK\ngoal\nwait 31\nclick Dialog_Revive/Exit\nwait 1\nclick Dialog_Account/Game_Back\nwait 2", NoServer).Split("\n> ");
		Assert.Contains("windows: Dialog_Course5Start\n", s[3]);
		Assert.Contains("Dialog_Shop_Prop/Coin: 39000", s[6]);
		Assert.Contains("windows: Dialog_Start_Big_Arcade\n", s[9]);
		Assert.DoesNotContain("Dialog_Start_Big_Arcade/Score", s[9]); // the target is set after this window's OK; the HUD shows it
		// goals 0.33 s apart: combo 1..5 scores 1+1+3+4+5 = 14; level 1 (target 10) done -> level 2, 25 - 14 to go
		Assert.Contains("Hud/ScoreAll: 14\n", s[11]);
		Assert.Contains("Hud/Combo/UI_ComboNUM: 5", s[11]);
		Assert.Contains("Dialog_Start_Little/Level: 2\n", s[11]);
		Assert.Contains("Hud/DialogScore/Score: 011\n", s[11]);
		int bonus = int.Parse(Regex.Match(s[11], "Hud/Coin: (\\d+)").Groups[1].Value);
		Assert.InRange(bonus, 50, 60); // the clock's seconds left times mSurplus 2
		Assert.Contains("windows: Dialog_Prop, Dialog_Revive\n", s[13]);
		Assert.Contains("Hud/Clock: 000\n", s[13]);
		Assert.DoesNotContain("Hud/Combo/", s[13]); // faded out to alpha 0 when the combo window closed
		Assert.Contains("windows: Dialog_PlayerInfo\n", s[14]);
		Assert.Contains("Dialog_Account/ScoreMax: 最高纪录:14\n", s[16]);
		Assert.Contains("Dialog_Account/Score: 14\n", s[16]);
		Assert.Contains("windows: Dialog_Shop_Prop\n", s[17]);
		Assert.Contains("Dialog_Account/Score: 1\n", s[25]);
		Assert.Contains("Dialog_Account/ScoreMax: 最高纪录:14\n", s[25]);
		Assert.Contains("scene: Title", s[27]);
		Assert.Equal("14", HostRun.Saved(data, "MaxSocre_Arcade"));
		Assert.Equal((39000 + bonus).ToString(), HostRun.Saved(data, "gCoin"));
		Assert.Equal("3", HostRun.Saved(data, "gPower"));
	}

	[Fact]
	public void ReviveAsksBillingWhichRefusesThenExitGoesToTheAccount()
	{
		string data = HostRun.NewUser(",\"gIsFirstArcade\":\"False\",\"FirstSetName\":\"True\"");
		string[] s = HostRun.Run(data, "wait 3\nclick Menu/Arcade\nwait 2\nclick Dialog_Shop_Prop/Start\nclick Dialog_CutDownPower/OK\nwait 2\n"
			+ "click Dialog_Start_Big_Arcade/OK\nwait 31\nclick Dialog_Revive/OK\nwait 1\nclick Dialog_Revive/OK\nclick Dialog_Revive/Exit", NoServer).Split("\n> ");
		Assert.Contains("Dialog_Revive/Title1: 首次复活\n", s[8]);
		Assert.Contains("Dialog_Revive/Count: 当前允许复活3次\n", s[8]);
		// the first revive asks for pack 5, later ones for pack 4; unpaid: no revive, the offer stays
		Assert.Contains("analytics: Event ArcadePayment FailPay\npay: YD05 1", s[9]);
		Assert.Contains("windows: Dialog_Prop, Dialog_Revive\n", s[10]);
		Assert.Contains("Hud/Clock: 000\n", s[10]);
		Assert.Contains("pay: YD04 1", s[11]);
		Assert.Contains("windows: Dialog_Account\n", s[12]);
		Assert.Equal("False", HostRun.Saved(data, "gIsFirstRevive"));
	}

	[Fact]
	public void ADownwardSwipeThrowsTheBallWithNoLift()
	{
		Player.BuildScene = Scenes.Build;
		Player.Start(HostRun.NewUser(",\"gIsFirstArcade\":\"False\""));
		foreach (string command in new[] { "wait 3", "click Menu/Arcade", "wait 2", "click Dialog_Shop_Prop/Start", "click Dialog_CutDownPower/OK", "wait 2", "click Dialog_Start_Big_Arcade/OK" }) Program.Command(command);
		List<GameObject> thrown = new List<GameObject>();
		KxEventManager.Instance.Add(UserEventId.Effect_ShootBall, args => thrown.Add((GameObject)args[0]));
		Program.Command("swipe 400 164 400 64");
		Assert.Single(thrown);
		Assert.Equal(0f, thrown[0].rigidbody.velocity.y);
	}
}
