/*
 * Turns the values of a multi-binding into one new List<object> that keeps them in binding order,
 * so the target receives them together as a single object.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class MultiCtrlBinding : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            List<object> objs = new List<object>();
            foreach (object obj in values)
            {
                objs.Add(obj);
            }

            return objs;
        }

        /// <summary>
        /// Always throws, so values cannot flow back to the sources.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
