/*
 * Encrypts strings with AES in ECB mode using a key taken from the ASCII bytes of a secret string,
 * and decrypts them again. Before encryption the UTF-8 bytes are zero-filled up to a multiple of
 * 16, and PKCS7 padding is added on top of that. Decryption writes into a zero-filled buffer the
 * size of the ciphertext, and Unpad then trims every trailing zero byte. This trimming removes
 * both the zero fill and the unused space in the buffer. The GenerateKey overloads produce the
 * 16-character secrets these methods expect.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
/// <summary>
///   Simple AES crypto functions.
/// </summary>
public static class Crypt
{
    /// <summary>
    /// 16 ASCII characters give a 16-byte key, the AES-128 key size; Aes rejects keys that are not
    /// 16, 24 or 32 bytes.
    /// </summary>
    private const int BLOCK_SIZE = 16;

    /// <summary>
    /// Generates a cryptographically secure random key of default BLOCK_SIZE.
    /// </summary>
    /// <returns>The key.</returns>
    public static string GenerateKey()
    {
        char[] keyChars = new char[BLOCK_SIZE];
        byte[] buffer = new byte[1];
        for (int i = 0; i < BLOCK_SIZE; i++)
        {
            // Bytes of 250 or more are drawn again so that each digit 0 to 9 comes from exactly 25
            // byte values and all ten digits are equally likely.
            do
            {
                mRandom.GetBytes(buffer);
            } while (buffer[0] >= 250);
            keyChars[i] = (char)('0' + buffer[0] % 10);
        }
        return new string(keyChars);
    }

    /// <summary>
    /// Generates a Key that is mostly dynamic
    /// but padded to the size of BLOCK_SIZE with the passed padchar.
    /// </summary>
    /// <returns>The key.</returns>
    /// <param name="proposedKey">Proposed key.</param>
    /// <param name="padChar">Pad ch.</param>
    public static string GenerateKey(string proposedKey, char padChar)
    {
        StringBuilder sb = new StringBuilder(BLOCK_SIZE);
        // insert our dynamic key
        sb.Append(proposedKey);
        // pad any remaining space
        for (int i = proposedKey.Length; i < BLOCK_SIZE; i++)
        {
            sb.Append(padChar);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Encrypt the specified data and secret.
    /// </summary>
    /// <returns>The encrypt.</returns>
    /// <param name="data">Data.</param>
    /// <param name="secret">Secret.</param>
    public static byte[] Encrypt(string data, string secret)
    {
        var keyBytes = Encoding.ASCII.GetBytes(secret);
        var plainBytes = Encoding.UTF8.GetBytes(data);
        // For example, a 20-byte plaintext is zero-filled to 32 bytes, and PKCS7 then appends a
        // further full 16-byte block, giving 48 bytes of ciphertext.
        Pad(ref plainBytes);

        using (var aes = Aes.Create())
        {
            aes.Key = keyBytes;
            aes.Padding = PaddingMode.PKCS7;
            aes.Mode = CipherMode.ECB;
            var encrypter = aes.CreateEncryptor();
            using (var encryptedStream = new MemoryStream())
            {
                using (var cs = new CryptoStream(encryptedStream, encrypter, CryptoStreamMode.Write))
                {
                    cs.Write(plainBytes, 0, plainBytes.Length);
                }
                // The CryptoStream is disposed before this point, which flushes the final padded
                // block into the memory stream.
                return encryptedStream.ToArray();
            }
        }
    }

    /// <summary>
    /// Decrypt the specified data and secret.
    /// </summary>
    /// <returns>The decrypt.</returns>
    /// <param name="data">Data.</param>
    /// <param name="secret">Secret.</param>
    public static string Decrypt(byte[] data, string secret)
    {
        // The buffer is sized to the ciphertext, which is always longer than the plaintext, so
        // after decryption its tail stays zero; in the 48-byte example only 32 bytes are written.
        byte[] decrypted = new byte[data.Length];
        using (var memoryStream = new MemoryStream(decrypted))
        using (var aes = Aes.Create())
        {
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.ASCII.GetBytes(secret);
            using (CryptoStream cs =
                new CryptoStream(memoryStream, aes.CreateDecryptor(),
                    CryptoStreamMode.Write))
            {
                cs.Write(data, 0, data.Length);
            }
        }
        // Trims trailing zeros, taking the 32 decrypted bytes plus the 16-byte zero tail back to
        // the original 20 bytes. A plaintext that itself ended in NUL characters would lose them
        // too.
        Unpad(ref decrypted);
        return Encoding.UTF8.GetString(decrypted);
    }

    private static void Pad(ref byte[] data)
    {
        if (data.Length % BLOCK_SIZE != 0)
        {
            // Rounds the length up to the next multiple of 16; for example 20 becomes 32. A length
            // of 0 stays 0.
            Array.Resize(ref data, data.Length + BLOCK_SIZE - data.Length % BLOCK_SIZE);
        }
    }

    private static void Unpad(ref byte[] data)
    {
        if (data.Length > 0 && data[data.Length - 1] == '\0')
        {
            int end = 1;
            // Counts consecutive zero bytes backwards from the end; an array that is entirely zero
            // is emptied.
            while (end < data.Length && data[data.Length - end - 1] == '\0')
            {
                end++;
            }
            Array.Resize(ref data, data.Length - end);
        }
    }

    /// <summary>
    /// Cryptographically secure random number generator.
    /// </summary>
    private static RandomNumberGenerator mRandom = RandomNumberGenerator.Create();
}
