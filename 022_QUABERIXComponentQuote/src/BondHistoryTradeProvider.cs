/*
 * Narrows the history trade row for bonds to eight cells: time, open, high, low, close, change,
 * change percent and Balance. It overrides the three row-building methods of
 * BaseHistoryTradeProvider and reuses that class's time formatting, brushes and GetBrush. Because
 * InitTitle here sets _columnCount to 8, the inherited GetCurrentTrade builds eight-cell
 * placeholder rows, and UpdateDataByKline accepts only eight-cell rows. The constructor adds
 * nothing, so TradePeriod starts at Day from the base constructor.
 */
using QUABERIX.Common.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class BondHistoryTradeProvider : BaseHistoryTradeProvider
    {
        public override HistoryTradeProviderType ProviderType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Callers can tell this provider from the base one, which reports Normal.
                return HistoryTradeProviderType.Bond;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BondHistoryTradeProvider()
        {
        }

        /// <summary>
        /// The first six cells match the base row. Range percent, Amount and TurnoverRatio are
        /// dropped, and Balance uses ValueNormalBrush instead of BalanceBrush.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ObservableCollection<CommonHistoryTradeVM> GetHistoryTradeByKline(KLineInfo kLineInfo)
        {
            ObservableCollection<CommonHistoryTradeVM> observableCollection = new ObservableCollection<CommonHistoryTradeVM>();
            observableCollection.Add(new CommonHistoryTradeVM(GetTradeTimeByKLinePeriod(kLineInfo.DateTime), ValueNormalBrush, System.Windows.HorizontalAlignment.Left));
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ToString(kLineInfo.OpenPrice, PricePrecision), GetBrush(kLineInfo.OpenPrice, kLineInfo.PreClosePrice), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ToString(kLineInfo.HighPrice, PricePrecision), GetBrush(kLineInfo.HighPrice, kLineInfo.PreClosePrice), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ToString(kLineInfo.LowPrice, PricePrecision), GetBrush(kLineInfo.LowPrice, kLineInfo.PreClosePrice), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ToString(kLineInfo.ClosePrice, PricePrecision), GetBrush(kLineInfo.ClosePrice, kLineInfo.PreClosePrice), System.Windows.HorizontalAlignment.Right));
            // Change from the previous close; for example, close 9.8 and previous close 10 give
            // -0.2, which is colored down when compared with zero.
            decimal num = kLineInfo.ClosePrice - kLineInfo.PreClosePrice;
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ToString(num, PricePrecision), GetBrush(num, 0m), System.Windows.HorizontalAlignment.Right));
            // With a zero previous close, a single NullDisplayString cell takes the percentage's
            // place, so the row still has eight cells.
            if (kLineInfo.PreClosePrice == 0m)
            {
                observableCollection.Add(new CommonHistoryTradeVM(NullDisplayString, ValueNormalBrush, System.Windows.HorizontalAlignment.Right));
            }
            else
            {
                // Here the brush compares the percentage itself with zero. It has the same sign as
                // the change when the previous close is positive; for example, -0.2 * 100 / 10 =
                // -2.
                decimal num2 = num * 100m / kLineInfo.PreClosePrice;
                observableCollection.Add(new CommonHistoryTradeVM(num2.ToString(StringTable.Get(6006)), GetBrush(num2, 0m), System.Windows.HorizontalAlignment.Right));
            }
            // Balance is formatted by QuoteUtil.ConvertToChineseUnitNumber, as in the base row.
            observableCollection.Add(new CommonHistoryTradeVM(QuoteUtil.ConvertToChineseUnitNumber(kLineInfo.Balance), ValueNormalBrush, System.Windows.HorizontalAlignment.Right));
            return observableCollection;
        }
        /// <summary>
        /// The first seven header cells use the same string-table entries as the base header, and
        /// the eighth uses a different one. The header has eight cells, so _columnCount becomes 8.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override ObservableCollection<CommonHistoryTradeVM> InitTitle()
        {
            ObservableCollection<CommonHistoryTradeVM> observableCollection = new ObservableCollection<CommonHistoryTradeVM>();
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(39822), System.Windows.HorizontalAlignment.Left));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(36916), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(36924), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(36958), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(53740), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(36908), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(33192), System.Windows.HorizontalAlignment.Right));
            observableCollection.Add(new CommonHistoryTradeVM(StringTable.Get(53812), System.Windows.HorizontalAlignment.Right));
            _columnCount = observableCollection.Count;
            return observableCollection;
        }
        /// <summary>
        /// In-place update for rows built by this class, writing indexes 0 to 7 in the same order
        /// as GetHistoryTradeByKline here. A null row, or a row whose count is not _columnCount, is
        /// left unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void UpdateDataByKline(KLineInfo kLineInfo, ObservableCollection<CommonHistoryTradeVM> historyTrades)
        {
            int? num = historyTrades?.Count;
            int columnCount = _columnCount;
            // HasValue is checked because a null row's count would otherwise default to 0 and
            // could match a column count of 0.
            if (num.GetValueOrDefault() == columnCount && num.HasValue)
            {
                historyTrades[0].Value = GetTradeTimeByKLinePeriod(kLineInfo.DateTime);
                historyTrades[1].Update(QuoteUtil.ToString(kLineInfo.OpenPrice, PricePrecision), GetBrush(kLineInfo.OpenPrice, kLineInfo.PreClosePrice));
                historyTrades[2].Update(QuoteUtil.ToString(kLineInfo.HighPrice, PricePrecision), GetBrush(kLineInfo.HighPrice, kLineInfo.PreClosePrice));
                historyTrades[3].Update(QuoteUtil.ToString(kLineInfo.LowPrice, PricePrecision), GetBrush(kLineInfo.LowPrice, kLineInfo.PreClosePrice));
                historyTrades[4].Update(QuoteUtil.ToString(kLineInfo.ClosePrice, PricePrecision), GetBrush(kLineInfo.ClosePrice, kLineInfo.PreClosePrice));
                decimal num2 = kLineInfo.ClosePrice - kLineInfo.PreClosePrice;
                historyTrades[5].Update(QuoteUtil.ToString(num2, PricePrecision), GetBrush(num2, 0m));
                if (kLineInfo.PreClosePrice != 0m)
                {
                    decimal num3 = num2 * 100m / kLineInfo.PreClosePrice;
                    // The brush is chosen from the change, not from the percentage as in
                    // GetHistoryTradeByKline; the two agree whenever the previous close is
                    // positive.
                    historyTrades[6].Update(num3.ToString(StringTable.Get(6006)), GetBrush(num2, 0m));
                }
                else
                {
                    historyTrades[6].Update(NullDisplayString, ValueNormalBrush);
                }
                // Balance keeps the normal brush, matching the cell built in
                // GetHistoryTradeByKline.
                historyTrades[7].Update(QuoteUtil.ConvertToChineseUnitNumber(kLineInfo.Balance), ValueNormalBrush);
            }
        }
    }

}
