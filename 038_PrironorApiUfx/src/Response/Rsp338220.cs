/*
 * Holds a shorter reply with only a quote number, a quote reference and a session number next to
 * the error pair. Parser fills these five properties from a T2 unpacker in one pass. RequestID
 * keeps the value the caller assigned, because Parser never sets it.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using sI7MBTOsAKWEEWEiWC;
using A83qES85rpywKVsjn0;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338220 : IApiRsp
	{
		/// <summary>
		/// Set only through RequestID. Parser does not read it from the unpacker, so the caller has
		/// to assign it to match this reply to its request.
		/// </summary>
		private int requestId;

		private int errorNo;

		private string errorInfo;

		private int quoteNo;

		private string quoteReference;

		private int sessionNo;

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

		public int QuoteNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return quoteNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				quoteNo = value;
			}
		}

		public string QuoteReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return quoteReference;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				quoteReference = value;
			}
		}

		public int SessionNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sessionNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				sessionNo = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
			ErrorInfo = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
			// The keys 13488 and 13574 are the ones Rsp338219 uses for QuoteNo and QuoteReference,
			// so both classes read these values from fields of the same name.
			QuoteNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13488), 0);
			QuoteReference = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13574), "");
			// SessionNo uses the shared key 8662 with a default of 0.
			SessionNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8662), 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp338220()
		{
			// This is the same static call that the other response constructors in this document
			// make.
			fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
