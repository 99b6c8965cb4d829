#region Using Directives

using Prironor.DataModel.BusinessFrame;

#endregion

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Response to an order insert request. It carries both the identifiers (OrderRef, SessionID,
    /// OrderSysID, BrokerOrderID) and the order's price, volume and flags, so a listener can match
    /// it to its request by RequestID and check the outcome through ErrorNo and ErrorInfo. The
    /// class only holds data: it checks no values and sets no defaults, so unset strings are null
    /// and numbers and chars are zero.
    /// </summary>
    public class SpeedRspOrderInsertField : IRspErrorInfo, IRequest
    {
        /// <summary>
        /// 资金帐户代码
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 经纪公司报单编号
        /// </summary>
        public string BrokerOrderID { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char Direction { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 报单提交时间
        /// </summary>
        public int InsertTime { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 最小成交量
        /// </summary>
        public double MinVolume { get; set; }

        /// <summary>
        /// 开平标志
        /// </summary>
        public char OffsetFlag { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double OrderCommand { get; set; }

        /// <summary>
        /// 报单价格
        /// </summary>
        public double OrderPrice { get; set; }

        /// <summary>
        /// 报单引用
        /// </summary>
        public string OrderRef { get; set; }

        /// <summary>
        /// 报单状态
        /// </summary>
        public char OrderStatus { get; set; }

        /// <summary>
        /// 报单编号
        /// </summary>
        public string OrderSysID { get; set; }

        /// <summary>
        /// 报单数量
        /// </summary>
        public double OrderVolume { get; set; }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionID { get; set; }

        /// <summary>
        /// SpringPrice has no comment and its meaning is not set anywhere here. Like OrderPrice it
        /// is a double, so readers should not compare it with exact equality.
        /// </summary>
        public double SpringPrice { get; set; }

        /// <summary>
        /// 互换单标志
        /// </summary>
        public char SwapOrderFlag { get; set; }


        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
    }
}
