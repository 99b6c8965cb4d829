using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Response to a combination order insert request. RequestID ties it back to the request that
    /// produced it, and ErrorNo with ErrorInfo report whether that request failed. OrderVolume is a
    /// double, although it counts order lots, and InsertTime is an int. The single-character fields
    /// CombDirection, HedgeType and OrderStatus are codes whose meaning is not defined in this
    /// class.
    /// </summary>
    public class SpeedRspCombActionInsertField : IRequest, IRspErrorInfo
    {
        /// <summary>
        /// 交易所唯一编号
        /// </summary>
        public string AccountID { get; set; }
        /// <summary>
        /// 组合方向
        /// </summary>
        public char CombDirection { get; set; }
        /// <summary>
        /// 组合本地报单编号
        /// </summary>
        public string CombOrderSysID { get; set; }
        /// <summary>
        /// 组合持仓查询返回持仓编号
        /// </summary>
        public string CombPositionID { get; set; }
        /// <summary>
        /// 策略id
        /// </summary>
        public string CombStrategyID { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }
        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 报单时间
        /// </summary>
        public int InsertTime { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }
        /// <summary>
        /// 报单状态
        /// </summary>
        public char OrderStatus { get; set; }
        /// <summary>
        /// 报单量
        /// </summary>
        public double OrderVolume { get; set; }
        /// <summary>
        /// 客户端请求ID
        /// </summary>
        public int RequestID { get; set; }
    }
}
