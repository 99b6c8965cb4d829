using Prironor.Business.Core.Services.Detail;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 查询常量：全部账户、全部市场与成交统计的分类代码
    /// </summary>
    public static partial class CoreConstants
    {
        /// <summary>
        /// 全部账户
        /// </summary>
        public const string ALL_ACCOUNT = RefConstant.Account_AllAccount;

        /// <summary>
        /// 不限交易员（成交按账户取全部）
        /// </summary>
        public const string ALL_EXCHANGE = "";

        public const string EXCHANGE_TYPE_BUY_OPEN = "W";
        public const string EXCHANGE_TYPE_SELL_OPEN = "C";
        public const string EXCHANGE_TYPE_BUY_COVER = "J";
        public const string EXCHANGE_TYPE_SELL_CLOSE = "P";
        public const string EXCHANGE_TYPE_BADDELIVERY = "OTHER";
    }
}
