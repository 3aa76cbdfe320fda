/*
 * On a successful reply whose leading ushort ID is 1000, stores the string that follows in the
 * static gKey, which NwSendScore and NwSendUID mix into their MD5 digests.
 */
using UnityEngine;

public class NwReceiveKey : KxTool.KxReceive
{
	public static  string  gKey = string.Empty;

	public NwReceiveKey():base("KEY")
	{

	}

	
	public override void OnCallBack(bool result)
	{
		if (result)
		{
			KxTool.KxNetworkStreamRead stream = new KxTool.KxNetworkStreamRead(buffer);
			ushort id = stream.Read<ushort>();


			if (id == 1000)
			{
				lock (gKey)
				{
					gKey = stream.Read<string>();
				}
				
				KxTool.KxDebug.Log(gKey);
			}
		}
	}
}
