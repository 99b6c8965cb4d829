using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
	/// <summary>
	/// Reports the account's statement-confirmation status in reply to a query or confirm request.
	/// </summary>
	public class SpeedRspBillConfirmField : IRequest, IRspErrorInfo
	{
		/// <summary>
		/// 客户账号
		/// </summary>
		private string _accountID;
		/// <summary>
		/// 账单确认状态
		/// </summary>
		private char _billConfirmStatus;
		/// <summary>
		/// 错误代码
		/// </summary>
		private int _errorNo;
		/// <summary>
		/// 请求Id
		/// </summary>
		private int _requestId;
		/// <summary>
		/// 错误信息
		/// </summary>
		private string _errorInfo;

		/// <summary>
		/// 客户账号
		/// </summary>
		public string AccountID
		{
			get
			{
				return _accountID;
			}
			set
			{
				_accountID = value;
			}
		}

		/// <summary>
		/// 账单确认状态
		/// </summary>
		public char BillConfirmStatus
		{
			// A single-char status code passed through unchecked. An unset record reads '\0',
			// which matches no real status, so compare against known codes explicitly.
			get
			{
				return _billConfirmStatus;
			}
			set
			{
				_billConfirmStatus = value;
			}
		}

		/// <summary>
		/// 错误代码
		/// </summary>
		public int ErrorNo
		{
			// Shared error shape with the other response records via IRspErrorInfo; read it before
			// BillConfirmStatus.
			get
			{
				return _errorNo;
			}
			set
			{
				_errorNo = value;
			}
		}

		/// <summary>
		/// 请求Id
		/// </summary>
		public int RequestID
		{
			// Matches this reply to its originating request; the value is set by the caller or the
			// back end and is never changed here.
			get
			{
				return _requestId;
			}
			set
			{
				_requestId = value;
			}
		}

		/// <summary>
		/// 错误信息
		/// </summary>
		public string ErrorInfo
		{
			get
			{
				return _errorInfo;
			}
			set
			{
				_errorInfo = value;
			}
		}
	}
}
