namespace JBEKBJzSwq7GaXumMy
{
    /// <summary>
    /// Looks up the plugin's stored strings by id. The table is not shipped: the id's own text is
    /// handed back.
    /// </summary>
    internal static class v0kT1afUiyQtSaWPFd
    {
        internal static string rEAUoxxNBE(int id)
        {
            return id.ToString();
        }
    }
}

namespace CALVIRIX.PTS
{
    /// <summary>
    /// Looks up the copy-trading strings by id. The table is not shipped: the id's own text is
    /// handed back.
    /// </summary>
    internal static class Program
    {
        internal static string rEAUoxxNBE(int id)
        {
            return id.ToString();
        }
    }
}
