/*
 * WPF value converter that collapses an element when its bound value is numerically zero and shows
 * it otherwise. Also defines a price-and-amount range struct and the event arguments that carry it
 * together with a filter type.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace QUABERIX.Component.Quote {
    /// <summary>
    ///  数值为零时折叠、否则显示的转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(Visibility))]
    public class TranscationItemVisibilityConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Null converts to zero and so collapses, and a string such as "0.00" also collapses.
            // A non-numeric string throws FormatException.
            decimal decValue = System.Convert.ToDecimal(value);
            if (decValue == decimal.Zero)
                return Visibility.Collapsed;
            else
                return Visibility.Visible;
        }
        /// <summary>
        /// Returns null, so only source-to-target conversion is provided.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return null;
        }
    }

    /// <summary>
    /// 价格和交易量过滤结构体
    /// </summary>
    struct FilterInfo {
        /// <summary>
        /// Bounds of the price and amount ranges. The struct itself enforces no ordering between
        /// start and end.
        /// </summary>
        public decimal PriceStart { get; set; }
        public decimal PriceEnd { get; set; }
        public decimal AmountStart { get; set; }
        public decimal AmountEnd { get; set; }
    }

    /// <summary>
    /// 过滤报价的参数
    /// </summary>
    class QuaberixQuoteTickFilterEventArgs : EventArgs {
        public FilterInfo FilterInfo { get; set; }

        public QuaberixQuoteTickFilterType TransHisFilterType { get; set; }

        public QuaberixQuoteTickFilterEventArgs(QuaberixQuoteTickFilterType transHisFilterType, FilterInfo info) {
            this.TransHisFilterType = transHisFilterType;
            FilterInfo = info;
        }
    }
}
