/*
 * Offers static encrypt and decrypt calls that each build a new DESEncryption and pass the value
 * and password through to it; Decrypt returns whatever TryDecrypt writes to its out value.
 */
using UnityEngine;
using System.Security.Cryptography;

public static class EncryptString 
{
	public static string Encrypt(string value, string password)
	{	
		DESEncryption DES = new DESEncryption();		
		return DES.Encrypt (value, password);
	}

	public static string Decrypt(string value, string password)
	{		
		DESEncryption DES = new DESEncryption();		
		string plainText;		
		DES.TryDecrypt (value, password, out plainText);
		return plainText;
	}
}
