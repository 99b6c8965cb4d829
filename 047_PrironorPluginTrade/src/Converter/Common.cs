/*
 * Small WPF value converters for the trade views. A boolean picks one of two fixed captions, and a
 * group mode enum maps to and from per-option check states. A multi-binding yields a random number
 * on each evaluation, a boolean maps to visibility, and an order command maps to its display text
 * through OrderCommandExtTable. Only PxChangedConverter keeps state, a single static Random shared
 * by all its instances.
 */
using System;
using System.Windows.Data;
using Prironor.DataModel.Common;
using System.Windows;

namespace Prironor.Plugin.Trade.Converter
{
    class GroupHeaderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value must be a boxed bool; false selects the first caption and true the second.
            if (!(bool)value)
            {
                return "别点我啊";
            }
            else
            {
                return "!~~~:。夯哥分隔线。:~~~!";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
    public class GroupModeConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            GroupModeType gmt = (GroupModeType)value;
            // The parameter names the option this binding stands for: "0" is true only for 倍率, "1"
            // is true only for 权重, and any other parameter gives false.
            switch (parameter.ToString())
            {
                case "0":
                    return gmt == GroupModeType.倍率;
                case "1":
                    return gmt == GroupModeType.权重;
                default:
                    break;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Ignores value and returns the enum whose underlying integer is the parameter, so "1"
            // gives (GroupModeType)1; a non-numeric parameter makes int.Parse throw.
            return (GroupModeType)int.Parse(parameter.ToString());
        }

        #endregion
    }
    public class PxChangedConverter : IMultiValueConverter
    {
        public static Random r = new Random();
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound values are ignored, and a fresh random number each time makes the target
            // see a changed value whenever any source changes.
            return r.NextDouble();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class MouseOverVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
            {
                return Visibility.Visible;
            }
            // Hidden rather than Collapsed keeps the element's layout space when value is false.
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    class OrderCommandConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var tuple = OrderCommandExtTable.ParseOrderCommandExt((OrderCommandExt)value);

            // A null lookup result yields an empty string; otherwise the third tuple item is the
            // text shown.
            if (tuple != null)
            {
                return tuple.Item3;
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
