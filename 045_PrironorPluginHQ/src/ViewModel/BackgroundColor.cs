/*
 * Background converter that ignores its input and arguments and always returns the same resource
 * key string; converting back throws NotSupportedException.
 */
using System;
using System.Windows.Data;
using System.Windows;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// 背景色  判断
    /// </summary>
    [ValueConversion(typeof(object), typeof(object))]
    [ValueConversion(typeof(object), typeof(object))]
    public class BackgroundColor : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Every bound value, null included, gets this one key.
            return "Light_ColumnBackgroundColor";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
