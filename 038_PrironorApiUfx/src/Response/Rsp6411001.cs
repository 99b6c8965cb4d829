/*
 * Carries a short response with an error number, error text and two int amounts, filled by Parser
 * from an IT2UnPacker. Like the other response classes, each value is read with a key from
 * zgnUYztRHj2 and a default. RequestID and EnableAmount are not written by Parser.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp6411001 : IApiRsp
	{
		private int requestId;

		private int errorNo;

		private string errorInfo;

		/// <summary>
		/// Parser fills this field with GetInt and a default of 0.
		/// </summary>
		private int maxEntrustAmount;

		/// <summary>
		/// No line in Parser assigns this field, so it keeps its last set value, or 0 on a new
		/// instance.
		/// </summary>
		private int enableAmount;

		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				requestId = value;
			}
		}

		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return errorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				errorNo = value;
			}
		}

		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return errorInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				errorInfo = value;
			}
		}

		public int MaxEntrustAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return maxEntrustAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				maxEntrustAmount = value;
			}
		}

		public int EnableAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return enableAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				enableAmount = value;
			}
		}

		/// <summary>
		/// Reads three values and overwrites only ErrorNo, ErrorInfo and MaxEntrustAmount. Any
		/// earlier value of the other two properties stays in place.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
		{
			ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
			ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
			// A 0 here may come from the unpacker or from the default argument, and the property
			// alone cannot show which.
			MaxEntrustAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12912), 0);
		}
	}
}
