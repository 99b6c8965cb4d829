/*
 * Holds one decoded reply that carries an error pair plus an entrust number, a bank number, a
 * transfer direction character, an occasion string, an amount and a money type. Parser reads each
 * of these from the IT2UnPacker by a key built from a fixed number and assigns it through the
 * matching property. RequestID is not read and keeps whatever the caller sets.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Response
{
	public class Rsp332200 : Prironor.Api.Ufx.T2Conn.IApiRsp
	{
		private int requestId;

		private int errorNo;

		private string errorInfo;

		/// <summary>
		/// Read with GetInt, so it holds a whole number, and 0 is the default argument given to
		/// that call.
		/// </summary>
		private int entrustNo;

		private string entrustOccasion;

		private int bankNo;

		private char transferDirection;

		private double occurBalance;

		private string moneyType;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
			ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
			// Each getter is given a default argument that matches its type: 0 for the ints, ""
			// for the strings, '0' for the direction character and 0 for the amount.
			EntrustNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0);
			// Rsp332213 reads the same key number 10418 with GetStr into a string, but here GetInt
			// yields an int, so the two classes expose this value with different types.
			BankNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10418), 0);
			// The fallback is the character '0', not the number 0, so code that tests this
			// property must compare against characters; '0' is char code 48, not 0.
			TransferDirection = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10784), '0');
			EntrustOccasion = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10824), "");
			// OccurBalance is a double and is read with the floating getter, so any fractional part
			// the reply carries is kept; an amount of 1234.56 arrives as 1234.56.
			OccurBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(10860), 0);
			MoneyType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), "");
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Rsp332200()
		{
			// The constructor only makes this static call and sets no field, so every property
			// holds its type's default (0, null or '\0') until Parser or a setter assigns it.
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

		public int EntrustNo
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.entrustNo;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.entrustNo = value;
			}
		}

		public string EntrustOccasion
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.entrustOccasion;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.entrustOccasion = value;
			}
		}

		public int BankNo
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

		public char TransferDirection
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.transferDirection;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.transferDirection = value;
			}
		}

		public double OccurBalance
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.occurBalance;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.occurBalance = value;
			}
		}

		/// <summary>
		/// Read as text with GetStr, so no numeric conversion is applied to the money type.
		/// </summary>
		public string MoneyType
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.moneyType;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				this.moneyType = value;
			}
		}
	}
}
