/*
 * Encrypts and decrypts text with AES in CBC mode and PKCS7 padding, turning UTF-8 text into
 * Base64 ciphertext and back. Each call builds a fresh Aes instance from the configured key and IV
 * texts, so both directions must read the same Configs values for a round trip to succeed.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using EMRAgent.Common;

namespace EMRAgent.Helpers
{
    /// <summary>
    /// AES-256 (CBC, PKCS7) keyed by Configs.SecretKey and Configs.SecretIV; the text is
    /// exchanged as Base64.
    /// </summary>
    public static class CryptoHp
    {
        public static string AESEncrypt(string plainText)
        {
            // Null or empty input is returned as is, with no encryption and no Base64 wrapping.
            if (string.IsNullOrEmpty(plainText)) return plainText;

            using (var aes = CreateAes())
            using (var encryptor = aes.CreateEncryptor())
            {
                var bytes = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string AESDecrypt(this string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText)) return cipherText;

            using (var aes = CreateAes())
            using (var decryptor = aes.CreateDecryptor())
            {
                // Input that is not valid Base64 makes FromBase64String throw, and a wrong key or
                // IV can make TransformFinalBlock throw a CryptographicException; neither is
                // caught here.
                var bytes = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// The key and IV texts are taken as UTF-8 bytes, cut or zero-padded to 32 and 16 bytes.
        /// </summary>
        private static Aes CreateAes()
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = FixedBytes(Configs.SecretKey, 32);
            aes.IV = FixedBytes(Configs.SecretIV, 16);
            return aes;
        }

        private static byte[] FixedBytes(string text, int length)
        {
            // At most length bytes are copied, so a 40-byte key text keeps its first 32 bytes and
            // a 20-byte one is followed by 12 zero bytes.
            var result = new byte[length];
            var bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            Array.Copy(bytes, result, Math.Min(bytes.Length, length));
            return result;
        }
    }
}
