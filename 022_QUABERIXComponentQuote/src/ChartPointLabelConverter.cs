/*
 * Turns a LiveCharts ChartPoint into its label text, using the LabelPoint formatter of the series
 * that owns the point. Any other value gives null.
 */
using LiveCharts;
using System;
using System.Globalization;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    public class ChartPointLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var series = value as ChartPoint;

            if (series == null)
                return null;

            return series.SeriesView.LabelPoint(series);

        }

        /// <summary>
        /// The conversion is one-way only, and converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
