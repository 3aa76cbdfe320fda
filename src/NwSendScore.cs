/*
 * Builds a score submission from the caller's short ID, the score and combo written as decimal
 * strings, and then a lowercase MD5 digest.
 */
using UnityEngine;

public class NwSendScore : KxTool.KxSend
{
	int score;
	int combo;

	short id;

	public NwSendScore(string _key, int _score, int _combo, short _id)
		: base(_key)
	{
		score = _score;
		combo = _combo;
		id = _id;
	}

	public override byte[] GetData()
	{
		string strScore = score.ToString();
		string strCombo = combo.ToString();


		KxTool.KxNetworkStreamWrite stream = new KxTool.KxNetworkStreamWrite(128);
		stream.write(id);
		stream.write(strScore);
		stream.write(strCombo);

		// The digest covers score, a fixed string, the current gKey and combo, in that order, so
		// it changes with whatever key NwReceiveKey last stored.
		string _md5 = MyMD5.MyMD5String(strScore + "SALT_PLACEHOLDER" + NwReceiveKey.gKey + strCombo).ToLower();

		stream.write(_md5);

		return stream.GetBytes();
	}
}
