/*
 * Classifies a volume ratio into a RiseDirection by comparing it with 1: above 1 is Up and below 1
 * is Down. The value is parsed from its text, so numeric strings and boxed numbers both work.
 * ProvideValue returns the instance for inline XAML use.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// 总量/外盘三日均量-的转换器
    /// </summary>
    public class QuaberixQuoteComparisonVolRatioConverter : MarkupExtension, IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is null, not a number or exactly 1 stays
            // Normal.
            RiseDirection result = RiseDirection.Normal;
            try
            {
                double vol = 0;
                // Parsing uses the current culture. For example, 1.5 gives Up and 0.8 gives Down.
                if (double.TryParse(value.ToString(), out vol))
                {
                    // NaN fails both comparisons and also stays Normal.
                    if (vol > 1) result = RiseDirection.Up;
                    else if (vol < 1) result = RiseDirection.Down;
                }
            }
            catch (Exception)
            {

            }
            return result;
        }

        /// <summary>
        /// 值反转换
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning null means nothing is written back to the source.
            return null;
        }

        #endregion

        #region MarkupExtension 成员

        /// <summary>
        /// 值转换
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        #endregion
    }
}
