/*
 * Turns a StockChartType value into its header text through StockChartTypeModel for display, and
 * turns header text back into a chart type.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows.Data;

    public class ChartTypeHeaderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only an exact StockChartType value is converted; a value of any other type yields
            // null.
            if (typeof(StockChartType) == value.GetType())
            {
                return StockChartTypeModel.GetHeaderText((StockChartType)value);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value's ToString text is the lookup key, so any bound object is matched by its
            // text.
            return StockChartTypeModel.GetChartType(value.ToString());
        }
    }
}
