/*
 * Binds a QuoteGridMode to a set of options, each carrying a grid count as its ConverterParameter.
 * An option reads checked when its count equals the mode's integer value, and checking it writes
 * the matching mode back.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows.Data;

    public class CheckStateToQuoteGridModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int gridMode;
            // The value must be a QuoteGridMode and the parameter must parse as an integer;
            // otherwise the option reads unchecked.
            if (value.GetType() == typeof(QuoteGridMode) && int.TryParse(parameter.ToString(), out gridMode))
            {
                QuoteGridMode mode = (QuoteGridMode)value;
                return gridMode == (int)mode;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int gridMode;
            // Only a checked state selects a mode; unchecking the old option must not overwrite it.
            if (!(value is bool isChecked) || !isChecked)
            {
                return Binding.DoNothing;
            }
            // Counts map to modes by name here, so 4 gives Four, 9 gives Nine and 16 gives
            // Sixteen, while Convert compares against the enum's numeric value.
            if (int.TryParse(parameter.ToString(), out gridMode))
            {
                if (gridMode == 4)
                {
                    return QuoteGridMode.Four;
                }
                else if (gridMode == 9)
                {
                    return QuoteGridMode.Nine;
                }
                else if (gridMode == 16)
                {
                    return QuoteGridMode.Sixteen;
                }
            }
            // Any other count returns null.
            return null;
        }
    }
}
