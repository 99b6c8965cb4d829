namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 本地市场代码
    /// </summary>
    public static partial class ExchangeType
    {
        public const string SHType = "SH";
        public const string SZType = "SZ";
        public const string SHOption = "SHO";
        public const string SZOption = "SZO";
    }
}
