/*
 * Turns a growth tag's text into a tooltip. "Up" and "Down" each map to their own label, and null
 * or any other string maps to an empty string. ProvideValue returns the instance for inline use.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// 涨跌标识提示
    /// </summary>
    public class QuaberixQuoteGrowthTagToolTipConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string strValue = "";
                if (value == null)
                {
                    return strValue;
                }

                // The cast requires a string. A boxed enum or any other non-string throws, and the
                // catch returns DependencyProperty.UnsetValue, so the binding uses its fallback or
                // the property default. Matching is exact and case-sensitive.
                if ((string)value == "Up")
                {
                    strValue = "上涨";
                }
                else if ((string)value == "Down")
                {
                    strValue = "下跌";
                }

                // Unmatched strings such as "up" or "Flat" reach here with the empty label.
                return strValue;
            }
            catch (Exception)
            {
                return DependencyProperty.UnsetValue;
            }
        }

        /// <summary>
        /// 值反转换
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion

        #region MarkupExtension 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion

    }
}
