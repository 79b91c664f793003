/*
 * The full-version chain: a hash of the value, the salt and the device it was written on. A chain passes the
 * check only on the device, and for the value, that it was made for.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class EncDec
{
	public static string getChain(string value, string salt, string device)
	{
		return Convert.ToBase64String(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(value + "|" + salt + "|" + device)));
	}

	public static bool isChainCorrect(string chain, string value, string salt, string device)
	{
		return chain == getChain(value, salt, device);
	}
}
