/*
 * Multi-binding converter that adds half of the second long, rounded down, to the first long and
 * formats the sum with QuoteUtil.ConvertToChineseUnitNumber. The buy-side converter rounds up, so
 * for an odd second value the two halves still add back to it.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteSellAmountConverter : IMultiValueConverter
    {
        #region IValueConverter Members
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Both values must be boxed long. Otherwise the default text is returned.
            if (values != null && values.Length > 1 && values[0] is long && values[1] is long)
            {
                long buyPrice = (long)values[0];
                long offerPrice = (long)values[1];
                if (offerPrice > 0)
                {
                    // Example: 100 and 5 give 100 + floor(2.5) = 102.
                    return QuoteUtil.ConvertToChineseUnitNumber(buyPrice + (long)Math.Floor((double)offerPrice / 2));
                }
                else
                {
                    // A zero or negative second value leaves the first value unchanged.
                    return QuoteUtil.ConvertToChineseUnitNumber(buyPrice);
                }
            }

            return Common.CommonConstant.DEAULT_QUOTE_DATA_VALUE;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
        #endregion
    }
}
