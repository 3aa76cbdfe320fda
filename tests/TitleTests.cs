/*
 * Tests Title-scene menus. Most tests script a session through HostRun; the payment test calls
 * Player and Program.Command directly so it can set UnityPluginMain.NextPayAnswer between commands
 * and read the recorded pay requests. Saves are seeded by passing extra JSON to NewUser and read
 * back with HostRun.Saved, so each test checks both printed screens and stored prefs.
 */
using System;
using System.Collections.Generic;
using com.alvovan.UnityPlugin;
using UnityEngine;
using Xunit;

/// <summary>The Title scene's menus as a new user: stamina, shops (reached from a round), settings, portrait, Escape.</summary>
public class TitleTests
{


	[Fact]
	public void StaminaIsBoughtWithJewelsSpentInARoundAndComesBackWhileItsShopIsOpen()
	{
		// The save starts with no stamina and 7 jewels. It ends with 4 stamina and 2 jewels.
		string data = HostRun.NewUser(",\"gIsFirstArcade\":\"False\",\"gPower\":\"0\",\"gJewel\":\"7\"");
		string[] s = HostRun.Run(data, "wait 3\nclick Menu/Arcade\nwait 3\nclick Dialog_Shop_Prop/Start\nclick Dialog_Shop_Note/Dialog_OnlinePrompt/OK\n"
			+ "click Dialog_Shop_Note/Dialog_OnlinePrompt/OK\nclick Dialog_Shop_Cash/Exit\nclick Dialog_Shop_Note/NO\nclick Dialog_Shop_Prop/Start").Split("\n> ");
		// The timer may read 14 or 15 minutes depending on the seconds that pass before the first
		// screen.
		Assert.Matches("Top/Power/Time: 1[45]:", s[1]);
		Assert.Contains("Dialog_OnlinePrompt: 体力不足", s[4]);
		Assert.Contains("windows: Dialog_Shop_Note, Dialog_OnlinePrompt, Dialog_Shop_Cash\n", s[6]);
		Assert.Equal("4", HostRun.Saved(data, "gPower"));
		Assert.Equal("2", HostRun.Saved(data, "gJewel"));

		// none left and a point due in 10 s of the device clock: the note's clock counts down in the round, the point comes while the shop is open
		data = HostRun.NewUser(",\"gIsFirstArcade\":\"False\",\"gPower\":\"0\",\"gPowerTime\":\"" + DateTime.Now.AddSeconds(-890) + "\"");
		s = HostRun.Run(data, "wait 3\nclick Menu/Arcade\nwait 3\nclick Dialog_Shop_Prop/Start\nsleep 11\nwait 1\nclick Dialog_Shop_Note/NO\nclick Dialog_Shop_Prop/Start").Split("\n> ");
		Assert.Matches("Dialog_OnlinePrompt/Info: 体力恢复\n00:(0\\d|10)\n", s[4]);
		// Once the point arrives the clock starts a new period just under 15 minutes.
		Assert.Matches("Dialog_OnlinePrompt/Info: 体力恢复\n14:5\\d\n", s[5]);
		Assert.Contains("Dialog_Shop_Prop/Power: 1\n", s[5]);
		Assert.Contains("windows: Dialog_Shop_Prop, Dialog_CutDownPower\n", s[7]);
		// The saved 0 shows the arrived point was spent on the second Start.
		Assert.Equal("0", HostRun.Saved(data, "gPower"));
	}

	[Fact]
	public void JewelsBuyCoinsAndStaminaInARoundsCashShopAndEachCashPackIsRefused()
	{
		string data = HostRun.NewUser(",\"gIsFirstArcade\":\"False\"");
		string[] s = HostRun.Run(data, "wait 3\nclick Menu/Arcade\nwait 2\nclick Dialog_Shop_Prop/Next\nclick Dialog_Shop_Cash/1\nclick Dialog_Shop_Cash/Coin/0\nwait 1\nclick Dialog_Shop_Cash/0\n"
			+ "click Dialog_Shop_Cash/Power/0\nwait 1\nclick Dialog_Shop_Cash/1\nclick Dialog_Shop_Cash/Coin/0\nclick Dialog_Shop_Note/OK\nclick Dialog_Shop_Cash/Jewel/0\nclick Dialog_Shop_Cash/Jewel/1").Split("\n> ");
		Assert.Contains("Dialog_Shop_Prop/Coin: 41000", s[7]);
		Assert.Contains("Dialog_Shop_Prop/Power: 10\n", s[10]);
		Assert.Contains("Dialog_Shop_Note/Jewel: 钻石不足", s[12]);
		Assert.Contains("Dialog_Shop_Cash/Jewel/0: 2元", s[13]);
		// an unpaid pack is ended, so the next one reaches billing too
		Assert.Contains("analytics: Event ShopPayment FailPay\npay: YD00 1", s[14]);
		// The second pack reaching billing after the first was refused shows the first payment was
		// ended.
		Assert.Contains("analytics: Event ShopPayment FailPay\npay: YD01 1", s[15]);
		Assert.Equal("5", HostRun.Saved(data, "gJewel"));
		Assert.Equal("41000", HostRun.Saved(data, "gCoin"));
		Assert.Equal("10", HostRun.Saved(data, "gPower"));
	}

