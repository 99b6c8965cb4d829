/*
 * Converts a nullable flag to a visibility value for binding: true or null give Visible and false
 * gives Collapsed, so a missing value keeps the element shown.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.Trade.UcExtend
{
  public class CloseTodayVisibleConverter : IValueConverter
  {
    public CloseTodayVisibleConverter() { }
    #region IValueConverter 成员

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
      {
        return Visibility.Visible;
      }
      // A non-null value that is not a boxed bool throws InvalidCastException on this cast.
      return (bool)value ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return new NotImplementedException();
    }
    #endregion
  }
}
