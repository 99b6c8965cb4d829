namespace QUABERIX.Common.Models
{
    public partial class MarketCodeConstant
    {
        /// <summary>
        /// 北京外币对掉期撮合市场
        /// </summary>
        public const string BJSWAPNBCC_FX_MARKETCODE = "BJSWAPNBCC";
        /// <summary>
        /// 外汇交易中心外币对掉期撮合市场
        /// </summary>
        public const string CFETSSWAPNBCC_FX_MARKETCODE = "CFETSSWAPNBCC";
    }
}
