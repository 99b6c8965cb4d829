/*
 * Carries a strategy information request: request id, trader, product account and combination
 * strings, plus a request count and a position string. The properties are plain pass-through
 * accessors with no checks, so the ints read as 0 and the strings as null until assigned.
 */
namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 策略信息请求
    /// </summary>
    public class ReqStrategyInfo
    {
        #region --私有变量--
        private int _requestId;
        private string _traderId;
        private string _prodAccount;
        private string _combiNo;
        /// <summary>
        /// Not validated: zero or negative counts are stored as given.
        /// </summary>
        private int _requestNum;
        /// <summary>
        /// Has the same shape as the pair in ReqQuoteQry, and as there, the class only holds the
        /// value.
        /// </summary>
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
        /// 交易员ID
        /// </summary>
        public string TraderId
		{
		    get {
		        return _traderId;
		    }
			set {
			    _traderId = value;
			}
		}

        /// <summary>
        /// 法人账户
        /// </summary>
        public string ProdAccount
		{
		    get {
		        return _prodAccount;
		    }
			set {
			    _prodAccount = value;
			}
		}

        /// <summary>
        /// 组合编码
        /// </summary>
        public string CombiNo
		{
		    get {
		        return _combiNo;
		    }
			set {
			    _combiNo = value;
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
			set {
			    _positionStr = value;
			}
		}

		#endregion
    }
}
