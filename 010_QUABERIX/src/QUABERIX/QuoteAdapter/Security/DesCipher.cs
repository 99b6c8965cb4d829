/*
 * Encrypts and decrypts strings with DES, using fixed Base64 key and IV literals. Text is UTF-8
 * encoded, and ciphertext is passed around as Base64. A shared Instance is created once by the
 * static constructor.
 */
namespace QUABERIX.QuoteAdapter.Security {
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// DES 字符串加解密
    /// </summary>
    internal class DesCipher {
        internal static DesCipher Instance;

        private SymmetricAlgorithm algorithm;

        static DesCipher() {
            Instance = new DesCipher();
        }

        public DesCipher() {
            this.algorithm = new DESCryptoServiceProvider();
        }

        /// <summary>
        /// 加密
        /// </summary>
        internal string Encrypt(string plainText) {
            // A new transform is created on every call, while the algorithm object is shared by
            // all calls on this instance.
            ICryptoTransform encryptor = this.algorithm.CreateEncryptor(Convert.FromBase64String("<DES_KEY_BASE64>"), Convert.FromBase64String("<DES_IV_BASE64>"));
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(plainBytes, 0, plainBytes.Length);
            // FlushFinalBlock writes the final padded block; the stream contents are incomplete
            // without it.
            cryptoStream.FlushFinalBlock();
            cryptoStream.Close();
            return Convert.ToBase64String(memoryStream.ToArray());
        }

        /// <summary>
        /// 解密
        /// </summary>
        internal string Decrypt(string cipherText) {
            ICryptoTransform decryptor = this.algorithm.CreateDecryptor(Convert.FromBase64String("<DES_KEY_BASE64>"), Convert.FromBase64String("<DES_IV_BASE64>"));
            // Input that is not valid Base64 throws FormatException before any decryption.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write);
            cryptoStream.Write(cipherBytes, 0, cipherBytes.Length);
            cryptoStream.FlushFinalBlock();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(memoryStream.ToArray());
        }
    }
}
