/*
 * Holds one option quote as display strings and brushes for WPF binding, and raises
 * PropertyChanged only when a property's value actually changes. UpdateSnapshot formats price and
 * volume fields from a QuoteSnapshot using the market's price precision. UpdateIndicatorData
 * formats the Greeks, theoretical price, time value and implied volatility from the same snapshot
 * type. The ToEmpty methods overwrite those fields with a caller-supplied placeholder, and two
 * flags let a repeated clear with the same placeholder be skipped until fresh data arrives. The
 * numeric total setters also refresh companion Str* text through
 * QuoteUtil.ConvertToChineseUnitNumber.
 */
using System.ComponentModel;
using QUABERIX.Common.Models;
using System.Windows;
using System.Windows.Media;
using HSUCF.WPF.Core;


namespace QUABERIX.Component.Quote
{
    public partial class OptionVM : ViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Initial value of most string properties, so a bound view shows "--" before the first
        /// snapshot arrives.
        /// </summary>
        internal static string NullDisplayString = "--";
        /// <summary>
        /// Decimal places for prices; UpdateSnapshot overwrites it on every call, falling back to 2
        /// when the snapshot has no MarketInfo.
        /// </summary>
        private int PricePrecision = 2;

        #region field
        //理论价格
        private string _TheoreticPrice;
        public string TheoreticPrice
        {
            get { return _TheoreticPrice; }
            set
            {
                // Returning on an equal value keeps bindings from refreshing for no change; every
                // setter below that calls Notify uses the same guard.
                if (_TheoreticPrice == value)
                {
                    return;
                }
                _TheoreticPrice = value;
                Notify("TheoreticPrice");
            }
        }

        /// <summary>
        /// Decimal places for the indicator strings; UpdateIndicatorData sets it to 4 when
        /// MarketInfo is missing, otherwise to the market's price precision.
        /// </summary>
        private int indicatorPrecision = 4;

        //时间价值
        private string _TimePrice;
        public string TimePrice
        {
            get { return _TimePrice; }
            set
            {
                if (_TimePrice == value)
                {
                    return;
                }
                _TimePrice = value;
                Notify("TimePrice");
            }
        }

        //Theta
        private string _Theta;
        public string Theta
        {
            get { return _Theta; }
            set
            {
                if (_Theta == value)
                {
                    return;
                }
                _Theta = value;
                Notify("Theta");
            }
        }

        //最新价颜色
        private Brush _LastPriceBrush;
        public Brush LastPriceBrush
        {
            get { return _LastPriceBrush; }
            set
            {
                if (_LastPriceBrush == value)
                {
                    return;
                }
                _LastPriceBrush = value;
                Notify("LastPriceBrush");
            }
        }

        //买价颜色
        private Brush _BuyPriceBrush;
        public Brush BuyPriceBrush
        {
            get { return _BuyPriceBrush; }
            set
            {
                if (_BuyPriceBrush == value)
                {
                    return;
                }
                _BuyPriceBrush = value;
                Notify("BuyPriceBrush");
            }
        }

        //卖价颜色
        private Brush _SellPriceBrush;
        public Brush SellPriceBrush
        {
            get { return _SellPriceBrush; }
            set
            {
                if (_SellPriceBrush == value)
                {
                    return;
                }
                _SellPriceBrush = value;
                Notify("SellPriceBrush");
            }
        }

        //隐含波动率
        private string _ImpliedVolatility;
        public string ImpliedVolatility
        {
            get { return _ImpliedVolatility; }
            set
            {
                if (_ImpliedVolatility == value)
                {
                    return;
                }
                _ImpliedVolatility = value;
                Notify("ImpliedVolatility");
            }
        }

        //Rho
        private string _Rho;
        public string Rho
        {
            get { return _Rho; }
            set
            {
                if (_Rho == value)
                {
                    return;
                }
                _Rho = value;
                Notify("Rho");
            }
        }

        //Vega
        private string _Vega;
        public string Vega
        {
            get { return _Vega; }
            set
            {
                if (_Vega == value)
                {
                    return;
                }
                _Vega = value;
                Notify("Vega");
            }
        }

        //Gamma
        private string _Gamma;
        public string Gamma
        {
            get { return _Gamma; }
            set
            {
                if (_Gamma == value)
                {
                    return;
                }
                _Gamma = value;
                Notify("Gamma");
            }
        }

        //Delta
        private string _Delta;
        public string Delta
        {
            get { return _Delta; }
            set
            {
                if (_Delta == value)
                {
                    return;
                }
                _Delta = value;
                Notify("Delta");
            }
        }

        //商品代码
        private string _ProdCode = NullDisplayString;
        public string ProdCode
        {
            get { return _ProdCode; }
            set
            {
                if (_ProdCode == value)
                {
                    return;
                }
                _ProdCode = value;
                Notify("ProdCode");
            }
        }
        //市场代码
        private string _MarketCode;
        public string MarketCode
        {
            get { return _MarketCode; }
            set
            {
                // This setter never calls Notify, so a view bound to MarketCode is not told when
                // it changes.
                _MarketCode = value;
            }
        }

