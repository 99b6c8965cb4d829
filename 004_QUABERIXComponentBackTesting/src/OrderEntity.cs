/*
 * Holds one order's fields for WPF binding: identifiers, stock name and code, times, trade and
 * order types, price, amounts, entrust number, state and a selection flag. No property has a
 * backing field of its own. Every read and write goes through the GetValue and SetValue members
 * inherited from HSUCF.WPF.Core.ViewModelBase, each given a lambda that names a property.
 */
using QUABERIX.Adapter.Quote;
using QUABERIX.Component.Quote;
using QUABERIX.Core;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// The class declares no fields; all stored values live behind the inherited GetValue and
    /// SetValue.
    /// </summary>
    public class OrderEntity : HSUCF.WPF.Core.ViewModelBase
    {


        public bool IsChecked
        {

            get { return GetValue(() => IsChecked); }
            set { SetValue(() => IsChecked, value); }

        }
        public string OrderID
        {

            get { return GetValue(() => OrderID); }
            set { SetValue(() => OrderID, value); }

        }
        public string StrategyID
        {

            get { return GetValue(() => StrategyID); }
            set { SetValue(() => StrategyID, value); }

        }
        public string StockName
        {

            get { return GetValue(() => StockName); }
            set { SetValue(() => StockName, value); }

        }
        public string StockCode
        {

            get { return GetValue(() => StockCode); }
            set { SetValue(() => StockCode, value); }

        }
        /// <summary>
        /// Times are kept as strings, so nothing here parses or checks their format when they are
        /// set.
        /// </summary>
        public string AttackTime
        {

            get { return GetValue(() => AttackTime); }
            set { SetValue(() => AttackTime, value); }

        }
        public string EntrustTime
        {

            get { return GetValue(() => AttackTime); }
            set { SetValue(() => AttackTime, value); }

        }
        /// <summary>
        /// Trade type, order type and order state are free text; no setter limits them to a fixed
        /// set of values.
        /// </summary>
        public string TradeType
        {

            get { return GetValue(() => TradeType); }
            set { SetValue(() => TradeType, value); }

        }
        public string OrderType
        {

            get { return GetValue(() => OrderType); }
            set { SetValue(() => OrderType, value); }

        }
        /// <summary>
        /// Decimal rather than double, so a price such as 10.15 is stored and read back without
        /// binary rounding.
        /// </summary>
        public decimal EntrustPrice
        {

            get { return GetValue(() => EntrustPrice); }
            set { SetValue(() => EntrustPrice, value); }

        }
        /// <summary>
        /// Amounts and the entrust number are plain int values, and the setters here apply no sign
        /// or range check.
        /// </summary>
        public int EntrustAmount
        {

            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }

        }
        public bool IsAuto
        {

            get { return GetValue(() => IsAuto); }
            set { SetValue(() => IsAuto, value); }

        }
        public bool IsActualQuotation
        {

            get { return GetValue(() => IsActualQuotation); }
            set { SetValue(() => IsActualQuotation, value); }

        }

        public int EntrustNo
        {

            get { return GetValue(() => EntrustNo); }
            set { SetValue(() => EntrustNo, value); }

        }      
        public int TradeAmount
        {

            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }

        }
        public string OrderState
        {

            get { return GetValue(() => OrderState); }
            set { SetValue(() => OrderState, value); }

        }    
    }
}
