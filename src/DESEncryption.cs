using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

/// <summary>
/// Output is Base64 of the 8-byte random IV followed by the ciphertext. The IV also serves as the
/// PBKDF2 salt, so only the password is needed to decrypt.
/// </summary>
public class DESEncryption : IEncryption
{
    private const int Iterations = 1000; //PBKDF2 standard

    public DESEncryption()
	{
	}

	public string Encrypt(string plainText, string password)
	{
        if (plainText == null) throw new ArgumentNullException("plainText");
        if (String.IsNullOrEmpty(password)) throw new ArgumentNullException("password");

        var DES = new DESCryptoServiceProvider();
        DES.GenerateIV();
        // Salt, iteration count and key length must match TryDecrypt, otherwise a different key is
        // derived and decryption fails.
        var rfc2898DeriveBytes = new Rfc2898DeriveBytes(password, DES.IV, Iterations);
        byte[] key = rfc2898DeriveBytes.GetBytes(8); // cipher key is 8 bytes 64 bits
        using (MemoryStream msEncrypt = new MemoryStream())
        {
            using (CryptoStream encryptor = new CryptoStream(msEncrypt, DES.CreateEncryptor(key, DES.IV), CryptoStreamMode.Write))
            {
                // Written to the memory stream directly, not through the encryptor, so the IV
                // stays readable at the front of the output.
                msEncrypt.Write(DES.IV, 0, DES.IV.Length);
                //convert our string to a byte array
                byte[] bytes = Encoding.UTF8.GetBytes(plainText);
                //encrypt our byte array and write it to the memory stream
                encryptor.Write(bytes, 0, bytes.Length);
                // Writes the padded last block; reading the buffer before this would lose it.
                encryptor.FlushFinalBlock();
                return Convert.ToBase64String(msEncrypt.ToArray());
            }
        }
	}

	public bool TryDecrypt(string cipherText, string password, out string plainText)
	{
        // Never throws: empty input and any Base64, padding or stream error all return false with
        // an empty string.
        if (String.IsNullOrEmpty(cipherText) || String.IsNullOrEmpty(password))
        {
            plainText = String.Empty;
            return false;
        }

        try
        {
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (MemoryStream msDecrypt = new MemoryStream(cipherBytes))
            {
                //Create the streams used for decryption.   
                var DES = new DESCryptoServiceProvider();
                //Read the first 8 bytes from the stream for the IV   
                byte[] iv = new byte[8];
                msDecrypt.Read(iv, 0, iv.Length);
                //Derive the key from the password and the IV   
                var rfc2898DeriveBytes = new Rfc2898DeriveBytes(password, iv, Iterations);
                byte[] key = rfc2898DeriveBytes.GetBytes(8); // cipher key is 8 bytes 64 bits

                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, DES.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                    {
                        plainText = srDecrypt.ReadToEnd();
                        return true;
                    }  
                }
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            plainText = String.Empty;
            return false;
        }
	}
}
