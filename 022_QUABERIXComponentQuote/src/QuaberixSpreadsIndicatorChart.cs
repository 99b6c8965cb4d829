/*
 * A WPF control that draws one or more spread lines on a single panel of a StockChartX chart, over
 * a trading day of 9:30–11:30 and 13:00–15:00. InitChart copies the series list and symbol, and
 * ResetChart builds the panel from them: one styled series per entry, trade periods, axis labels
 * and empty per-minute placeholders. While _isReset is set, the next Loaded event or AddPoint
 * rebuilds the chart first. AddPoint rounds each time up to the next minute and appends the value
 * only when the symbol matches the chart's Symbol. Changes are wrapped in Freeze/Melt, followed by
 * Update.
 */
using ModulusFE;
using QUABERIX.Common.Keys;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Threading;

namespace QUABERIX.Component.Quote
{
    // The series type, not the framework's global Standard namespace.
    using Standard = ModulusFE.Standard;

    /// <summary>
    /// 价差指标图
    /// </summary>
    [TemplatePart(Name = "PART_Chart", Type = typeof(StockChartX))]
    public class QuaberixSpreadsIndicatorChart : ComponentBase
    {
        /// <summary>
        /// 图表
        /// </summary>
        internal StockChartX chart;

        /// <summary>
        /// 指标图表
        /// </summary>
        private ChartPanel _indicatorChart;

        /// <summary>
        /// 趋势图点
        /// </summary>
        private TrendInfo _lastPoint;

        /// <summary>
        /// 数据刷新间隔
        /// </summary>
        private double _refreshInterval;

        /// <summary>
        /// 是否重置图形
        /// </summary>
        private bool _isReset;

        /// <summary>
        /// 价差序列
        /// </summary>
        private List<SpreadSeries> _spreadSeries;

        /// <summary>
        /// 合约Id
        /// </summary>
        private string _symbol;

        /// <summary>
        /// 冻结
        /// </summary>
        private bool _isFrozen;

        /// <summary>
        /// 价差指标图
        /// </summary>
        static QuaberixSpreadsIndicatorChart()
        {
            // Points the default style key at this type, so a themed style for this class supplies
            // the template that holds the chart part.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixSpreadsIndicatorChart), new FrameworkPropertyMetadata(typeof(QuaberixSpreadsIndicatorChart)));
        }

        /// <summary>
        /// 应用模板
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The chart stays null if the template has no matching part; the mouse handlers are
            // attached only when it exists.
            chart = GetTemplateChild(ObfuscationKeys.K_GlnqJf91cN13Tcz4) as StockChartX;
            if (chart != null)
            {
                // Crosshairs are shown only while the pointer is over the chart.
                chart.MouseEnter += delegate(object sender, MouseEventArgs e)
                {
                    chart.CrossHairs = true;
                };
                chart.MouseLeave += delegate(object sender, MouseEventArgs e)
                {
                    chart.CrossHairs = false;
                };
                chart.MouseDown += delegate(object sender, MouseButtonEventArgs e)
                {
                    chart.Focus();
                };
            }
            // _isReset starts true, so the first Loaded builds the chart from whatever InitChart
            // has stored. If nothing is stored yet, ResetChart returns at once but the flag is
            // still cleared here; a later InitChart sets it again.
            Loaded += delegate
            {
                if (_isReset)
                {
                    ResetChart();
                    _isReset = false;
                }
                if (!_isFrozen)
                {
                    chart.Focus();
                }
            };
        }

        /// <summary>
        /// 初始化价差指标图
        /// </summary>
        public QuaberixSpreadsIndicatorChart()
        {
            // 实例化趋势点
            _lastPoint = new TrendInfo
            {
                DateTime = DateTime.Now.Date,
            };
            // 刷新间隔
            _refreshInterval = 60;
            // 是否重置图形
            _isReset = true;
        }

