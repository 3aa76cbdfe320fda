/*
 * Builds a request whose whole payload is the short ID given at construction.
 */
using UnityEngine;

public class NwSendID : KxTool.KxSend
{
	public short mID;

	public NwSendID(string _key, short Id)
		: base(_key)
	{
		mID = Id;

	}

	public override byte[] GetData()
	{
		KxTool.KxNetworkStreamWrite stream = new KxTool.KxNetworkStreamWrite(128);
		stream.write(mID);

		return stream.GetBytes();
	}
}