        //买价
        private string _BuyPrice = NullDisplayString;
        public string BuyPrice
        {
            get { return _BuyPrice; }
            set
            {
                if (_BuyPrice == value)
                {
                    return;
                }
                _BuyPrice = value;
                Notify("BuyPrice");
            }
        }

        //卖价
        private string _SellPrice = NullDisplayString;
        public string SellPrice
        {
            get { return _SellPrice; }
            set
            {
                if (_SellPrice == value)
                {
                    return;
                }
                _SellPrice = value;
                Notify("SellPrice");
            }
        }

        //涨跌幅
        private string _ChangePct = NullDisplayString;
        public string ChangePct
        {
            get { return _ChangePct; }
            set
            {
                if (_ChangePct == value)
                {
                    return;
                }
                _ChangePct = value;
                Notify("ChangePct");
            }
        }

        //涨跌额
        private string _Change = NullDisplayString;
        public string Change
        {
            get { return _Change; }
            set
            {
                if (_Change == value)
                {
                    return;
                }
                _Change = value;
                Notify("Change");
            }
        }

        //最新价
        private string _LastPrice = NullDisplayString;
        public string LastPrice
        {
            get { return _LastPrice; }
            set
            {
                if (_LastPrice == value)
                {
                    return;
                }
                _LastPrice = value;
                Notify("LastPrice");
            }
        }
        //涨跌幅算法基准价
        private decimal _ChangeBasePrice;
        /// <summary>
        /// Stored from the snapshot and raises notification, but nothing in this class formats or
        /// computes with it.
        /// </summary>
        public decimal ChangeBasePrice
        {
            get { return _ChangeBasePrice; }
            set
            {
                if (_ChangeBasePrice == value)
                {
                    return;
                }
                _ChangeBasePrice = value;
                Notify("ChangeBasePrice");
            }
        }



        private decimal _PreClose;
        //昨收
        public decimal PreClose
        {
            get { return _PreClose; }
            set
            {
                if (_PreClose == value)
                {
                    return;
                }
                _PreClose = value;
                Notify("PreClose");
            }
        }

        //总持仓市值
        private decimal _TotalAmount;
        public decimal TotalAmount
        {
            get { return _TotalAmount; }
            set
            {
                // The text is rebuilt before the equality check, so StrTotalAmount is rewritten
                // even when the amount is unchanged; after a clear has replaced it with the
                // placeholder, a snapshot carrying the same amount still restores the formatted
                // number.
                StrTotalAmount = QuoteUtil.ConvertToChineseUnitNumber(value);
                if (_TotalAmount == value)
                {
                    return;
                }
                _TotalAmount = value;
                Notify("TotalAmount");
            }
        }
        //总持仓市值
        private string _StrTotalAmount = NullDisplayString;
        public string StrTotalAmount
        {
            get { return _StrTotalAmount; }
            set
            {
                if (_StrTotalAmount == value)
                {
                    return;
                }
                _StrTotalAmount = value;
                Notify("StrTotalAmount");
            }
        }

        //总持仓量
        private long _Position;
        public long Position
        {
            get { return _Position; }
            set
            {
                // Same order as TotalAmount: StrPosition is refreshed before the unchanged-value
                // return, so it recovers from a placeholder even when Position stays the same.
                StrPosition = QuoteUtil.ConvertToChineseUnitNumber(value);
                if (_Position == value)
                {
                    return;
                }
                _Position = value;
                Notify("Position");
            }
        }

        //总持仓量
        private string _StrPosition = NullDisplayString;
        public string StrPosition
        {
            get { return _StrPosition; }
            set
            {
                if (_StrPosition == value)
                {
                    return;
                }
                _StrPosition = value;
                Notify("StrPosition");
            }
        }

        //成交额
        private long _AmountDelta;
        public long AmountDelta
        {
            get { return _AmountDelta; }
            set
            {
                // StrAmountDelta is likewise refreshed before the early return, so it always
                // reflects the latest value assigned here.
                StrAmountDelta = QuoteUtil.ConvertToChineseUnitNumber(value);
                if (_AmountDelta == value)
                {
                    return;
                }
                _AmountDelta = value;
                Notify("AmountDelta");
            }
        }

        //成交额
        private string _StrAmountDelta = NullDisplayString;
        public string StrAmountDelta
        {
            get { return _StrAmountDelta; }
            set
            {
                if (_StrAmountDelta == value)
                {
                    return;
                }
                _StrAmountDelta = value;
                Notify("StrAmountDelta");
            }
        }

        private bool _IsIndividualStock;
        public bool IsIndividualStock
        {
            get { return _IsIndividualStock; }
            set
            {
                if (_IsIndividualStock == value)
                {
                    return;
                }
                _IsIndividualStock = value;
                Notify("IsIndividualStock");
            }
        }
        #endregion

