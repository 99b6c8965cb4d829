/*
 * Serializable record pairing an account and its fund account with a free-text remark.
 */
using System;

namespace Prironor.DataModel.Combine
{
    [Serializable]
    public class AccountRemarkInfo
    {
        //账号
        public string Account { set; get; }
        //资金帐号
        public string FundAccount { set; get; }
        //备注
        public string Remark { set; get; }
    }
}
