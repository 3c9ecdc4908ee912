using System;
using System.Security.Cryptography;

public sealed class clsMd5
{
	public string Encrypt(string originalData)
	{
		byte[] originalBytes, hashedBytes;

		MD5 privCryptoServices = new MD5CryptoServiceProvider();

		originalBytes = System.Text.Encoding.Default.GetBytes(originalData);

		hashedBytes = privCryptoServices.ComputeHash(originalBytes);

		return System.BitConverter.ToString(hashedBytes);
	}

}
