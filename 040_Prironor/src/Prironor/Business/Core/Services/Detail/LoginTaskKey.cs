using Prironor.DataModel.Hq;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Business.Core.Services.Detail;
using Prironor.Log;
using Prironor.Common.Config;


namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// Keys that name the login query steps. The text of a key can differ from its field name, for
    /// example QryCombCode is "FutuCombCodeQry", so anything matching on these must compare the
    /// string values.
    /// </summary>
    public class LoginTaskKey
    {
        /// <summary>
        /// 交易所时间
        /// </summary>
        public const string QryExchTime = "ReqExchangeTimeQry";
        /// <summary>
        /// 交易所状态
        /// </summary>
        public const string QryExchStatus = "ReqExchStatus";
        /// <summary>
        /// 代码
        /// </summary>
        public const string QryCode = "ReqCodeInfos";

        /// <summary>
        /// 合成合约
        /// </summary>
        public const string QryCombCode = "FutuCombCodeQry";

        /// <summary>
        /// 持仓明细
        /// </summary>
        public const string QryHoldDetail = "ReqQryHoldDetail";

        /// <summary>
        /// 资金账号
        /// </summary>
        public const string QryFundAccount = "ReqAccInfos";
        /// <summary>
        /// 策略
        /// </summary>
        public const string QryStrategy = "ReqStrategyInfos";

        /// <summary>
        /// Kept separate from QryStrategy, which has its own key.
        /// </summary>
        public const string QryAvailableStrategy = "ReqAvailableStrategyInfo";
        /// <summary>
        /// 用户组织资金，投资情况等信息
        /// </summary>
        public const string QryMainAccountFund = "ReqQryMainAccountFunds";
        /// <summary>
        /// 用户资金
        /// </summary>
        public const string QryFund = "ReqQryFunds";
        /// <summary>
        /// 委托
        /// </summary>
        public const string QryOrder = "ReqQryOrder";
        /// <summary>
        /// 成交
        /// </summary>
        public const string QryBusiness = "ReqQryBusiness";
        /// <summary>
        /// 持仓
        /// </summary>
        public const string QryHold = "ReqQryHold";
        /// <summary>
        /// 打开风险控制
        /// </summary>
        public const string QryRiskWarnning = "ReqRiskWarnning";

        /// <summary>
        /// 订阅单列合约
        /// </summary>
        public const string Subsribe = "Subscribe";
        /// <summary>
        /// 订阅合成合约
        /// </summary>
        public const string SubscribeCmd = "SubscribeCmd";
    }
}
