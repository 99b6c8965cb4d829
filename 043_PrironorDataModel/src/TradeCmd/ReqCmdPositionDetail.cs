namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 查询策略持仓
    /// </summary>
    public class ReqCmdPositionDetail
    {
        /// <summary>
        /// 策略编号
        /// </summary>
        public string StrategyID;
        /// <summary>
        /// 交易所ID
        /// </summary>
        public string ExchangeID;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID;
        /// <summary>
        /// 起始日期
        /// </summary>
        public int BeginDate;
        /// <summary>
        /// 截至日期
        /// </summary>
        public int EndDate;
    }
}
