/*
 * Encrypts and decrypts strings with DES, using a key and IV read as Base64 text from
 * StringDecryptor and decoded to bytes. Encrypt turns UTF-8 text into Base64 ciphertext and
 * Decrypt reverses it, so each accepts the other's output. Both calls share the one algorithm
 * object held by the Instance singleton.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace DesCrypto
{
    internal class DesStringCipher
    {
        internal static DesStringCipher Instance=(new DesStringCipher());
        private SymmetricAlgorithm algorithm=(new DESCryptoServiceProvider());

		internal string Encrypt(string text)
		{
			// The key and IV are fetched again, and a new transform is built, on every call.
			ICryptoTransform transform = algorithm.CreateEncryptor(Convert.FromBase64String(StringDecryptor.GetString(3166)), Convert.FromBase64String(StringDecryptor.GetString(3194)));
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
			cryptoStream.Write(bytes, 0, bytes.Length);
			// FlushFinalBlock writes the padded last block, and without it the trailing bytes
			// would be missing from memoryStream.
			cryptoStream.FlushFinalBlock();
			cryptoStream.Close();
			return Convert.ToBase64String(memoryStream.ToArray());
		}

		internal string Decrypt(string text)
		{
			ICryptoTransform transform = algorithm.CreateDecryptor(Convert.FromBase64String(StringDecryptor.GetString(3166)), Convert.FromBase64String(StringDecryptor.GetString(3194)));
			// The input must be Base64 text, or FromBase64String throws a FormatException.
			byte[] array = Convert.FromBase64String(text);
			MemoryStream memoryStream = new MemoryStream();
			CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
			cryptoStream.Write(array, 0, array.Length);
			cryptoStream.FlushFinalBlock();
			cryptoStream.Close();
			return Encoding.UTF8.GetString(memoryStream.ToArray());
		}
	}
}
