/*
 * Returns the bound price, or "0" when the price type char in the second value is '3'. Any number
 * of values other than two gives null.
 */
using System;
using System.Windows.Data;
namespace Prironor.Plugin.Trade.UcExtend
{
  public class PriceMultiConvert : IMultiValueConverter
  {
    public PriceMultiConvert()
    { }
    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if(values.Length==2)
      {
        //自定义价格类型
        if((char)values[1]=='3')
        {
          return "0";
        }
        return values[0];
      }
      return null;
    }
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
