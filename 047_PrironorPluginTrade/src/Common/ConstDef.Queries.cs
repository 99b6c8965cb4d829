using Prironor.Business.Core.Services.Detail;

namespace Prironor.Plugin.Trade.Common
{
    public partial class ConstDef
    {
        /// <summary>
        /// 全部账户
        /// </summary>
        public const string AccountNoAll = RefConstant.Account_AllAccount;

        /// <summary>
        /// 全部账户（期权委托查询）
        /// </summary>
        public const string FUN_ACCOUNT_ALLDATA = RefConstant.Account_AllAccount;
    }
}
