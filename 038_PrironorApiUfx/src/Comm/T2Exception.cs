/*
 * Exception that carries a numeric error code alongside its message, thrown by T2ESBMessage when a
 * native call returns nonzero.
 */
using System;
namespace Prironor.Api.Ufx.Comm
{
	public class T2Exception : Exception
	{
		private int errorNo;
	    public int ErrorNo
		{
			get { return errorNo; }
			set { errorNo = value; }
		}

		private string errorInfo;
		public string ErrorInfo
		{
			get { return errorInfo; }
			set { errorInfo = value; }
		}

		public T2Exception(int errNo, string errInfo)
			: base(errInfo)
		{
			this.errorNo = errNo;
			this.errorInfo = errInfo;
		}

		public T2Exception(int errNo, string errInfo, Exception innerException)
			: base(errInfo, innerException)
		{
			this.errorNo = errNo;
			this.errorInfo = errInfo;
		}

		/// <summary>
		/// For example, code -3 with info "x" formats as "[-3]x".
		/// </summary>
		public string ToShortString()
		{
			return string.Format("[{0}]{1}", this.ErrorNo, this.ErrorInfo);
		}
	}
}
