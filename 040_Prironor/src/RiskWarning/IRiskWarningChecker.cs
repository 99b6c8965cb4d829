/*
 * Declares a configuration setter and three checks, one per fund or account response type, each
 * taking a user with that response.
 */
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace RiskWarning
{
    internal interface IRiskWarningChecker
    {
        void UpdateRiskWarnningCfg(RiskWarnningConfig riskWarnningCfg);

        /// <summary>
        /// Because warningInfo is an out parameter, every implementation must assign it on all
        /// return paths.
        /// </summary>
        bool CheckFutuFund(UserBase user, RspFutuQryFund fund, out LocalRiskWarnningInfo warningInfo);

        bool CheckSecuFund(UserBase user, RspSecuQryFund fund, out LocalRiskWarnningInfo warningInfo);

        bool CheckTradingAccount(UserBase user, SpeedRspQryTradingAccountField account, out LocalRiskWarnningInfo warningInfo);
    }
}
