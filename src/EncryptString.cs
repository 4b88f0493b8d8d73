using UnityEngine;
using System.Security.Cryptography;

public static class EncryptString 
{
	public static string Encrypt(string value, string password)
	{	
		DESEncryption DES = new DESEncryption();		
		string passwordKey = DES.Encrypt (value, password);
		return passwordKey;
	}

	public static string Decrypt(string value, string password)
	{		
		DESEncryption DES = new DESEncryption();		
		string passwordKey;		
		DES.TryDecrypt (value, password, out passwordKey);
		return passwordKey;
	}
}
