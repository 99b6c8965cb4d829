/*
 * Defines an options-position record on top of Position, with private backing fields behind public
 * properties and no logic beyond storing and returning values. Buy and sell sides each get their
 * own amount, frozen amount, transaction cost, realized profit and loss and average price, while
 * margin and premium are single figures for the whole holding. Unlike the futures record, amounts
 * are not split into today and old portions. All accessors are marked NoInlining, so each get or
 * set stays a separate call at run time.
 */
using Newtonsoft.Json;
namespace QUABERIX.Engine.BackTesting.Common
{
    /// <summary>
    /// 持仓
    /// </summary>

    public class OptionPosition : Position
    {
        /// <summary>
        /// One amount per side with no today/old split, so this record has no field for that
        /// distinction.
        /// </summary>
        private double _buyAmount;
        public double BuyAmount
        { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _buyAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _buyAmount = value; } }
        private double _sellAmount;
        public double SellAmount { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _sellAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _sellAmount = value; } }
        /// <summary>
        /// HoldMargin and HoldPremium are independent stored values; setting one never changes the
        /// other, and neither is recomputed from amounts or LastPrice.
        /// </summary>
        private double _holdMargin;
        public double HoldMargin { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _holdMargin; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _holdMargin = value; } }
        private double _holdPremium;
        public double HoldPremium { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _holdPremium; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _holdPremium = value; } }
        /// <summary>
        /// Frozen amounts are stored apart from BuyAmount and SellAmount and are never subtracted
        /// from them here, so any figure that combines them, such as 10 minus 4 giving 6, has to be
        /// computed outside this class.
        /// </summary>
        private double _buyFrozeAmount;
        public double BuyFrozeAmount
        { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _buyFrozeAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _buyFrozeAmount = value; } }
        private double _sellFrozeAmount;
        public double SellFrozeAmount
        { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _sellFrozeAmount; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _sellFrozeAmount = value; } }
        /// <summary>
        /// A set replaces the stored cost rather than adding to it, so accumulating a further
        /// charge means reading the old value first.
        /// </summary>
        private double _buyTransactionCost;
        public double BuyTransactionCost
        { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _buyTransactionCost; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _buyTransactionCost = value; } }
        private double _sellTransactionCost;
        public double SellTransactionCost
        { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _sellTransactionCost; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _sellTransactionCost = value; } }
        /// <summary>
        /// Realized profit and loss stay per side and are never netted here; a combined figure such
        /// as 12.5 plus -3.0 giving 9.5 must be summed by the caller.
        /// </summary>
        private double _buyRealizedPnl;
        public double BuyRealizedPnl { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _buyRealizedPnl; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _buyRealizedPnl = value; } }
        private double _sellRealizedPnl;
        public double SellRealizedPnl { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _sellRealizedPnl; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _sellRealizedPnl = value; } }
        /// <summary>
        /// Average prices are not updated when amounts change, so whoever changes an amount must
        /// also set these.
        /// </summary>
        private double _buyAvgPrice;
        public double BuyAvgPrice { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _buyAvgPrice; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _buyAvgPrice = value; } }
        private double _sellAvgPrice;
        public double SellAvgPrice { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _sellAvgPrice; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _sellAvgPrice = value; } }
        /// <summary>
        /// Stays null after construction until assigned, unlike the double fields, which start at
        /// 0.0.
        /// </summary>
        private string _positionType;
        public string PositionType { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _positionType; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _positionType = value; } }
        private double _lastPrice;
        public double LastPrice { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _lastPrice; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { _lastPrice = value; } }
        /// <summary>
        /// Empty constructor: a new instance relies on default field values and on whatever
        /// Position's parameterless constructor does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public OptionPosition()
        {
        }//end construction
    }

}
