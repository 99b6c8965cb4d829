using Prironor.Common.Public;

namespace Prironor.Plugin.Trade
{
    public static partial class ConstKeys
    {
        /// <summary>
        /// 自定义组合的市场
        /// </summary>
        public const string EXCHANGE_CTP = GlobalConstants.USERCOMBTYPE;
    }
}
