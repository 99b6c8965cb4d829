/*
 * Holds one executed trade for a backtest: order id, time, stock code, direction, quantity, price,
 * commission and tax. Every property is a settable override of TransactionInfo tagged with a
 * snake_case PyProperty name. The accessors are plain auto-properties; NoInlining only stops them
 * from being inlined.
 */
using System;
using System.Runtime.CompilerServices;
using QUABERIX.Core.Python;

namespace QUABERIX.Engine.BackTesting.Fly
{
	public class FlyTransactionInfo : TransactionInfo
	{
		[PyProperty("order_id")]
		public override string OrderId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Read as a .NET custom pattern, T and Z here are literal characters and fff is
		/// milliseconds, so the trailing Z does no time-zone conversion.
		/// </summary>
		[PyDateTime("yyyy-MM-ddTHH:mm:ss.fffZ")]
		[PyProperty("create_time")]
		public override DateTime CreateTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[PyProperty("stock_code")]
		public override string StockCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[PyProperty("business_direction")]
		public override string BusinessDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[PyProperty("business_amount")]
		public override long BusinessAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[PyProperty("business_price")]
		public override double BusinessPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[PyProperty("commission")]
		public override double Commission
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[PyProperty("tax_cost")]
		public override double TaxCost
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
	}
}
