/*
 * Builds a request carrying the short ID 1008, followed by the int portrait value passed to the
 * constructor.
 */
using UnityEngine;

public class NwSendPlayerPortrait : KxTool.KxSend
{
	int portrait;

	public NwSendPlayerPortrait(string _key, int _portrait)
		: base(_key)
	{
		portrait = _portrait;
	}

	public override byte[] GetData()
	{

		KxTool.KxNetworkStreamWrite stream = new KxTool.KxNetworkStreamWrite(128);
		stream.write((short)1008);
		stream.write(portrait);

		return stream.GetBytes();
	}
}
