/*
 * Maps a boolean for a single quote-board row to background text. True gives a DynamicResource
 * expression written as a string, and false gives "Transparent". The strings are returned
 * unchanged, and ProvideValue returns this instance for inline use.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// 桌面报价-单个-的转换器
    /// </summary>
    public class QuaberixQuoteBoardIndividualConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String result = String.Empty;
            try
            {
                // This is an unboxing cast, so null or non-bool values throw. The catch then
                // returns the still-empty result.
                if ((bool)value)
                {
                    result = @"{DynamicResource QuaberixQuoteTheme/CommonDataRow_UnCollection}";
                }
                else
                {
                    result = "Transparent";
                }
                return result;
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// 值反转换
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning null means ConvertBack supplies no source value.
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
