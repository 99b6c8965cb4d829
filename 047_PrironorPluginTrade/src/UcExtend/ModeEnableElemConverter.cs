/*
 * Blanks or shows a cell's text depending on a hedge mode and on an order type passed as the
 * parameter. As a side effect, it changes the DataGridCell passed as the third binding value.
 * Hedge 1 blanks LIMIT orders and hedge 2 blanks MARKET orders, making the cell unfocusable and
 * grey. Any other order type keeps the text and restores a focusable, transparent cell.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class ModeEnableElemConverter : IMultiValueConverter
    {
        public ModeEnableElemConverter()
        {
        }
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            
            // Any other number of values, or a hedge other than 1 or 2, returns an empty string
            // and leaves the cell unchanged.
            if (value.Length == 3)
            {
                // value[1] must be a boxed int; a char, a long or an unset value throws on this
                // unboxing.
                int hedge = (int)value[1];
                string orderType = parameter.ToString();
                if (hedge==1)
                {
                    if (orderType == "LIMIT")
                    {
                        DataGridCell da = value[2] as DataGridCell;
                        if (da != null)
                        {
                            // The cell stays unfocusable and grey until a later conversion takes
                            // the Transparent branch, which happens when a bound value changes and
                            // the multi-binding is evaluated again.
                            da.Focusable = false;
                            da.Background = Brushes.Gray;
                        }
                        return "";
                    }
                    else
                    {
                        DataGridCell da = value[2] as DataGridCell;
                        if (da != null)
                        {
                            da.Focusable = true;
                            da.Background = Brushes.Transparent;
                        }
                        return value[0].ToString();
                    }
                }
                else if(hedge==2)
                {
                    if (orderType == "MARKET")
                    {
                        DataGridCell da = value[2] as DataGridCell;
                        if (da != null)
                        {
                            da.Focusable = false;
                            da.Background = Brushes.Gray;
                        }
                        return "";
                    }
                    else
                    {
                        DataGridCell da = value[2] as DataGridCell;
                        if (da != null)
                        {
                            da.Focusable = true;
                            da.Background = Brushes.Transparent;
                        }
                        return value[0].ToString();
                    }
                }
            }
            return "";    
        }
        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
