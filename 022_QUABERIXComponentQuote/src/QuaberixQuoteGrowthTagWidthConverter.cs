/*
 * Maps a growth tag's text to a size as a double. "Up" gives 22, while "Down", null and any other
 * string give 18. A non-string value yields DependencyProperty.UnsetValue, and ProvideValue
 * returns this instance for inline use.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// 涨跌标识高宽
    /// </summary>
    public class QuaberixQuoteGrowthTagWidthConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // 18 is the default for null and unmatched text; only "Up" changes it.
                double nSzie = 18;
                if (value == null)
                {
                    return nSzie;
                }

                if ((string)value == "Up")
                {
                    nSzie = 22;
                }
                else if ((string)value == "Down")
                {
                    // This equals the default, so "Down" and unknown tags render at the same size.
                    nSzie = 18;
                }

                return nSzie;
            }
            catch (Exception)
            {
                // Reached when value is not a string and the cast throws. The binding then uses
                // its fallback value or the property default.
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
