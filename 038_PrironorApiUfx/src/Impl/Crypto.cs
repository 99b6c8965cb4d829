/*
 * Wraps the SDK's byte encoder, returning null for null input without calling the SDK.
 */
using Prironor.Api.Ufx.Comm;
using alnonex.t2sdk;

namespace Prironor.Api.Ufx.Impl
{
    public class Crypto
    {
        public static byte[] EncodeExCSharp(byte[] text)
        {
            if (text == null){ return null; }
            return CClbT2sdk.EncodeExCSharp(text);
        }
    }
}
