/*
 * Picks one of two fixed captions for a stock title from a boolean binding.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteStockTitleContentConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string eventMsg = string.Empty;
            try
            {
                // true selects the first caption and false the second. A null or non-bool value
                // throws on the unboxing.
                eventMsg = (bool)value ? "摘牌" : "退市";
            }
            catch (Exception)
            {
            }

            // The exception is swallowed without logging, so such values show as an empty caption.
            return eventMsg;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
        #endregion

        #region MarkupExtension Members

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        #endregion
    }
}
