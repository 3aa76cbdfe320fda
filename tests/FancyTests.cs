/*
 * Drives the Fancy chapter map through the host: unlocking chapters for coins and jewels, playing
 * one stage to a win or a loss, and checking the lock flags, balances and stamina saved in
 * PlayerPrefs.json. Each test starts from a NewUser folder, so the host opens at Title.
 */
using System;
using System.IO;
using Xunit;

public class FancyTests
{

	[Fact]
	public void AChapterUnlockedWithCoinsAndWonUnlocksTheNext()
	{
		string data = HostRun.NewUser();
		// Node1 starts locked: the first tap asks to unlock, OK pays, and the second tap opens the
		// stamina dialog; after six goals and 46 s the result window shows a won stage scoring 20.
		string[] s = HostRun.Run(data, "wait 3\nclick Menu/FancyChapters\nwait 2\nclick Dialog_Fancy/Node1\nclick Dialog_Fancy_Note/OK\nclick Dialog_Fancy/Node1\n"
			+ "click Dialog_CutDownPower_Fancy/OK\nwait 3\nclick Dialog_Start_Big_Fancy/OK\ngoal 6\nwait 46\nclick Dialog_Account_Fancy/Game_Back\nwait 2").Split("\n> ");
		Assert.Contains("Dialog_Fancy/Node1/LevelLock", s[3]);
		Assert.Contains("Dialog_Fancy_Note/Message: 花费2000金币和5钻石解锁第2章？", s[4]);
		Assert.Contains("scene: Fancy02", s[8]);
		Assert.Contains("Dialog_Account_Fancy/Score: 20", s[11]);
		Assert.Contains("Dialog_Account_Fancy/EffectSuccess", s[11]);
		// Every node printed before Node3 has lost its lock after the win, while Node3 keeps one.
		Assert.DoesNotContain("LevelLock", s[13].Split("Node3")[0]);
		Assert.Contains("Node3/LevelLock", s[13]);
		string prefs = File.ReadAllText(Path.Combine(data, "PlayerPrefs.json"));
		// These are exact text matches in the JSON, so the space after each colon is part of what
		// is checked.
		foreach (string saved in new[] { "\"FancyLock10\": \"False\"", "\"FancyLock11\": \"False\"", "\"gCoin\": \"38010\"", "\"gJewel\": \"15\"", "\"gPower\": \"4\"" })
			Assert.Contains(saved, prefs);
		// a chapter picked and left by the back button, without OK, costs no stamina
		HostRun.Run(data, "wait 3\nclick Menu/FancyChapters\nwait 2\nclick Dialog_Fancy/Node0\nclick Top/Title\nwait 2");
		Assert.Equal("4", HostRun.Saved(data, "gPower"));
	}

	[Fact]
	public void ALostStageKeepsTheNextLockedAndAShortUnlockOpensTheCashShop()
	{
		string data = HostRun.NewUser(",\"gLanguage\":\"English\"");
		// The English language setting makes the note messages English; after the lost stage,
		// Game_Next is disabled and Game_Back returns to the map.
		string output = HostRun.Run(data, "wait 3\nclick Menu/FancyChapters\nwait 2\nclick Dialog_Fancy/Node0\nclick Dialog_CutDownPower_Fancy/OK\nwait 3\n"
			+ "click Dialog_Start_Big_Fancy/OK\nwait 46\nclick Dialog_Account_Fancy/Game_Next\nclick Dialog_Account_Fancy/Game_Back\nwait 2\n"
			+ "click Dialog_Fancy/Node4\nclick Dialog_Fancy_Note/OK\nclick Dialog_Fancy/Node3\nclick Dialog_Fancy_Note/OK\nclick Dialog_Shop_Cash/Jewel/3\nclick Dialog_Shop_Cash/Jewel/3");
		string[] s = output.Split("\n> ");
		Assert.Contains("Dialog_Account_Fancy/EffectFail", s[8]);
		Assert.Contains("error: Dialog_Account_Fancy/Game_Next is disabled", s[9]);
		// Node4 is unlocked here; the jewels left then fall short of Node3's price, so OK on that
		// note opens the cash shop instead.
		Assert.Contains("Message: Unlock chapter 5 for 8000 coins and 20 jewels?", s[12]);
		Assert.Contains("Message: Not enough: chapter 4 needs 6000 coins and 15 jewels", s[14]);
		Assert.Contains("windows: Dialog_Shop_Cash\n", s[15]);
		// Counted over the whole output: each tap on the third jewel pack sends one billing
		// request.
		Assert.Equal(2, output.Split("pay: YD03 1").Length - 1);
		string prefs = File.ReadAllText(Path.Combine(data, "PlayerPrefs.json"));
		foreach (string saved in new[] { "\"FancyLock10\": \"True\"", "\"FancyLock12\": \"True\"", "\"FancyLock13\": \"False\"", "\"gCoin\": \"32000\"", "\"gJewel\": \"0\"" })
			Assert.Contains(saved, prefs);
	}
}
