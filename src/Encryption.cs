/*
 * Encrypts save text with AES using a key and IV built once from constant strings, and returns
 * Base64 so the result can be stored as text; DecryptString reverses both steps. Both methods must
 * use the same Key and IV, so changing either one makes earlier output unreadable.
 */
using System;
using System.Security.Cryptography;
using System.Text;

//セーブデータの暗号化 (AES)
public static class Encryption
{
    static readonly byte[] Key = Encoding.UTF8.GetBytes("k8Qz2Lw5Rn7Tv1Xy4Bc6Dm9Fh3Jp0GsA");
    static readonly byte[] IV = Encoding.UTF8.GetBytes("Vn4Ke8Wq1Zt6Ya3U");

    public static string EncryptString(string text)
    {
        using (Aes aes = Aes.Create())
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(aes.CreateEncryptor(Key, IV).TransformFinalBlock(plain, 0, plain.Length));
        }
    }

    public static string DecryptString(string text)
    {
        using (Aes aes = Aes.Create())
        {
            // Input that is not valid Base64 throws FormatException here, before any decryption.
            byte[] cipher = Convert.FromBase64String(text);
            return Encoding.UTF8.GetString(aes.CreateDecryptor(Key, IV).TransformFinalBlock(cipher, 0, cipher.Length));
        }
    }
}
