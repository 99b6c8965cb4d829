namespace M5PKdmqSqjMMp92Ll6
{
    /// <summary>
    /// Looks up the plugin's stored strings by id. The table is not shipped: the id's own text is
    /// handed back.
    /// </summary>
    internal static class mukSwmhKT229MJJf4w
    {
        internal static string IHgN3nqexd(int id)
        {
            return id.ToString();
        }
    }
}
