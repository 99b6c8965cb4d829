/*
 * Plain data holder that pairs an account, exchange, instrument and order status with a request
 * number and an error code and text, with no logic of its own.
 */
#region Using Directives

using Prironor.DataModel.BusinessFrame;

#endregion

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Every member is an auto-property with no checks, so any field the producer leaves unset
    /// keeps its default: null for strings, 0 for ints and '\0' for chars.
    /// </summary>
    public class SpeedRspForQuoteInsertField : IRspErrorInfo, IRequest
    {
        ///<summary>
        /// 资金帐户代码 		/// 
        public string AccountID { get; set; }

        ///<summary>
        /// 交易所代码 		/// 
        public string ExchangeID { get; set; }

        ///<summary>
        /// 合约代码 		/// 
        public string InstrumentID { get; set; }

        ///<summary>
        /// 报单状态 		/// 
        public char OrderStatus { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        ///<summary>
        /// 错误代码 		/// 
        public int ErrorNo { get; set; }

        ///<summary>
        /// 错误信息 		/// 
        public string ErrorInfo { get; set; }
    }
}
