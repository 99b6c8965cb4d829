/*
 * Encrypts and decrypts strings with DES, using a fixed key and IV held as Base64 constants.
 * EncryptString UTF-8 encodes the text, runs it through a CryptoStream and returns Base64;
 * DecryptString reverses each of those steps. A shared Instance is exposed, and the public
 * constructor also allows separate instances.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Security;
using System.IO;
namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    internal class EncryptHelper
    {
        SymmetricAlgorithm mCSP;
        private const String CIV = "<ENCRYPTION_IV_BASE64>";
        private const String CKEY = "<ENCRYPTION_KEY_BASE64>";
        internal static EncryptHelper Instance = new EncryptHelper();
        public EncryptHelper()
        {
            mCSP = new DESCryptoServiceProvider();

        }

        internal string EncryptString(string Value)
        {
            ICryptoTransform ct;
            MemoryStream ms;
            CryptoStream cs;
            Byte[] byt;

            // A new transform is built on each call from the decoded constants. With the default
            // CBC mode and PKCS7 padding, a 5-byte input becomes one 8-byte block, which is 12
            // Base64 characters.
            ct = mCSP.CreateEncryptor(Convert.FromBase64String(CKEY), Convert.FromBase64String(CIV));

            byt = Encoding.UTF8.GetBytes(Value);

            ms = new MemoryStream();
            cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
            cs.Write(byt, 0, byt.Length);
            // FlushFinalBlock writes the padded last block; without it, the final bytes would be
            // missing from the output.
            cs.FlushFinalBlock();
            cs.Close();

            return Convert.ToBase64String(ms.ToArray());
        }

        internal string DecryptString(string Value)
        {
            ICryptoTransform ct;
            MemoryStream ms;
            CryptoStream cs;
            Byte[] byt;

            ct = mCSP.CreateDecryptor(Convert.FromBase64String(CKEY), Convert.FromBase64String(CIV));

            // The input must be valid Base64 and a whole number of 8-byte blocks, or the decode or
            // FlushFinalBlock throws.
            byt = Convert.FromBase64String(Value);

            ms = new MemoryStream();
            cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
            cs.Write(byt, 0, byt.Length);
            cs.FlushFinalBlock();
            cs.Close();

            return Encoding.UTF8.GetString(ms.ToArray());
        }
    }
}
