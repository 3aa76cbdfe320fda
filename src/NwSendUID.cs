/*
 * Builds a device request from ID 1001, the device UDID, a lowercase MD5 of the UDID joined with a
 * fixed string and gKey, and a trailing short 3.
 */
using UnityEngine;

public class NwSendUID : KxTool.KxSend
{
	string uid = "000000000011";

	public NwSendUID(string _key):base(_key)
	{
		// This always overwrites the field's default value.
		uid =  GamePlugin.gInstance.GetUDID() ;
	}

	public override byte[]  GetData()
	{
		string buff = uid + "SALT_PLACEHOLDER" + NwReceiveKey.gKey;

		string md5 = MyMD5.MyMD5String(buff).ToLower();

		KxTool.KxNetworkStreamWrite stream = new KxTool.KxNetworkStreamWrite(128);
		stream.write((short)1001);
		stream.write(uid);
		stream.write(md5);	
		stream.write((short)3);

		return stream.GetBytes();
	}
}
