/*
 * Turns a bid/offer depth setting into a row-area height of 50 per row, for use as a multi-binding
 * converter. values[0] must be a QuaberixQuoteBidOfferType. When it is Auto, values[1] supplies
 * the row count. ProvideValue returns the converter itself, so XAML can use it inline without a
 * resource entry.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QUABERIX 行情 （买一卖一十档,买二卖二十档,买三卖三十档,买四卖四十档,买五卖五十档）
    /// 行高转换器
    /// </summary>
    public class QuaberixQuoteBidOfferHeightConverter : MarkupExtension, IMultiValueConverter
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
                // A wrong type in either slot, or a missing values[1] when Auto, throws and ends
                // in the catch below.
                QuaberixQuoteBidOfferType type = (QuaberixQuoteBidOfferType)values[0];
                double height;
                if (type != QuaberixQuoteBidOfferType.Auto)
                {
                    // A fixed setting uses its enum number as the row count, so an underlying
                    // value of 3 gives 3 * 50 = 150.
                    height = (int)type * 50;
                }
                else
                {
                    // Both branches give count * 50: 1 row gives 50, and 4 rows give 200.
                    height = (((int)values[1] == 1) ? 50 : ((int)values[1] * 50));
                }
                return height;
            }
            catch (Exception)
            {
                // UnsetValue makes the binding fall back to its FallbackValue or the property
                // default, not to a height of zero.
                return DependencyProperty.UnsetValue;
            }
        }

        /// <summary>
        /// 向后转换为类型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The binding is one-way only, and nothing is converted back.
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
