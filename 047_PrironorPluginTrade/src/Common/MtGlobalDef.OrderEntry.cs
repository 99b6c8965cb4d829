namespace Prironor.Plugin.Trade
{
    public static partial class MtGlobalDef
    {
        /// <summary>
        /// 上交所: products 1 to 3 there are the ETFs of the ETF options.
        /// </summary>
        public const string EXCHANGE_SHORT = ExchangeType.SHType;
    }
}
