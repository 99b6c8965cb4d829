/*
 * Maps a numeric value to its sign as an int, treating magnitudes under 0.000001 as zero:
 * 0.0000005 gives 0, 2.5 gives 1 and -3 gives -1.
 */
using System;
using System.Windows.Data;

namespace Prironor.Plugin.Trade.UcExtend
{
  class SignConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Parsing uses the current thread culture, not the culture argument.
      double number = double.Parse(value.ToString());
      if (Math.Abs(number) < 0.000001)
      {
        return 0;
      }
      if (number > 0)
      {
        return 1;
      }
      if (number < 0)
      {
        return -1;
      }
      // NaN fails every comparison above and ends here as 0.
      return 0;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
