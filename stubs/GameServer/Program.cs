// Stand-in for the game's server, the other end of KxSocket/NwSocket: a TCP server on 127.0.0.1 that
// speaks the Nw* protocol (framing of KxNetworkStreamWrite/Read), keeps players and their bests in
// memory and answers rankings, the task list and score uploads from what clients sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

class Player
{
	public string uid, name = string.Empty;
	public int portrait = 9;	// the game's own default (GameCommon.gUserPortrait), never uploaded until changed
	// bests and task state, by task index: arcade score, survival score, arcade combo, survival combo
	public int[] best = new int[4];
	public bool[] paid = new bool[4];
}

static class Program
{
	const string Salt = "SALT_PLACEHOLDER";
	// the four tasks of the 1015 list, in its order
	static readonly int[] Target = { 100, 100, 10, 10 };
	static readonly int[] RewardType = { 0, 0, 1, 1 };	// 0 jewel, 1 coin
	static readonly int[] RewardCount = { 5, 5, 500, 500 };
	const int BoardSize = 10;

	static readonly List<Player> players = new List<Player>();	// in order of first contact
	static int connections;
	static readonly Message Drop = new Message(0);	// answer that closes the connection

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 9990;
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Log("listening on 127.0.0.1:" + port);
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			int id = Interlocked.Increment(ref connections);
			new Thread(() => Serve(client, id)) { IsBackground = true }.Start();
		}
	}

	static void Log(string text)
	{
		Console.WriteLine(text);
		Console.Out.Flush();
	}

	static string Md5(string text)
	{
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
	}

	// one connection = one batch of the client: key first, then messages until the client closes
	static void Serve(TcpClient client, int conn)
	{
		string tag = "#" + conn + " ";
		try
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				string key = RandomNumberGenerator.GetHexString(16, true);
				Message hello = new Message(1000);
				hello.Str(key);
				hello.SendTo(stream);
				Log(tag + "connect, sent 1000 key " + key);
				Player player = null;
				byte[] payload;
				while ((payload = ReadMessage(stream)) != null)
				{
					Reader r = new Reader(payload);
					short id = r.Short();
					string line;
					Message answer;
					lock (players)
						answer = Handle(id, r, key, ref player, out line);
					Log(tag + id + " " + line);
					if (answer == Drop)
						return;
					if (answer != null)
						answer.SendTo(stream);
				}
				Log(tag + "closed by client");
			}
		}
		catch (Exception e) when (e is IOException || e is SocketException || e is ArgumentException)
		{
			Log(tag + "dropped: " + e.Message);
		}
	}

	// null when the client closed between messages
	static byte[] ReadMessage(NetworkStream stream)
	{
		byte[] head = new byte[2];
		if (!ReadExact(stream, head, true))
			return null;
		byte[] payload = new byte[BitConverter.ToUInt16(head, 0)];
		ReadExact(stream, payload, false);
		return payload;
	}

	static bool ReadExact(NetworkStream stream, byte[] buffer, bool endAllowed)
	{
		int got = 0;
		while (got < buffer.Length)
		{
			int n = stream.Read(buffer, got, buffer.Length - got);
			if (n == 0)
			{
				if (got == 0 && endAllowed)
					return false;
				throw new IOException("message cut short");
			}
			got += n;
		}
		return true;
	}

	static Message Handle(short id, Reader r, string key, ref Player player, out string line)
	{
		if (id == 1001)
		{
			string uid = r.Str(), md5 = r.Str();
			short extra = r.Short();
			if (md5 != Md5(uid + Salt + key))
			{
				line = "rejected: uid " + uid + " with a bad md5";
				return Drop;
			}
			player = players.Find(p => p.uid == uid);
			if (player == null)
			{
				player = new Player { uid = uid };
				players.Add(player);
			}
			line = "uid " + uid + " (" + extra + ")";
			return null;
		}
		if (player == null)
		{
			line = "rejected: no uid sent before it";
			return Drop;
		}
		switch (id)
		{
			case 1003:
				player.name = r.Str();
				line = "name " + player.name + " for " + player.uid;
				return null;
			case 1008:
				player.portrait = r.Int();
				line = "portrait " + player.portrait + " for " + player.uid;
				return null;
			case 1002: return Board(1005, 0, player, out line);
			case 1006: return Board(1007, 1, player, out line);
			case 1023: return Board(1021, 2, player, out line);
			case 1024: return Board(1022, 3, player, out line);
			case 1016:
			{
				Message m = new Message(1015);
				for (int i = 0; i < 4; i++)
				{
					m.Int(Target[i]);
					m.Int(player.best[i] >= Target[i] ? 1 : 0);
					m.Int(RewardType[i]);
					m.Int(RewardCount[i]);
				}
				line = "task list for " + player.uid + ", bests " + string.Join(",", player.best);
				return m;
			}
			case 1004: return Score(r, key, player, 0, 2, 1013, 1019, out line);
			case 1009: return Score(r, key, player, 1, 3, 1011, 1017, out line);
		}
		line = "rejected: unknown message";
		return Drop;
	}

	// the board of one best (task index), high to low, first comer first among equals
	static Message Board(short answerId, int index, Player player, out string line)
	{
		List<Player> order = players.OrderByDescending(p => p.best[index]).ToList();
		int rank = order.IndexOf(player) + 1;
		Message m = new Message(answerId);
		m.Int(rank);
		m.Int(player.best[index]);
		int n = Math.Min(BoardSize, order.Count);
		m.UShort((ushort)n);
		for (int i = 0; i < n; i++)
		{
			m.Str(order[i].name);
			m.Int(order[i].portrait);
			m.Int(order[i].best[index]);
		}
		line = "board for " + player.uid + ": rank " + rank + " of " + order.Count + ", answered " + answerId;
		return m;
	}

	// score upload: keeps the bests, then the score task block and the combo task block
	static Message Score(Reader r, string key, Player player, int scoreTask, int comboTask, short scoreDoneId, short comboDoneId, out string line)
	{
		string score = r.Str(), combo = r.Str(), md5 = r.Str();
		int s, c;
		if (md5 != Md5(score + Salt + key + combo) || !int.TryParse(score, out s) || !int.TryParse(combo, out c))
		{
			line = "rejected: score " + score + " combo " + combo + " with a bad md5";
			return Drop;
		}
		player.best[scoreTask] = Math.Max(player.best[scoreTask], s);
		player.best[comboTask] = Math.Max(player.best[comboTask], c);
		Message m = new Message(PayOnce(player, scoreTask) ? scoreDoneId : (short)(scoreDoneId + 1));
		line = "score " + s + " combo " + c + " for " + player.uid + ", answered " + m.id;
		if (m.id == scoreDoneId)
		{
			m.Str(Md5(Salt + key));
			m.Int(Target[scoreTask]);
			m.Int(RewardType[scoreTask]);
			m.Int(RewardCount[scoreTask]);
		}
		else
			m.Int(player.best[scoreTask]);
		bool comboDone = PayOnce(player, comboTask);
		m.Short(comboDone ? comboDoneId : (short)(comboDoneId + 1));
		line += " " + (comboDone ? comboDoneId : comboDoneId + 1);
		if (comboDone)
		{
			m.Int(Target[comboTask]);
			m.Int(RewardType[comboTask]);
			m.Int(RewardCount[comboTask]);
		}
		return m;
	}

	static bool PayOnce(Player player, int task)
	{
		if (player.paid[task] || player.best[task] < Target[task])
			return false;
		player.paid[task] = true;
		return true;
	}
}

