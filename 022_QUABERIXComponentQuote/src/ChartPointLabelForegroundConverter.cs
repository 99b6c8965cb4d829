/*
 * Picks a chart point's label brush from application resources: the first text brush for zero or
 * positive values, and the second for negative ones.
 */
using LiveCharts;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public class ChartPointLabelForegroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var point = value as ChartPoint;

            if (point == null)
                return null;

            var brush = Application.Current.TryFindResource("QuaberixTextColorFontBrush1") as SolidColorBrush;

            // A label of "-1.5%" loses its '%', parses as -1.5 and gets the second brush. A
            // non-numeric label makes Parse throw.
            if (decimal.Parse(point.SeriesView.LabelPoint(point).TrimEnd('%')) < 0)
                brush = Application.Current.TryFindResource("QuaberixTextColorFontBrush2") as SolidColorBrush;

            return brush;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
