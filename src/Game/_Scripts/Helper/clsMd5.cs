/*
 * Hashes the UTF-8 bytes of a string with MD5 and returns the 16-byte digest as uppercase hex
 * pairs joined by dashes, 47 characters long.
 */
using System;
using System.Security.Cryptography;

public sealed class clsMd5
{
	public string Encrypt(string originalData)
	{
		byte[] originalBytes, hashedBytes;

		MD5 privCryptoServices = new MD5CryptoServiceProvider();

		originalBytes = System.Text.Encoding.UTF8.GetBytes(originalData);

		hashedBytes = privCryptoServices.ComputeHash(originalBytes);
		privCryptoServices.Clear();

		return System.BitConverter.ToString(hashedBytes);
	}

}
