/*
 * Bundles the fields of one lock request into plain settable properties, with no validation or
 * derived values.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Request
{
	public class ReqLockInsertField
	{
		private string exchangeId;

		private char lockType;

		/// <summary>
		/// Volume is stored as a double, so fractional and negative values are kept as given. No
		/// rounding or range check happens here, and an unset instance reports 0.0.
		/// </summary>
		private double orderVolume;

		private string underlyingInstrId;

		/// <summary>
		/// RequestID starts at 0 until set, and the class neither generates nor checks it.
		/// </summary>
		private int requestId;

		public string ExchangeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.exchangeId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.exchangeId = value;
			}
		}

		public char LockType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.lockType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.lockType = value;
			}
		}

		public double OrderVolume
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.orderVolume;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.orderVolume = value;
			}
		}

		public string UnderlyingInstrID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.underlyingInstrId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.underlyingInstrId = value;
			}
		}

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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReqLockInsertField()
		{
		}
	}
}
