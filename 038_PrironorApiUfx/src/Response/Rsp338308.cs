/*
 * Holds the reply to request 338308. Parser copies an error number, an error text and a current
 * date-time string out of an unpacked T2 message into the matching properties. It leaves RequestID
 * for the caller to set.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338308 : IApiRsp
	{
		/// <summary>
		/// Parser never writes this field, so it stays 0 unless a caller assigns RequestID.
		/// </summary>
		private int _requestId;
		// p<int> requestId
		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _requestId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _requestId = value; }
		}

		private int _errorNo;
		// p<int> errorNo
		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _errorNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _errorNo = value; }
		}

		private string _errorInfo;
		// p<string> errorInfo
		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _errorInfo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _errorInfo = value; }
		}

		private string _currDatetime;
		// p<string> currDatetime
		public string CurrDatetime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _currDatetime; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _currDatetime = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Each getter gets the field name plus a second argument that matches its type: 0
			// here, and an empty string for the two text fields.
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			CurrDatetime = unPacker.GetStr("curr_datetime", "");
		}
	}
}
