// String table of the assembly. Each lookup hands back the text of its key.

namespace FormatStrings
{
    internal static class StringTable
    {
        public static string GetString(int id) { return id.ToString(); }

        public static string Get(int id) { return id.ToString(); }
    }
}
