/*
 * Encrypts and decrypts strings with DES, using a fixed key and IV stored as Base64 constants, so
 * any instance can decrypt another's output. Encrypt turns UTF-8 text into Base64 ciphertext, and
 * Decrypt reverses it. The static constructor creates the shared Instance.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Security.Crypto
{
	internal class DesCipher 
	{
	    private SymmetricAlgorithm algorithm;
	    internal static DesCipher Instance;

        public DesCipher()
        {
            this.algorithm = new DESCryptoServiceProvider();
        }

        internal string Encrypt(string src)
	    {
            // Under the provider's default CBC mode and PKCS7 padding, output grows to the next
            // multiple of 8 bytes: 5 input bytes give 8, and 8 give 16.
            ICryptoTransform encryptor = algorithm.CreateEncryptor(Convert.FromBase64String("0oX+Dfsx8Lc="), Convert.FromBase64String("am6Ie8dskR/B0aP6/TR55E71agPMq/7wi9DHdup8kuQ="));
            MemoryStream msEncrypt;
            CryptoStream csEncrypt;

            {

                byte[] conFile = Encoding.UTF8.GetBytes(src);
                msEncrypt = new MemoryStream();
                csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
                csEncrypt.Write(conFile, 0, conFile.Length);
                // Writes the padded final block. Without it, the last block would be missing from
                // the stream.
                csEncrypt.FlushFinalBlock();
                csEncrypt.Close();
            }

            return Convert.ToBase64String(msEncrypt.ToArray());
	    }

        internal string Decrypt(string src)
	    {
            ICryptoTransform decryptor = algorithm.CreateDecryptor(Convert.FromBase64String(("0oX+Dfsx8Lc=")), Convert.FromBase64String("am6Ie8dskR/B0aP6/TR55E71agPMq/7wi9DHdup8kuQ="));
            MemoryStream msDecrypt;
            CryptoStream csDecrypt;

            {

                // Non-Base64 input throws FormatException here, and bad padding makes
                // FlushFinalBlock throw CryptographicException.
                byte[] conFile = Convert.FromBase64String(src);
                msDecrypt = new MemoryStream();
                csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write);
                csDecrypt.Write(conFile, 0, conFile.Length);
                csDecrypt.FlushFinalBlock();
                csDecrypt.Close();
            }

            return Encoding.UTF8.GetString(msDecrypt.ToArray());
	    }

        static DesCipher()
        {
            Instance = new DesCipher();
        }
    }
}