	[Fact]
	public void APaidJewelPackIsCreditedAndTheNextPackStillReachesBilling()
	{
		Player.BuildScene = Scenes.Build;
		Player.Start(HostRun.NewUser(",\"gIsFirstArcade\":\"False\""));
		foreach (string command in new[] { "wait 3", "click Menu/Arcade", "wait 2", "click Dialog_Shop_Prop/Next", "click Dialog_Shop_Cash/2" }) Program.Command(command);
		// Pays is shared across the process, so only entries after before belong to this test.
		List<string> pays = UnityPluginMain.Pays;
		int jewel = GamePlayer.main.userJewel, before = pays.Count;
		// The success answer is set only for the first pack. The second request is still recorded
		// but adds no jewels, so the total stays 20 above the start.
		UnityPluginMain.NextPayAnswer = "SUCCESS";
		Program.Command("click Dialog_Shop_Cash/Jewel/0");
		Assert.Equal(jewel + 20, GamePlayer.main.userJewel);
		Program.Command("click Dialog_Shop_Cash/Jewel/1");
		Assert.Equal(new[] { "YD00 1", "YD01 1" }, pays.GetRange(before, pays.Count - before));
		Assert.Equal(jewel + 20, GamePlayer.main.userJewel);
	}

	[Fact]
	public void SettingsKeepSoundOffAndTheNewNameButNotAnEmptyOne()
	{
		string data = HostRun.NewUser();
		string last = HostRun.Last(HostRun.Run(data, "wait 3\nclick Menu/Dialog_Setting\nclick Dialog_Setting/Sound\nclick Dialog_Setting/Quake\n"
			+ "click Dialog_Setting/English\ntype Dialog_Setting/UserName 小明\nclick Dialog_Setting/OK"));
		Assert.Contains("volume: 0\n", last);
		// Upper-casing makes the check ignore the hex case of the stored percent-encoding.
		Assert.Equal("%E5%B0%8F%E6%98%8E", HostRun.Saved(data, "gUserName").ToUpperInvariant());
		Assert.Equal("False", HostRun.Saved(data, "gIsQuake"));
		Assert.Equal("English", HostRun.Saved(data, "gLanguage"));

		// Typing nothing and pressing OK must leave the stored name unchanged.
		string[] s = HostRun.Run(data, "wait 3\nclick Menu/Dialog_Setting\ntype Dialog_Setting/UserName\nclick Dialog_Setting/OK").Split("\n> ");
		Assert.Contains("volume: 0\n", s[1]);
		Assert.Contains("Dialog_Setting/UserName: 小明\n", s[2]);
		Assert.Contains("Dialog_Setting/Sound: 声音 [ ]", s[2]);
		Assert.Contains("Dialog_Setting/English: English [x]", s[2]);
		Assert.Equal("%E5%B0%8F%E6%98%8E", HostRun.Saved(data, "gUserName").ToUpperInvariant());
	}

	[Fact]
	public void APickedPortraitIsKeptAndMarkedForUpload()
	{
		string data = HostRun.NewUser();
		string last = HostRun.Last(HostRun.Run(data, "wait 3\nclick Top/Portrait\nclick Dialog_Setting/Dialog_ChangeHead\nclick Dialog_ChangeHead/Node3"));
		Assert.Contains("windows: Dialog_Setting\n", last);
		Assert.Contains("Dialog_Setting/Dialog_ChangeHead: <Portrait03>", last);
		Assert.Equal("3", HostRun.Saved(data, "gUserPortrait"));
		// The upload mark stays True until a server run clears it.
		Assert.Equal("True", HostRun.Saved(data, "gUserPortrait_Update"));
		Assert.Contains("Top/Portrait: <Portrait03>", HostRun.Last(HostRun.Run(data, "wait 3")));
	}

	[Fact]
	public void EscapeThenOkOnTitleEndsTheGame()
	{
		string output = HostRun.Run(HostRun.NewUser(), "wait 3\nkey Escape\nclick Dialog_Exit/OK\nwait 2\nshow");
		Assert.Contains("windows: Dialog_Exit", output);
		Assert.Contains("scene: Exit", output);
		// The show command is never echoed because the session has already ended.
		Assert.DoesNotContain("> show", output);
	}
}
