using System;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 账号设置
    /// </summary>
    public partial class AccountConfig
    {
        /// <summary>
        /// Raised when an account's remark changes, so account lists can show the new remark.
        /// </summary>
        public event Action AccountRemarkChangeNofity;
    }
}
