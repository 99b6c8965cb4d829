/*
 * Converts hedge fields for the UI, with the converter parameter choosing the mode. Three modes
 * treat the value as a boxed char flag and give a bool, and ConvertBack turns the bool back into
 * the flag. Three other modes treat the value as a HedgeModelType and give a Visibility. The
 * parameter must be non-null, since every branch calls ToString on it.
 */
using System;
using System.Windows.Data;
using Prironor.DataModel.Common;
using System.Windows;
namespace Prironor.Plugin.Trade.UcExtend
{
    public class UCHedgeConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The flag modes unbox with (char), so the source must be a boxed char; a string "1"
            // throws InvalidCastException.
            if (parameter.ToString() == "HedgeTrade")
            {
                if ((char)value == '1')
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            if (parameter.ToString() == "HedgeFrozen")
            {
                if ((char)value == '2')
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            if (parameter.ToString() == "HedgeBuySell")
            {
                if ((char)value == '4')
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // "IsVisible" shows for both Hedge and HedgeArbitrage. "IsOpen" below shows only for
            // HedgeArbitrage, and "EsignBill" only for Covered.
            if (parameter.ToString() == "IsVisible")
            {
                HedgeModelType modeltype = (HedgeModelType)value;
                if (modeltype == HedgeModelType.Hedge || modeltype == HedgeModelType.HedgeArbitrage)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            if (parameter.ToString() == "IsOpen")
            {
                HedgeModelType modeltype = (HedgeModelType)value;
                if (modeltype == HedgeModelType.HedgeArbitrage)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            if (parameter.ToString() == "EsignBill")
            {
                HedgeModelType modeltype = (HedgeModelType)value;
                if (modeltype == HedgeModelType.Covered)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            // Any parameter not matched above yields null.
            return null;
        }

        /// <summary>
        /// Each flag mode writes its own code for true and '0' for false; for example, a checked
        /// "HedgeFrozen" box gives '2'. The value must be a boxed bool.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter.ToString() == "HedgeTrade")
            {
                if ((bool)value)
                {
                    return '1';
                }
                else
                {
                    return '0';
                }
            }
            if (parameter.ToString() == "HedgeFrozen")
            {
                if ((bool)value)
                {
                    return '2';
                }
                else
                {
                    return '0';
                }
            }

            if (parameter.ToString() == "HedgeBuySell")
            {
                if ((bool)value)
                {
                    return '4';
                }
                else
                {
                    return '0';
                }
            }
            // The three Visibility modes and unknown parameters end here and always yield '0'.
            return '0';
        }
    }
}
