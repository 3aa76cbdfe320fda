/*
 * Parses a task buffer into NwReadTaskNode entries. The buffer holds a score block and then a
 * combo block, and each block starts with a ushort ID that decides what fields follow it. Each
 * recognised ID adds at most one node to nodeList.
 */
using UnityEngine;
using System.Collections.Generic;

public class NwReadAccount
{
	public List<NwReadTaskNode> nodeList = null;


	public NwReadAccount(byte[] buffer)
	{
		nodeList = new List<NwReadTaskNode>();

		KxTool.KxNetworkStreamRead stream = new KxTool.KxNetworkStreamRead(buffer);

		// score
		ushort scoreID = stream.Read<ushort>();

		// For IDs 1013 and 1011 all fields are read before the MD5 check, so the stream stays
		// aligned for the combo ID whether or not the node is kept. A node is kept only when the
		// received string equals the lowercased MD5 of the salt plus NwReceiveKey.gKey.
		if (scoreID == 1013 || scoreID == 1011)
		{
			NwReadTaskNode node = new NwReadTaskNode();

			string _md5 = stream.Read<string>();
			string _good = MyMD5.MyMD5String("SALT_PLACEHOLDER" + NwReceiveKey.gKey).ToLower();

			node.target = stream.Read<int>();

			node.rewardType = stream.Read<int>();
			node.rewardCount = stream.Read<int>();

			if (_md5 == _good)
			{	
				if (scoreID == 1013)
				{
					node.desc = "街机关卡得分达到" + node.target + "分";
				}
				else if (scoreID == 1011)
				{
					node.desc = "生存关卡得分达到" + node.target + "分";
				}

				nodeList.Add(node);
			}


		}
		else if(scoreID == 1012 || scoreID == 1014)
		{
			// IDs 1012 and 1014 carry one int, which is read and discarded. Any other ID reads
			// nothing more before the combo ID.
			int num = stream.Read<int>();
		}




		// combo
		ushort comboID = stream.Read<ushort>();
		if (comboID == 1017 || comboID == 1019)
		{
			NwReadTaskNode node = new NwReadTaskNode();
			// The node is added before its fields are filled, and later assignments still reach it
			// through the same reference. This block has no MD5 check.
			nodeList.Add(node);

			node.target = stream.Read<int>();

			node.rewardType = stream.Read<int>();
			node.rewardCount = stream.Read<int>();

			if (comboID == 1019)
			{
				node.desc = "街机关卡最大Combo超过" + node.target;
			}
			if (comboID == 1017)
			{
				node.desc = "生存关卡最大Combo超过" + node.target;
			}

		}
	}

}
