using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
	/// <summary>
	/// Carries settlement statement text for one request. A long statement may arrive as several
	/// records, and joining them is left to the caller.
	/// </summary>
	public class SpeedRspQueryBillContentField : IRequest, IRspErrorInfo
	{
		/// <summary>
		/// 账单内容
		/// </summary>
		private string _billContent;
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
		/// 账单内容
		/// </summary>
		public string BillContent
		{
			// Stored as received, with no trimming or encoding change; null when the back end sent
			// no text.
			get
			{
				return _billContent;
			}
			set
			{
				_billContent = value;
			}
		}

		/// <summary>
		/// 错误代码
		/// </summary>
		public int ErrorNo
		{
			// Check this before reading BillContent; an error response may leave the content null.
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
