/*
 * Builds a random string of KeyChars characters, each taken from KeyLetters followed by
 * KeyNumbers, using the platform's cryptographic random number generator.
 */
using System;
using System.Security.Cryptography;

namespace WalletToPhoneReminder
{
    /// <summary>
    /// Makes random keys of KeyChars characters drawn from KeyLetters and KeyNumbers.
    /// </summary>
    public class KeyGenerator
    {
        public string KeyLetters { get; set; }
        public string KeyNumbers { get; set; }
        public int KeyChars { get; set; }

        public string Generate()
        {
            string pool = KeyLetters + KeyNumbers;
            char[] key = new char[KeyChars];
            byte[] random = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < key.Length; i++)
                {
                    rng.GetBytes(random);
                    // The four bytes are reduced modulo the pool length, so a pool of 36 and a
                    // value of 100 give index 28. An empty pool throws DivideByZeroException once
                    // KeyChars is above zero.
                    key[i] = pool[(int)(BitConverter.ToUInt32(random, 0) % (uint)pool.Length)];
                }
            }
            return new string(key);
        }
    }
}
