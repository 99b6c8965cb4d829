namespace TradeGateway.UfxClient
{
    /// <summary>
    /// Heli server versions (ServerConfig.Version) whose order query and order push use the
    /// extended layouts.
    /// </summary>
    internal static class ServerVersion
    {
        public const string FENROFEN = "6";
        public const string BOCOMTEST = "12";
    }
}
