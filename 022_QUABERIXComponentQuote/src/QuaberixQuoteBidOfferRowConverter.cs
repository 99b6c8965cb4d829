/*
 * Picks the number of bid/offer rows to show, for use as a multi-binding converter. values[0] is a
 * QuaberixQuoteBidOfferType. A fixed setting gives its own enum number, and Auto gives the count
 * passed in values[1]. This is the row count that the height converter multiplies by 50.
 */
using QUABERIX.Common.Models;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QUABERIX 行情 （买一卖一十档,买二卖二十档,买三卖三十档,买四卖四十档,买五卖五十档）
    /// 换行转换器
    /// </summary>
    public class QuaberixQuoteBidOfferRowConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// 最终显示值
        /// </summary>
        /// <param name="values">显示行数类型，如果是自动时，实际需要绘制的行数</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                QuaberixQuoteBidOfferType quaberixQuoteBidOfferType = (QuaberixQuoteBidOfferType)values[0];
                int rows = 1;
                if (quaberixQuoteBidOfferType != QuaberixQuoteBidOfferType.Auto)
                {
                    // An enum value whose underlying number is 5 yields 5 rows.
                    rows = (int)quaberixQuoteBidOfferType;
                }
                else
                {
                    // values[1] must be a boxed int, and Auto with no second value throws
                    // IndexOutOfRangeException.
                    rows = (int)values[1];
                }
                return rows;
            }
            catch (Exception)
            {
                // Any cast or index failure yields UnsetValue, so the binding uses its fallback.
                return DependencyProperty.UnsetValue;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Returning itself lets XAML use the converter directly as a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
