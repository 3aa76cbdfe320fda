/*
 * Hashes UTF-8 text with MD5 and writes the 16 bytes as 32 uppercase hex digits, two per byte.
 */
using System.Security.Cryptography;
using System.Text;

public class MyMD5
{
	/// <summary>
	/// 文本 (UTF-8) 的 MD5, 十六进制
	/// </summary>
	public static string MyMD5String(string text)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
		StringBuilder builder = new StringBuilder();
		foreach (byte b in hash)
		{
			builder.Append(b.ToString("X2"));
		}
		return builder.ToString();
	}
}
