/*
 * Parses server reply buffers into task and ranking lists. Each constructor reads a ushort message
 * ID first and fills its list only when that ID matches. Any other ID leaves the list empty.
 */
using UnityEngine;
using System.Collections.Generic;


public class NwReadTaskNode
{
	public int target;
	public int finish;
	public int rewardType;
	public int rewardCount;
	public string desc = string.Empty;
}

public class NwReadTask
{
	public List<NwReadTaskNode> nodeList = null;

	/// <summary>
	/// Reads four fixed records of four ints each, in the order target, finish, rewardType,
	/// rewardCount.
	/// </summary>
	public NwReadTask(byte[] buffer)
	{
		nodeList = new List<NwReadTaskNode>();

		KxTool.KxNetworkStreamRead stream = new KxTool.KxNetworkStreamRead(buffer);

		ushort _ID = stream.Read<ushort>();
		if (_ID == 1015)
		{
			for (int i = 0; i < 4; ++i)
			{
				NwReadTaskNode node = new NwReadTaskNode();
				nodeList.Add(node);


				node.target			= stream.Read<int>();
				node.finish			= stream.Read<int>();
				node.rewardType		= stream.Read<int>();
				node.rewardCount	= stream.Read<int>();

				// The record's position picks its description, not any field. Slots 0 and 1 quote
				// target as a score, and slots 2 and 3 quote it as a max combo.
				switch (i)
				{
					case 0 : 
						node.desc = "街机关卡得分超过" + node.target + "分";
						break;
					case 1 :
						node.desc = "生存关卡得分超过" + node.target + "分";
						break;
					case 2 :
						node.desc = "街机关卡最大Combo超过" + node.target;
						break;
					case 3 :
						node.desc = "生存关卡最大Combo超过" + node.target;
						break;
				}
			}
		}
	}
}
/*
rank (int) 玩家排名
score (int) 玩家分数
count (short) 排行榜人数
name (string) 排行榜上的人名
portraitID (int) 排行榜上人的头像
score (int) 排行榜上人的分数
*/
public class NwReadRankNode
{
	public string name;
	public int portraitID;
	public int score;
}


public class NwReadRank
{
	public List<NwReadRankNode> nodeList;
	public NwRankType rankType;

	public string playerName;
	public int playerRank;
	public int playerScore;
	public int playerPortrait;

	/// <summary>
	/// Player name and portrait come from local settings, not the buffer. They are set even when
	/// the ID matches neither branch, while rank and score then stay 0.
	/// </summary>
	public NwReadRank(byte[] buffer)
	{
		nodeList = new List<NwReadRankNode>();

		KxTool.KxNetworkStreamRead stream = new KxTool.KxNetworkStreamRead(buffer);

		ushort _ID = stream.Read<ushort>();

		playerName = GameCommon.gUserName.Get();
		playerPortrait = GameCommon.gUserPortrait.Get();


		// Both ID pairs share one layout: player rank, player score, a ushort count, then that
		// many name, portrait and score entries. The branches differ only in rankType.
		if (_ID == 1005 || _ID == 1007)
		{
			rankType = NwRankType.Score;

			playerRank = stream.Read<int>();
			playerScore = stream.Read<int>();


			// A count of zero leaves nodeList empty. Because the count is a ushort, at most 65535
			// entries are read.
			ushort _Count = stream.Read<ushort>();
			for (int i = 0; i < _Count; ++i)
			{
				NwReadRankNode node = new NwReadRankNode();

				node.name = stream.Read<string>();
				node.portraitID = stream.Read<int>();
				node.score = stream.Read<int>();
				nodeList.Add(node);
			}
		}
		else if (_ID == 1021 || _ID == 1022)
		{
			rankType = NwRankType.Combo;

			playerRank = stream.Read<int>();
			playerScore = stream.Read<int>();

			ushort _Count = stream.Read<ushort>();
			for (int i = 0; i < _Count; ++i)
			{
				NwReadRankNode node = new NwReadRankNode();

				node.name = stream.Read<string>();
				node.portraitID = stream.Read<int>();
				node.score = stream.Read<int>();
				nodeList.Add(node);
			}
		}
		
	}
}
