namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// Default benchmark securities by market.
    /// </summary>
    public static class Security
    {
        /// <summary>
        /// China A-share benchmark: the CSI 300 index.
        /// </summary>
        public const string CN = "000300.XSHG";
    }
}
