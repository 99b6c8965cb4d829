/*
 * Builds a header of the form cycle(chart type) from two bound values. The first part is the first
 * value's text. The second is the text StockChartTypeModel.GetHeaderText gives for the second
 * value cast to StockChartType.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteMultiPeriodChartTypeConverter : MarkupExtension, IMultiValueConverter
    {
        #region IValueConverter Members
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string headerText = string.Empty;
            try
            {
                // Fewer than two values, or a second value with empty text, gives an empty header.
                if (values.Length < 2)
                    return headerText;

                string cycleText = values[0].ToString();
                if (string.IsNullOrEmpty(values[1].ToString()))
                    return headerText;

                // The second value must be a boxed StockChartType, since any other type throws on
                // the cast.
                string chartTypeText = StockChartTypeModel.GetHeaderText((StockChartType)values[1]);
                
                // Example: cycle text A and header text B give A(B).
                headerText = cycleText + "(" + chartTypeText + ")";
            }
            catch (Exception)
            {
                // Any failure returns UnsetValue, including a null values array or a null element,
                // so the binding uses its fallback.
                return DependencyProperty.UnsetValue;
            }

            return headerText;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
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
