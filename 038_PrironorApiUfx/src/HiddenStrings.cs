// String tables of the assembly. Each lookup hands back the text of its key.

namespace A83qES85rpywKVsjn0
{
    public static class aa3ZUEpaWbDgcMjtef
    {
        public static string zgnUYztRHj2(int id) { return id.ToString(); }
    }
}

namespace sI7MBTOsAKWEEWEiWC
{
    public static class fJucLA9ZXwHSiX7Vuk
    {
        public static void l7ZQNcqzllceq() { }
    }
}

namespace StringProtection
{
    internal static class ProtectedStrings
    {
        public static string Get(int id) { return id.ToString(); }
    }
}

namespace Prironor.Api.Ufx
{
    internal static class StringTable
    {
        public static string Get(int id) { return id.ToString(); }
        public static string zgnUYztRHj2(int id) { return id.ToString(); }

        internal static class Strings
        {
            public static string Get(int id) { return id.ToString(); }
        }
    }

    internal static class StringPool
    {
        public static string Get(int id) { return id.ToString(); }

        internal static class Table
        {
            public static string Get(int id) { return id.ToString(); }
        }
    }

    internal static class StringDecryptor
    {
        public static string Get(int id) { return id.ToString(); }
        public static string Decrypt(int id) { return id.ToString(); }
    }

    internal static class StringResource
    {
        public static string Get(int id) { return id.ToString(); }
    }

    internal static class EncryptedStrings
    {
        public static string Get(int id) { return id.ToString(); }
    }

    internal static class FieldNames
    {
        public static string Get(int id) { return id.ToString(); }
    }

    /// <summary>Keys of the strings StrDecryptCsharp looks up.</summary>
    internal static class EncryptCsharpStr
    {
        public const string AhZUwHr = nameof(AhZUwHr);
        public const string ByjEr = nameof(ByjEr);
        public const string CIMlPvNs = nameof(CIMlPvNs);
        public const string FlZEXSs = nameof(FlZEXSs);
        public const string LSHGQKM = nameof(LSHGQKM);
        public const string QRqYEhWJ = nameof(QRqYEhWJ);
        public const string YHCDldIhkj = nameof(YHCDldIhkj);
        public const string bLAIjJNgXEW = nameof(bLAIjJNgXEW);
        public const string ceQRMdVaNl = nameof(ceQRMdVaNl);
        public const string itysgMiDQ = nameof(itysgMiDQ);
        public const string ogaqS = nameof(ogaqS);
        public const string sLZOfbEqynD = nameof(sLZOfbEqynD);
        public const string skQu = nameof(skQu);
        public const string unCmJj = nameof(unCmJj);
        public const string vcQTLOclfxI = nameof(vcQTLOclfxI);
    }

    /// <summary>Key table: each key reads as its own text.</summary>
    internal class KeyTable
    {
        public string this[string key] { get { return key; } }
        public string this[int id] { get { return id.ToString(); } }
    }

    internal static class Conn
    {
        public static readonly KeyTable AuthMap = new KeyTable();
    }

    internal static class Globals
    {
        public static readonly KeyTable KeyName = new KeyTable();
    }

    internal static class Variable
    {
        public static string CMByte2String(int id) { return id.ToString(); }
    }

    internal static class StrDecryptCsharp
    {
        public static string Decrypt(string text) { return text; }
    }
}

namespace Prironor.Api.Ufx.Protection
{
    internal static class StringTable
    {
        public static string Get(int id) { return id.ToString(); }
        public static string zgnUYztRHj2(int id) { return id.ToString(); }
    }
}

namespace Prironor.Api.Ufx.ObfuscatedStrings
{
    internal static class StringDecoder
    {
        public static string Decode(int id) { return id.ToString(); }
    }
}

namespace Prironor.Api.Ufx.FieldKeys
{
    internal static class ResourceStrings
    {
        public static string GetString(int id) { return id.ToString(); }
    }
}
