/*
 * Plain data holder for one risk warning: the account it concerns, a category text and a message
 * text, built by FundRiskChecker and handed to WarningRaised listeners.
 */
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.Business.Core.Services;

namespace Prironor.Business.Core.Services.Detail
{
    public class LocalRiskWarnningInfo
    {
        /// <summary>
        /// 账号
        /// </summary>
        public string Account
        {
            get; set;
        }

        /// <summary>
        /// 风险类别
        /// </summary>
        public string RiskType
        {
            get; set;
        }
        /// <summary>
        /// 风控提示
        /// </summary> 
        public string RiskMsg
        {
            get; set;
        }
    }
}
