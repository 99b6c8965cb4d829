/*
 * Holds one position's stock code, available and held quantities, cost basis and last price as
 * settable overrides of PositionInfo. Each property carries a snake_case name through PyProperty.
 * The accessors are plain auto-properties; NoInlining only stops the JIT from inlining them and
 * adds no logic.
 */
using System.Runtime.CompilerServices;
using QUABERIX.Core.Python;

namespace QUABERIX.Engine.BackTesting.Fly
{
	public class FlyPositionInfo : PositionInfo
	{
		[PyProperty("stock_code")]
		public override string StockCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[PyProperty("enable_amount")]
		public override long EnableAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[PyProperty("hold_amount")]
		public override long HoldAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[PyProperty("cost_basis")]
		public override double CostBasis
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[PyProperty("last_price")]
		public override double LastPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
	}
}
