/*
 * Pairs a request id with an operator number for a risk warning information request; both
 * properties read and write their fields directly, and unset values stay 0 and null.
 */
namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 风险预警信息请求
    /// </summary>
    public class ReqRiskWarnningInfo
    {
        #region --私有变量--
        private int _requestId;
        private string _operatorNo;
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
        /// 场内操作员代码
        /// </summary>
        public string OperatorNo
		{
		    get {
		        return _operatorNo;
		    }
			set {
			    _operatorNo = value;
			}
		}

		#endregion
    }
}
