/*
 * Holds the display-ready text and brushes for the spreads panel, which QuaberixQuoteSpreadsData
 * writes. Each string arrives fully formatted (precision, a percent sign, dates in parentheses) or
 * as the placeholder string, and each brush is already chosen. Every property is stored through
 * the base class's expression-keyed GetValue and SetValue.
 */
using HSUCF.WPF.Core;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public class SpreadsDataViewModel:ViewModelBase
    {
        /// <summary>
        /// 价差值
        /// </summary>
        public string SpreadsValue
        {
            // Formatted with the manager's price precision, for example "1.24", or the placeholder
            // when there is no data.
            get { return GetValue(() => SpreadsValue); }
            set { SetValue(() => SpreadsValue, value); }
        }

        /// <summary>
        /// 价差值颜色
        /// </summary>
        public SolidColorBrush SpreadsValueBrush
        {
            // The up or down brush depends on comparing the spread with 1 in Division mode and
            // with 0 otherwise. The normal brush is used when they are equal or there is no data.
            get { return GetValue(() => SpreadsValueBrush); }
            set { SetValue(() => SpreadsValueBrush, value); }
        }


        /// <summary>
        /// 平均值
        /// </summary>
        public string MeanValue
        {
            get { return GetValue(() => MeanValue); }
            set { SetValue(() => MeanValue, value); }
        }


        /// <summary>
        /// 价差中值
        /// </summary>
        public string MidValue
        {
            get { return GetValue(() => MidValue); }
            set { SetValue(() => MidValue, value); }
        }

        /// <summary>
        /// 偏离均值
        /// </summary>
        public string FromMeanValue
        {
            get { return GetValue(() => FromMeanValue); }
            set { SetValue(() => FromMeanValue, value); }
        }

        /// <summary>
        /// 价差分位点
        /// </summary>
        public string Percentile
        {
            // Includes a trailing "%".
            get { return GetValue(() => Percentile); }
            set { SetValue(() => Percentile, value); }
        }

        /// <summary>
        /// 价差分位点颜色
        /// </summary>
        public SolidColorBrush PercentileBrush
        {
            // Compared against 50 rather than against the spread base.
            get { return GetValue(() => PercentileBrush); }
            set { SetValue(() => PercentileBrush, value); }
        }

        /// <summary>
        /// 标准差
        /// </summary>
        public string StandardDeviation
        {
            get { return GetValue(() => StandardDeviation); }
            set { SetValue(() => StandardDeviation, value); }
        }

        /// <summary>
        /// 偏离均值标准差
        /// </summary>
        public string FromMeanValueDeviation
        {
            // FromMeanValue divided by StandardDeviation, shown as 0 in the chosen precision when
            // the deviation is not positive.
            get { return GetValue(() => FromMeanValueDeviation); }
            set { SetValue(() => FromMeanValueDeviation, value); }
        }

        /// <summary>
        /// 最大值和日期
        /// </summary>
        public string MaxValueWithDate
        {
            // The value followed by its date in parentheses, with the date formatted according to
            // the control's ChartType.
            get { return GetValue(() => MaxValueWithDate); }
            set { SetValue(() => MaxValueWithDate, value); }
        }

        /// <summary>
        /// 最大值的颜色（当使用比值时，如大于1，则颜色为UpBrush,低于1，则颜色为DownBrush,等于1则颜色为NormalBrush;使用差值时，大于0为UpBrush;小于0为 DownBrush,等于0则颜色为NormalBrush）
        /// </summary>
        public SolidColorBrush MaxValueWithDateBrush
        {
            get { return GetValue(() => MaxValueWithDateBrush); }
            set { SetValue(() => MaxValueWithDateBrush, value); }
        }

        /// <summary>
        /// 最小值和日期
        /// </summary>
        public string MinValueWithDate
        {
            get { return GetValue(() => MinValueWithDate); }
            set { SetValue(() => MinValueWithDate, value); }
        }

        /// <summary>
        /// 最小值的颜色（当使用比值时，如大于1，则颜色为UpBrush,低于1，则颜色为DownBrush,等于1则颜色为NormalBrush;使用差值时，大于0为UpBrush;小于0为 DownBrush,等于0则颜色为NormalBrush）
        /// </summary>
        public SolidColorBrush MinValueWithDateBrush
        {
            get { return GetValue(() => MinValueWithDateBrush); }
            set { SetValue(() => MinValueWithDateBrush, value); }
        }
    }
}
