/*
 * Holds the parameters of a quote query as a mutable property bag: request id, query and sort
 * direction chars, a quote number, and account, exchange, contract and status filters, plus a
 * request count and a position string. Each property passes straight through to one private field
 * without validation, and unset members keep their defaults of 0, '\0' or null.
 */
namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 报价查询请求
    /// </summary>
    public class ReqQuoteQry
    {
        #region --私有变量--
        private int _requestId;
        /// <summary>
        /// Both direction fields are single chars that default to '\0'; the class does not limit
        /// them to particular codes.
        /// </summary>
        private char _queryDirection;
        private char _sortDirection;
        /// <summary>
        /// An int that reads as 0 when not assigned.
        /// </summary>
        private int _quoteNo;
        private string _futuresAccount;
        private string _exchangeType;
        private string _code;
        private string _enQuoteStatus;
        /// <summary>
        /// RequestNum and PositionStr appear together here and in ReqStrategyInfo; this class only
        /// stores them and applies no logic to either.
        /// </summary>
        private int _requestNum;
        private string _positionStr;
        #endregion

		#region --公开成员--

        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID
		{
		    get {
		        return _requestId;
		    }
			set {
			    _requestId = value;
			}
		}

        /// <summary>
        /// 查询方向
        /// </summary>
        public char QueryDirection
		{
		    get {
		        return _queryDirection;
		    }
			set {
			    _queryDirection = value;
			}
		}

        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection
		{
		    get {
		        return _sortDirection;
		    }
			set {
			    _sortDirection = value;
			}
		}

        /// <summary>
        /// 报价序号
        /// </summary>
        public int QuoteNo
		{
		    get {
		        return _quoteNo;
		    }
			set {
			    _quoteNo = value;
			}
		}

        /// <summary>
        /// 主账号
        /// </summary>
        public string FuturesAccount
		{
		    get {
		        return _futuresAccount;
		    }
			set {
			    _futuresAccount = value;
			}
		}

        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType
		{
		    get {
		        return _exchangeType;
		    }
			set {
			    _exchangeType = value;
			}
		}

        /// <summary>
        /// 合约标识
        /// </summary>
        public string Code
		{
		    get {
		        return _code;
		    }
			set {
			    _code = value;
			}
		}

        /// <summary>
        /// 报价状态
        /// </summary>
        public string EnQuoteStatus
		{
		    get {
		        return _enQuoteStatus;
		    }
			set {
			    _enQuoteStatus = value;
			}
		}

        /// <summary>
        /// RequestNum
        /// </summary>
        public int RequestNum
		{
		    get {
		        return _requestNum;
		    }
			set {
			    _requestNum = value;
			}
		}

        /// <summary>
        /// 定位符
        /// </summary>
        public string PositionStr
		{
		    get {
		        return _positionStr;
		    }
			// Null or empty strings are stored as given.
			set {
			    _positionStr = value;
			}
		}

		#endregion
    }
}
