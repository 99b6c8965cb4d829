/*
 * Draws a horizontal histogram of spread values from a SpreadsCalculateManager inside a templated
 * LiveCharts CartesianChart, with one row per price band. Assigning a manager hooks four of its
 * events. Init-completed and section-changed rebuild the whole histogram, a published value moves
 * one count between bands, and a stock change empties it. UpdateHistogramData fills three parallel
 * collections together: the row counts in the series, the band lower edges in SpaceValues and the
 * axis labels, so index i in each describes the same band. The band count comes from
 * CalKLineHeightAndMargin, which reads the height of the chart part found in
 * OnComponentContentInitialized.
 */
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Common.Models.Quote.Model;
using QUABERIX.Component.Quote.Common;
using HSUCF.WPF.Core;
using QUABERIX.Core;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The template supplies a CartesianChart named PART_Chart, and the band count and row sizes
    /// are derived from its ActualHeight.
    /// </summary>
    [TemplatePart(Name = "PART_Chart", Type = typeof(CartesianChart))]
    public class QuaberixQuoteSpreadsDistribution : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region 依赖属性设置

        /// <summary>
        /// 价差计算管理类依赖属性。
        /// </summary>
        public static readonly DependencyProperty SpreadsCalculateManagerProperty =
            DependencyProperty.Register("SpreadsCalculateManager", typeof(SpreadsCalculateManager), typeof(QuaberixQuoteSpreadsDistribution),
                new PropertyMetadata(null, new PropertyChangedCallback(SpreadsCalculateManagerPropertyChange)));

        /// <summary>
        /// 直方图背景色依赖属性。
        /// </summary>
        public static readonly DependencyProperty HistogramBackgroudProperty =
           DependencyProperty.Register("HistogramBackgroud", typeof(Brush), typeof(QuaberixQuoteSpreadsDistribution), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 37, 37))));

        /// <summary>
        /// 直方图最小高度依赖属性
        /// </summary>
        public static readonly DependencyProperty HistogramMinHeightProperty =
            DependencyProperty.Register("HistogramMinHeight", typeof(double), typeof(QuaberixQuoteSpreadsDistribution), new PropertyMetadata(8.0, new PropertyChangedCallback(HistogramHeightChange)), new ValidateValueCallback(HistogramMinHeightVaild));

        /// <summary>
        /// 直方图最大高度依赖属性
        /// </summary>
        public static readonly DependencyProperty HistogramMaxHeightProperty =
            DependencyProperty.Register("HistogramMaxHeight", typeof(double), typeof(QuaberixQuoteSpreadsDistribution), new PropertyMetadata(32.0, new PropertyChangedCallback(HistogramHeightChange)), new ValidateValueCallback(HistogramMinHeightVaild));

        /// <summary>
        /// 线条颜色依赖属性。
        /// </summary>
        public static readonly DependencyProperty LineBrushProperty =
           DependencyProperty.Register("LineBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteSpreadsDistribution), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        #endregion

        #region 私有变量定义

        /// <summary>
        /// 直方数据最小值
        /// </summary>
        private decimal _minHistogramData = 0;
        /// <summary>
        /// 直方数据最大值
        /// </summary>
        private decimal _maxHistogramData = 0;
        /// <summary>
        /// 数据阶段数量
        /// </summary>
        private int _histogramDataStage = 0;
        /// <summary>
        /// Title given to the histogram series on each rebuild that has values.
        /// </summary>
        private string _HISTO_VALUE_NAME = "HistogramValue";

        /// <summary>
        /// Chart part located after content initialization; its height decides how many bands fit,
        /// and its SizeChanged event triggers a rebuild.
        /// </summary>
        private CartesianChart _PART_Chart;

        /// <summary>
        /// Holds one integer count per band, in the same order as SpaceValues and the axis labels.
        /// </summary>
        private RowSeries _histogramSeries;

        /// <summary>
        /// Axis whose labels are the formatted lower edges of the bands, one per row.
        /// </summary>
        private Axis _yAxis;

        #endregion

        #region " Properties "

        /// <summary>
        /// Border elements drawn with the chart; a theme change recolors only the first entry.
        /// </summary>
        private VisualElementsCollection _borderVisuals;

        public VisualElementsCollection BorderVisuals
        {
            get { return _borderVisuals; }
            set { _borderVisuals = value; }
        }

        /// <summary>
        /// 价差计算管理类
        /// </summary>
        public SpreadsCalculateManager SpreadsCalculateManager
        {
            get { return (SpreadsCalculateManager)GetValue(SpreadsCalculateManagerProperty); }
            set { SetValue(SpreadsCalculateManagerProperty, value); }
        }

        /// <summary>
        /// 直方图背景色
        /// </summary>
        [Description("直方图背景色")]
        public System.Windows.Media.Brush HistogramBackgroud
        {
            get { return (System.Windows.Media.Brush)GetValue(HistogramBackgroudProperty); }
            set { SetValue(HistogramBackgroudProperty, value); }
        }

        /// <summary>
        /// 直方图最小高度
        /// </summary>
        public double HistogramMinHeight
        {
            get { return (double)GetValue(HistogramMinHeightProperty); }
            set { SetValue(HistogramMinHeightProperty, value); }
        }

        /// <summary>
        /// 直方图最大高度
        /// </summary>
        public double HistogramMaxHeight
        {
            get { return (double)GetValue(HistogramMaxHeightProperty); }
            set { SetValue(HistogramMaxHeightProperty, value); }
        }

        /// <summary>
        /// 线条颜色
        /// </summary>
        [Description("线条颜色")]
        public System.Windows.Media.SolidColorBrush LineBrush
        {
            get { return (System.Windows.Media.SolidColorBrush)GetValue(LineBrushProperty); }
            set { SetValue(LineBrushProperty, value); }
        }

        /// <summary>
        /// 图表数据集合
        /// </summary>
        public SeriesCollection SeriesCollect
        {
            get { return GetValue(() => SeriesCollect); }
            set { SetValue(() => SeriesCollect, value); }
        }

        /// <summary>
        /// 图表区域值
        /// </summary>
        public ObservableCollection<decimal> SpaceValues
        {
            // Lower edge of each band, used by the published-value handler to find the row a value
            // belongs to.
            get { return GetValue(() => SpaceValues); }
            set { SetValue(() => SpaceValues, value); }
        }

        /// <summary>
        /// Axis collection exposed for the chart; it holds only _yAxis.
        /// </summary>
        public AxesCollection AxesY
        {
            get { return GetValue(() => AxesY); }
            set { SetValue(() => AxesY, value); }
        }


        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public QuaberixQuoteSpreadsDistribution()
        {
            #region 图表设置

            // Initial row limits come from the property defaults at construction; later height
            // limits take effect through CalKLineHeightAndMargin on each rebuild.
            _histogramSeries = new RowSeries
            {
                SnapsToDevicePixels = true,
                MinHeight = HistogramMinHeight,
                MaxRowHeigth = HistogramMaxHeight,
                RowPadding = 2
            };
            // Counts are stored as ints, so the incremental handler converts each stored value
            // back to int before changing it.
            _histogramSeries.Values = new ChartValues<int>();
            _histogramSeries.PointGeometry = DefaultGeometries.None;

            SeriesCollect = new SeriesCollection();
            SeriesCollect.Add(_histogramSeries);

            SpaceValues = new ObservableCollection<decimal>();

            _yAxis = new Axis
            {
                Labels = new List<string>(),

                FontSize = FontSize,
                Foreground = Foreground
            };

            // Keeps the axis font size tied to the control's FontSize; the direct assignment above
            // only sets the starting value.
            var Fontbinding = new System.Windows.Data.Binding
            {
                Path = new PropertyPath("FontSize"),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                Source = this,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            BindingOperations.SetBinding(_yAxis, Axis.FontSizeProperty, Fontbinding);
            _yAxis.Separator.StrokeThickness = 1;

            AxesY = new AxesCollection { _yAxis };
            #endregion
            BorderVisuals = new VisualElementsCollection();
            // Registers for ThemeChangedMessage so MsgHandle can recolor the axis and border.
            UcfContext.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Sets the default style key to this type so its own style and template are applied.
        /// </summary>
        static QuaberixQuoteSpreadsDistribution()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSpreadsDistribution), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSpreadsDistribution)));
        }


        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            // If the template has no PART_Chart, no SizeChanged handler is attached.
            _PART_Chart = this.FindFirstVisualChild<CartesianChart>("PART_Chart");
            if (_PART_Chart != null)
            {
                _PART_Chart.SizeChanged += H_PART_Chart_SizeChanged;
            }
            // These colors are copied here and again only in MsgHandle, so later changes to
            // LineBrush or Foreground reach the axis only through a theme message.
            _yAxis.Separator.Stroke = LineBrush;
            _yAxis.Foreground = this.Foreground;
            // Each call adds another border element, and MsgHandle recolors only the first one.
            BorderVisuals.Add(new BorderVisualElement() { BorderBrush = LineBrush, BorderThickness = new Thickness(1) });

        }


        #region 事件

        /// <summary>
        /// Shared change callback for both height limits. It does nothing until a manager is set,
        /// then rebuilds from the manager's full value list so CalKLineHeightAndMargin applies the
        /// new limit.
        /// </summary>
        private static void HistogramHeightChange(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            QuaberixQuoteSpreadsDistribution control = a as QuaberixQuoteSpreadsDistribution;
            if (control == null)
                return;

            if (control.SpreadsCalculateManager == null)
            {
                return;
            }
            //刷新直方图
            if (control._histogramSeries != null)
            {
                control.UpdateHistogramData(control.SpreadsCalculateManager.SpreadsValues.ToList());
            }
        }

        /// <summary>
        /// 直方图最小高度验证事件函数
        /// </summary>
        /// <param name="value">高度值</param>
        /// <returns>true高度值有效,false高度值无效</returns>
        private static bool HistogramMinHeightVaild(object value)
        {
            if (value == null)
                return false;

            double height = 0;

            // Used by both height properties: a value is accepted only if its text parses as a
            // double greater than zero, so null, zero and negatives are rejected.
            if (double.TryParse(value.ToString(), out height))
            {
                if (height > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The row count depends on chart height, so any resize rebuilds from the manager's current
        /// values.
        /// </summary>
        private void H_PART_Chart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.SpreadsCalculateManager != null)
            {
                UpdateHistogramData(this.SpreadsCalculateManager.SpreadsValues.ToList());
            }
        }

        #endregion

        /// <summary>
        /// 极差计算监听函数
        /// </summary>
        /// <param name="unCalculateData">未计算数据</param>
        /// <param name="spreadsValue">最新价差值</param>
        /// <param name="oldSpreadsValue">原价差值</param>
        private void SpreadsCalculateManager_OnSpreadsValuePublished(UnCalculateData unCalculateData, SpreadsValue spreadsValue, SpreadsValue oldSpreadsValue)
        {
            // Queued on the dispatcher because the series and collections shown by the chart are
            // changed here.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (spreadsValue == null)
                    return;

                // A value outside the bounds from the last rebuild forces a full rebuild because
                // no existing band can hold it. The stored minimum may already have been shifted
                // down by that rebuild.
                if (spreadsValue.SpreadValue > this._maxHistogramData || spreadsValue.SpreadValue < this._minHistogramData)
                {
                    UpdateHistogramData(this.SpreadsCalculateManager.SpreadsValues.ToList());
                    return;
                }
                // Finds the last band whose lower edge is <= the value, matching the
                // [start, start + step) rule used in a full rebuild.
                var resIndex = SpaceValues.ToList().FindLastIndex(x => x <= spreadsValue.SpreadValue);

                // When a previous value is replaced, its count moves from the old band to the new
                // one. If both fall in the same band, the counts stay as they are. If the old
                // value lies below every band start, the histogram is rebuilt instead.
                if (oldSpreadsValue != null)
                {
                    var resOldIndex = SpaceValues.ToList().FindLastIndex(x => x <= oldSpreadsValue.SpreadValue);
                    if (resIndex == resOldIndex)
                        return;
                    else if (resOldIndex < 0)
                    {
                        UpdateHistogramData(this.SpreadsCalculateManager.SpreadsValues.ToList());
                        return;
                    }
                    var old = Convert.ToInt32(_histogramSeries.Values[resOldIndex]);
                    // Keeps a count from going below zero.
                    if (old > 0)
                    {
                        _histogramSeries.Values[resOldIndex] = old - 1;
                    }
                }
                // An index of -1 means the value is below the first band start, and nothing is
                // added. Example: with band starts 10.000, 10.025 and 10.050 and a value of 10.03,
                // the index is 1 and that row's count rises by one.
                if (resIndex >= 0)
                {
                    _histogramSeries.Values[resIndex] = int.Parse(_histogramSeries.Values[resIndex].ToString()) + 1;
                }
            }));
        }

        /// <summary>
        /// 价差计算数据初始化完成，重新计算价差值
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void SpreadsCalculateManager_OnInitDataCompleted(object sender, EventArgs e)
        {
            // Rebuilds on the thread that raises the event, unlike the published and
            // section-changed handlers, which go through Dispatcher.BeginInvoke.
            UpdateHistogramData(this.SpreadsCalculateManager.SpreadsValues.ToList());
        }
        /// <summary>
        /// 价差范围发生变化时异步更新直方图
        /// </summary>
        /// <param name="spreadsValues">最新价差集合</param>
        private void SpreadsCalculateManager_OnSpreadsValuesSectionChanged(List<SpreadsValue> spreadsValues)
        {
            Dispatcher.BeginInvoke(
             new Action(delegate ()
             {
                 UpdateHistogramData(spreadsValues);
             }));
        }
        /// <summary>
        /// 股票切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpreadsCalculateManager_OnStockChanged(object sender, EventArgs e)
        {
            // Empties the three parallel collections together so their indexes stay aligned until
            // the next rebuild refills them.
            _histogramSeries.Values.Clear();
            _yAxis.Labels.Clear();
            SpaceValues.Clear();
        }

        /// <summary>
        /// Detaches from the previous manager before attaching to the new one, so a replaced
        /// manager no longer updates this control.
        /// </summary>
        private static void SpreadsCalculateManagerPropertyChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteSpreadsDistribution control = d as QuaberixQuoteSpreadsDistribution;

            if (control == null)
                return;

            var oldManager = e.OldValue as SpreadsCalculateManager;
            if (oldManager != null)
            {
                oldManager.OnInitDataCompleted -= control.SpreadsCalculateManager_OnInitDataCompleted;
                oldManager.OnSpreadsValuePublished -= control.SpreadsCalculateManager_OnSpreadsValuePublished;
                oldManager.OnSpreadsValuesSectionChanged -= control.SpreadsCalculateManager_OnSpreadsValuesSectionChanged;
                oldManager.OnStockChanged -= control.SpreadsCalculateManager_OnStockChanged;
            }

            control.SpreadsCalculateManager_PropertyChange();
        }

        private void SpreadsCalculateManager_PropertyChange()
        {
            if (SpreadsCalculateManager == null)
                return;

            // Each handler is removed before it is added, so repeated calls leave one subscription
            // per event.
            SpreadsCalculateManager.OnInitDataCompleted -= SpreadsCalculateManager_OnInitDataCompleted;
            SpreadsCalculateManager.OnInitDataCompleted += SpreadsCalculateManager_OnInitDataCompleted;
            SpreadsCalculateManager.OnSpreadsValuePublished -= SpreadsCalculateManager_OnSpreadsValuePublished;
            SpreadsCalculateManager.OnSpreadsValuePublished += SpreadsCalculateManager_OnSpreadsValuePublished;
            SpreadsCalculateManager.OnSpreadsValuesSectionChanged -= SpreadsCalculateManager_OnSpreadsValuesSectionChanged;
            SpreadsCalculateManager.OnSpreadsValuesSectionChanged += SpreadsCalculateManager_OnSpreadsValuesSectionChanged;
            SpreadsCalculateManager.OnStockChanged -= SpreadsCalculateManager_OnStockChanged;
            SpreadsCalculateManager.OnStockChanged += SpreadsCalculateManager_OnStockChanged;
        }
        /// <summary>
        /// 刷新直方图
        /// </summary>
        /// <param name="spreadsValues">价差集合</param>
        private void UpdateHistogramData(List<SpreadsValue> spreadsValues)
        {

            // Any exception during a rebuild is logged and not rethrown, leaving the collections
            // with whatever was cleared or added before it.
            try
            {
                _histogramSeries.Stroke = HistogramBackgroud;
                _histogramSeries.Fill = HistogramBackgroud;
                _histogramSeries.Values.Clear();
                _yAxis.Labels.Clear();
                // Because clearing comes first, an empty list leaves an empty histogram and keeps
                // the previous min and max fields.
                SpaceValues.Clear();

                //如果结果不为空，则重新计算直方图数据
                if (spreadsValues.Any())
                {
                    var diffs = spreadsValues.Select(x => x.SpreadValue);

                    _histogramSeries.Title = _HISTO_VALUE_NAME;
                    // The bounds are kept in fields so the published-value handler can tell
                    // whether a new value still fits the current bands.
                    _maxHistogramData = diffs.Max();
                    _minHistogramData = diffs.Min();
                    //最大值与最小值之间的差
                    //保留多位小数
                    decimal diffValue = Math.Round(_maxHistogramData - _minHistogramData, SpreadsCalculateManager.CalculateModel.PricePrecision);
                    ////统计刻度数量
                    int differValue = Convert.ToInt32(Math.Floor(diffValue.ToDouble() * Math.Pow(10, SpreadsCalculateManager.CalculateModel.PricePrecision)));//差值

                    //计算直方图显示柱体的最大最小高度与之间的空格高度
                    CalKLineHeightAndMargin(differValue);

                    //统计显示的阶梯的层数。
                    int dataStage = 5;
                    // differValue is the range counted in price ticks: with precision 2, min 10.00
                    // and max 10.50, the range 0.50 gives 50 ticks. When there are fewer ticks
                    // than bands, the band count is grouped in threes instead of fives.
                    if (differValue < _histogramDataStage)
                    {
                        dataStage = 3;
                    }
                    // Rounds the band count up to a multiple of dataStage. For example, 5 bands in
                    // groups of 3 becomes 6.
                    var residualValue = _histogramDataStage % dataStage;
                    if (residualValue > 0)
                    {
                        _histogramDataStage += Convert.ToInt32(dataStage - residualValue);
                    }

                    //计算步进值
                    var stepValue = diffValue / _histogramDataStage;
                    // The step is never smaller than one price tick. For example, a range of 0.03
                    // over 6 bands gives 0.005, which is raised to 0.01.
                    stepValue = Math.Max(stepValue, (decimal)Math.Pow(10, -SpreadsCalculateManager.CalculateModel.PricePrecision));
                    if (differValue < _histogramDataStage)
                    {
                        // Centers a narrow range. With 6 bands and 3 ticks, the integer division
                        // (6-3)/2 gives 1, so the start drops one step from 10.00 to 9.99, and the
                        // stored minimum used by the range check drops with it.
                        _minHistogramData -= ((_histogramDataStage - differValue) / 2) * stepValue;
                    }
                    var startValue = _minHistogramData;
                    // The loop is inclusive and gives _histogramDataStage + 1 rows. With 20 bands
                    // and a step of 0.025 from 10.00, the rows start at 10.000 through 10.500, so
                    // the maximum lands in the last row.
                    for (int i = 0; i <= _histogramDataStage; i++)
                    {
                        startValue = _minHistogramData + stepValue * i;
                        // Each row counts the values in [start, start + step), so a value inside
                        // the covered span is counted in exactly one row.
                        var dataStageCount = diffs.Count(x => x >= startValue && x < startValue + stepValue);

                        //图表数据值
                        _histogramSeries.Values.Add(dataStageCount);
                        //图标间隔值
                        SpaceValues.Add(startValue);
                        //图表值
                        _yAxis.Labels.Add(startValue.ToString($"F{SpreadsCalculateManager.CalculateModel.PricePrecision}"));
                    }
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "图表分析控件", HSUCF.Log.HSLogLevel.Error);
            }

        }

        /// <summary>
        ///  计算K线高度及间距
        /// </summary>
        /// <param name="index"></param>
        private void CalKLineHeightAndMargin(int index)
        {
            // index is the tick count; zero, which occurs when all values are equal, is treated as
            // 1 so the height is never divided by zero.
            if (index == 0)
            {
                index = 1;
            }
            // Each tick gets an equal share of the chart height, split into 80% bar and 20% gap.
            double xKlineHeight = _PART_Chart.ActualHeight / index; // 可用区域 进行单元格平分计算， 平分高度 

            double yKlineHeight = xKlineHeight * 0.8;
            double yklineMargin = xKlineHeight * 0.2;

            // When that share gives a bar outside the height limits, the bar is clamped, the gap
            // is set to a quarter of the bar, and the band count is recomputed to what fits.
            // Example: a height of 200 with 50 ticks gives 4 per tick, and the bar of 3.2 is below
            // the default minimum of 8. That gives a bar of 8, a gap of 2 and 200/10 = 20 bands.
            if (yKlineHeight > this.HistogramMaxHeight)
            {
                yKlineHeight = this.HistogramMaxHeight;
                yklineMargin = yKlineHeight * 0.25;
                _histogramDataStage = Convert.ToInt32(_PART_Chart.ActualHeight / (yKlineHeight + yklineMargin));
            }
            else if (yKlineHeight < this.HistogramMinHeight)
            {
                yKlineHeight = this.HistogramMinHeight;
                yklineMargin = yKlineHeight * 0.25;
                _histogramDataStage = Convert.ToInt32(_PART_Chart.ActualHeight / (yKlineHeight + yklineMargin));
            }
            else
            {
                // Within the limits, there is one band per tick.
                _histogramDataStage = index;
            }

            // Half the gap becomes row padding, and the maximum row height allows the bar plus two
            // gaps. With a bar of 8 and a gap of 2, this gives a padding of 1 and a maximum of 12.
            _histogramSeries.RowPadding = yklineMargin / 2;
            _histogramSeries.MaxRowHeigth = yKlineHeight + yklineMargin * 2d;
        }
        /// <summary>
        /// 处理主题颜色改变时的消息
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // Reapplies the current line brush, font size and foreground to the axis, and the line
            // brush to the first border element.
            _yAxis.Separator.Stroke = LineBrush;
            _yAxis.FontSize = FontSize;
            _yAxis.Foreground = Foreground;
            if (BorderVisuals != null && BorderVisuals.Count > 0)
            {
                (BorderVisuals.First() as BorderVisualElement).BorderBrush = LineBrush;
            }
        }


        /// <summary>
        /// Detaches the resize handler and empties the series collection and band starts.
        /// </summary>
        public void Dispose()
        {
            if (_PART_Chart != null)
            {
                _PART_Chart.SizeChanged -= H_PART_Chart_SizeChanged;
            }

            SeriesCollect.Clear();
            SpaceValues.Clear();

        }
    }
}
