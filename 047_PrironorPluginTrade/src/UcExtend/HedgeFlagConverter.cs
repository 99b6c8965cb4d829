/*
 * Maps a hedge flag char to display text through EntrustConverter.GetSpecFlagStr. It maps back by
 * comparing the text with the strings produced for '0', '1' and '2'.
 */
using Prironor.Common.Converters;
using System;
using System.Windows.Data;
namespace Prironor.Plugin.Trade.UcExtend
{
  public class HedgeFlagConverter : IValueConverter
  {
    public HedgeFlagConverter() { }
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The value must be a boxed char, or this cast throws.
      var result = EntrustConverter.GetSpecFlagStr((char)value);
      return result;
    }
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var flag = (string)value;
      // Text that matches none of the three strings falls back to '0'.
      char result = '0';
      if (flag == EntrustConverter.GetSpecFlagStr('0'))
      {
        result = '0';
      }
      else if (flag == EntrustConverter.GetSpecFlagStr('1'))
      {
        result = '1';
      }
      else if (flag == EntrustConverter.GetSpecFlagStr('2'))
      {
        result = '2';
      }
      return result;
    }
  }
}
