using Prironor.Common.Public;

namespace Prironor.Plugin.Trade
{
    public static partial class ExchangeType
    {
        /// <summary>
        /// 上交所/深交所 as the stock option pad sees them: the markets its contracts trade on.
        /// </summary>
        public const string ExchangeSh = GlobalConstants.SHSEOPTEX;
        public const string ExchangeSz = GlobalConstants.SZSEOPTEX;

        /// <summary>
        /// 指数 (quotes only, never traded)
        /// </summary>
        public const string ExchangeIndiacator = "INDEX";

        /// <summary>
        /// 大阪交易所 and JX, whose underlyings are quoted under the first letter of the exchange.
        /// </summary>
        public const string OSE = "OSE";
        public const string JX = "JX";

        /// <summary>
        /// 自定义组合
        /// </summary>
        public const string SB = GlobalConstants.USERCOMBTYPE;
    }
}