        /// <summary>
        /// 重置工图表
        /// </summary>
        private void ResetChart()
        {
            // Any exception below is caught, and InitChart is retried with the same stored series
            // and symbol.
            try
            {
                if (chart is null)
                {
                    return;
                }
                if (_spreadSeries is null)
                {
                    return;
                }
                // The flag is left set here, so after a call from InitChart the next Loaded or
                // AddPoint rebuilds the chart once more and then clears the flag.
                _isReset = true;
                chart.ClearAll();
                // Redrawing is suspended until the Melt call at the end of the try block.
                chart.Freeze();
                chart.Symbol = _symbol;
                _indicatorChart = chart.AddChartPanel();
                StockChartHelper.SetStyle(chart, null);
                StockChartHelper.SetBackground(chart, Background);
                StockChartHelper.SetStyle(_indicatorChart, null);
                _indicatorChart.Background = _indicatorChart.YAxesBackground;
                StockChartHelper.SetBackground(_indicatorChart, Background);
                chart.InfoPanelCaptionWidth = 40;
                chart.InfoPanelValueWidth = 55;
                _indicatorChart.RightYAxisDisplayMode = YAxisDisplayMode.VisibleIfMinHeightPermits;
                _indicatorChart.YAxisUseUpDownColors = true;
                _indicatorChart.UniformDistributePoints = true;
                _indicatorChart.ShowCurrentPriceLine = false;
                // Only the first series drives the Y-axis up/down colours and the current-price
                // line. Each series is drawn in its single LineColor for up, down and stroke.
                bool containsOneSeries = false;
                foreach (var series in _spreadSeries)
                {
                    // If AddSeries does not return a Standard series, the cast throws and the
                    // catch block schedules a retry.
                    Standard spreadSeries = (Standard)chart.AddSeries(series.Name, _indicatorChart.Index, false);
                    spreadSeries.UpColor = series.LineColor;
                    spreadSeries.DownColor = series.LineColor;
                    spreadSeries.StrokeColor = series.LineColor;
                    if (!containsOneSeries)
                    {
                        _indicatorChart.YAxisColorsBaseOnSeries = spreadSeries;
                        _indicatorChart.CurrentPriceLineFollowSeries = spreadSeries;
                        containsOneSeries = true;
                    }
                }
                chart.DisplayAllRecords = true;
                chart.UseSpreadsFormulaEngine = false;
                chart.DisplayTitles = true;
                chart.CalendarVersion = CalendarVersionType.CommodityExchFixedTimes;
                chart.PaintXAxisLabelWithTradePeriods = true;
                // The periods are dated from DateTime.Now at reset time, so a chart built on one
                // day keeps that day's sessions.
                chart.TradePeriods.Add(new TradePeriod(DateTime.Now.Date.Add(new TimeSpan(9, 30, 0)), DateTime.Now.Date.Add(new TimeSpan(11, 30, 0))));
                chart.TradePeriods.Add(new TradePeriod(DateTime.Now.Date.Add(new TimeSpan(13, 0, 0)), DateTime.Now.Date.Add(new TimeSpan(15, 0, 0))));
                // Fixed axis labels at 9:30, 10:30, 11:30, 14:00 and 15:00.
                chart.UserXAxisLabels.Add(DateTime.Now.Date.Add(new TimeSpan(9, 30, 0)));
                chart.UserXAxisLabels.Add(DateTime.Now.Date.Add(new TimeSpan(10, 30, 0)));
                chart.UserXAxisLabels.Add(DateTime.Now.Date.Add(new TimeSpan(11, 30, 0)));
                chart.UserXAxisLabels.Add(DateTime.Now.Date.Add(new TimeSpan(14, 0, 0)));
                chart.UserXAxisLabels.Add(DateTime.Now.Date.Add(new TimeSpan(15, 0, 0)));
                chart.FirstVisibleRecord = 0;
                // Fills the sessions with null values so the timeline is laid out before any real
                // point arrives.
                AddTimestampWithTradePeriods();
                chart.UseLineSeriesUpDownColors = true;
                chart.InfoPanelPosition = InfoPanelPositionEnum.Overlay;
                chart.IsChartScrollerVisible = false;
                _indicatorChart.YAxisScalePrecision = 2;
                chart.Melt();
                chart.Update();
            }
            catch (Exception)
            {
                // 初始化失败时稍后重试
                Task.Factory.StartNew(() =>
                {
                    // After a 20 ms wait on a worker thread, the retry is marshalled back to the
                    // UI thread through the Dispatcher.
                    Thread.Sleep(20);
                    Dispatcher.BeginInvoke(new Action(() => InitChart(_spreadSeries, _symbol)));
                });
            }
        }

        /// <summary>
        /// 添加交易时段之间的时间戳，以便连续显示曲线
        /// </summary>
        private void AddTimestampWithTradePeriods()
        {
            if (_spreadSeries is null || _spreadSeries.Count <= 0)
            {
                return;
            }
            if (chart is null)
            {
                return;
            }
            // With the 60-second interval the morning loop yields 9:30:00, 9:31:00 … 11:29:00,
            // which is 120 timestamps. The afternoon loop yields 13:00:00 … 14:59:00. Each
            // timestamp gets a null value for every series.
            for (DateTime dateTime = DateTime.Now.Date.AddHours(9).AddMinutes(29).AddSeconds(_refreshInterval); dateTime < dateTime.Date.AddHours(11).AddMinutes(30); dateTime = dateTime.AddSeconds(_refreshInterval))
            {
                foreach (var series in _spreadSeries)
                {
                    chart.AppendValue(series.Name, dateTime, null);
                }
            }
            for (DateTime dateTime = DateTime.Now.Date.AddHours(13); dateTime < dateTime.Date.AddHours(15); dateTime = dateTime.AddSeconds(_refreshInterval))
            {
                foreach (var series in _spreadSeries)
                {
                    chart.AppendValue(series.Name, dateTime, null);
                }
            }
        }

