/*
 * Keeps a set of title labels in step with a StockChartX chart. Assigning Chart attaches handlers
 * for its ChartUpdated, CrossHairPositionChanged and InfoPanelUpdated events. Each handler finds a
 * record index (from the cross hair, the info panel's calendar item or the last visible entry) and
 * writes that record into the CustomChartTitleLable items of CustomTitleLables. Labels bound to a
 * series take its value, date-time labels take its time stamp, and series-less labels with an
 * ExtraName read the chart's ExtraData at that time stamp. The three value brushes colour labels
 * by comparison, and Dispose detaches the handlers and clears both collections.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    using QUABERIX.Component.Quote.Common;
    using QUABERIX.Core;
    using QUABERIX.QuoteAdapter.QuoteCommon;
    using ModulusFE;

    /// <summary>
    /// 自定义图表线条标题组合
    /// </summary>
    public class QuaberixQuoteCustomChartTitleBar : ComponentBase, IDisposable
    {
        /// <summary>
        /// The change callback does nothing; labels are read from this collection each time a chart
        /// event fires, so replacing it takes effect on the next event.
        /// </summary>
        public static readonly DependencyProperty CustomTitleLablesProperty = DependencyProperty.Register(nameof(CustomTitleLables), typeof(ObservableCollection<CustomChartTitleLable>), typeof(QuaberixQuoteCustomChartTitleBar), new PropertyMetadata((d, e) => { }));

        /// <summary>
        /// Each new Chart value triggers SubscribeChartEvents, which attaches the three handlers to
        /// the new chart.
        /// </summary>
        public static readonly DependencyProperty ChartProperty = DependencyProperty.Register(nameof(Chart), typeof(StockChartX), typeof(QuaberixQuoteCustomChartTitleBar),
          new PropertyMetadata(
            null, (a, b) =>
            {
                if (a is QuaberixQuoteCustomChartTitleBar c)
                {
                    // Clearing Chart to null subscribes nothing.
                    c.SubscribeChartEvents();
                }
            }));

        /// <summary>
        /// The Gray default brush is one instance held in the metadata and shared by every bar that
        /// does not set its own.
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register(
         nameof(ValueNormalBrush),
         typeof(SolidColorBrush),
         typeof(QuaberixQuoteCustomChartTitleBar), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        /// <summary>
        /// Like the other value brushes it defaults to Gray, so until brushes are set a rise cannot
        /// be told from a fall.
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register(
         nameof(ValueUpBrush),
         typeof(SolidColorBrush),
         typeof(QuaberixQuoteCustomChartTitleBar), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register(
          nameof(ValueDownBrush),
          typeof(SolidColorBrush),
          typeof(QuaberixQuoteCustomChartTitleBar), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        /// <summary>
        /// Besides being shown for missing values, this text is compared with a label's Value in
        /// Chart_InfoPanelUpdated to decide that the label gets ValueNormalBrush.
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
        DependencyProperty.Register(nameof(NullDisplayString), typeof(string), typeof(QuaberixQuoteCustomChartTitleBar), new PropertyMetadata("--"));
        [Description("空值或者默认显示字符串,默认为 --")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        public ObservableCollection<CustomChartTitleLable> CustomTitleLables
        {
            get { return (ObservableCollection<CustomChartTitleLable>)GetValue(CustomTitleLablesProperty); }
            set { SetValue(CustomTitleLablesProperty, value); }
        }
        public StockChartX Chart
        {
            get { return (StockChartX)GetValue(ChartProperty); }
            set { SetValue(ChartProperty, value); }
        }
        /// <summary>
        /// Each bar builds its own collections here; a collection given as a dependency property
        /// default would be one object shared by all instances.
        /// </summary>
        public QuaberixQuoteCustomChartTitleBar()
        {
            CustomTitleLables = new ObservableCollection<CustomChartTitleLable>();
            CustomElements = new ObservableCollection<UIElement>();
        }

        static QuaberixQuoteCustomChartTitleBar()
        {
            // Overriding the default style key makes WPF look up this control's template under its
            // own type rather than the base class's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteCustomChartTitleBar), new FrameworkPropertyMetadata(typeof(QuaberixQuoteCustomChartTitleBar)));
        }
        public ObservableCollection<UIElement> CustomElements
        {
            get { return (ObservableCollection<UIElement>)GetValue(CustomElementsProperty); }
            set { SetValue(CustomElementsProperty, value); }
        }
        public static DependencyProperty CustomElementsProperty = DependencyProperty.Register(nameof(CustomElements), typeof(ObservableCollection<UIElement>), typeof(QuaberixQuoteCustomChartTitleBar), new PropertyMetadata((d, e) => { }));

        /// <summary>
        /// Does nothing when Chart is null; otherwise attaches all three handlers, which afterwards
        /// read Chart on every event.
        /// </summary>
        private void SubscribeChartEvents()
        {
            if (Chart == null)
                return;
            Chart.ChartUpdated += Chart_ChartUpdated;
            Chart.CrossHairPositionChanged += Chart_CrossHairPositionChanged;
            Chart.InfoPanelUpdated += Chart_InfoPanelUpdated;
        }

        /// <summary>
        /// Walks the info panel items in order. A calendar item sets the record index and writes
        /// its date to the first date-time label; a series item writes its value into the first
        /// label bound to that series and colours it. The index found is then applied to every
        /// superposition series and to extra-data labels. An exception is logged, and labels stay
        /// as far as they got.
        /// </summary>
        private void Chart_InfoPanelUpdated(object sender, StockChartX.InfoPanelUpdatedEventArgs e)
        {
            // Stays 0 if no calendar item comes before a series item, so the previous-value
            // comparison then finds no earlier record and the colour falls back to
            // ValueNormalBrush.
            int index = 0;
            try
            {
                foreach (InfoPanelItem item in e.Items)
                {
                    if (item is CalendarInfoPanelItem calendarInfoPanelItem)
                    {
                        index = Chart.GetTimeStampIndex(calendarInfoPanelItem.DateTime);
                        foreach (var customChartTitleLable in CustomTitleLables)
                        {
                            if (customChartTitleLable.IsDateTime)
                            {
                                // Only the first date-time label is updated; the break leaves any
                                // later date-time labels unchanged.
                                customChartTitleLable.Value = calendarInfoPanelItem.DateTime.ToString(customChartTitleLable.DateFormart);
                                break;
                            }
                        }

                    }
                    else
                    {
                        if (item is SeriesInfoPanelItem result)
                        {
                            foreach (var customChartTitleLable in CustomTitleLables)
                            {
                                if (result.Series == customChartTitleLable.BindingSeries)
                                {
                                    // An empty raw value shows NullDisplayString whatever the
                                    // label's format settings.
                                    if (string.IsNullOrEmpty(result.Value))
                                    {
                                        customChartTitleLable.Value = NullDisplayString;
                                    }
                                    else if (customChartTitleLable.IsConvertToChineseNumber)
                                    {
                                        // If the text does not parse as a decimal, the label keeps
                                        // its previous Value.
                                        if (decimal.TryParse(result.Value, out decimal value))
                                        {
                                            customChartTitleLable.Value = QuoteUtil.ConvertToChineseUnitNumber(value, customChartTitleLable.Precision ?? 0);
                                        }
                                    }
                                    else
                                    {
                                        if (!customChartTitleLable.Precision.HasValue)
                                        {
                                            customChartTitleLable.Value = result.Value;
                                        }
                                        else
                                        {
                                            if (decimal.TryParse(result.Value, out decimal value))
                                            {
                                                // The inner Format builds a pattern such as {0:n2}
                                                // from Precision 2, so a value of 1234.5 becomes
                                                // 1,234.50 with the current culture's separators.
                                                customChartTitleLable.Value = string.Format(string.Format("{{0:n{0}}}", customChartTitleLable.Precision), value);
                                            }
                                            else
                                            {
                                                // Text that does not parse is shown as it came, even
                                                // though a precision was asked for.
                                                customChartTitleLable.Value = result.Value;
                                            }
                                        }
                                    }
                                    if (customChartTitleLable.IsForegroundChange)
                                    {
                                        //判断价格变动位置的值
                                        if (customChartTitleLable.Value == NullDisplayString)
                                            customChartTitleLable.Foreground = ValueNormalBrush;
                                        else
                                        {
                                            // Candlestick and line series are coloured by
                                            // comparing with the entry one record before index in
                                            // the series found by its fixed FullName; any other
                                            // type is compared with the panel's
                                            // YAxisColorsBaseOnValue.
                                            if (result.Series.SeriesType == SeriesTypeEnum.Candlestick || result.Series.SeriesType == SeriesTypeEnum.Line)
                                            {
                                                double? previousValue = null;
                                                ModulusFE.Series compareSeries = result.Series.Panel.AllSeriesCollection.FirstOrDefault((Series s) =>
                                                {
                                                    return s.FullName == "MainChartPanel.成交量.MainChartPanel.成交量.Volume";
                                                });
                                                // At index 0 there is no earlier record, so
                                                // previousValue stays null and the label is set to
                                                // ValueNormalBrush.
                                                if (compareSeries != null && index > 0)
                                                {
                                                    previousValue = compareSeries[index - 1].Value;
                                                }

                                                if (customChartTitleLable.Value != null)
                                                {
                                                    if (previousValue != null)
                                                    {
                                                        // The raw series value is compared, so labels shown
                                                        // in Chinese units or grouped formats still colour.
                                                        if (!double.TryParse(result.Value, out double current))
                                                            customChartTitleLable.Foreground = ValueNormalBrush;
                                                        else if (current > previousValue)
                                                            customChartTitleLable.Foreground = ValueUpBrush;
                                                        else if (current < previousValue)
                                                            customChartTitleLable.Foreground = ValueDownBrush;
                                                        else customChartTitleLable.Foreground = ValueNormalBrush;
                                                    }
                                                    else customChartTitleLable.Foreground = ValueNormalBrush;
                                                }
                                            }
                                            else
                                            {
                                                // A value that does not parse as double is passed as
                                                // null, which GetColorByValue maps to
                                                // ValueNormalBrush; for example raw 5 against a base
                                                // of 3 gives ValueUpBrush.
                                                customChartTitleLable.Foreground = GetColorByValue(double.TryParse(result.Value, out double raw) ? raw : (double?)null, result.Series.Panel.YAxisColorsBaseOnValue);
                                            }
                                        }
                                    }

                                    // Stops after the first label bound to this series, so a
                                    // second label on the same series is not updated here.
                                    break;
                                }
                            }
                        }
                    }

                }
                // Labels on superposition series are refreshed from the same index through
                // ChangeIndex, which uses each such series' own format string.
                foreach (ChartPanel panel in Chart.PanelsCollection)
                {
                    foreach (var series in panel.SeriesCollection)
                    {
                        if (series.IsSuperposition)
                        {
                            ChangeIndex(panel, series, index);
                        }
                    }
                }
                ChangeExtraDataIndex(index);
            }
            catch (Exception ex)
            {
                // Logging here keeps an error in one update from escaping into the chart's event
                // raising; labels already set keep their new values.
                QuoteLogger.Logger.LogException(ex, "更新图表详情失败");
            }
        }

        /// <summary>
        /// 图表更新后的事件
        /// </summary>
        private void Chart_ChartUpdated(object sender, EventArgs e)
        {
            // When ShowInfoPanelAndCrossHairs is true this handler leaves the labels alone;
            // otherwise every bound label is reset to its series' last visible entry.
            if (Chart.ShowInfoPanelAndCrossHairs)
                return;
            foreach (ChartPanel panel in Chart.PanelsCollection)
            {
                foreach (var series in panel.SeriesCollection)
                {
                    ChangeToLast(panel, series);
                }
            }
            // The cross hair's offset from GetReverseXInternal is added to FirstVisibleRecord to
            // get the record index for extra-data labels; for example 3 and 100 give 103.
            var value = Chart.GetReverseXInternal(Chart.CrossHairsPosition.X);
            int index = value + Chart.FirstVisibleRecord;
            ChangeExtraDataIndex(index);
        }

        /// <summary>
        /// 十字线发生改变的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart_CrossHairPositionChanged(object sender, StockChartX.CrossHairLocationChangedEventArgs e)
        {
            if (Chart.ShowInfoPanelAndCrossHairs)
                return;
            // Uses the same index arithmetic as Chart_ChartUpdated: the X offset plus
            // FirstVisibleRecord.
            int index = Chart.GetReverseXInternal(Chart.CrossHairsPosition.X) + Chart.FirstVisibleRecord;
            // A cross hair at (0,0), or at the first valid index with a Y of 0, is treated as
            // having no position, and the labels show the last valid record instead.
            if (Chart.CrossHairsPosition == new Point(0, 0) || (Chart.FirstValidValueIndex == index && Chart.CrossHairsPosition.Y == 0))
            {
                index = Chart.LastValidValueIndex;
            }
            // Every series is passed, so every bound label and every date-time label is rewritten
            // for the chosen index.
            foreach (ChartPanel panel in Chart.PanelsCollection)
            {
                foreach (var series in panel.SeriesCollection)
                {
                    ChangeIndex(panel, series, index);
                }
            }
            ChangeExtraDataIndex(index);
        }

        /// <summary>
        /// Acts only on a change to the Data property, resetting all bound labels to each series'
        /// last visible entry.
        /// </summary>
        private void Panel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Data")
            {
                foreach (ChartPanel panel in Chart.PanelsCollection)
                {
                    foreach (var series in panel.SeriesCollection)
                    {
                        ChangeToLast(panel, series);
                    }
                }
            }
        }

        /// <summary>
        /// 修改指标参数为传入的索引参数
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="series"></param>
        /// <param name="index"></param>
        private void ChangeIndex(ChartPanel panel, Series series, int index)
        {
            // Writes one series' value at index into its bound labels and its time stamp into
            // every date-time label. An index outside 0 to RecordCount-1, or an empty label list,
            // returns with nothing changed; for example index 5 with RecordCount 5 returns.
            if (index < 0 || index >= Chart.RecordCount || CustomTitleLables.Count == 0)
                return;
            double? val = 0;
            DateTime? dateTime;
            // A missing entry, a null value or NaN each become null for both value and time stamp,
            // so bound labels show NullDisplayString and date-time labels get null.
            if (series[index] == null || series[index].Value == null)
            {
                val = null;
                dateTime = null;
            }
            else if (double.IsNaN((double)series[index].Value))
            {
                val = null;
                dateTime = null;
            }
            else
            {
                val = series[index].Value;
                dateTime = series[index]?.TimeStamp;
            }
            string format = panel.FormatYValueString;
            // Superposition series carry their own format string; other series use the panel's.
            if (series.IsSuperposition)
            {
                format = series.FormatYValueString;
            }
            foreach (var customChartTitleLable in CustomTitleLables)
            {
                if (customChartTitleLable.IsDateTime)
                {
                    // Date-time labels are overwritten on each call, so when ChangeIndex runs for
                    // several series, the last series passed decides the shown date.
                    customChartTitleLable.Value = dateTime != null ? dateTime?.ToString(customChartTitleLable.DateFormart) : null;
                }
                else if (series == customChartTitleLable.BindingSeries)
                {
                    // Order of choice: null shows NullDisplayString, then Chinese-unit conversion
                    // with Precision defaulting to 0, else the series or panel format applied to
                    // the value.
                    customChartTitleLable.Value = val == null ? NullDisplayString : customChartTitleLable.IsConvertToChineseNumber ? QuoteUtil.ConvertToChineseUnitNumber(Convert.ToDecimal(val.Value), customChartTitleLable.Precision ?? 0) : string.Format(format, val);
                    if (customChartTitleLable.IsForegroundChange)
                    {
                        //判断涨跌
                        if (series.SeriesType == SeriesTypeEnum.Candlestick || series.SeriesType == SeriesTypeEnum.Line)
                        {
                            double? previousValue = null;
                            ModulusFE.Series compareSeries = series.Panel.AllSeriesCollection.FirstOrDefault((Series s) =>
                            {
                                return s.FullName == "MainChartPanel.成交量.MainChartPanel.成交量.Volume";
                            });
                            // Compares against the entry at index-1 of the series found by
                            // FullName; with no such series, or at index 0, the label gets
                            // ValueNormalBrush.
                            if (compareSeries != null && index > 0)
                            {
                                previousValue = compareSeries[index - 1].Value;
                            }

                            if (customChartTitleLable.Value != null)
                            {
                                if (previousValue != null)
                                {
                                    // A null val makes both comparisons false under lifted
                                    // nullable rules, so a missing value falls through to
                                    // ValueNormalBrush.
                                    if (val > previousValue)
                                        customChartTitleLable.Foreground = ValueUpBrush;
                                    else if (val < previousValue)
                                        customChartTitleLable.Foreground = ValueDownBrush;
                                    else customChartTitleLable.Foreground = ValueNormalBrush;
                                }
                                else customChartTitleLable.Foreground = ValueNormalBrush;
                            }
                        }
                        else
                        {
                            // A null val yields ValueNormalBrush from GetColorByValue.
                            customChartTitleLable.Foreground = GetColorByValue(val, panel.YAxisColorsBaseOnValue);
                        }
                    }
                }

            }
        }


        /// <summary>
        /// 修改为指标的数据为该指标的最后一个数据
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="series"></param>
        private void ChangeToLast(ChartPanel panel, Series series)
        {
            // Fills labels from the series' last visible entry, found with
            // Chart.LastVisibleDataEntry for the series' SeriesIndex. The value is formatted once,
            // with the superposition series' or the panel's format, and that text is reused for
            // every bound label.
            string format;
            DataEntry lastVisibleDataEntry = Chart.LastVisibleDataEntry(series.SeriesIndex, true);
            if (series.IsSuperposition)
            {
                format = string.Format(series.FormatYValueString, lastVisibleDataEntry.Value);
            }
            else format = string.Format(panel.FormatYValueString, lastVisibleDataEntry.Value);
            // Date-time labels take this entry's time stamp, so, as with ChangeIndex, the last
            // series processed sets the shown date.
            DateTime? dateTime = lastVisibleDataEntry.TimeStamp;
            foreach (var customChartTitleLable in CustomTitleLables)
            {
                if (customChartTitleLable.IsDateTime)
                {
                    customChartTitleLable.Value = dateTime != null ? dateTime?.ToString(customChartTitleLable.DateFormart) : null;
                }
                else if (series == customChartTitleLable.BindingSeries)
                {
                    // Chinese-unit labels convert the already formatted text back to a decimal
                    // before converting, so they start from the formatted number rather than the
                    // raw value.
                    customChartTitleLable.Value = format == null ? NullDisplayString : customChartTitleLable.IsConvertToChineseNumber ? QuoteUtil.ConvertToChineseUnitNumber(Convert.ToDecimal(format), customChartTitleLable.Precision ?? 0) : format;
                    if (customChartTitleLable.IsForegroundChange)
                    {
                        var brush = GetColorByValue(lastVisibleDataEntry.Value, panel.YAxisColorsBaseOnValue);
                        // A null brush leaves the label's previous Foreground in place.
                        if (brush != null)
                        {
                            customChartTitleLable.Foreground = brush;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates labels that have no BindingSeries but name an ExtraName, reading the chart's
        /// ExtraData entry for that name at the time stamp of index. With no such labels it returns
        /// before looking up the time stamp.
        /// </summary>
        private void ChangeExtraDataIndex(int index)
        {
            List<CustomChartTitleLable> customChartTitleLables = CustomTitleLables.Where(x => x.BindingSeries == null && !string.IsNullOrEmpty(x.ExtraName)).ToList();
            if (customChartTitleLables.Count <= 0)
                return;
            DateTime? timeStamp = Chart.GetTimestampByIndex(index);

            foreach (CustomChartTitleLable customChartTitleLable in customChartTitleLables)
            {
                if (Chart.ExtraData.ContainsKey(customChartTitleLable.ExtraName) && timeStamp.HasValue && Chart.ExtraData[customChartTitleLable.ExtraName].DataCollection.ContainsKey(timeStamp.Value))
                {
                    // Only an entry for this exact time stamp is used; without one the label
                    // shows NullDisplayString.
                    double? data = Chart.ExtraData[customChartTitleLable.ExtraName].DataCollection[timeStamp.Value].Value;
                    // A Formart delegate receives the value and Chart.ScalePrecision; without one,
                    // the nullable's ToString is shown.
                    customChartTitleLable.Value = customChartTitleLable.Formart == null ? data.ToString() : customChartTitleLable.Formart(data.Value, Chart.ScalePrecision);

                    if (customChartTitleLable.IsForegroundChange)
                    {
                        // Uses GetColorByValue's default base of 0, so for example 2.5 gives
                        // ValueUpBrush, -1 gives ValueDownBrush and 0 gives ValueNormalBrush.
                        var brush = GetColorByValue(data);
                        if (brush != null)
                        {
                            customChartTitleLable.Foreground = brush;
                        }
                    }
                    else
                    {
                        customChartTitleLable.Foreground = ValueNormalBrush;
                    }
                }
                else
                {
                    customChartTitleLable.Value = NullDisplayString;
                    customChartTitleLable.Foreground = ValueNormalBrush;
                }
            }
        }

        #region 扩展方法
        /// <summary>
        /// 根据值获取颜色
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private SolidColorBrush GetColorByValue(double? value, double? baseValue = 0)
        {
            // Returns ValueNormalBrush when either value is missing or the two are equal,
            // otherwise ValueUpBrush above the base and ValueDownBrush below; for example 10.5
            // against a base of 10 gives ValueUpBrush.
            if (!value.HasValue || !baseValue.HasValue)
            {
                return ValueNormalBrush;
            }
            if (value == baseValue)
            {
                return ValueNormalBrush;
            }
            return value > baseValue ? ValueUpBrush : ValueDownBrush;
        }
        #endregion
        #region 释放资源
        /// <summary>
        /// Detaches the three handlers from whichever chart Chart holds now, then empties
        /// CustomTitleLables and CustomElements.
        /// </summary>
        public void Dispose()
        {
            if (Chart != null)
            {
                Chart.ChartUpdated -= Chart_ChartUpdated;
                Chart.InfoPanelUpdated -= Chart_InfoPanelUpdated;
                Chart.CrossHairPositionChanged -= Chart_CrossHairPositionChanged;
            }
            CustomTitleLables?.Clear();
            CustomElements?.Clear();
        }

        #endregion
    }
}
