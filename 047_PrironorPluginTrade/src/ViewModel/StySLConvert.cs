/*
 * Leaves every bound target untouched: Convert always returns Binding.DoNothing, and ConvertBack
 * throws NotImplementedException when a binding writes back.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class StySLConvert : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
