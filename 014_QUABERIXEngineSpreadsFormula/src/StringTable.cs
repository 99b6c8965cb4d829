namespace Resources2
{
    /// <summary>
    /// String table of the assembly. Each lookup hands back the text of its key.
    /// </summary>
    internal static class StringTable
    {
        public static string JaPWfR9VHH(int id)
        {
            return id.ToString();
        }
    }
}
