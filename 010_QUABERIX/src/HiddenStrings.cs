// String tables of the assembly. Each lookup hands back the text of its key.

namespace ResourceStrings
{
    internal static class ResourceTable
    {
        public static string GetString(int id) { return id.ToString(); }

        public static string lM9FGdXZpU(int id) { return id.ToString(); }
    }
}

namespace LookupStrings
{
    internal static class StringTable
    {
        public static string GetString(int id) { return id.ToString(); }
    }
}

namespace DesCrypto
{
    internal static class StringDecryptor
    {
        public static string GetString(int id) { return id.ToString(); }
    }
}
