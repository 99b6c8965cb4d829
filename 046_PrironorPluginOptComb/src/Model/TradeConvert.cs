/*
 * Turns a one-character trade code from a WPF binding into display text: '0', '1' and '2' each
 * load a localized resource string, any other character gives an empty string, and the reverse
 * direction returns null, so only source-to-view conversion is supported.
 */
using Prironor.Common.Utilities;
using System;
using System.Windows.Data;

namespace Prironor.Plugin.OptComb.Model
{
    public class TradeConvert : IValueConverter
    {

        public object Convert(
            object value,
            Type targetType,
            object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed char, since unboxing any other type throws; the bound
            // property therefore has to be of type char.
            if (((char)value) == '0')
            {
                return ResourceUtility.LoadString(Prironor.Plugin.OptComb.Resources.Trade.TradeConverter0);
            }
            else if (((char)value) == '1')
            {
                return ResourceUtility.LoadString(Prironor.Plugin.OptComb.Resources.Trade.TradeConverter1);
            }
            else if (((char)value) == '2')
            {
                return ResourceUtility.LoadString(Prironor.Plugin.OptComb.Resources.Trade.TradeConverter2);
            }
            else
            {
                // Unrecognized codes show as blank text.
                return "";
            }
        }

        public object ConvertBack(
                    object value,
                    Type targetType,
                    object parameter,
                    System.Globalization.CultureInfo culture)
        {
            return null;
        }
    
    }

}
