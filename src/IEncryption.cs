/// <summary>
/// Password-based string encryption and decryption; decryption reports success as a bool.
/// </summary>
public interface IEncryption
{
    //! 암호화
    string Encrypt(string plainText, string password);
    //! 복호화
    bool TryDecrypt(string cipherText, string password, out string plainText);
}
