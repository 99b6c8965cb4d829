/*
 * Holds the parameters of one query request as five settable properties, each kept exactly as
 * assigned with no checks or derived values.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Request
{
	public class ReqjourQry
	{
		private int requestId;

		private string moneyType;

		/// <summary>
		/// QueryDirection is a single char that stays '\0' until set, and no particular codes are
		/// enforced.
		/// </summary>
		private char queryDirection;

		private string positionStr;

		/// <summary>
		/// RequestNum is an unchecked int, so zero or negative counts are stored as given. A new
		/// instance reports 0, and PositionStr starts as null.
		/// </summary>
		private int requestNum;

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

		public char QueryDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.queryDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.queryDirection = value;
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReqjourQry()
		{
		}
	}
}
