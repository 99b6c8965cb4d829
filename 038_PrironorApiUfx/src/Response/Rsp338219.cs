/*
 * Holds a reply that carries a quote number, separate buy and sell entrust numbers and references,
 * a session number and the error pair. The caller creates the object and then calls Parser with a
 * T2 unpacker, which copies each field into its property in one pass. Parser reads numbers with
 * GetInt and text with GetStr, passing 0 or an empty string as the default argument. Parser never
 * writes RequestID, so that value is whatever the caller assigned, which lets the caller tie this
 * reply to its request.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using sI7MBTOsAKWEEWEiWC;
using A83qES85rpywKVsjn0;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338219 : IApiRsp
	{
		/// <summary>
		/// Written only through the RequestID setter. Parser leaves it alone, so after parsing it
		/// still holds the caller's value, or 0 if nothing was assigned.
		/// </summary>
		private int requestId;

		private int errorNo;

		private string errorInfo;

		private int quoteNo;

		private int buyEntrustNo;

		private int sellEntrustNo;

		private string quoteReference;

		private int sessionNo;

		private string buyEntrustReference;

		private string sellEntrustReference;

		private string forquoteConfirmId;

		private string entrustOccasion;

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

		public int BuyEntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return buyEntrustNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				buyEntrustNo = value;
			}
		}

		public int SellEntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sellEntrustNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				sellEntrustNo = value;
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

		public string BuyEntrustReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return buyEntrustReference;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				buyEntrustReference = value;
			}
		}

		public string SellEntrustReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sellEntrustReference;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				sellEntrustReference = value;
			}
		}

		public string ForquoteConfirmId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return forquoteConfirmId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				forquoteConfirmId = value;
			}
		}

		public string EntrustOccasion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustOccasion;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustOccasion = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Each field name comes from a lookup by number. All three Parsers in this document
			// use 832 and 852 for the error pair and 8662 for the session number, so a change to
			// one of these keys has to be made in all three classes.
			ErrorNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
			ErrorInfo = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
			// Integer reads pass 0 as the default argument, so a 0 in QuoteNo or in either entrust
			// number looks the same as a value that was passed in as 0.
			QuoteNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13488), 0);
			BuyEntrustNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13508), 0);
			SellEntrustNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13540), 0);
			// String reads pass an empty string as the default argument. Code that checks these
			// references should handle an empty value.
			QuoteReference = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13574), "");
			SessionNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8662), 0);
			// The buy and sell references come from different keys (13608 and 13654), so each side
			// of the reply keeps its own reference.
			BuyEntrustReference = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13608), "");
			SellEntrustReference = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13654), "");
			ForquoteConfirmId = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(13702), "");
			EntrustOccasion = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10824), "");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp338219()
		{
			// Every response constructor in this document makes this same static call, and it runs
			// before Parser can be called on the new object.
			fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
