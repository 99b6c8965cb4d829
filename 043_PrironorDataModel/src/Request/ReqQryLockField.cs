namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询锁定合约上限请求。
    /// </summary>
    public class ReqQryLockField
    {
        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 锁定合约单系统编号
        /// </summary>
        public string LockOrderSysID { get; set; }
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
