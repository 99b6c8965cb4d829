/*
 * Gives the title for a spot quote column from a PricePostionMode: the buy title for BuyPostion
 * and the sell title otherwise. A failed cast gives an empty string, and ProvideValue returns the
 * instance for inline use.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// 现货报价标题转换器
    /// </summary>
    public class QuaberixQuoteFCBidOfferTitleConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Unboxing needs a boxed PricePostionMode. Null or an unrelated type throws, is
                // swallowed, and ends at the empty-string return below.
                PricePostionMode pricePostionMode = (PricePostionMode)value;
                if (pricePostionMode == PricePostionMode.BuyPostion)
                {
                    return "买价";
                }
                // Every mode other than BuyPostion, including any unnamed enum value, gets the
                // sell title.
                return "卖价";
            }
            catch (Exception)
            {
            }
            return string.Empty;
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
