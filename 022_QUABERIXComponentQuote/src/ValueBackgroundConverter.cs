/*
 * Maps a signed number to a translucent background brush. It uses the same sign-to-colour and
 * magnitude-to-opacity rules as the cell background converter, but it reads the number from the
 * converter parameter or the bound value rather than from a DataGrid row.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using QUABERIX.Core;
using QUABERIX.Common.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 背景图计算
    /// </summary>
    public class ValueBackgroundConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-null parameter takes precedence over the value, so a non-numeric parameter
            // yields transparent even when the value is numeric. For example, the parameter "0.75"
            // gives the up brush at 0.8 opacity.
            if (parameter != null || value != null)
            {
                double d;
                if (double.TryParse(parameter != null ? parameter.ToString() : value.ToString(), out d))
                {
                    SolidColorBrush scb;
                    var absd = Math.Abs(d);
                    var opacity = 1d;
                    if (absd > 0 && absd <= 0.3)
                        opacity = 0.4;
                    else if (absd > 0.3 && absd <= 0.6)
                        opacity = 0.6;
                    else if (absd > 0.6 && absd <= 0.8)
                        opacity = 0.8;
                    else if (absd > 0.8 && absd <= 1)
                        opacity = 1;
                    else
                        opacity = 1;

                    if (d > 0)
                    {
                        // The brush is cloned so that setting Opacity does not alter the shared
                        // style brush.
                        scb = SystemCommomStyle.TextUpBrush.Clone();
                    }
                    else if (d < 0)
                    {
                        scb = SystemCommomStyle.TextDownBrush.Clone();
                    }
                    else
                    {
                        scb = StockChartHelper.GetResource(StockChartHelper.CELLEMPTY) as SolidColorBrush ?? new SolidColorBrush(Colors.Transparent);
                    }
                    scb.Opacity = opacity;
                    return scb;
                }
            }
            return new SolidColorBrush(Colors.Transparent);
        }
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unlike the cell converters, which return null here, this reverse conversion throws.
            throw new NotSupportedException();
        }
    }
}