// one outgoing message: ushort payload length, then the payload (BitConverter values, UTF-7 strings)
class Message
{
	public readonly short id;
	readonly List<byte> payload = new List<byte>();

	public Message(short id)
	{
		this.id = id;
		Short(id);
	}

	public void Short(short v) { payload.AddRange(BitConverter.GetBytes(v)); }
	public void UShort(ushort v) { payload.AddRange(BitConverter.GetBytes(v)); }
	public void Int(int v) { payload.AddRange(BitConverter.GetBytes(v)); }

	public void Str(string v)
	{
		byte[] bytes = Encoding.UTF7.GetBytes(v);
		UShort((ushort)bytes.Length);
		payload.AddRange(bytes);
	}

	// header and payload in one write, as the client reads each in one call
	public void SendTo(NetworkStream stream)
	{
		byte[] all = new byte[payload.Count + 2];
		BitConverter.GetBytes((ushort)payload.Count).CopyTo(all, 0);
		payload.CopyTo(all, 2);
		stream.Write(all, 0, all.Length);
	}
}

// reads one incoming payload in the client's order
class Reader
{
	readonly byte[] data;
	int pos;

	public Reader(byte[] data) { this.data = data; }

	public short Short() { pos += 2; return BitConverter.ToInt16(data, pos - 2); }
	public int Int() { pos += 4; return BitConverter.ToInt32(data, pos - 4); }

	public string Str()
	{
		int n = BitConverter.ToUInt16(data, pos);
		pos += 2 + n;
		return Encoding.UTF7.GetString(data, pos - n, n);
	}
}
