/*
 * Plays scripted arcade rounds against a GameServer.dll process started for each test. It checks
 * the rank and task screens and the server's console log. Server finds a free loopback port,
 * passes it on the command line, and blocks until the process prints its first line. Round,
 * NewUser and Named are script fragments joined into one HostRun.Run command list, and After picks
 * a screen by the command that produced it. Players are told apart by the device id passed as
 * Run's third argument, which the log repeats after "for".
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>Jobs 15 and 16: rankings and tasks against the game server stand-in, started here on a free loopback port.</summary>
public class ServerTests
{
	sealed class Server : IDisposable
	{
		/// <summary>
		/// Owned by this object and killed in Dispose, so each test's server lives only inside its
		/// using block.
		/// </summary>
		readonly Process process;
		readonly StringBuilder log = new StringBuilder();
		public readonly string Address;

		public Server()
		{
			// Binding port 0 lets the OS choose a free port. The listener is stopped at once so
			// the server process can bind the same port.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameServer.dll"));
			start.ArgumentList.Add(port.ToString());
			ManualResetEventSlim listening = new ManualResetEventSlim();
			process = Process.Start(start);
			// The handler is attached before BeginOutputReadLine so no line is lost. Any first
			// output line releases the wait, including the null Data that marks the end of output.
			// Appends are locked because the handler runs on another thread than Log.
			process.OutputDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); listening.Set(); };
			process.BeginOutputReadLine();
			// Waits at most 30 seconds for that first line.
			Assert.True(listening.Wait(30000), "the server did not start");
			Address = "localhost:" + port;
		}

		/// <summary>
		/// The 200 ms pause gives the server time to print lines for requests it just answered
		/// before the text is copied under the lock.
		/// </summary>
		public string Log { get { Thread.Sleep(200); lock (log) return log.ToString(); } }

		public void Dispose()
		{
			// WaitForExit after Kill makes sure the process is gone before the port or the next
			// test's server is used.
			process.Kill();
			process.WaitForExit();
			process.Dispose();
		}
	}

	// a new user: tutorial skipped, daily reward taken, on Title
	const string NewUser = "wait 3\nclick NO\nwait 3\nclick OK\nwait 3\n";
	const string Named = "click Menu/Dialog_Setting\ntype Dialog_Setting/UserName NAME\nclick Dialog_Setting/OK\n";

	// an arcade round from Title with these goals, to the result window (the first one asks for the name first)
	static string Round(string goals, bool first)
	{
		// The goals text is spliced in as command lines and must not end with a newline, because
		// one is added after it. With first set, the course-start dialog and the player-info
		// dialog are also clicked; those appear only on a first round.
		return "click Menu/Arcade\nwait 2\n" + (first ? "click Dialog_Course5Start/Dialog_Shop_Prop\n" : "") + "click Dialog_Shop_Prop/Start\nclick Dialog_CutDownPower/OK\nwait 2\n"
			+ "click Dialog_Start_Big_Arcade/OK\n" + goals + "\nwait 31\nclick Dialog_Revive/Exit\n" + (first ? "click Dialog_PlayerInfo/OK\n" : "") + "wait 1\n";
	}

	/// <summary>
	/// Regex.Escape makes part match literally. Matches do not overlap.
	/// </summary>
	static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

	// the screen printed after the nth time this command was typed
	static string After(string[] screens, string command, int nth = 1)
	{
		// Each screen starts with its command and a newline because the split removed the prompt.
		// ElementAt throws if the command was typed fewer than nth times. For example, After(s,
		// "wait 1", 2) is the screen after the second "wait 1".
		return screens.Where(x => x.StartsWith(command + "\n")).ElementAt(nth - 1);
	}

	[Fact]
	public void TwoPlayersSeeBothOnTheBoardsInOrderWithTheirOwnRank()
	{
		using (Server server = new Server())
		{
			// Two separate data folders act as two players sharing one server.
			string a = HostRun.NewData(), b = HostRun.NewData();
			// Alice scores 14 (combo 5): no task done, so Again goes straight to the board
			string[] s = HostRun.Run(a, NewUser + Named.Replace("NAME", "Alice") + Round("goal 5\nclick Dialog_Start_Little/OK", true)
				+ "click Dialog_Account/Game_Again\nwait 1", server.Address, "02:00:00:00:00:0a").Split("\n> ");
			// At this point only Alice has a score, so the board has a single row.
			Assert.Contains("Dialog_Rank/Scoreing/Node0/Name: Alice\n", s[^2]);
			Assert.DoesNotContain("Node1", s[^2]);
			// Bob scores 5 (combo 3) and picks portrait 3 in the first result
			s = HostRun.Run(b, NewUser + Named.Replace("NAME", "Bob") + Round("goal 3", true).Replace("click Dialog_PlayerInfo/OK\n",
				"click Dialog_PlayerInfo/Dialog_ChangeHead\nclick Dialog_ChangeHead/Node3\nclick Dialog_PlayerInfo/OK\n")
				+ "click Dialog_Account/Game_Again\nwait 1", server.Address, "02:00:00:00:00:0b").Split("\n> ");
			// Bob's own row repeats his board position of 2, below Alice's 14.
			Assert.Contains("Scoreing/Node0/Rank: 1\n  UIxRoot/Dialog_Rank/Scoreing/Node0/Name: Alice\n  UIxRoot/Dialog_Rank/Scoreing/Node0/Score: 14\n"
				+ "  UIxRoot/Dialog_Rank/Scoreing/Node1/Rank: 2\n  UIxRoot/Dialog_Rank/Scoreing/Node1/Name: Bob\n  UIxRoot/Dialog_Rank/Scoreing/Node1/Score: 5\n"
				+ "  UIxRoot/Dialog_Rank/PlayerScore/Rank: 2\n  UIxRoot/Dialog_Rank/PlayerScore/Name: Bob\n  UIxRoot/Dialog_Rank/PlayerScore/Score: 5\n", s[^2]);
			Assert.Contains("Scoreing/Node1/Icon: <Portrait03>\n", s[^2]);
			// Alice again, a round of 1: her best stays on the board; then the combo board and Exit
			s = HostRun.Run(a, "wait 3\n" + Round("goal", false) + "click Dialog_Account/Game_Again\nwait 1\nclick Dialog_Rank/Combo\nwait 1\nclick Dialog_Rank/Exit",
				server.Address, "02:00:00:00:00:0a").Split("\n> ");
			Assert.Contains("Scoreing/Node0/Name: Alice\n  UIxRoot/Dialog_Rank/Scoreing/Node0/Score: 14\n", s[^5]);
			Assert.Contains("PlayerScore/Rank: 1\n  UIxRoot/Dialog_Rank/PlayerScore/Name: Alice\n  UIxRoot/Dialog_Rank/PlayerScore/Score: 14\n", s[^5]);
			Assert.Contains("Comboing/Node0/Name: Alice\n  UIxRoot/Dialog_Rank/Comboing/Node0/Score: 5\n", s[^3]);
			Assert.Contains("Comboing/Node1/Name: Bob\n  UIxRoot/Dialog_Rank/Comboing/Node1/Score: 3\n", s[^3]);
			Assert.Contains("PlayerCombo/Rank: 1\n", s[^3]);
			Assert.Contains("windows: Dialog_Shop_Prop\n", s[^2]);
			// names and the portrait uploaded once each, then their marks cleared
			string log = server.Log;
			Assert.Equal(1, Count(log, " 1003 name Alice for 02:00:00:00:00:0a"));
			Assert.Equal(1, Count(log, " 1003 name Bob for 02:00:00:00:00:0b"));
			Assert.Equal(1, Count(log, " 1008 portrait 3 for 02:00:00:00:00:0b"));
			// Her 1-point round is still sent. The two numbers after "answered" are the reply
			// codes the server logged for it.
			Assert.Contains(" 1004 score 1 combo 1 for 02:00:00:00:00:0a, answered 1014 1020\n", log);
			// Bob's save shows the portrait upload mark reset after the upload.
			Assert.Contains("\"gUserPortrait_Update\": \"False\"", File.ReadAllText(Path.Combine(b, "PlayerPrefs.json")));
		}
	}

	[Fact]
	public void ARoundThatReachesTheTaskTargetsPaysOnceAndTheTaskListShowsThemDone()
	{
		using (Server server = new Server())
		{
			string data = HostRun.NewData();
			string round = Round("goal 5\nclick Dialog_Start_Little/OK\ngoal 10", true); // 119 points, combo 15
			string[] s = HostRun.Run(data, NewUser + "click Menu/Dialog_Task\nwait 1\nclick Dialog_Task/Exit\n" + round
				+ "click Dialog_Account/Game_Again\nclick Dialog_Task_Note/OK\nwait 1\nclick Dialog_Rank/Exit\n"
				+ round.Substring(round.IndexOf("click Dialog_Shop_Prop/Start")).Replace("click Dialog_PlayerInfo/OK\n", "")
				+ "click Dialog_Account/Game_Again\nwait 1\nclick Dialog_Rank/Exit\nclick Dialog_Shop_Prop/Exit\nwait 3\nclick Menu/Dialog_Task\nwait 1",
				server.Address, "02:00:00:00:00:0c").Split("\n> ");
			string tasks = After(s, "wait 1"), paid = After(s, "click Dialog_Account/Game_Again"), after = s[^2];
			Assert.Contains("Node0/Desc: 街机关卡得分超过100分\n  UIxRoot/Dialog_Task/Infomation/Node0/RewardCount: 5\n  UIxRoot/Dialog_Task/Infomation/Node0/Jewel: 钻石\n"
				+ "  UIxRoot/Dialog_Task/Infomation/Node1/Desc", tasks);
			Assert.Contains("Node2/RewardCount: 500\n  UIxRoot/Dialog_Task/Infomation/Node2/Coin: 金币\n", tasks);
			Assert.DoesNotContain("已完成", tasks);
			// coin is the balance on the task list before any round. gained is one round's coins
			// from the result screen after the second "wait 1".
			int coin = int.Parse(Regex.Match(tasks, "Top/Coin: (\\d+)").Groups[1].Value);
			int gained = int.Parse(Regex.Match(After(s, "wait 1", 2), "Dialog_Account/Coin: (\\d+)").Groups[1].Value);
			Assert.Matches("windows: .*Dialog_Task_Note\n", paid);
			Assert.Contains("Node0/Desc: 街机关卡得分达到100分\n", paid);
			Assert.Contains("Node1/Desc: 街机关卡最大Combo超过10\n", paid);
			// Balance after the first payout is start, plus one round, plus the 500-coin task
			// reward from Node2.
			Assert.Contains("Dialog_Shop_Prop/Coin: " + (coin + gained + 500) + "\n", After(s, "click Dialog_Rank/Exit"));
			// the same round again: nothing more to pay, Again goes straight to the board
			Assert.Matches("windows: .*Dialog_Rank\n", After(s, "click Dialog_Account/Game_Again", 2));
			// Two rounds' coins but the 500 only once, showing the repeat paid no task.
			Assert.Contains("Top/Coin: " + (coin + 2 * gained + 500) + "\n", after);
			Assert.Contains("Top/Jewel: 25\n", after);
			Assert.Contains("Node0/Sprite (UI_Task_02): 已完成\n", after);
			Assert.Contains("Node2/Sprite (UI_Task_02): 已完成\n", after);
			// Exactly two entries show as done: Node0 and Node2.
			Assert.Equal(2, Count(after, "已完成"));
			string log = server.Log;
			Assert.Contains("1004 score 119 combo 15 for 02:00:00:00:00:0c, answered 1013 1019\n", log);
			// Both 119-point rounds are logged and differ only in their reply codes. The repeat
			// gets the same pair as Alice's 1-point round in the other test, which paid nothing.
			Assert.Contains("1004 score 119 combo 15 for 02:00:00:00:00:0c, answered 1014 1020\n", log);
		}
	}

	[Fact]
	public void WithoutTheServerTheTaskListShowsItsFailure()
	{
		// Points the game at an address where the test expects no server. The task list must end
		// on its failure text with no loading indicator left.
		string[] s = HostRun.Run(HostRun.NewData(), NewUser + "click Menu/Dialog_Task\nwait 1", "127.0.0.1:1").Split("\n> ");
		Assert.Contains("Dialog_Task/Fail: 网络连接失败\n", After(s, "wait 1"));
		Assert.DoesNotContain("Loading", After(s, "wait 1"));
	}
}
