/*
 * Builds a request carrying the short ID 1003, followed by the player name passed to the
 * constructor.
 */
using UnityEngine;

public class NwSendPlayerName : KxTool.KxSend
{
	string userName;

	public NwSendPlayerName(string _key, string _name)
		: base(_key)
	{
		userName = _name;
	}

	public override byte[] GetData()
	{

		KxTool.KxNetworkStreamWrite stream = new KxTool.KxNetworkStreamWrite(128);
		stream.write((short)1003);
		stream.write(userName);

		return stream.GetBytes();
	}
}
