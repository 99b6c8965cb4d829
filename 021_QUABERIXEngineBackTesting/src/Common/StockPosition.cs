/*
 * Defines a stock-position record on top of Position with one amount, average price, today amount,
 * frozen amount and transaction cost, each a double in a private field behind a NoInlining
 * property that only stores and returns it.
 */
using Newtonsoft.Json;

namespace QUABERIX.Engine.BackTesting.Common
{

    /// <summary>
    /// Unlike the futures and options records there is no buy/sell split, so a single Amount and a
    /// single AvgPrice cover the whole holding.
    /// </summary>
    public class StockPosition : Position
    {
        private double _amount;
        public double Amount { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _amount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _amount = value; } }
        private double _avgPrice;
        public double AvgPrice { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _avgPrice; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _avgPrice = value; } }
        /// <summary>
        /// TodayAmount and FrozenAmount are stored independently of Amount; the class never adjusts
        /// one when another changes, and no setter rejects negative values.
        /// </summary>
        private double _todayAmount;
        public double TodayAmount { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _todayAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _todayAmount = value; } }
        private double _frozenAmount;
        public double FrozenAmount { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _frozenAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _frozenAmount = value; } }
        private double _transactionCost;
        public double TransactionCost { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _transactionCost; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _transactionCost = value; } }
        /// <summary>
        /// With the empty body every field starts at 0.0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StockPosition()
        {
        }//end construction
    }

}
