/*
 * Produces a bid or ask title for a price level from two bound values: a PricePostionMode and a
 * one-based level number. The level picks an entry from the static ten-entry levelNames table,
 * which is appended to the side prefix. Any failure returns an empty string. ProvideValue returns
 * the instance for inline XAML use.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// 买卖报价标题转换器
    /// </summary>
    public class QuaberixQuoteBidOfferTitleConverter : MarkupExtension, IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // This is an unboxing cast, so a null or a value of an unrelated type throws and
                // is caught, giving an empty title.
                PricePostionMode pricePostionMode = (PricePostionMode)values[0];
                // Levels are one-based: level 1 maps to index 0 and level 10 to index 9. A level
                // of 0, 11 or non-numeric text throws and is caught.
                int index = int.Parse(values[1].ToString()) - 1;
                // Any mode other than BuyPostion is titled with the sell prefix.
                if (pricePostionMode == PricePostionMode.BuyPostion)
                {
                    return string.Format("买价{0}", levelNames[index]);
                }
                else
                {
                    return string.Format("卖价{0}", levelNames[index]);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// 值反转换
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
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

        /// <summary>
        /// Ten entries, matching the accepted level range of 1 to 10. Changing its length changes
        /// which levels produce a title.
        /// </summary>
        private static readonly string[] levelNames = new string[] { "", "", "", "", "", "", "", "", "", "" };
    }
}
