/*
 * Hashes text to lowercase hex MD5 and encodes text as Base64, both over its UTF-8 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class CommonUtils
{
	public static string Md5(string text)
	{
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
	}

	public static string base64encode(string text)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
	}
}
