namespace OBVITIX
{
    /// <summary>
    /// Covered stock state per underlying. Three volumes are kept apart: locked but still to be
    /// unlocked, already unlocked, and reserved for combinations, which cannot be unlocked.
    /// MsgContent carries a text message with the row.
    /// </summary>
    public class TALBERIARspQryCoveredShortField
    {
        /// <summary>
        /// 客户账户
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 标的合约代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        /// 备兑锁定量（数量冻结，标的股份已锁定，但还需解锁）
        /// </summary>
        public double CoveredLockVolume { get; set; }

        /// <summary>
        /// 备兑已解锁量
        /// </summary>
        public double CoveredShortVolume { get; set; }

        /// <summary>
        /// 备兑预占数量（组合会用到，不能解锁）
        /// </summary>
        public double CoveredEstimateShortVolume { get; set; }
      
        /// <summary>
        /// 消息信息
        /// </summary>
        public string MsgContent { get; set; }
    }
}
