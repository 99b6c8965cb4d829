using System.Collections.Generic;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 撤单次数限制设置: the most cancels allowed per day for an exchange, a product or a contract;
    /// an empty filter matches everything at its level.
    /// </summary>
    public class WithdrawLimitConfig
    {
        public List<WithdrawLimitConfigInfo> WithdrawLimitConfigInfos { get; set; } = new List<WithdrawLimitConfigInfo>();
    }

    public class WithdrawLimitConfigInfo
    {
        public string ExchangeType { get; set; }

        public string HQTypeCode { get; set; }

        public string ContractCode { get; set; }

        /// <summary>
        /// 最大撤单次数
        /// </summary>
        public int MaxCount { get; set; }

        public override string ToString()
        {
            return ExchangeType + "," + HQTypeCode + "," + ContractCode + "," + MaxCount;
        }
    }
}
