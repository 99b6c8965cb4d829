/*
 * Defines a futures-position record that extends Position with plain double and string properties,
 * each kept in its own private backing field and read or written with no checks or derived values.
 * Quantities, costs, realized profit and loss, average prices and frozen amounts are held as
 * separate buy-side and sell-side pairs, and nothing here nets one side against the other, so any
 * such arithmetic belongs to callers. Every accessor carries MethodImplOptions.NoInlining, so the
 * JIT keeps each get and set as a real method call instead of folding it into the caller.
 */
using Newtonsoft.Json;
namespace QUABERIX.Engine.BackTesting.Common
{

    /// <summary>
    /// Adds no behavior to Position and only widens it with the fields below, so code holding a
    /// Position reference must cast to reach them.
    /// </summary>
    public class FuturePosition : Position
    {
        /// <summary>
        /// Today and old amounts are stored apart for each side and the class never sums them, so
        /// any combined figure, such as 3 today plus 5 old giving 8, must be added up by the
        /// caller.
        /// </summary>
        private double _todayBuyAmount;
        public double TodayBuyAmount { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _todayBuyAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _todayBuyAmount = value; } }
        private double _todaySellAmount;
        public double TodaySellAmount { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _todaySellAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _todaySellAmount = value; } }
        private double _oldBuyAmount;
        public double OldBuyAmount { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _oldBuyAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _oldBuyAmount = value; } }
        private double _oldSellAmount;
        public double OldSellAmount { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _oldSellAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _oldSellAmount = value; } }
        /// <summary>
        /// A setter overwrites the stored cost rather than adding to it, so a new charge must be
        /// applied as read, add and write back, for example 1.5 stored plus 0.5 becomes 2.0 only
        /// through BuyTransactionCost += 0.5.
        /// </summary>
        private double _buyTransactionCost;
        public double BuyTransactionCost { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _buyTransactionCost; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _buyTransactionCost = value; } }
        private double _sellTransactionCost;
        /// <summary>
        /// This property's name starts with a lowercase letter, unlike its buy-side partner, so
        /// reflection, data binding or any lookup by name must use the spelling sellTransactionCost
        /// exactly.
        /// </summary>
        public double sellTransactionCost { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _sellTransactionCost; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _sellTransactionCost = value; } }
        private double _buyRealizedPnl;
        public double BuyRealizedPnl { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _buyRealizedPnl; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _buyRealizedPnl = value; } }
        private double _sellRealizedPnl;
        public double SellRealizedPnl { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _sellRealizedPnl; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _sellRealizedPnl = value; } }
        /// <summary>
        /// Average prices are stored, not derived: nothing here recomputes them when an amount
        /// changes, so whoever updates the amounts must also set these.
        /// </summary>
        private double _buyAvgPrice;
        public double BuyAvgPrice { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _buyAvgPrice; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _buyAvgPrice = value; } }
        private double _sellAvgPrice;
        public double SellAvgPrice { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _sellAvgPrice; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _sellAvgPrice = value; } }
        /// <summary>
        /// Setters accept any double, including negative values, NaN and infinity, so keeping
        /// margin and frozen amounts in range is left to the calling code.
        /// </summary>
        private double _holdMargin;
        public double HoldMargin { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _holdMargin; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _holdMargin = value; } }
        private double _buyFrozeAmount;
        public double BuyFrozeAmount { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _buyFrozeAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _buyFrozeAmount = value; } }
        private double _sellFrozeAmount;
        public double SellFrozeAmount { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _sellFrozeAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _sellFrozeAmount = value; } }
        /// <summary>
        /// The only reference-typed field; it stays null after construction until a caller assigns
        /// it, so readers should handle null.
        /// </summary>
        private string _positionType;
        public string PositionType { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _positionType; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _positionType = value; } }
        private double _lastPrice;
        public double LastPrice { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _lastPrice; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _lastPrice = value; } }
        /// <summary>
        /// The empty body means a new instance starts with every double at 0.0 and PositionType
        /// null, after whatever Position's parameterless constructor does has run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FuturePosition()
        {
        }//end construction
    }

}
