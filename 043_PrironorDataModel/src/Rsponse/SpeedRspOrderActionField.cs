#region Using Directives

using Prironor.DataModel.BusinessFrame;

#endregion

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Response to an order action (cancel) request. It names the order through OrderRef with
    /// SessionID, or through OrderSysID, and reports the result in ErrorNo and ErrorInfo.
    /// </summary>
    public class SpeedRspOrderActionField : IRequest, IRspErrorInfo
    {
        /// <summary>
        /// 资金帐户代码
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// InsertTime is an int, the same type as in the insert response.
        /// </summary>
        public int InsertTime { get; set; }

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
        /// 会话编号
        /// </summary>
        public int SessionID { get; set; }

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
