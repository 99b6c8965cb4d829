using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote.Common
{
    /// <summary>
    /// 行情组件公用常量
    /// </summary>
    public static class CommonConstant
    {
        /// <summary>
        /// 行情数据缺省显示
        /// </summary>
        public const string DEAULT_QUOTE_DATA_VALUE = "--";

        /// <summary>
        /// 没有买卖盘的市场：开放式基金、货币市场
        /// </summary>
        public const string NO_BIDOFFER_MIC_A = MarketCodeConstant.OpenFund;
        public const string NO_BIDOFFER_MIC_B = MarketCodeConstant.MMCFES;

        /// <summary>
        /// 没有买卖盘的行情：人民币中间价、人民币汇率指数
        /// </summary>
        public const string NO_BIDOFFER_MARKETCODE_A = MarketCodeConstant.FXCFESCentralParity;
        public const string NO_BIDOFFER_MARKETCODE_B = MarketCodeConstant.FXCFESExchangeIndex;

        /// <summary>
        /// 最优报价代码：货币对代码（最优报价市场另行给出）
        /// </summary>
        public const string BEST_PRICE_PRODCODE_FORMAT = "{0}";

        public const string INCREASE = "+";
        public const string TRILLION = "万亿";
        public const string HUNDREDMILLION = "亿";
        public const string TENTHOUSAND = "万";
    }
}
