using System.ComponentModel;

namespace Prironor.Api.CmdApi
{
    /// <summary>
    /// 交易所: each member's description is the exchange's code in requests and replies.
    /// </summary>
    public enum ExchangeType
    {
        [Description("CZC")]
        CZCE,
        [Description("DCE")]
        DCE,
        [Description("SHF")]
        SHFE,
        [Description("CFF")]
        CFFEX,
        /// <summary>
        /// 上海期货交易所
        /// </summary>
        [Description("SHF")]
        ShangHaiQihuo,
        /// <summary>
        /// 上交所股票期权
        /// </summary>
        [Description("SHO")]
        ZhongGuQiquan
    }

    public static class ExchangeTypeEx
    {
        /// <summary>
        /// The exchange code: the member's description, else its name.
        /// </summary>
        public static string DefDesc(this ExchangeType type)
        {
            var field = typeof(ExchangeType).GetField(type.ToString());
            var attrs = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attrs.Length > 0 ? attrs[0].Description : type.ToString();
        }
    }
}
