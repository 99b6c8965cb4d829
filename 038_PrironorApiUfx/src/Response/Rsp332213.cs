/*
 * Holds one decoded reply with an error pair and three bank-related strings: a bank number, a bank
 * name and a bank account. Parser fetches each of them from the IT2UnPacker by key, calling GetStr
 * with "" as the default for all three bank values, and sets them through the properties. Parser
 * does not touch RequestID.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
	public class Rsp332213 : Prironor.Api.Ufx.T2Conn.IApiRsp
	{
		private int requestId;

		private int errorNo;

		private string errorInfo;

		/// <summary>
		/// A string here, whereas Rsp332200 reads the same key number 10418 into an int with
		/// GetInt; this class keeps the value as text, so no numeric conversion is applied.
		/// </summary>
		private string bankNo;

		private string bankName;

		private string bankAccount;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Keys 832 and 852 match those used for ErrorNo and ErrorInfo in Rsp331851 and
			// Rsp332200, so callers can check ErrorNo the same way across these classes.
			ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
			ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
			BankNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10418), "");
			BankName = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10436), "");
			BankAccount = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10458), "");
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Rsp332213()
		{
			// Only this static call runs here; the fields stay at null or 0 until Parser or a
			// setter assigns them.
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}

		public int RequestID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.requestId;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.requestId = value;
			}
		}

		public int ErrorNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.errorNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.errorNo = value;
			}
		}

		public string ErrorInfo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.errorInfo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.errorInfo = value;
			}
		}

		public string BankNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.bankNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.bankNo = value;
			}
		}

		public string BankName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.bankName;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.bankName = value;
			}
		}

		/// <summary>
		/// Parser reads this value last, from key number 10458, with "" passed as the default.
		/// </summary>
		public string BankAccount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.bankAccount;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.bankAccount = value;
			}
		}
	}
}
