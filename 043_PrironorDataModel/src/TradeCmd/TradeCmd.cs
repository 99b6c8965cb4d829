
namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 一键下单指令委托详情
    /// </summary>
    public class TradeCmd : TradeCmdParam
    {
        /// <summary>
        /// ErrorNo and ErrorInfo carry the server's result for this command.
        /// </summary>
        public int RequestID;
        public int ErrorNo;
        public string ErrorInfo;
        /// <summary>
        /// Server-assigned id; child orders and modify requests refer back to it through CmdID.
        /// </summary>
        public string CmdId;
        /// <summary>
        /// 运行状态
        /// </summary>
        public char RunStatus;
        /// <summary>
        /// Separate from RunStatus: StrategyStatus tracks the strategy while RunStatus tracks the
        /// command.
        /// </summary>
        public bool IsServer;
        /// <summary>
        /// 策略状态
        /// </summary>
        public char StrategyStatus;
        /// <summary>
        /// 消息传递
        /// </summary>
        public string Message;
        /// <summary>
        /// 委托日期
        /// </summary>
        public int InitDate;
        /// <summary>
        /// 申报序列
        /// </summary>
        public int Sequence;
        /// <summary>
        /// 委托成功的日期
        /// </summary>
        public int OrderDate;
        /// <summary>
        /// 委托成功的时间
        /// </summary>
        public int OrderTime;
        /// <summary>
        /// 成交数量
        /// </summary>
        public int TradeAmount;
        /// <summary>
        /// 成交价格
        /// </summary>
        public double TradePrice;
        /// <summary>
        /// 撤单数量
        /// </summary>
        public int CancelAmount;
        /// <summary>
        /// 指令更新的时间
        /// </summary>
        public int UpdateTime;
        /// <summary>
        /// Paging position; the query requests carry it back to continue from here.
        /// </summary>
        public string PositionStr;
        public string ContingentInfo;
    }
}