        /// <summary>
        /// True once UpdateDetailToEmpty has filled the price fields; lets a repeated clear with
        /// the same placeholder do nothing.
        /// </summary>
        private bool isDetailEmpty = false;
        //更新快照数据 snase_data
        public void UpdateSnapshot(QuoteSnapshot product)
        {
            // A null snapshot leaves every field and the empty flag as they were.
            if (product == null)
            {
                return;
            }
            // Cleared so that a later UpdateDetailToEmpty does the full fill again instead of
            // returning early.
            isDetailEmpty = false;

            this.MarketCode = product.MarketCode;
            // Example: MarketInfo.PricePrecision 3 formats prices to three decimals, and a
            // snapshot without MarketInfo falls back to 2.
            this.PricePrecision = product.MarketInfo == null ? 2 : product.MarketInfo.PricePrecision;

            LastPrice = QuoteUtil.PriceToStr(product.LastPrice, PricePrecision);
            BuyPrice = QuoteUtil.PriceToStr(product.BuyPrice, PricePrecision);
            SellPrice = QuoteUtil.PriceToStr(product.SellPrice, PricePrecision);
            // The change percentage always uses 2 decimals, whatever the market's price precision.
            ChangePct = QuoteUtil.PriceToStr(product.ChangePct, 2);
            Change = QuoteUtil.PriceToStr(product.Change, PricePrecision);
            // These two are kept as decimals rather than formatted text.
            PreClose = product.PreClose;
            ChangeBasePrice = product.ChangeBasePrice;
            // Assigning the three totals goes through their setters, which also produce the Str*
            // display text.
            TotalAmount = product.TotalAmount;
            Position = product.Position;
            AmountDelta = product.AmountDelta;
        }

        private bool isIndicatorEmpty = false;
        //更新指标数据 product_poll
        public void UpdateIndicatorData(QuoteSnapshot product)
        {
            // Cleared so that a later UpdateIndicatorDataToEmpty fills the indicator fields again.
            isIndicatorEmpty = false;
            // Indicators use the market's price precision when it is known. Example: precision 3
            // gives the format "F3", so a Delta of 0.53271 is shown as "0.533"; without MarketInfo
            // it would be "0.5327".
            indicatorPrecision = product.MarketInfo == null ? 4 : product.MarketInfo.PricePrecision;
            Theta = product.Theta.ToString("F" + indicatorPrecision);
            Gamma = product.Gamma.ToString("F" + indicatorPrecision);
            Vega = product.Vega.ToString("F" + indicatorPrecision);
            Rho = product.Rho.ToString("F" + indicatorPrecision);
            Delta = product.Delta.ToString("F" + indicatorPrecision);
            TheoreticPrice = product.TheoPrice.ToString("F" + indicatorPrecision);
            TimePrice = product.TimeValue.ToString("F" + indicatorPrecision);
            ImpliedVolatility = product.TheoIV.ToString("F" + indicatorPrecision);
        }

        //清空
        public void UpdateToEmpty(string fillString, Brush defaultBrush = null)
        {
            // Detail fields are cleared first, then indicators; each step has its own skip check,
            // so one can run while the other returns early.
            UpdateDetailToEmpty(fillString, defaultBrush);
            UpdateIndicatorDataToEmpty(fillString);
        }

        public void UpdateDetailToEmpty(string fillString, Brush defaultBrush = null)
        {
            // Skips only if the fields are already cleared and LastPrice still equals this
            // placeholder. A different fillString, or a LastPrice changed since, forces a full
            // refill. When it skips, defaultBrush is not applied either.
            if (isDetailEmpty && (fillString == LastPrice))
            {
                return;
            }
            isDetailEmpty = true;

            LastPrice = fillString;
            Change = fillString;
            ChangePct = fillString;
            SellPrice = fillString;
            BuyPrice = fillString;

            // A null brush keeps the current price colors; only a supplied brush resets all three.
            if (defaultBrush != null)
            {
                LastPriceBrush = defaultBrush;
                BuyPriceBrush = defaultBrush;
                SellPriceBrush = defaultBrush;
            }

            // Zeroing these runs their setters, which write converted zero text into the Str*
            // properties. The Str* assignments must come after these lines, or the placeholder
            // would be replaced by that text.
            AmountDelta = 0;
            TotalAmount = 0;
            Position = 0;
            StrAmountDelta = fillString;
            StrTotalAmount = fillString;
            StrPosition = fillString;
        }

        public void UpdateIndicatorDataToEmpty(string fillString)
        {
            // Same skip rule as the detail clear, with Theta as the field that shows whether this
            // placeholder is already in place.
            if (isIndicatorEmpty && (fillString == Theta))
            {
                return;
            }
            isIndicatorEmpty = true;
            Theta = fillString;
            Delta = fillString;
            Vega = fillString;
            Gamma = fillString;
            Rho = fillString;
            ImpliedVolatility = fillString;
            TheoreticPrice = fillString;
            TimePrice = fillString;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name; each setter passes its own property name as
        /// a literal, which must match the bound property for the view to refresh.
        /// </summary>
        protected void Notify(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

    }
}
