/*
 * Lets a group of radio buttons share one source value, where each button's converter parameter is
 * the value that button stands for.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class RadioConvert : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if ((value == null) || (parameter == null))
            {
                return false;
            }

            // A button shows as checked exactly when the source value equals its parameter.
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (parameter == null)
            {
                return Binding.DoNothing;
            }
            if (!(bool)value)
            {
                // Unchecking returns DoNothing, so the button being cleared does not overwrite the
                // value the newly checked button wrote.
                return Binding.DoNothing;
            }

            return parameter;
        }

        #endregion
    }
}
