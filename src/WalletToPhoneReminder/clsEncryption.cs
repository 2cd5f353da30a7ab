using System;
using System.Security.Cryptography;
using System.Text;

namespace WalletToPhoneReminder
{
    /// <summary>
    /// AES (CBC, PKCS7) for the phone numbers stored in the database. The key is the SHA-256 of the
    /// key string and the IV its MD5, so one number always gives the same cipher text and stored
    /// numbers can be matched in their encrypted form.
    /// </summary>
    public class clsEncryption
    {
        /// <summary>
        /// Decrypts a Base64 cipher text; a text that this key cannot decrypt gives an empty string.
        /// </summary>
        public string AesDecryptString(string cipherText, string key)
        {
            try
            {
                using (Aes aes = Aes.Create())
                using (SHA256 sha = SHA256.Create())
                using (MD5 md5 = MD5.Create())
                {
                    byte[] keyBytes = Encoding.UTF8.GetBytes(key);
                    aes.Key = sha.ComputeHash(keyBytes);
                    aes.IV = md5.ComputeHash(keyBytes);
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        byte[] cipher = Convert.FromBase64String(cipherText);
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                    }
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
