/*
 * Identifies a futures-cash entry to cancel by fund account, password and an integer serial
 * number, alongside a request id; all four properties are direct field accessors with no checks.
 */
namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 期现撤销请求
    /// </summary>
    public class ReqSwapCancel
    {
        #region --私有变量--
        private int _requestId;
        private string _fundAccount;
        private string _password;
        /// <summary>
        /// Starts at 0 when not set, and the class does not check it against any existing serial
        /// number.
        /// </summary>
        private int _serialNo;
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
        /// 流水
        /// </summary>
        public int SerialNo
		{
		    get {
		        return _serialNo;
		    }
			set {
			    _serialNo = value;
			}
		}

		#endregion
    }
}
