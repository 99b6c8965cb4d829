/*
 * Converts between bool and Visibility in both directions, all inside Convert: a bool becomes
 * Visible or Collapsed, and a Visibility becomes a bool. One converter therefore serves either
 * binding shape, while ConvertBack throws NotImplementedException.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class BoolVisbilityConvert : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing is the fallback, so a null value or any other type leaves the
            // target property unchanged.
            object visibility = Binding.DoNothing;
            if (value == null)
            {
                return visibility;
            }
            if (value is bool)
            {
                if ((bool)value)
                {
                    visibility = Visibility.Visible;
                }
                else
                {
                    visibility = Visibility.Collapsed;
                }
            }
            else if (value is Visibility)
            {
                // Only Visible maps to true; Hidden and Collapsed both give false.
                if ((Visibility)value == Visibility.Visible)
                {
                    visibility = true;
                }
                else
                {
                    visibility = false;
                }
            }
            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
