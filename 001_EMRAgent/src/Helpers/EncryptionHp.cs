namespace EMRAgent.Helpers
{
    /// <summary>
    /// Encrypts the API's DATA and decrypts the request fields the front-desk service sends, with
    /// the same AES key as CryptoHp.
    /// </summary>
    public static class EncryptionHp
    {
        public static string Encrypt(string plainText)
        {
            return CryptoHp.AESEncrypt(plainText);
        }

        public static string Decrypt(string cipherText)
        {
            return cipherText.AESDecrypt();
        }
    }
}
