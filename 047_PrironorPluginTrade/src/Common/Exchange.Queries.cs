using Prironor.Common.Public;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 股票期权的交易所（期权持仓按其订阅标的行情）
    /// </summary>
    public static partial class Exchange
    {
        public const string 上海 = GlobalConstants.SHSEOPTEX;
        public const string 深圳 = GlobalConstants.SZSEOPTEX;
    }
}
