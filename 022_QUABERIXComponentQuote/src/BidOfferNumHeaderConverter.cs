/*
 * Turns a boxed QuaberixQuoteBidOfferType into a fixed caption for a WPF binding, and returns an
 * empty string for null, empty text or any member it does not handle. ConvertBack does not undo
 * this; it hands the value's text to StockChartTypeModel.GetChartType.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using QUABERIX.Component.Quote.Common;
using HSUCF.Log;

namespace QUABERIX.Component.Quote
{
    public class BidOfferNumHeaderConverter : IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string header = string.Empty;
            try
            {
                // The value must be a boxed QuaberixQuoteBidOfferType; a wrong type throws, is
                // logged, and leaves the caption empty.
                if (value != null && !string.IsNullOrEmpty(value.ToString()))
                {
                    QuaberixQuoteBidOfferType bidOfferType = (QuaberixQuoteBidOfferType)value;
                    switch (bidOfferType)
                    {
                        // Each of the three handled members maps to its own fixed caption, and the
                        // default branch leaves the caption empty.
                        case QuaberixQuoteBidOfferType.One:
                            header = "五档";
                            break;
                        case QuaberixQuoteBidOfferType.Five:
                            header = "十档";
                            break;
                        case QuaberixQuoteBidOfferType.Ten:
                            header = "二十档";
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // Logging the failure here keeps the exception away from the binding engine, and
                // the empty caption is still returned.
                QuoteLogger.Logger.LogException(exception, GetType().FullName);
            }
            return header;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Resolves a chart type from the value's text. A null value throws on ToString,
            // because nothing guards it.
            return StockChartTypeModel.GetChartType(value.ToString());
        }
        #endregion
    }
}
