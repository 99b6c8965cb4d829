/*
 * Holds a futures-cash request: request id, fund account and password, two single-char markers and
 * a requested balance. Each property stores and returns its field unchanged, with no validation,
 * so unset members read as 0, null, '\0' or 0.0.
 */
namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 期现请求
    /// </summary>
    public class ReqSwapAction
    {
        #region --私有变量--
        private int _requestId;
        private string _fundAccount;
        /// <summary>
        /// The password is kept as an ordinary string and handed back by the getter exactly as set.
        /// </summary>
        private string _password;
        private char _fuswapFlag;
        private char _fuswapType;
        /// <summary>
        /// A double, so balances carry binary floating-point rounding; negative values are not
        /// rejected.
        /// </summary>
        private double _askBalance;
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
        /// 客户账户
        /// </summary>
        public string FundAccount
		{
		    get {
		        return _fundAccount;
		    }
			set {
			    _fundAccount = value;
			}
		}

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
		{
		    get {
		        return _password;
		    }
			set {
			    _password = value;
			}
		}

        /// <summary>
        /// 期现标记
        /// </summary>
        public char FuswapFlag
		{
		    get {
		        return _fuswapFlag;
		    }
			set {
			    _fuswapFlag = value;
			}
		}

        /// <summary>
        /// 期现类型
        /// </summary>
        public char FuswapType
		{
		    get {
		        return _fuswapType;
		    }
			set {
			    _fuswapType = value;
			}
		}

        /// <summary>
        /// 要求对价余额
        /// </summary>
        public double AskBalance
		{
		    get {
		        return _askBalance;
		    }
			set {
			    _askBalance = value;
			}
		}

		#endregion
    }
}
