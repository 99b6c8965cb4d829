namespace StringResources
{
    /// <summary>
    /// Lookup of the editor's hidden strings; a string is handed back as its number's text.
    /// </summary>
    internal static class StringTable
    {
        public static string GetStringValue(int id)
        {
            return id.ToString();
        }
    }
}
