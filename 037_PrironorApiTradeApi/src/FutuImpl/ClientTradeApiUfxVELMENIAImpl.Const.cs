namespace Prironor.Api.TradeApi.FutuImpl
{
    public partial class ClientTradeApiUfxVELMENIAImpl
    {
        /// <summary>
        /// Exchange codes that get a display name for their combination (arbitrage) codes, and
        /// those names.
        /// </summary>
        public const string CONST_SHFE_EXCHANGE = "SHF";
        public const string CONST_CZCE_EXCHANGE = "CZC";
        public const string CONST_COMBINE_SHFE = "上期所组合";
        public const string CONST_COMBINE_CZCE = "郑商所组合";
    }
}
