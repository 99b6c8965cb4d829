/*
 * Turns a ModulusFE SeriesTypeEnum into a Chinese display label for WPF bindings, giving one label
 * for each of OHLCBar, TimeShare, CloseBar and CandleBar; any other input gives null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    public class SeriesTypeEnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Uses an exact type check, so null, a boxed integer or any other type returns null
            // instead of failing on the cast below.
            if(value == null || value.GetType() != typeof(ModulusFE.SeriesTypeEnum))
            {
                return null;
            }

            var type = (ModulusFE.SeriesTypeEnum)value;
            switch(type)
            {
                case ModulusFE.SeriesTypeEnum.OHLCBar:
                    return "美国线";
                case ModulusFE.SeriesTypeEnum.TimeShare:
                    return "分时线";
                case ModulusFE.SeriesTypeEnum.CloseBar:
                    return "收盘线";
                case ModulusFE.SeriesTypeEnum.CandleBar:
                    return "蜡烛线";
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Passes the value through Convert, so only a SeriesTypeEnum input yields a label; a
            // label string fails the type check and gives null.
            return Convert(value, targetType, parameter, culture);
        }
    }
}
