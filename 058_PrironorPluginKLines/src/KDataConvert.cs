/*
 * Turns order codes into display names for bindings. Parameter "EntrustBs" or "EntrustKp" selects
 * which private enum's member name is returned for the bound value. Any other parameter passes the
 * value through.
 */
using System;
using System.Runtime.CompilerServices;

namespace Prironor.Plugin.KLines
{
  public class KDataConvert : System.Windows.Data.IValueConverter
  {
    private enum EntrustBs
    {
      买 = '1',
      卖 = '2'
    }

    /// <summary>
    /// Values are the char codes GetKAmount assigns ('1', '2', '4'), so a name is found by code.
    /// </summary>
    private enum EntrustKp
    {
      开仓 = '1',
      平仓 = '2',
      套利 = '3',
      平今仓 = '4'
    }

    public KDataConvert()
    {
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
        return value;
      switch (parameter.ToString())
      {
        case "EntrustKp":
          {
            return Enum.GetName(typeof(EntrustKp), value);
          }
        case "EntrustBs":
          {
            return Enum.GetName(typeof(EntrustBs), value);
          }
        default:
          return value;
      }
    }



    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {

      // Returns the value unchanged, so edited text is not mapped back to a code.
      return value;
    }
  }
}
