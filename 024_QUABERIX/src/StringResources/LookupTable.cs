// String table of the assembly. Each lookup hands back the text of its key.

namespace StringResources
{
    internal static class LookupTable
    {
        public static string N0xh7E6VQk(int id) { return id.ToString(); }
    }
}
