/*
 * WPF value converters for the back-testing views. Durations become short text scaled to seconds,
 * milli-, micro- or nanoseconds; fractions become percentage text; signed numbers become theme
 * brushes; an editable text block's state becomes Visibility; and progress values get a percent
 * sign. The three MarkupExtension converters return themselves from ProvideValue, so XAML can use
 * them inline without declaring a resource. NumberForegroundConverter keeps its brushes in one
 * static instance that follows theme changes.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;


namespace QUABERIX.Component.BackTesting { 
    #region 日期时间格式化
    public class TimeStringConverter : MarkupExtension, System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value type must be a boxed double for the cast to succeed; other objects are
            // parsed from their text, and text that fails to parse becomes 0, which shows the
            // pending text.
            if (value.GetType().IsValueType)
            {
                return TimeConvert.DoubleTimeConvert((double)value);
            }
            else
            {
                string  timeStr = (value.ToString());
                double time = 0;
                double.TryParse(timeStr, out time);
                return TimeConvert.DoubleTimeConvert(time);
                
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture)
        {
            return "";
        }


        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }

    /// <summary>
    /// Chooses the largest unit in which the value exceeds 0.1 and formats it with two decimals:
    /// 1.234 gives "1.23秒", 0.05 gives "50.00*10^-3sec", 0.00002 gives "20.00*10^-6sec".
    /// </summary>
    public class TimeConvert{

        /// <summary>
        /// 通过完成题数TimeStamp，返回表示合适的时间，
        /// </summary>
        public static string DoubleTimeConvert(double time)
        {
            // Zero, negative values and anything at or below 1e-10 fall through every branch and
            // return the pending text.
            if (time != 0)
            {
                if (time > 0.1)
                {
                    return time.ToString("0.00") + "秒";
                }
                else if (time * 1000 > 0.1)
                {
                    return (time * 1000).ToString("0.00") + "*10^-3sec";
                }
                else if (time * 1000000 > 0.1)
                {
                    return (time * 1000000).ToString("0.00") + "*10^-6sec";
                }
                else if (time * 1000000000 > 0.1)
                {
                    return (time * 1000000000).ToString("0.00") + "*10^-9sec";
                }
            }
            return "计算中..";
        }
    }
    #endregion
}

namespace QUABERIX.Component.BackTesting { 
    #region 百分比格式化
    /// <summary>
    /// 小数转成百分比字符串（obj*100）
    /// </summary>
    public class PercentageStringConverter : MarkupExtension, System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.GetType().IsValueType)
            {
                // 0.1234 becomes 12.34 and shows as "12.34%"; NaN or infinite results show the
                // pending text instead.
                double newValue = System.Convert.ToDouble(value) * 100;
                if (double.IsNaN(newValue) || double.IsInfinity(newValue))
                {
                    return "计算中..";
                }
                else
                {
                    return newValue.ToString("0.00") + "%";
                }
            }
            else
            {
                // Non-numeric values such as strings are assumed to be percentages already and
                // only get the sign appended.
                return value.ToString() + "%";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture)
        {
            double temp = 0;
            // Returns the number with the sign removed as it stands, so "12.34%" gives 12.34; text
            // that does not parse gives 100.
            if (double.TryParse(value.ToString().Replace("%", ""), out temp))
            {
                return temp;
            }
            else
            {
                return 100d;
            }

        }


        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
    #endregion
}



namespace QUABERIX.Component.BackTesting { 
    #region 当前值的颜色设置
    /// <summary>
    /// 根据正负返回对应的颜色。大于0为红，小于0为绿,0为默认颜色。
    /// </summary>
    public class NumberForegroundConverter : MarkupExtension, System.Windows.Data.IValueConverter, HSUCF.WPF.Core.IHandle<QUABERIX.Common.Models.ThemeChangedMessage>
    {
        /// <summary>
        /// Every instance reads and writes these fields on the static nfc instance only, so all
        /// bindings share one set of brushes.
        /// </summary>
        SolidColorBrush color, reverseColor, normalColor;
        string skinName;//记录一下当前的皮肤，用于优化性能

        #region 初始化函数
        static NumberForegroundConverter nfc;
        /// <summary>
        /// Records the current skin, subscribes the shared instance to theme change messages and
        /// loads the brushes once before any conversion runs.
        /// </summary>
        static NumberForegroundConverter()
        {
            nfc = new NumberForegroundConverter();
            nfc.skinName = QUABERIX.Core.QuaberixContext.ThemeManager.CurSkin;
            UcfContext.EventAggregator.Subscribe(nfc);
            nfc.MsgHandle(null);
        }
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //换皮肤之后需要更新颜色
            if (nfc.skinName != QUABERIX.Core.QuaberixContext.ThemeManager.CurSkin)
            {
                nfc.color = Application.Current.TryFindResource("Red_FontBrush") as SolidColorBrush;
                nfc.reverseColor = Application.Current.TryFindResource("Green_FontBrush") as SolidColorBrush;
                nfc.normalColor = Application.Current.TryFindResource("GridTexBrush") as SolidColorBrush;
                nfc.skinName = QUABERIX.Core.QuaberixContext.ThemeManager.CurSkin;
            }
            try
            {
                // Text exactly "0.00" gets the normal brush. Other values have any '%' trimmed and
                // are parsed as decimal: "1.5%" gives red, "-2" gives green. Null parses as 0 and
                // text that fails to parse is caught, so both get the normal brush.
                if (value?.ToString() == "0.00")
                {
                    return nfc.normalColor;
                }

                decimal decvalue = System.Convert.ToDecimal(value?.ToString().Trim('%'));
                if (decvalue > 0.0m)
                {
                    return nfc.color;
                }
                else if (decvalue < 0.0m)
                {
                    return nfc.reverseColor;
                }
                else
                {
                    return nfc.normalColor;
                }
            }
            catch
            {
                return nfc.normalColor;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture)
        {
            return 0;
        }

        /// <summary>
        /// Reloads all three brushes from the application resources; the message content is not
        /// used.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            nfc.color = Application.Current.TryFindResource("Red_FontBrush") as SolidColorBrush;
            nfc.reverseColor = Application.Current.TryFindResource("Green_FontBrush") as SolidColorBrush;
            nfc.normalColor = Application.Current.TryFindResource("GridTexBrush") as SolidColorBrush;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
    #endregion
}


namespace QUABERIX.Component.BackTesting { 
    public class ViewStateVisibilityConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be an EditableTextBlockState; only View is visible.
            if ((EditableTextBlockState)value==EditableTextBlockState.View)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

namespace QUABERIX.Component.BackTesting { 
    public class EditStateVisibilityConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Edit is visible, so this converter and ViewStateVisibilityConverter show
            // opposite parts for the same state.
            if ((EditableTextBlockState)value == EditableTextBlockState.Edit)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

namespace QUABERIX.Component.BackTesting { 
    public class ProgressStringConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.ToString() + "%";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or blank text gives 0; otherwise the sign is removed and the rest must be a
            // whole number, so "45%" gives 45 and "45.5%" throws a FormatException.
            if (value == null)
            {
                return 0;
            }
            else
            {
                string str = (string)value;
                if (string.IsNullOrWhiteSpace(str))
                {
                    return 0;
                }
                else
                {
                    str = str.Replace("%", "");
                    return int.Parse(str);
                }
            }
        }
    }
}
