/*
 * Turns a configured password string into ASCII bytes. It first tries to read the string as Base64
 * DES ciphertext and falls back to the text as given when that fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Prironor.Log;
using Prironor.Api.Ufx.Comm;
namespace Prironor.Api.Ufx.Extend
{
    public static class Tool
    {
        /// <summary>
        /// Returns null for null or whitespace input. Decrypt reports every failure as an empty
        /// string, so text that is not valid Base64, or does not decrypt, is used directly. The
        /// same applies to ciphertext that decrypts to nothing. Encoding.ASCII turns any non-ASCII
        /// character into '?'.
        /// </summary>
        public static byte[] PwdString2Byte(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return null;
            }

            string s3 = Decrypt(str);

            byte[] values = null;

            if (string.IsNullOrEmpty(s3))
            {
                values = Encoding.ASCII.GetBytes(str);
            }
            else
            {
                values = Encoding.ASCII.GetBytes(s3);
            }

            return values;

        }

        /// <summary>
        /// Decodes the Base64 text, then decrypts it with DES in the provider's default CBC mode
        /// and PKCS7 padding, using fixed key and IV bytes. Bad Base64 and any decryption error,
        /// including a padding mismatch, return an empty string instead of throwing.
        /// </summary>
        public static string Decrypt(string encryptedString) //DES解密
        {
            byte[] key = System.Text.Encoding.Default.GetBytes("PLACEHOLDER_KEY");
            byte[] iv = System.Text.Encoding.Default.GetBytes("PLACEHOLDER_IV");

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] inputByteArray = null;

                try
                {
                    inputByteArray = Convert.FromBase64String(encryptedString);
                }
                catch
                {
                    return string.Empty;
                }

                try
                {
                    using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, iv), CryptoStreamMode.Write))
                    {
                        cs.Write(inputByteArray, 0, inputByteArray.Length);
                        // FlushFinalBlock processes the last block and strips the padding. Reading
                        // ms after the inner using block works because MemoryStream.ToArray still
                        // returns the data once the stream is closed.
                        cs.FlushFinalBlock();
                    }
                    // Encoding.Default depends on the platform, so the same ciphertext can give
                    // different text on different systems.
                    return Encoding.Default.GetString(ms.ToArray());
                }
                catch (System.Exception)
                {
                    return string.Empty;
                }
            }
        }
    }
}
