/*
 * Turns K-line records into rows of display cells for a history trade table, each cell a
 * CommonHistoryTradeVM holding text, an alignment and, for data rows, a brush. InitTitle builds
 * the header row and stores its cell count in _columnCount. GetHistoryTradeByKline builds a new
 * data row, UpdateDataByKline rewrites an existing row in place, and GetCurrentTrade builds a
 * placeholder row. The last two read _columnCount, so InitTitle must run first on the same
 * instance. GetBrush colors values against a base value, and TradePeriod picks how the first
 * cell's time is written.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;


namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Default provider, whose header and data rows have eleven cells; ProviderType reports Normal,
    /// and subclasses override the row-building methods to change the column set.
    /// </summary>
    public class BaseHistoryTradeProvider : ViewModelBase, IHistoryTradeProvider
    {
        /// <summary>
        /// Decimal places passed to QuoteUtil.ToString for the open, high, low, close and change
        /// cells; it stays 0 until set.
        /// </summary>
        private int _pricePrecision;

        /// <summary>
        /// Read only by GetTradeTimeByKLinePeriod to choose a time format.
        /// </summary>
        private KLinePeriod _tradePeriod;

        /// <summary>
        /// 列数
        /// </summary>
		protected int _columnCount;


        public int PricePrecision
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._pricePrecision;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._pricePrecision = value;
            }
        }

        public KLinePeriod TradePeriod
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this._tradePeriod;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this._tradePeriod = value;
            }
        }

        /// <summary>
        /// 成交总量的背景颜色
        /// </summary>
        public SolidColorBrush BalanceBrush
        {
            get => this.GetValue(() => this.BalanceBrush);
            set => this.SetValue(() => this.BalanceBrush, value);
        }

        /// <summary>
        /// 值为0或者其它时文本的背景颜色
        /// </summary>
        public SolidColorBrush ValueNormalBrush
        {
            get => this.GetValue(() => this.ValueNormalBrush);
            set => this.SetValue(() => this.ValueNormalBrush, value);
        }

        /// <summary>
        /// 值上涨或大于某值时文本的背景颜色
        /// </summary>
        public SolidColorBrush ValueUpBrush
        {
            get => this.GetValue(() => this.ValueUpBrush);
            set => this.SetValue(() => this.ValueUpBrush, value);
        }

        /// <summary>
        /// 修改下跌或小于某值时文本的背景颜色
        /// </summary>
        public SolidColorBrush ValueDownBrush
        {
            get => this.GetValue(() => this.ValueDownBrush);
            set => this.SetValue(() => this.ValueDownBrush, value);
        }

        /// <summary>
        /// 显示默认值
        /// </summary>
        public string NullDisplayString
        {
            get => this.GetValue(() => this.NullDisplayString);
            set => this.SetValue(() => this.NullDisplayString, value);
        }

        /// <summary>
        /// 行情类型
        /// </summary>
        public virtual HistoryTradeProviderType ProviderType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Subclasses override this to identify themselves; BondHistoryTradeProvider
                // returns Bond.
                return HistoryTradeProviderType.Normal;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BaseHistoryTradeProvider()
        {
            // Daily periods are the default, so rows show a date with a weekday until TradePeriod
            // is changed.
            this._tradePeriod = KLinePeriod.Day;
        }

        /// <summary>
        /// Builds a new row in a fixed order: time, open, high, low, close, change, change percent,
        /// high-low range percent, Balance, Amount and TurnoverRatio. The order must match
        /// InitTitle and the indexes used in UpdateDataByKline. Only the time cell is left-aligned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ObservableCollection<CommonHistoryTradeVM> GetHistoryTradeByKline(KLineInfo kLineInfo)
        {
            ObservableCollection<CommonHistoryTradeVM> observableCollection = new ObservableCollection<CommonHistoryTradeVM>();
            observableCollection.Add(new CommonHistoryTradeVM(GetTradeTimeByKLinePeriod(kLineInfo.DateTime), ValueNormalBrush, System.Windows.HorizontalAlignment.Left));
            // Each price is compared with the previous close: above it gets ValueUpBrush, below it
            // ValueDownBrush and equal ValueNormalBrush.
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ToString(kLineInfo.OpenPrice, PricePrecision), GetBrush(kLineInfo.OpenPrice, kLineInfo.PreClosePrice), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ToString(kLineInfo.HighPrice, PricePrecision), GetBrush(kLineInfo.HighPrice, kLineInfo.PreClosePrice), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ToString(kLineInfo.LowPrice, PricePrecision), GetBrush(kLineInfo.LowPrice, kLineInfo.PreClosePrice), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ToString(kLineInfo.ClosePrice, PricePrecision), GetBrush(kLineInfo.ClosePrice, kLineInfo.PreClosePrice), System.Windows.HorizontalAlignment.Right));
            // Change is close minus previous close, and its brush compares it with zero; for
            // example, close 10.5 and previous close 10 give 0.5, which is colored up.
            decimal change = kLineInfo.ClosePrice - kLineInfo.PreClosePrice;
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ToString(change, PricePrecision), GetBrush(change, 0m), System.Windows.HorizontalAlignment.Right));
            // Both percentages divide by the previous close, so when it is zero each cell shows
            // NullDisplayString instead and the row keeps eleven cells.
            if (kLineInfo.PreClosePrice != 0m)
            {
                // Example: a change of 0.5 on a previous close of 10 gives 0.5 * 100 / 10 = 5.
                decimal changePct = change * 100m / kLineInfo.PreClosePrice;
                observableCollection.Add(new CommonHistoryTradeVM(changePct.ToString(StringTable.Get(6006)), GetBrush(change, 0m), System.Windows.HorizontalAlignment.Right));
                // Example: high 10.8, low 9.9 and previous close 10 give 0.9 * 100 / 10 = 9; this
                // cell always uses the normal brush.
                decimal rangePct = (kLineInfo.HighPrice - kLineInfo.LowPrice) * 100m / kLineInfo.PreClosePrice;
                observableCollection.Add(new CommonHistoryTradeVM(rangePct.ToString(StringTable.Get(6006)), ValueNormalBrush, System.Windows.HorizontalAlignment.Right));
            }
            else
            {
                observableCollection.Add(new CommonHistoryTradeVM(NullDisplayString, ValueNormalBrush, System.Windows.HorizontalAlignment.Right));
                observableCollection.Add(new CommonHistoryTradeVM(NullDisplayString, ValueNormalBrush, System.Windows.HorizontalAlignment.Right));
            }
            // Balance and Amount are formatted by QuoteUtil.ConvertToChineseUnitNumber and share
            // BalanceBrush.
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ConvertToChineseUnitNumber(kLineInfo.Balance), BalanceBrush, System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ConvertToChineseUnitNumber(kLineInfo.Amount), BalanceBrush, System.Windows.HorizontalAlignment.Right));
            // TurnoverRatio is formatted as stored, with no multiplication by 100, unlike the two
            // computed percentages above.
            observableCollection.Add(new CommonHistoryTradeVM(kLineInfo.TurnoverRatio.ToString(StringTable.Get(6006)), ValueNormalBrush, System.Windows.HorizontalAlignment.Right));
            return observableCollection;
        }
        /// <summary>
        /// Builds the header row: one left-aligned cell followed by ten right-aligned ones, made
        /// without a brush argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ObservableCollection<CommonHistoryTradeVM> InitTitle()
        {
            ObservableCollection<CommonHistoryTradeVM> observableCollection = new ObservableCollection<CommonHistoryTradeVM>();
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(39822), System.Windows.HorizontalAlignment.Left));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(36916), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(36924), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(36958), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(53740), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(36908), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(33192), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(53748), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(36940), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(44998), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(53758), System.Windows.HorizontalAlignment.Right));
            // This must come after the last Add, because UpdateDataByKline and GetCurrentTrade
            // size their rows from this count.
            _columnCount = observableCollection.Count;
            return observableCollection;
        }
        /// <summary>
        /// Rewrites the cells of an existing row instead of replacing them, so the cell objects
        /// already in the collection are kept. Nothing happens when historyTrades is null or its
        /// count differs from _columnCount.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void UpdateDataByKline(KLineInfo kLineInfo, ObservableCollection<CommonHistoryTradeVM> historyTrades)
        {
            int? cellCount = historyTrades?.Count;
            int columnCount = _columnCount;
            // A null row gives a null count, and GetValueOrDefault turns that into 0, so HasValue
            // is checked too; otherwise a null row could match a column count of 0.
            if (cellCount.GetValueOrDefault() == columnCount && cellCount.HasValue)
            {
                // The time cell gets only a new Value and keeps its brush, while the other cells
                // get new text and a new brush together.
                historyTrades[0].Value = GetTradeTimeByKLinePeriod(kLineInfo.DateTime);
                historyTrades[1].Update(QuoteUtil.ToString(kLineInfo.OpenPrice, PricePrecision), GetBrush(kLineInfo.OpenPrice, kLineInfo.PreClosePrice));
                historyTrades[2].Update(QuoteUtil.ToString(kLineInfo.HighPrice, PricePrecision), GetBrush(kLineInfo.HighPrice, kLineInfo.PreClosePrice));
                historyTrades[3].Update(QuoteUtil.ToString(kLineInfo.LowPrice, PricePrecision), GetBrush(kLineInfo.LowPrice, kLineInfo.PreClosePrice));
                historyTrades[4].Update(QuoteUtil.ToString(kLineInfo.ClosePrice, PricePrecision), GetBrush(kLineInfo.ClosePrice, kLineInfo.PreClosePrice));
                decimal change = kLineInfo.ClosePrice - kLineInfo.PreClosePrice;
                historyTrades[5].Update(QuoteUtil.ToString(change, PricePrecision), GetBrush(change, 0m));
                // Same zero guard on the previous close as in GetHistoryTradeByKline, so the
                // percentage cells never divide by zero.
                if (kLineInfo.PreClosePrice != 0m)
                {
                    decimal changePct = change * 100m / kLineInfo.PreClosePrice;
                    historyTrades[6].Update(changePct.ToString(StringTable.Get(6006)), GetBrush(change, 0m));
                    decimal rangePct = (kLineInfo.HighPrice - kLineInfo.LowPrice) * 100m / kLineInfo.PreClosePrice;
                    historyTrades[7].Update(rangePct.ToString(StringTable.Get(6006)), ValueNormalBrush);
                }
                else
                {
                    historyTrades[6].Update(NullDisplayString, ValueNormalBrush);
                    historyTrades[7].Update(NullDisplayString, ValueNormalBrush);
                }
                historyTrades[8].Update(QuoteUtil.ConvertToChineseUnitNumber(kLineInfo.Balance), BalanceBrush);
                historyTrades[9].Update(QuoteUtil.ConvertToChineseUnitNumber(kLineInfo.Amount), BalanceBrush);
                historyTrades[10].Update(kLineInfo.TurnoverRatio.ToString(StringTable.Get(6006)), ValueNormalBrush);
            }
        }

        /// <summary>
        /// Builds a row for a time that has no K-line data: the formatted time followed by
        /// _columnCount - 1 cells of NullDisplayString, which is eleven cells after the base
        /// InitTitle. If InitTitle has not run, _columnCount is 0 and only the time cell is
        /// returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual ObservableCollection<CommonHistoryTradeVM> GetCurrentTrade(DateTime dateTime)
        {
            ObservableCollection<CommonHistoryTradeVM> observableCollection = new ObservableCollection<CommonHistoryTradeVM>();
            observableCollection.Add(new CommonHistoryTradeVM(GetTradeTimeByKLinePeriod(dateTime), ValueNormalBrush, System.Windows.HorizontalAlignment.Left));
            for (int i = 1; i < _columnCount; i++)
            {
                observableCollection.Add(new CommonHistoryTradeVM(NullDisplayString, ValueNormalBrush, System.Windows.HorizontalAlignment.Right));
            }
            return observableCollection;
        }

        /// <summary>
        /// 转换时间
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string GetTradeTimeByKLinePeriod(DateTime dateTime)
        {
            // Any period not named in the switch leaves the result empty.
            string result = string.Empty;
            switch (TradePeriod)
            {
                case KLinePeriod.Day:
                case KLinePeriod.Week:
                case KLinePeriod.Month:
                case KLinePeriod.Year:
                    // Daily and longer periods give the date in one string-table pattern, then a
                    // string-table separator, then the weekday text from GetDayOfWeek.
                    result = dateTime.ToString(StringTable.Get(38028)) + StringTable.Get(5890) + GetDayOfWeek(dateTime.DayOfWeek);
                    break;
                case KLinePeriod.Minute1:
                case KLinePeriod.Minute5:
                case KLinePeriod.Minute10:
                case KLinePeriod.Minute15:
                case KLinePeriod.Minute30:
                case KLinePeriod.Minute60:
                case KLinePeriod.Minute120:
                case KLinePeriod.Minute240:
                case KLinePeriod.Minute3:
                    // Minute periods use a single string-table pattern with no weekday.
                    result = dateTime.ToString(StringTable.Get(53770)) ?? "";
                    break;
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected string GetDayOfWeek(DayOfWeek dayOfWeek)
        {
            // Each weekday maps to its own string-table entry; a value outside the enum falls back
            // to its ToString text.
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return StringTable.Get(53806);
                case DayOfWeek.Monday:
                    return StringTable.Get(314);
                case DayOfWeek.Tuesday:
                    return StringTable.Get(320);
                case DayOfWeek.Wednesday:
                    return StringTable.Get(326);
                case DayOfWeek.Thursday:
                    return StringTable.Get(332);
                case DayOfWeek.Friday:
                    return StringTable.Get(338);
                case DayOfWeek.Saturday:
                    return StringTable.Get(344);
                default:
                    return dayOfWeek.ToString();
            }
        }


        /// <summary>
        /// Three-way comparison with baseValue, where equal values, including both being zero, get
        /// ValueNormalBrush. Callers pass the previous close as baseValue for prices and 0 for
        /// changes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SolidColorBrush GetBrush(decimal value, decimal baseValue)
        {
            if (value > baseValue)
            {
                return ValueUpBrush;
            }
            if (value < baseValue)
            {
                return ValueDownBrush;
            }
            return ValueNormalBrush;
        }
    }

}
