/*
 * Holds a reply about one entrust: its number, a one-character status, a reference and a session
 * number, plus the error pair. Parser copies these from a T2 unpacker into the properties.
 * Integers and strings get 0 and empty defaults, and the status gets a space. RequestID stays as
 * the caller set it.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using sI7MBTOsAKWEEWEiWC;
using A83qES85rpywKVsjn0;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338224 : IApiRsp
	{
		private int requestId;

		private int errorNo;

		private string errorInfo;

		private int entrustNo;

		/// <summary>
		/// A single character rather than a string, read with GetChar. It is the only char field in
		/// the three classes.
		/// </summary>
		private char entrustStatus;

		private string entrustReference;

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

		public int EntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustNo = value;
			}
		}

		public char EntrustStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustStatus;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustStatus = value;
			}
		}

		public string EntrustReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustReference;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustReference = value;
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
			// The entrust number comes from key 1262, which neither quote reply uses, and defaults
			// to 0.
			EntrustNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0);
			// A space is passed as the default argument. A caller that compares EntrustStatus
			// against a set of codes should decide how it treats a space.
			EntrustStatus = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1230), ' ');
			// The reference key 12952 is different from the buy and sell reference keys in
			// Rsp338219, so this reply reads a field of its own.
			EntrustReference = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(12952), "");
			SessionNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8662), 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp338224()
		{
			// Every response constructor in this document makes this same static call before
			// parsing.
			fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
