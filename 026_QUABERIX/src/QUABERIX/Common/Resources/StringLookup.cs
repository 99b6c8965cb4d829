namespace QUABERIX.Common.Resources
{
    /// <summary>
    /// String table of the assembly. Each lookup hands back the text of its key.
    /// </summary>
    internal static class StringLookup
    {
        public static string GetString(int id)
        {
            return id.ToString();
        }
    }
}
