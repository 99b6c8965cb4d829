namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询锁定合约汇总上限请求。
    /// </summary>
    public class ReqQryLockVolumeField
    {
        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 锁定类型
        /// </summary>
        public char LockType { get; set; }
        /// <summary>
        /// 查询所有合约设置为Empty
        /// </summary>
        public string UnderlyingInstrID { get; set; }
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
