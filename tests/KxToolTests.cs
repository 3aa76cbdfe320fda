/*
 * Runs KxTool's pieces in-process: the generic event machine's handler lists, the network event
 * machine's hand-off from a sending thread to Update, NwDataList batches sent through NwSocket to
 * a loopback listener acting as the server, and MyMD5. The assembly attribute turns off parallel
 * test runs, because these tests set static state (NwDataList.gHost, gPort and the gInstance
 * singletons) that tests running side by side would share.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using KxTool;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class KxEventMachineTests
{
	[Fact]
	public void HandlersOfOneKeyGetTheArgumentsUntilRemovedOrCleared()
	{
		KxEventMachine<int> machine = new KxEventMachine<int>();
		List<string> got = new List<string>();
		KxEventMachine<int>.OnEvent a = args => got.Add("a" + args[0]);
		KxEventMachine<int>.OnEvent b = args => got.Add("b" + args[0]);
		KxEventMachine<int>.OnEvent self = null;
		// self removes itself while its own key is being sent: it still runs this time and the
		// rest of the list is untouched, but it is gone for the next send.
		self = args => { got.Add("self"); machine.Remove(1, self); };
		machine.Add(1, a);
		machine.Add(1, b);
		machine.Add(1, self);
		machine.Add(2, a);

		// Handlers run in the order added, and the copy of a added under key 2 is not called by a
		// key 1 send.
		machine.Send(1, 7);
		Assert.Equal(new[] { "a7", "b7", "self" }, got);

		got.Clear();
		machine.Remove(1, a);
		machine.Send(1, 8);
		Assert.Equal(new[] { "b8" }, got);

		got.Clear();
		// Clear drops the handlers of every key, key 2 included.
		machine.Clear();
		machine.Send(1, 9);
		machine.Send(2, 9);
		Assert.Empty(got);
	}

	[Fact]
	public void NetworkMachineDeliversQueuedSendsOnePerUpdateOnTheCallersThread()
	{
		KxNetworkEventMachine machine = new KxNetworkEventMachine();
		List<string> got = new List<string>();
		int mainThread = Environment.CurrentManagedThreadId;
		machine.Add("OnReceive", args => got.Add(args[1] + "@" + (Environment.CurrentManagedThreadId == mainThread)));
		// Sends from another thread are only queued: nothing runs until Update, which delivers one
		// queued send per call on the thread calling it; args[1] is the value after the null.
		Thread sender = new Thread(() => { machine.Send("OnReceive", null, "first"); machine.Send("OnReceive", null, "second"); });
		sender.Start();
		sender.Join();
		Assert.Empty(got);

		machine.Update();
		Assert.Equal(new[] { "first@True" }, got);
		machine.Update();
		// The third Update finds the queue empty and adds nothing.
		machine.Update();
		Assert.Equal(new[] { "first@True", "second@True" }, got);
	}
}

public class NwDataListTests
{
	/// <summary>
	/// Points NwDataList at a loopback listener on a free port, runs server on a background thread,
	/// then pumps NwSocket and the network event machine every 10 ms until the first success or
	/// failure event or 20 s have passed. The handlers are removed afterwards so later tests'
	/// events are not recorded here; the last entry is the connection count server returned.
	/// </summary>
	static List<string> RunBatch(NwDataList batch, Func<TcpListener, int> server)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		NwDataList.gHost = "localhost";
		NwDataList.gPort = ((IPEndPoint)listener.LocalEndpoint).Port;
		int accepted = 0;
		Thread serverThread = new Thread(() => accepted = server(listener)) { IsBackground = true };
		serverThread.Start();

		List<string> events = new List<string>();
		KxEventMachine<string>.OnEvent success = args => events.Add("OnSuccessSend " + args[0]);
		KxEventMachine<string>.OnEvent failure = args => events.Add("OnFailureSend " + args[0]);
		KxNetworkEventMachine.gInstance.Add("OnSuccessSend", success);
		KxNetworkEventMachine.gInstance.Add("OnFailureSend", failure);
		NwSocket.gInstance.Add(batch);
		DateTime end = DateTime.Now.AddSeconds(20);
		while (events.Count == 0 && DateTime.Now < end)
		{
			NwSocket.gInstance.Update();
			KxNetworkEventMachine.gInstance.Update();
			Thread.Sleep(10);
		}
		KxNetworkEventMachine.gInstance.Remove("OnSuccessSend", success);
		KxNetworkEventMachine.gInstance.Remove("OnFailureSend", failure);
		// Stopping the listener makes a blocked AcceptSocket throw SocketException, which ends the
		// failing server's loop so that Join returns.
		listener.Stop();
		serverThread.Join(5000);
		events.Add("accepted " + accepted);
		return events;
	}

	[Fact]
	public void BatchWhoseItemsSucceedRaisesSuccessWithItsKey()
	{
		NwDataList batch = new NwDataList("Rank");
		batch.Add(new NwReceiveKey());
		batch.Add(new NwSendID("Send_Rank", 1002));
		List<string> events = RunBatch(batch, listener =>
		{
			using (Socket client = listener.AcceptSocket())
			{
				// The server speaks first: a ushort 1000 and the key text; the client's request
				// then carries NwSendID's 1002 in bytes 2 and 3, and a second read is made before
				// the socket closes.
				KxNetworkStreamWrite key = new KxNetworkStreamWrite(64);
				key.write((ushort)1000);
				key.write("abc");
				client.Send(key.GetBytes());
				byte[] request = new byte[4];
				client.Receive(request);
				Assert.Equal(1002, BitConverter.ToInt16(request, 2));
				client.Receive(request);
			}
			return 1;
		});
		Assert.Equal(new[] { "OnSuccessSend Rank", "accepted 1" }, events);
		Assert.Equal("abc", NwReceiveKey.gKey);
	}

	[Fact]
	public void BatchThatFailsRaisesFailureOnlyAfterItsTries()
	{
		NwDataList batch = new NwDataList("Task");
		// count 3 gives three connection tries, each closed before any key arrives, and only after
		// them one failure event.
		batch.count = 3;
		batch.Add(new NwReceiveKey());
		List<string> events = RunBatch(batch, listener =>
		{
			// 每次连接都直接关闭, 收不到 KEY; 监听停止后数出连接次数
			int n = 0;
			try
			{
				while (true)
				{
					listener.AcceptSocket().Close();
					n++;
				}
			}
			catch (SocketException)
			{
			}
			return n;
		});
		Assert.Equal(new[] { "OnFailureSend Task", "accepted 3" }, events);
	}
}

public class MyMD5Tests
{
	[Fact]
	public void HexOfTheTextsMD5()
	{
		// Compared in lower case, so the hex digits may come back in either case.
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MyMD5.MyMD5String("abc").ToLower());
	}
}