        /// <summary>
        /// 初始化图表
        /// </summary>
        /// <param name="series"></param>
        /// <param name="symbol"></param>
        public void InitChart(IList<SpreadSeries> series, string symbol)
        {
            // A null list is ignored and keeps the earlier series; otherwise the list is copied,
            // so later changes to the caller's list do not reach the chart.
            if (series is null)
            {
                return;
            }
            _spreadSeries = new List<SpreadSeries>();
            _spreadSeries.AddRange(series.ToArray());
            _isReset = true;
            _symbol = symbol;
            // Before the template is applied only the state is stored, and the Loaded handler
            // builds the chart because _isReset is set.
            if (chart is null)
            {
                return;
            }
            ResetChart();
        }

        /// <summary>
        /// 刷新合约口径
        /// </summary>
        public void UpdateSymbol(string symbol)
        {
            if (chart is null)
            {
                return;
            }
            // Only the chart's Symbol changes. AddPoint then drops points for any other symbol,
            // but the next ResetChart restores the symbol stored by InitChart.
            chart.Symbol = symbol;
        }

        /// <summary>
        /// 清空图形
        /// </summary>
        public void ClearChart()
        {
            if (chart is null)
            {
                return;
            }
            // Does nothing when a rebuild is already pending.
            if (_isReset)
            {
                return;
            }
            // The range runs to 16:05, so rounded points just after 15:00 are removed too.
            // Placeholders are then refilled, and the flag makes the next AddPoint rebuild the
            // whole chart.
            chart.DeleteTimestampsRange(DateTime.Now.Date.AddHours(9).AddMinutes(30), DateTime.Now.Date.AddHours(16).AddMinutes(5));
            AddTimestampWithTradePeriods();
            _isReset = true;
            chart.Melt();
            chart.Update();
        }

        /// <summary>
        /// 增加点
        /// </summary>
        /// <param name="info"></param>
        /// <param name="symbol"></param>
        public void AddPoint(SpreadsInfo info, string symbol)
        {
            if (chart is null)
            {
                return;
            }
            if (info is null)
            {
                return;
            }
            // DateTime.MinValue is treated as a point with no time and is skipped.
            if (info.DateTime == DateTime.MinValue)
            {
                return;
            }
            if (chart.Symbol != symbol)
            {
                return;
            }
            if (_spreadSeries is null || _spreadSeries.Count <= 0)
            {
                return;
            }
            if (!_spreadSeries.Any(c => c.Name == info.Name))
            {
                return;
            }

            // The Freeze is paired with the Melt and Update after the value is appended.
            chart.Freeze();
            if (_isReset)
            {
                ResetChart();
                _isReset = false;
            }
            // 处理时间后设置趋势点
            info.DateTime = info.DateTime.AddSeconds(-info.DateTime.Second).AddMilliseconds(-info.DateTime.Millisecond).AddMinutes(1);

            // Only this series' value at the minute is replaced; the other series keep theirs.
            _lastPoint = new TrendInfo
            {
                DateTime = info.DateTime,
            };
            chart.AppendValue(info.Name, info.DateTime, info.Value);
            chart.FirstVisibleRecord = 0;
            chart.Melt();
            chart.Update();
        }

        /// <summary>
        /// Appends a batch of points that all share one minute, taken from the first item. Unlike
        /// the single-point overload, it does not skip DateTime.MinValue and does not change the
        /// items.
        /// </summary>
        public void AddPoint(List<SpreadsInfo> info, string symbol)
        {
            if (chart is null)
            {
                return;
            }
            if (info is null || info.Count <= 0)
            {
                return;
            }
            if (chart.Symbol != symbol)
            {
                return;
            }
            if (_spreadSeries is null || _spreadSeries.Count <= 0)
            {
                return;
            }

            chart.Freeze();
            if (_isReset)
            {
                ResetChart();
                _isReset = false;
            }
            // 处理时间后设置趋势点
            DateTime date = info[0].DateTime;
            // Same rounding as the single-point overload: a first item at 9:29:40 lands on the
            // 9:30:00 placeholder.
            date = date.AddSeconds(-date.Second).AddMilliseconds(-date.Millisecond).AddMinutes(1);
            // Removes that minute for all series before the batch is written, so every known
            // series gets a fresh value there.
            chart.DeleteTimestamps(new DateTime[] { date });
            info.ForEach(item =>
            {
                // Items whose name matches no configured series are skipped without error; the
                // rest are placed at the first item's minute whatever their own time.
                if (!_spreadSeries.Any(c => c.Name == item.Name))
                    return;
                _lastPoint = new TrendInfo()
                {
                    DateTime = date,
                };
                chart.AppendValue(item.Name, date, item.Value);
            });
            chart.FirstVisibleRecord = 0;
            chart.Melt();
            chart.Update();
        }
    }
}
