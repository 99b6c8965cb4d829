/*
 * Holds a reply that carries only a request ID plus an error code and text. Parser fills the error
 * pair from an IT2UnPacker, and RequestID keeps whatever was assigned through its setter, 0 by
 * default.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;
namespace Prironor.Api.Ufx.Response
{
    public class Rsp369807:IApiRsp
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp369807()
		{
		}

		private int requestID;
		/// <summary>
		/// 委托批号
		/// </summary>
		public int RequestID
		{
			get { return requestID; }
			set { requestID = value; }
		}
		private int errorNo;
		/// <summary>
		/// 错误代码
		/// </summary>
		public int ErrorNo
		{
			get { return errorNo; }
			set { errorNo = value; }
		}
		private string errorInfo;
		/// <summary>
		/// 错误描述
		/// </summary>
		public string ErrorInfo
		{
			get { return errorInfo; }
			set { errorInfo = value; }
		}

        /// <summary>
        /// Reads error_info and error_no by key, passing "" and 0 as the fallback values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorInfo = unPacker.GetStr("error_info", "");
			ErrorNo = unPacker.GetInt("error_no", 0);
		}
    }
}
