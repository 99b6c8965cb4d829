/*
 * Carries a numeric error code alongside the message text; the text goes to Exception as its
 * Message and is also kept separately for ErrorInfo.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
namespace Alnonex.H5.SDK
{
	public class H5Exception : Exception
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public H5Exception(int errorNo, string errorInfo) : base(errorInfo)
		{
			this.errorNo = errorNo;
			this.errorInfo = errorInfo;
		}

		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.errorNo;
			}
		}

		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.errorInfo;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ToShortString()
		{
			// Formats the full type name, then the code and the text. For example, code 5 gives
			// "Alnonex.H5.SDK.H5Exception ErrorNo:5 ErrorInfo:...".
			return string.Format("{0} ErrorNo:{1} ErrorInfo:{2}", this.GetType().FullName, this.ErrorNo, this.ErrorInfo);
		}

		private int errorNo;

		private string errorInfo;
	}
}
