/*
 * Holds display data for an instrument's history-trade view: a header quote (name, code, price,
 * change) plus a collection of per-period trade rows. Each row carries the open, high, low and
 * close prices, change, amplitude, volume-style totals and turnover, along with a direction state
 * for each price. All values are passed in as ready-made strings, so formatting happens wherever
 * the view models are filled. Nearly every property reads and writes through the base class's
 * GetValue and SetValue, using a lambda that names the property itself.
 */
using HSUCF.WPF.Core;
using QUABERIX.Core;
using QUABERIX.Adapter.Information;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using QUABERIX.Adapter.Quote;


namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Header quote data for one instrument, plus the list of its historical trade rows.
    /// </summary>
    public class HistoryTradeViewModel : ViewModelBase
    {
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        public string ProCode
        {
            get { return GetValue(() => ProCode); }
            set { SetValue(() => ProCode, value); }
        }

        public bool IsIndividualStock
        {
            get { return GetValue(() => IsIndividualStock); }
            set { SetValue(() => IsIndividualStock, value); }
        }

        /// <summary>
        /// Price, Change and ChangePct are display strings; nothing here parses them or checks that
        /// they agree with each other.
        /// </summary>
        public string Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }

        public string Change
        {
            get { return GetValue(() => Change); }
            set { SetValue(() => Change, value); }
        }

        public string ChangePct
        {
            get { return GetValue(() => ChangePct); }
            set { SetValue(() => ChangePct, value); }
        }

        /// <summary>
        /// A plain public field rather than a GetValue/SetValue property, so its value lives
        /// outside the base-class store.
        /// </summary>
        public string MarketCode;
        /// <summary>
        /// Direction of the header quote, kept separate from the per-row states in
        /// HistoryTradeItem.
        /// </summary>
        public RiseDirection State
        {
            get { return GetValue(() => State); }
            set { SetValue(() => State, value); }
        }
        private ObservableCollection<HistoryTradeItem> _HistoryTradeItems;
        /// <summary>
        /// The setter only swaps the backing field and never calls SetValue. Adding to or clearing
        /// the existing collection raises CollectionChanged, but assigning a new collection does
        /// not go through the base class.
        /// </summary>
        public ObservableCollection<HistoryTradeItem> HistoryTradeItems
        {
            get { return _HistoryTradeItems; }
            set
            {
                _HistoryTradeItems = value;
            }
        }
        /// <summary>
        /// Creates the collection up front, so the list is empty rather than null until rows are
        /// added or the property is set.
        /// </summary>
        public HistoryTradeViewModel()
        {
            _HistoryTradeItems = new ObservableCollection<HistoryTradeItem>();
        }
    }
    /// <summary>
    /// One row of trade history; every figure is a preformatted string paired with RiseDirection
    /// values for the row and each price.
    /// </summary>
    public class HistoryTradeItem : ViewModelBase
    {
        public string TradeTime
        {
            get { return GetValue(() => TradeTime); }
            set { SetValue(() => TradeTime, value); }
        }
        public string OpenPrice
        {
            get { return GetValue(() => OpenPrice); }
            set { SetValue(() => OpenPrice, value); }
        }
        public string HighPrice
        {
            get { return GetValue(() => HighPrice); }
            set { SetValue(() => HighPrice, value); }
        }
        public string LowPrice
        {
            get { return GetValue(() => LowPrice); }
            set { SetValue(() => LowPrice, value); }
        }
        public string ClosePrice
        {
            get { return GetValue(() => ClosePrice); }
            set { SetValue(() => ClosePrice, value); }
        }
        public string Change
        {
            get { return GetValue(() => Change); }
            set { SetValue(() => Change, value); }
        }
        public string ChangePct
        {
            get { return GetValue(() => ChangePct); }
            set { SetValue(() => ChangePct, value); }
        }
        public string Amplitude
        {
            get { return GetValue(() => Amplitude); }
            set { SetValue(() => Amplitude, value); }
        }
        public string TotalBalance
        {
            get { return GetValue(() => TotalBalance); }
            set { SetValue(() => TotalBalance, value); }
        }
        public string TotalAmount
        {
            get { return GetValue(() => TotalAmount); }
            set { SetValue(() => TotalAmount, value); }
        }
        public string TurnoverRatio
        {
            get { return GetValue(() => TurnoverRatio); }
            set { SetValue(() => TurnoverRatio, value); }
        }
        /// <summary>
        /// TradeState describes the row as a whole, while the four properties below give a
        /// direction for open, high, low and close separately; nothing here derives them from the
        /// prices.
        /// </summary>
        public RiseDirection TradeState
        {
            get { return GetValue(() => TradeState); }
            set { SetValue(() => TradeState, value); }
        }
        public RiseDirection OpenPriceState
        {
            get { return GetValue(() => OpenPriceState); }
            set { SetValue(() => OpenPriceState, value); }
        }
        public RiseDirection HighPriceState
        {
            get { return GetValue(() => HighPriceState); }
            set { SetValue(() => HighPriceState, value); }
        }
        public RiseDirection LowPriceState
        {
            get { return GetValue(() => LowPriceState); }
            set { SetValue(() => LowPriceState, value); }
        }
        public RiseDirection ClosePriceState
        {
            get { return GetValue(() => ClosePriceState); }
            set { SetValue(() => ClosePriceState, value); }
        }
    }
}
