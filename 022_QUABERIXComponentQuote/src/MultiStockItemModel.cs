/*
 * Holds the display settings for one stock in a multi-stock quote view: its name, its code key,
 * its chart type, a single-day flag and a visibility flag. Every property reads and writes its
 * value through the inherited GetValue and SetValue, keyed by a lambda expression that names the
 * property itself.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.Quote
{
    public class MultiStockItemModel : ViewModelBase
    {
        /// <summary>
        /// 股票名称
        /// </summary>
        public string Name
        {
            // NoInlining stops the JIT from folding this accessor into its callers, so each get
            // and set runs as its own method.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue<string>(() => Name); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue<string>(() => Name, value); }
        }
        /// <summary>
        /// 股票代码
        /// </summary>
        public QuoteCode StockCodeKey
        {
            // The lambda must name this same property; otherwise reads and writes would go to
            // another property's stored value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue<QuoteCode>(() => StockCodeKey); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue<QuoteCode>(() => StockCodeKey, value); }
        }
        /// <summary>
        /// 分时或者日线
        /// </summary>
        public StockChartType ChartType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue<StockChartType>(() => ChartType); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue<StockChartType>(() => ChartType, value); }
        }
        /// <summary>
        /// 仅显示一天
        /// </summary>
        public bool IsSingleDay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue<bool>(() => IsSingleDay); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue<bool>(() => IsSingleDay, value); }
        }
        /// <summary>
        /// 是否可见
        /// </summary>
        public bool IsVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue<bool>(() => IsVisible); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue<bool>(() => IsVisible, value); }
        }

    }
}
