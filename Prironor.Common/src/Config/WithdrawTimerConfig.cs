using System.Collections.Generic;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 定时撤单设置: at each StartTime (HHmmss) the unfinished orders matching the entry are withdrawn.
    /// </summary>
    public class WithdrawTimerConfig
    {
        public List<WithdrawTimerConfigInfo> WithdrawTimerConfigInfos { get; set; } = new List<WithdrawTimerConfigInfo>();
    }

    /// <summary>
    /// One timed withdrawal; an empty filter matches every order.
    /// </summary>
    public class WithdrawTimerConfigInfo
    {
        /// <summary>
        /// 撤单时间 (HHmmss)
        /// </summary>
        public int StartTime { get; set; }

        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 品种类别
        /// </summary>
        public string HQTypeCode { get; set; }

        /// <summary>
        /// 合约
        /// </summary>
        public string ContractCode { get; set; }

        public override string ToString()
        {
            return StartTime + "," + ExchangeType + "," + HQTypeCode + "," + ContractCode;
        }
    }
}
