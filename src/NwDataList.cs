using System.Collections.Generic;
using KxTool;

/// <summary>
/// 一批网络数据: NwSocket 每帧调用队首批次的 Update, 空闲时交给 socket 连服务器, 失败后剩余次数内再试
/// </summary>
public class NwDataList
{
	//服务器 (设置, 默认本机)
	public static string gHost = "localhost";
	public static int gPort = 9990;

	public string key;
	/// <summary>
	/// Once it reaches zero, isPlaying is false and Update no longer starts attempts.
	/// </summary>
	public int count = 1; //尝试次数
	private List<KxNetworkData> mDataList = new List<KxNetworkData>();

	public NwDataList(string _key)
	{
		key = _key;
	}

	public void Add(KxNetworkData data)
	{
		mDataList.Add(data);
	}

	//还有尝试次数
	public bool isPlaying
	{
		get { return count > 0; }
	}

	public void Update(NwSocket socket)
	{
		// A new attempt starts only while the socket is idle, and each one uses up a try.
		if (!socket.isConnected && count > 0)
		{
			count--;
			foreach (KxNetworkData data in mDataList)
			{
				socket.Add(data);
			}
			// Host and port are read at each attempt, so a change applies from the next one.
			socket.SetHost(gHost);
			socket.SetPort(gPort);
			socket.Connect();
		}
	}
}
