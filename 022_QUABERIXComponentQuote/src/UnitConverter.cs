/*
 * Shortens a large number by dividing it by a unit taken from the converter parameter and
 * attaching a label on the side the parameter's layout gives. Convert treats the first part as the
 * divisor if it is numeric, and otherwise the second part. Values not above the divisor pass
 * through as their plain text, and non-numeric values give an empty string. ConvertBack returns
 * UnsetValue, so in effect the binding is one-way.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;

    /// <summary>
    /// 数据单位转换器
    /// </summary>
    public class UnitConverter : IValueConverter
    {
        /// <summary>
        /// Decimal places kept after division. The constructor fixes it at 2, and nothing else
        /// assigns it.
        /// </summary>
        private int format;
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public UnitConverter()
        {
            this.format = 2;
        }
        #endregion

        /// <summary>
        /// 通过 <see cref="T:System.Windows.Data.IValueConverter"/> 将源值转换为绑定目标值。
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            // The parameter must be "divisor:suffix" or "prefix:divisor"; a null parameter throws,
            // since nothing here catches; a null value gives an empty result.
            string[] param = parameter.ToString().Split(':');
            double valueData;
            if (param.Length > 1 && value != null && double.TryParse(value.ToString(), out valueData))
            {
                double unit10000, unit100000000;
                // A numeric first part means the "divisor:suffix" layout. Only when it fails to
                // parse is the second part tried as the divisor, with the first part as a prefix.
                // Parts after a second colon are ignored.
                if (double.TryParse(param[0], out unit10000))
                {
                    if (valueData > unit10000)
                    {
                        // Halves round away from zero. A value of 123456 with "10000:X" gives
                        // 12.3456, which rounds to 12.35 and shows as "12.35X".
                        double num = Math.Round(valueData / unit10000, this.format, MidpointRounding.AwayFromZero);
                        result = string.Format("{0}{1}", num, param[1]);
                    }
                }
                else if (double.TryParse(param[1], out unit100000000))
                {
                    if (valueData > unit100000000)
                    {
                        // With "Y:100" and a value of 250, the quotient 2.5 gives "Y2.5".
                        double num = Math.Round(valueData / unit100000000, this.format, MidpointRounding.AwayFromZero);
                        result = string.Format("{0}{1}", param[0], num);
                    }
                }
                // Covers values not above the divisor and parameters where neither part is
                // numeric. For example, 5000 with "10000:X" gives "5000".
                if (string.IsNullOrEmpty(result))
                {
                    result = valueData.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// 通过 <see cref="T:System.Windows.Data.IValueConverter"/> 将绑定目标值转换为绑定源值。
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
