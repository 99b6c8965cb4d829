/*
 * WPF converters for a quote grid. LastPxFGColor picks a red, green or default brush from one or
 * two numeric bindings, and SetDataStyle and DataFormatConvert shorten large numbers into 万/亿 or
 * M/B/T text chosen by the converter parameter. CodeTradeStatus turns single-digit status codes
 * into Chinese labels. None of them keeps state: parameter strings such as "Inner", "Out",
 * "PerSwing" and "BlockPerRose" select the branch, and numbers are read with double.TryParse, so
 * unparseable text counts as 0.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// 最新价颜色前景色
    /// </summary>
    public class LastPxFGColor:IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Starts from the default colour, which is kept whenever no sign or difference is
            // found; a new brush is built on each call.
            Color color = Prironor.Common.Utilities.ResourceUtility.LoadResource<Color>("Light_DefaultForeground");
            if (values == null)
            {
                return new SolidColorBrush(color);
            }

            // A binding not yet resolved (UnsetValue) or a null element gives the default brush
            // and keeps ToString below from running on null.
            if (values.Contains(DependencyProperty.UnsetValue) || values.Contains(null))
            {
                return new SolidColorBrush(color);
            }

            // With one value its sign decides: -0.3 gives red, 0.3 gives green, and 0 or
            // unparseable text keeps the default.
            if (values.Length == 1)
            {
                double d = 0;
                double.TryParse(values[0].ToString(), out d);
                if (d < 0)
                {
                    color = Prironor.Common.Utilities.ResourceUtility.LoadResource<Color>("Light_MarketRedForeground");
                }
                else if (d > 0)
                {
                    color = Prironor.Common.Utilities.ResourceUtility.LoadResource<Color>("Light_MarketGreenForeground"); 
                }
            }
            else if (values.Length == 2)
            {
                // With two values the first is compared with the second: 9.8 vs 10 gives red, 10.2
                // vs 10 gives green, and equal values keep the default; three or more values also
                // keep it.
                double d1 = 0;
                double.TryParse(values[0].ToString(), out d1);
                double d2 = 0;
                double.TryParse(values[1].ToString(), out d2);

                if (d1 < d2)
                {
                    color = Prironor.Common.Utilities.ResourceUtility.LoadResource<Color>("Light_MarketRedForeground");
                }
                else if (d1 > d2)
                {
                    color = Prironor.Common.Utilities.ResourceUtility.LoadResource<Color>("Light_MarketGreenForeground"); 
                }
            }

            return new SolidColorBrush(color);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[] { };
        }
        #endregion
    }

     
    /// <summary>
    /// 内外盘背景色现实
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class SetDataStyle : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // result starts as a resource key and is returned unchanged for null and "--" and for
            // any path that reaches the final return.
            string result = "Light_MarketRedForeground";
            if (value == null || value.ToString() == "--")
            {
                return result;
            }
            else
            {
                // Only the Block parameters are handled here: the number is divided by 100, so
                // "1234" becomes "12.34". PerSwing and PerRose skip this step and go on.
                if (parameter.ToString() != "PerSwing" && parameter.ToString() != "PerRose")
                {
                    if (parameter.ToString() == "BlockPerSwing" || parameter.ToString() == "BlockPerRose")
                    {
                        double d = 0;
                        double.TryParse(value.ToString(), out d);
                        d = d / 100;
                        result = d.ToString();
                        return result;
                    }
                }

                // Text shorter than five characters, such as "9999" or "12.5", is returned
                // unchanged for any parameter.
                if (value.ToString().Length < 5)
                {
                    return value;
                }
                if (parameter.ToString() == "Inner")
                {
                    double d = 0;
                    double.TryParse(value.ToString(), out d);
                    // Inner rounds to two decimals in units of 万 (10,000), so 123456 becomes
                    // "12.35万". Smaller values, and unparseable text read as 0, are returned
                    // unchanged.
                    if (d >= 10000)
                    {
                        d = Math.Round(d / 10000, 2);
                        result = d + "万";
                        return result;
                    }
                    else
                    {
                        return value;
                    }
                    
                }
                else if (parameter.ToString() == "Out" || parameter.ToString() == "InAndOut" || parameter.ToString() == "OutAndOut")
                {
                    double d = 0;
                    double.TryParse(value.ToString(), out d);
                    // The Out group adds a 亿 tier at 10000 × 10000: 56789 gives "5.68万" and
                    // 250000000 gives "2.5亿".
                    if (d >= 10000 && d < 10000 * 10000)
                    {
                        d = Math.Round(d / 10000, 2);
                        result = d + "万";
                        return result;
                    }
                    else if (d >= 10000 * 10000)
                    {
                        d = Math.Round(d / (10000 * 10000), 2);
                        result = d + "亿";
                        return result;
                    }
                    else
                    {
                        return value;
                    }
                }

                if (parameter.ToString() == "BlockPerSwing")
                {
                    if (value.ToString() == "--")
                    {
                        return "--";
                    }
                    else
                    {
                        double d = 0;
                        double.TryParse(value.ToString(), out d);
                        d = d / 100;
                        result = d.ToString();
                        return result;
                    }
                }
            }

            // Other parameters with text of five or more characters, for example PerSwing with
            // "12.345", end here and return the initial resource key.
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
        #endregion
    }

    /// <summary>
    /// 数据格式化
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    public class DataFormatConvert : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            else
            {
                // UnsetValue appears while a binding is unresolved and is shown as empty text.
                if (value.Equals(DependencyProperty.UnsetValue)) 
                {
                    return "";
                }
                double d = 0;
                double.TryParse(value.ToString(), out d);
                // Returns an int, not a string, truncated toward zero: 3.7 gives 3 and -3.7 gives
                // -3.
                if (parameter.ToString() == "Light_DataFormat0")
                {
                    return (int)d;
                }
                string result = "";
                // Zero gives empty text for every parameter except Inner; an Inner zero reaches
                // the d < 10000 check and shows its original text.
                if (d == 0 && parameter.ToString() != "Inner")
                {
                    return result;
                }
                // PerSwing and PerRose divide by 1000, and the Block parameters divide by 100, so
                // 1500 gives "1.5" and "15".
                if (parameter.ToString() == "PerSwing" || parameter.ToString() == "PerRose")
                {
                    return string.Format("{0}", d / 1000.0);
                }
                if (parameter.ToString() == "BlockPerSwing" || parameter.ToString() == "BlockPerRose")
                {
                    return string.Format("{0}", d / 100);
                }

                // Anything under 10000, negatives included, is returned as its original text.
                if (d < 10000)
                {
                    return value.ToString();
                }
                // The 万/亿 form is used only when the configured language is Chinese, and unlike
                // SetDataStyle it does not round, so 123456 gives "12.3456万".
                if (Prironor.Common.Config.ConfigManager.GetInstance().SystemConfig.Language == Prironor.Common.Utilities.MtLanguage.CN) //语言判断：中文
                {
                    if (parameter.ToString() == "Inner")
                    {
                        return string.Format("{0}万", d / 10000);
                    }
                    else if (parameter.ToString() == "Out" || parameter.ToString() == "InAndOut" || parameter.ToString() == "OutAndOut")
                    {
                                if (d >= 10000 && d < 10000 * 10000)
                                {
                                    return string.Format("{0}万", d / 10000);
                                }
                                else if (d >= 10000 * 10000)
                                {
                                    return string.Format("{0}亿", d / (10000 * 10000));
                                }
                    }
                }
                else //非中文语言
                {
                    // Other languages send both Inner and the Out group through FormatLargeNumber.
                    if (parameter.ToString() == "Inner")
                    {
                        return FormatLargeNumber(d);
                    }
                    else if (parameter.ToString() == "Out" || parameter.ToString() == "InAndOut" || parameter.ToString() == "OutAndOut")
                    {
                        return FormatLargeNumber(d);                        
                    }
                }

                // Parameters outside Inner and the Out group return empty text at 10000 or above
                // in either language.
                return result;
            }
        }
        /// <summary>
        /// Scales by powers of a thousand from one million up, without rounding: 500000 stays
        /// "500000", 2500000 gives "2.5M", 3000000000 gives "3B", and 1.2e12 gives "1.2T".
        /// </summary>
        private string FormatLargeNumber(double d)
        {
            if (d < 1000000)
            {
                return d.ToString();
            }
            if (d < 1000000000)
            {
                return string.Format("{0}M", d / 1000000);
            }
            else if (d >= 1000000000 && d < 1000000000000)
            {
                return string.Format("{0}B", d / 1000000000);
            }
            return string.Format("{0}T", d / 1000000000000);
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
        #endregion
    }


    /// <summary>
    /// 代码状态转换
    /// </summary>
    public class CodeTradeStatus : IValueConverter
    {
        #region IValueConverter Member

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // Maps the codes "0" to "9" to Chinese trading-phase labels, for example "0" trading
            // and "1" suspended; any other value is returned unchanged, and null gives empty text.
            switch (value.ToString())
            {
                case "0":
                    return "交易";
                case "1":
                    return "停牌";
                case "2":
                    return "集合竞价";
                case "3":
                    return "收盘集合竞价";
                case "4":
                    return "开盘集合竞价";
                case "5":
                    return "闭市";
                case "6":
                    return "收盘前期交易";
                case "7":
                    return "可恢复交易";
                case "8":
                    return "停止交易";
                case "9":
                    return "盘中集合竞价阶段";
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        #endregion
    }
}
