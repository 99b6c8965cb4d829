/*
 * Carries the parameters for one query request as plain settable properties. Each property is
 * backed by its own private field, with no checks, conversions or links between them, so a reader
 * gets back exactly the last values assigned, in whatever order they were set.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Request
{
	/// <summary>
	/// Every accessor in this class is marked NoInlining, so the JIT keeps each get and set as a
	/// real method call instead of folding it into the caller.
	/// </summary>
	public class ReqHisTransferQry
	{
		private int requestId;

		/// <summary>
		/// StartDate and EndDate are plain integers. Nothing here checks their format or that
		/// StartDate is not after EndDate, so any such rule rests with the code that fills or sends
		/// this object.
		/// </summary>
		private int startDate;

		private int endDate;

		private string bankNo;

		private string positionStr;

		private int requestNum;

		/// <summary>
		/// QueryType and SortDirection are single chars that stay '\0' until set, so an unset value
		/// differs from any printable code.
		/// </summary>
		private char queryType;

		private char sortDirection;

		private string bankAccount;

		private string moneyType;

		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.requestId = value;
			}
		}

		public int StartDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.startDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.startDate = value;
			}
		}

		public int EndDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.endDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.endDate = value;
			}
		}

		public string BankNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.bankNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.bankNo = value;
			}
		}

		public string PositionStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.positionStr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.positionStr = value;
			}
		}

		public int RequestNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestNum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.requestNum = value;
			}
		}

		public char QueryType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.queryType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.queryType = value;
			}
		}

		public char SortDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.sortDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.sortDirection = value;
			}
		}

		public string BankAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.bankAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.bankAccount = value;
			}
		}

		public string MoneyType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.moneyType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.moneyType = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReqHisTransferQry()
		{
		}
	}
}
