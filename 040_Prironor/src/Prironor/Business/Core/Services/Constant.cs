using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// Exchange codes and key formats of the quote and option data.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 组合行情
        /// </summary>
        public const string Comb = ExchangeConvert.EXCHANGE_COMB;

        /// <summary>
        /// 上交所期权 / 深交所期权
        /// </summary>
        public const string SHOpt_Market = GlobalConstants.SHSEOPTEX;
        public const string SZOpt_Market = GlobalConstants.SZSEOPTEX;

        /// <summary>
        /// 中金所期权
        /// </summary>
        public const string IO_Market = GlobalConstants.CFFEXOPTEX;

        /// <summary>
        /// Option products listed by their own market code.
        /// </summary>
        public const string MO_Market = "MO";
        public const string IF_Market = "IF";
        public const string IH_Market = "IH";
        public const string IC_Market = "IC";
        public const string NY_Market = "NY";
        public const string XH_Market = "XH";

        /// <summary>
        /// 期权月份键: exchange, underlying, expiry date
        /// </summary>
        public const string Key_Opt_RiskIndex = "{0}.{1}.{2}";

        /// <summary>
        /// 合约键: exchange and code, as OptRiskInfo keys its call and put ("SHO.10000001")
        /// </summary>
        public const string Key_TargerSubFlag = "{0}.{1}";
    }

    /// <summary>
    /// Keys the code and exchange-status replies finish their start-up query with.
    /// </summary>
    public static class CommandDelegate
    {
        public const string MRspCodeInfo = "QryCodeInfoField";
        public const string MRspFileCodeInfo = "QryCodeInfoField";
        public const string MRspFutuStatusQry = "QryExchStatus";
    }

    /// <summary>
    /// Exchange codes compared with the text of a request's exchange.
    /// </summary>
    public static class ExchangeTypeEnum
    {
        public const string Unknown = "";
        public const string HK = "HK";
    }

    /// <summary>
    /// Event aggregator subscription ids.
    /// </summary>
    public static class DataSubID
    {
        public const string SF_PROTFTRAD_DATA_TRANSFER = ConstDefine.SubProtfTradeDataService;
    }

    public static class BusinessUtility
    {
        /// <summary>
        /// Whether orders in the quoted contract carry open/close: every product but stocks.
        /// </summary>
        public static bool HQIsKpEnable(RspQryHQSnapshot hq)
        {
            return hq != null && hq.ProductType != (char)ProductType.PtSecu;
        }
    }
}
