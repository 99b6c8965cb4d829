/*
 * Turns a numeric source value into Visible or Collapsed by comparing it against a threshold
 * carried in the converter parameter. Convert parses both sides as double and picks the comparison
 * from the text after the colon. ConvertBack only reports DependencyProperty.UnsetValue, so in
 * effect the binding is one-way.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;

    /// <summary>
    /// 数据对比转换器
    /// </summary>
    public class CompareVisibilityConverter : IValueConverter
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public CompareVisibilityConverter()
        {
        }
        #endregion

        /// <summary>
        /// 通过 <see cref="T:System.Windows.Data.IValueConverter"/> 将源值转换为绑定目标值。
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility = Visibility.Collapsed;
            // The parameter must be "threshold:Greater|Equal|Lesser"; a null parameter throws,
            // a null value leaves the target Collapsed.
            string[] param = parameter.ToString().Split(':');
            double otherValue, currValue;
            // All four checks must pass or the result stays Collapsed. With "5:Greater", a value
            // of 7 gives Visible, while 5 or "abc" gives Collapsed.
            if (param.Length > 1 && value != null && double.TryParse(param[0], out otherValue) && double.TryParse(value.ToString(), out currValue))
            {
                // Matched case-sensitively against the three names below. Any other text, such as
                // "greater", falls to default and leaves the result Collapsed.
                string compareType = param[1];
                switch (compareType)
                {
                    case "Greater":  //大于
                        if (currValue > otherValue)
                            visibility = Visibility.Visible;
                        break;
                    case "Equal":    //等于
                        // Uses exact double equality, so values that differ only by rounding
                        // compare unequal.
                        if (currValue == otherValue)
                            visibility = Visibility.Visible;
                        break;
                    case "Lesser":   //小于
                        if (currValue < otherValue)
                            visibility = Visibility.Visible;
                        break;
                    default:
                        break;
                }
            }
            return visibility;
        }

        /// <summary>
        /// 通过 <see cref="T:System.Windows.Data.IValueConverter"/> 将绑定目标值转换为绑定源值。
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning UnsetValue tells the binding engine that no source value is produced, so
            // edits on the target never reach the source.
            return DependencyProperty.UnsetValue;
        }
    }
}
