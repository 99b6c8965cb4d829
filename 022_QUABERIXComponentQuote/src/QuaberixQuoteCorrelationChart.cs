/*
 * Plots OHLC bars for a main instrument and, optionally, an overlaid second instrument on a
 * StockChartX chart, with a title bar that shows the date and both names. Once the template is
 * applied, OnComponentContentInitialized finds the chart and title bar parts, adds the title
 * labels and a series-type picker, and loads the stored series type. SetChart fetches quote
 * snapshots and updates the titles. It then hands off to MainQuoteSnapshotReceived, which builds
 * the price panel, appends the main bars and calls AddSuperpositionVarity for the overlay. The
 * SeriesType property, the picker and the shared CorrelationTemplateManager config are kept in
 * step, and theme messages restyle the chart.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Threading.Tasks;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Expects a template with a StockChartX named Part_Chart and a title bar named
    /// Part_ChartTitle. Both are looked up by name once the template content exists, and SetChart
    /// and ClearChart need both to have been found.
    /// </summary>
    [TemplatePart(Name = "Part_Chart", Type = typeof(StockChartX))]
    [TemplatePart(Name = "Part_ChartTitle", Type = typeof(QuaberixQuoteCustomChartTitleBar))]
    public class QuaberixQuoteCorrelationChart : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region【Fields】
        /// <summary>
        /// Price panel shared by the main and overlay series. It is added on the first render that
        /// has bars and reused after that. Clearing sets it to null, so the next render adds a new
        /// one.
        /// </summary>
        private ChartPanel mainChartPanel;
        /// <summary>
        /// Series array returned by AddOHLCSeries for the main instrument. Its element at index 3
        /// carries the variety info, feeds the main title label and is followed by the crosshair.
        /// Element 0 sets the Y axis colors.
        /// </summary>
        private Series[] MainSeries;
        /// <summary>
        /// Overlay counterpart of MainSeries, set only when an overlay with bars is drawn.
        /// Chart_ChartType_Changed updates whichever of the two arrays is set.
        /// </summary>
        private Series[] SeriesSuperposition;
        private CustomChartTitleLable dateTitleLable;
        /// <summary>
        /// Holds one BaseTitle for the name, added in the constructor, which is why ChartTitles[0]
        /// can be indexed elsewhere.
        /// </summary>
        private CustomChartTitleLable mainVarietyTitleLable;
        /// <summary>
        /// Sits in ChartTitle only while an overlay is shown. SetChart adds or removes it, and
        /// ClearChart removes it.
        /// </summary>
        private CustomChartTitleLable superpositionVarietyTitleLable;
        /// <summary>
        /// Last pair passed to SetChart for which a main snapshot was found. It is read only to
        /// build the behavior record when the series type changes.
        /// </summary>
        internal QuoteCode currentMainStock;
        internal QuoteCode currentVarietyStock;
        #endregion

        #region【Properties】
        /// <summary>
        /// Chart
        /// </summary>
        public StockChartX Chart { get; private set; }

        /// <summary>
        /// 图表标题
        /// </summary>
        public QuaberixQuoteCustomChartTitleBar ChartTitle { get; private set; }

        /// <summary>
        /// Name, product and market of the main instrument, rebuilt from the snapshot on each
        /// render that has bars.
        /// </summary>
        internal VarietyInfo MainVariety { get; set; }

        /// <summary>
        /// 标的图线类型
        /// </summary>
        public SeriesTypeEnum SeriesType
        {
            get { return (SeriesTypeEnum)GetValue(SeriesTypeProperty); }
            set
            {
                SetValue(SeriesTypeProperty, value);
            }
        }
        /// <summary>
        /// K线系列类型
        /// </summary>
        public static readonly DependencyProperty SeriesTypeProperty =
            DependencyProperty.Register("SeriesType", typeof(SeriesTypeEnum), typeof(QuaberixQuoteCorrelationChart), new FrameworkPropertyMetadata(SeriesTypeEnum.CandleStick, OnSeriesTypeChanged) { BindsTwoWayByDefault = true });

        /// <summary>
        /// WPF calls this only when the value actually changes. It does nothing before the template
        /// has supplied Chart, so the earliest value that can reach Chart_ChartType_Changed is the
        /// one set in OnComponentContentInitialized.
        /// </summary>
        private static void OnSeriesTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var instance = d as QuaberixQuoteCorrelationChart;
            if (instance == null || instance.Chart == null)
            {
                return;
            }

            instance.Chart_ChartType_Changed(instance.SeriesType);
        }

        /// <summary>
        /// 日期前景色
        /// </summary>
        public SolidColorBrush DateTitleForeground
        {
            get { return (SolidColorBrush)GetValue(DateTitleForegroundProperty); }
            set { SetValue(DateTitleForegroundProperty, value); }
        }
        /// <summary>
        /// 日期前景色依赖属性
        /// </summary>
        public static readonly DependencyProperty DateTitleForegroundProperty =
            DependencyProperty.Register("DateTitleForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteCorrelationChart), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// 主要品种前景色
        /// </summary>
        public SolidColorBrush MainVarietyForeground
        {
            get { return (SolidColorBrush)GetValue(MainVarietyForegroundProperty); }
            set { SetValue(MainVarietyForegroundProperty, value); }
        }
        /// <summary>
        /// 主要品种前景色依赖属性
        /// </summary>
        public static readonly DependencyProperty MainVarietyForegroundProperty =
            DependencyProperty.Register("MainVarietyForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteCorrelationChart), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// 叠加品种前景色
        /// </summary>
        public SolidColorBrush SuperpositionVarietyForeground
        {
            get { return (SolidColorBrush)GetValue(SuperpositionVarietyForegroundProperty); }
            set { SetValue(SuperpositionVarietyForegroundProperty, value); }
        }
        /// <summary>
        /// 叠加品种前景色依赖属性
        /// </summary>
        public static readonly DependencyProperty SuperpositionVarietyForegroundProperty =
            DependencyProperty.Register("SuperpositionVarietyForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteCorrelationChart), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));
        #endregion

        #region【Constructor】
        /// <summary>
        /// Points the default style key at this type so WPF takes the control's template from the
        /// style keyed to it.
        /// </summary>
        static QuaberixQuoteCorrelationChart()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteCorrelationChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteCorrelationChart)));
        }

        /// <summary>
        /// Builds the three title labels before any template exists. Their colors are bound to this
        /// control's brush properties, so later brush changes reach them. It then subscribes to
        /// shared config changes and to the event aggregator; Dispose undoes both.
        /// </summary>
        public QuaberixQuoteCorrelationChart()
        {
            this.dateTitleLable = new CustomChartTitleLable
            {
                IsDateTime = true,
                DateFormart = "yyyy-MM-dd",
                Margin = new Thickness(12, 0, 8, 0)
            };
            dateTitleLable.SetBinding(CustomChartTitleLable.ForegroundProperty, new Binding("DateTitleForeground") { Mode = BindingMode.TwoWay, Source = this });

            this.mainVarietyTitleLable = new CustomChartTitleLable();
            mainVarietyTitleLable.SetBinding(CustomChartTitleLable.ForegroundProperty, new Binding("MainVarietyForeground") { Mode = BindingMode.TwoWay, Source = this });
            {
                var title = new BaseTitle();
                title.SetBinding(BaseTitle.ForegroundProperty, new Binding("MainVarietyForeground") { Mode = BindingMode.TwoWay, Source = this });
                // This BaseTitle becomes ChartTitles[0], which SetChart and ClearChart write the
                // instrument name into.
                mainVarietyTitleLable.ChartTitles.Add(title);
            }

            this.superpositionVarietyTitleLable = new CustomChartTitleLable();
            superpositionVarietyTitleLable.SetBinding(CustomChartTitleLable.ForegroundProperty, new Binding("SuperpositionVarietyForeground") { Mode = BindingMode.TwoWay, Source = this });
            {
                var title = new BaseTitle();
                title.SetBinding(BaseTitle.ForegroundProperty, new Binding("SuperpositionVarietyForeground") { Mode = BindingMode.TwoWay, Source = this });
                // Same pattern as the main label: this title is ChartTitles[0] of the overlay
                // label.
                superpositionVarietyTitleLable.ChartTitles.Add(title);
            }

            // Keeps SeriesType in step when the series type is changed through the shared config.
            CorrelationTemplateManager.Instance.OnPublicConfigChanged += CorrelationTemplateManagerHelper_OnPublicConfigChanged;
            // Registers for ThemeChangedMessage, which is handled by MsgHandle.
            UcfContext.EventAggregator.Subscribe(this);
        }
        #endregion

        #region【Methods】

        #region  [Control]
        /// <summary>
        /// Runs once the template content exists. The part lookups here must succeed before
        /// SetChart, ClearChart, MsgHandle or the series-type callback can reach Chart or
        /// ChartTitle.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            #region 图表控件
            this.Chart = this.FindFirstVisualChild<StockChartX>("Part_Chart");
            this.ChartTitle = this.FindFirstVisualChild<QuaberixQuoteCustomChartTitleBar>("Part_ChartTitle");
            // Only the date and main labels are added now. The overlay label waits until SetChart
            // decides whether an overlay is shown.
            ChartTitle.CustomTitleLables.Add(dateTitleLable);
            ChartTitle.CustomTitleLables.Add(mainVarietyTitleLable);

            // Picker offering four series types. Its two-way binding to SeriesType means a pick
            // here runs OnSeriesTypeChanged, which persists the choice and restyles both series
            // sets.
            var chartTitle_CandlePicker = new QuaberixQuoteSeriesTypeSelector
            {
                FocusVisualStyle = null,
                Orientation = Orientation.Vertical,
                SeriesTypeCollection =
                {
                    SeriesTypeEnum.CandleStick,
                    SeriesTypeEnum.HollowCandlestick,
                    SeriesTypeEnum.OHLC,
                    SeriesTypeEnum.Area
                }
            };
            chartTitle_CandlePicker.SetBinding(QuaberixQuoteSeriesTypeSelector.SeriesTypeProperty, new Binding("SeriesType") { Mode = BindingMode.TwoWay, Source = this });
            ChartTitle.CustomElements.Add(chartTitle_CandlePicker);
            #endregion

            #region 图表相关
            Chart.SetStyle(this);
            Chart.SetBackground(this.Background);
            // Loads the stored type. Chart is already set, so a value that differs from the
            // current one reaches Chart_ChartType_Changed. That method finds the config already
            // equal, so it only restyles and records the behavior.
            SeriesType = CorrelationTemplateManager.Instance.PublicConfig.SeriesType;
            #endregion
        }
        #endregion

        #region  [Binding]
        /// <summary>
        /// Entry point for drawing. Each snapshot is read from the adapter cache first, and is
        /// fetched on a thread-pool task only when the cache has none. When this is called on the
        /// UI thread, the code after each await resumes there. A fetch that throws is logged and
        /// leaves that snapshot null. With a null mainStock, or no main snapshot, nothing on screen
        /// changes.
        /// </summary>
        public async void SetChart(QuoteCode mainStock, IList<KLineInfo> mainProducts, QuoteCode varietyStock, IList<KLineInfo> varietyProducts)
        {
            QuoteSnapshot mainSnapshot = null;
            if (mainStock != null)
            {
                try
                {
                    mainSnapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(mainStock.ProdCode, mainStock.MarketCode);
                    if (mainSnapshot == null)
                    {
                        mainSnapshot = await Task.Run(() =>
                        {
                            return QuaberixContext.QuoteAdapter.GetSnapshot(mainStock.ProdCode, mainStock.MarketCode);
                        });
                    }
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "SetChart.QuaberixContext.QuoteAdapter_SnapShotReceived", HSLogLevel.ERROR);
                }
            }

            if (mainSnapshot != null)
            {
                QuoteSnapshot varietySnapshot = null;
                try
                {
                    varietySnapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(varietyStock.ProdCode, varietyStock.MarketCode);
                    if (varietySnapshot == null)
                    {
                        varietySnapshot = await Task.Run(() =>
                        {
                            return QuaberixContext.QuoteAdapter.GetSnapshot(varietyStock.ProdCode, varietyStock.MarketCode);
                        });
                    }
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "SetChart.QuaberixContext.QuoteAdapter_SnapShotReceived", HSLogLevel.ERROR);
                }

                // Each call resets the label values to ChartTitle.NullDisplayString and takes the
                // names from the snapshots.
                dateTitleLable.Value = ChartTitle.NullDisplayString;
                mainVarietyTitleLable.ChartTitles[0].Title = mainSnapshot.Name + " ";
                mainVarietyTitleLable.Value = ChartTitle.NullDisplayString;

                // Stored only after a main snapshot is found, so a call that finds none leaves the
                // previous pair in place for the behavior record.
                this.currentMainStock = mainStock;
                this.currentVarietyStock = varietyStock;
                // Example: the same stock passed twice, with its snapshot found, gives true. The
                // overlay label is then removed and the main series keep the chart's default up
                // and down colors. Two different stocks give false, and each series set takes its
                // own single configured color.
                var isSelected = mainStock.Equals(varietyStock) && varietySnapshot != null;
                if (isSelected)
                {
                    ChartTitle.CustomTitleLables.Remove(superpositionVarietyTitleLable);
                }
                else
                {
                    // The Contains check keeps repeated calls from adding the label twice.
                    if (!ChartTitle.CustomTitleLables.Contains(superpositionVarietyTitleLable))
                    {
                        ChartTitle.CustomTitleLables.Add(superpositionVarietyTitleLable);
                    }
                    // Reached whenever isSelected is false, and that includes a null
                    // varietySnapshot. In that case the overlay title shows no name.
                    superpositionVarietyTitleLable.ChartTitles[0].Title = varietySnapshot?.Name + " ";
                    superpositionVarietyTitleLable.Value = ChartTitle.NullDisplayString;
                }

                // Also reached with a null varietySnapshot, in which case
                // MainQuoteSnapshotReceived draws no overlay.
                MainQuoteSnapshotReceived(mainSnapshot, mainProducts, varietySnapshot, varietyProducts, isSelected);
            }
        }

        /// <summary>
        /// Returns the chart to an empty state. It clears everything, reapplies style and
        /// background, then runs Melt and Update as a render does. The name and value labels are
        /// blanked and the overlay label is removed.
        /// </summary>
        public void ClearChart()
        {
            Chart.ClearAll();
            // With the panel set to null, the next render with bars adds a panel through
            // AddChartPanel instead of reusing this one.
            mainChartPanel = null;
            Chart.SetStyle(this);
            Chart.SetBackground(this.Background);
            Chart.Melt();
            Chart.Update();

            dateTitleLable.Value = String.Empty;
            mainVarietyTitleLable.Value = String.Empty;
            mainVarietyTitleLable.ChartTitles[0].Title = String.Empty;
            ChartTitle.CustomTitleLables.Remove(superpositionVarietyTitleLable);
        }

        /// <summary>
        /// 全部图线隐藏时调用此方法，是因为主图的图线都隐藏时，控件会激活autoRange导致绘图异常。
        /// </summary>
        /// <param name="visibility"></param>
        public void SetChartVisibility(Visibility visibility)
        {
            // Does nothing before the template supplies Chart. Update runs only when the chart
            // becomes visible; hiding only changes Visibility.
            if (Chart != null)
            {
                Chart.Visibility = visibility;
                if (visibility == Visibility.Visible)
                {
                    Chart.Update();
                }
            }
        }
        #region 基础数据       
        /// <summary>
        /// Renders one data set. With no main bars it empties the chart, hides the info panel and
        /// crosshair, and returns. Otherwise it clears the old series and reuses or adds the price
        /// panel, then adds and styles the main series. It appends every bar, adds the overlay if
        /// one applies, and ends with Melt and Update(true). Any exception is caught here without
        /// logging.
        /// </summary>
        private void MainQuoteSnapshotReceived(QuoteSnapshot mainSnapshot, IList<KLineInfo> mainProducts, QuoteSnapshot varietySnapshot, IList<KLineInfo> varietyProducts, bool selected)
        {
            try
            {
                if (mainProducts == null || mainProducts.Count == 0)
                {
                    Chart.ClearAll();
                    mainChartPanel = null;
                    Chart.SetStyle(this);
                    Chart.SetBackground(this.Background);
                    Chart.ShowInfoPanelAndCrossHairs = false;
                    Chart.HideInfoPanelAndCrossHair();

                    Chart.Melt();
                    Chart.Update();

                    return;
                }

                MainVariety = new VarietyInfo(mainSnapshot.Name, mainSnapshot.ProdCode, mainSnapshot.MarketCode);

                // Series from the previous render are removed before new ones are added to the
                // reused panel.
                Chart.ClearAllSeries();
                Chart.Symbol = mainSnapshot.Name;
                Chart.IsChartScrollerVisible = false;
                Chart.CrossHairs = Chart.CrossHairsText = Chart.ShowCrossHair = true;

                //初始化图表动作                
                {
                    if (mainChartPanel == null)
                    {
                        mainChartPanel = Chart.AddChartPanel(ChartPanel.PositionType.BelowMain);
                    }

                    mainChartPanel.SetStyle(this);
                    mainChartPanel.SetBackground(this.Background);
                    mainChartPanel.ShowLinesThatAreTooCloseToTheFrame = false;
                    mainChartPanel.XGridScaleLine = false;
                    mainChartPanel.YAxisUseUpDownColors = false;
                    mainChartPanel.YFrameLine = false; //隐藏左侧边框线
                    mainChartPanel.EnableZoomArea = false; //隐藏区间选择按钮
                    mainChartPanel.YGridLinePattern = LinePattern.Dotted;
                    // The main series are keyed by Chart.Symbol, the snapshot name set above. The
                    // append loop below passes the same key.
                    this.MainSeries = Chart.AddOHLCSeries(Chart.Symbol, mainChartPanel.Index, false);
                    MainSeries[3].VarietyInfo = this.MainVariety;//数据需要与最新版QChart数据保持一致
                    {
                        mainVarietyTitleLable.BindingSeries = MainSeries[3];
                    }

                    mainChartPanel.CrossHairsFollowSeries = MainSeries[3];

                    foreach (var series in this.MainSeries)
                    {
                        series.SeriesType = this.SeriesType;
                        // Only when an overlay is to be drawn do the main series get one flat
                        // MainVarietyForeground color. The overlay is drawn in
                        // SuperpositionVarietyForeground.
                        if (!selected)
                        {
                            series.CandleUpOutlineColor = MainVarietyForeground.Color;
                            series.CandleDownOutlineColor = MainVarietyForeground.Color;
                            series.UpColor = MainVarietyForeground.Color;
                            series.DownColor = MainVarietyForeground.Color;
                            series.StrokeColor = MainVarietyForeground.Color;
                            series.CandleUpOutlineColor = MainVarietyForeground.Color;
                        }
                    }
                    Chart.CandleUpHollow = true;
                    var firstMainProduct = mainProducts.Count > 0 ? mainProducts[0] : null;
                    // Example: a first bar with PricePricesion 3 gives three decimal places on the
                    // chart scale and the Y axis. When the bar has no value, 2 is used.
                    var mainPricePrecision = firstMainProduct?.PricePricesion ?? 2;
                    Chart.ScalePrecision = mainPricePrecision;
                    mainChartPanel.EnableZoomArea = true; //区间选择按钮是否可见
                    mainChartPanel.SymbolName = mainSnapshot.Name;
                    mainChartPanel.ShowSymbolAndChartType = true;

                    //技巧将主图品种序列绑定到右侧Y轴值，其他序列的Y轴信息会根据主图的偏移信息作偏移，简称绑定右侧Y轴动
                    mainChartPanel.YAxisColorsBaseOnSeries = MainSeries[0];
                    mainChartPanel.YAxisScalePrecision = mainPricePrecision;
                    mainChartPanel.IncludeLineStudiesInSeriesMinMax = true;
                    mainChartPanel.IncludeMaxMinPoints = true;
                    // Without an overlay the right Y axis shows nothing; with one it shows only
                    // the last value.
                    mainChartPanel.RightYAxisDisplayMode = selected ? YAxisDisplayMode.None : YAxisDisplayMode.LastValueOnly;//放置日线标注的偏移问题               
                    mainChartPanel.CrossHairsFollowSeries.StrokeColor = MainVarietyForeground.Color;
                    // Taken from the StockChartProperties attached value on this control.
                    mainChartPanel.CrossHairsAlowaysFollowSeries = StockChartProperties.GetCrossHairsAlowaysFollowSeries(this);
                    mainChartPanel.EnableZoomArea = false;
                    mainChartPanel.ShowSelectedBorder = false; //隐藏主图表当前选中指示线
                }               

                Chart.SetStyle(this);
                Chart.SetBackground(this.Background);
                Chart.GridFrameLine = true;//控制四周的Grid线              
                Chart.IsSeasonalCycle = true; //区分时间
                Chart.XGrid = false; //绘制控制X方向Grid线
                Chart.YGridStepType = YGridStepType.Manual;

                Chart.DisableZoomArea = false; //是否显示区域缩放控制条
                Chart.DisplayAllRecords = true; //最多能显示的记录数自动调整                
                Chart.CandleUpOutlineColor = Chart.ChartUpColor;//蜡烛外边框颜色
                Chart.CrossHairsTextTimeFormat = "yyyy-MM-dd";
                Chart.FirstCalenderXAxisDateTimeFormat = "d MMM yyyy";
                Chart.CalenderXAxisDateTimeFormat = "yyyy";
                Chart.InfoPanelCaptionWidth = 55;
                Chart.InfoPanelValueWidth = 70;
                Chart.MaxVisibleRecords = Int32.MaxValue;
                Chart.HideStatistic(); //Tag  Statistics 统计表                
                // Example: with 120 visible records and 80 bars, the zoom is set to 80 so the bars
                // fill the view. With 200 bars no adjustment is made.
                if (Chart.VisibleRecordCount >= mainProducts.Count && mainProducts.Count > 0)
                {
                    Chart.AdjustZoomLevel(mainProducts.Count);
                }

                #region 开高低收数据
                for (Int32 loop = 0; loop < mainProducts.Count; ++loop)
                {
                    KLineInfo info = mainProducts[loop];
                    double fOpenPrice = info.OpenPrice.ToDouble();
                    double fHighPrice = info.HighPrice.ToDouble();
                    double fLowPrice = info.LowPrice.ToDouble();
                    double fClosePrice = info.ClosePrice.ToDouble();

                    Chart.AppendOHLCValues(Chart.Symbol, info.DateTime, fOpenPrice, fHighPrice, fLowPrice, fClosePrice);
                }
                #endregion

                #region 叠加品种
                if (!selected && varietySnapshot != null)
                {
                    // Reached only when not selected and an overlay snapshot was obtained.
                    AddSuperpositionVarity(varietySnapshot.ProdCode, varietySnapshot.Name, varietySnapshot.MarketCode, varietyProducts);
                }
                #endregion

                Chart.InfoPanelPosition = InfoPanelPositionEnum.Middle; //信息框的位置
                // Melt then Update(true) close the render. The empty-data path and ClearChart use
                // the same Melt-then-Update order.
                Chart.Melt();
                Chart.Update(true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 叠加品种
        /// </summary>
        private void AddSuperpositionVarity(string prodCode, string name, string marketCode, IList<KLineInfo> stocks)
        {
            // Adds the overlay as a second OHLC series set on the main panel and feeds it its
            // bars. A null or empty list adds nothing, and any exception is logged.
            try
            {
                if (stocks == null || stocks.Count == 0)
                {
                    return;
                }

                var varietyInfo = new VarietyInfo(name, prodCode, marketCode);
                // Example: prodCode A, name Alpha and market M give the key A|Alpha|M. The same
                // key must reach AppendSuperPositionOHLCValues below so the bars land on this
                // series.
                var symbol = string.Join("|", prodCode, name, marketCode);
                this.SeriesSuperposition = Chart.AddOHLCSeries(symbol, this.mainChartPanel.Index, true);
                SeriesSuperposition[3].VarietyInfo = varietyInfo;
                SeriesSuperposition[3].Visible = varietyInfo.Visible;//根据配置项，控制叠加品种的走势线是否可见
                superpositionVarietyTitleLable.BindingSeries = SeriesSuperposition[3];
                foreach (var seies in SeriesSuperposition)
                {
                    seies.IsSuperposition = true;
                    // Precision comes from the first bar, or 2 if that bar has none.
                    seies.Pricesion = stocks?.FirstOrDefault()?.PricePricesion ?? 2;
                    seies.CandleUpOutlineColor = SuperpositionVarietyForeground.Color;
                    seies.CandleDownOutlineColor = SuperpositionVarietyForeground.Color;
                    seies.UpColor = SuperpositionVarietyForeground.Color;
                    seies.DownColor = SuperpositionVarietyForeground.Color;
                    seies.StrokeColor = SuperpositionVarietyForeground.Color;
                    seies.CandleUpOutlineColor = SuperpositionVarietyForeground.Color;
                    seies.SeriesType = this.SeriesType;
                    seies.Selectable = false;
                }
                #region 添加数据
                for (Int32 loop = 0; loop < stocks.Count; ++loop)
                {
                    KLineInfo info = stocks[loop];
                    double fOpenPrice = info.OpenPrice.ToDouble();
                    double fHighPrice = info.HighPrice.ToDouble();
                    double fLowPrice = info.LowPrice.ToDouble();
                    double fClosePrice = info.ClosePrice.ToDouble();

                    Chart.AppendSuperPositionOHLCValues(symbol, info.DateTime, fOpenPrice, fHighPrice, fLowPrice, fClosePrice);
                }
                #endregion
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteKLineChart", HSLogLevel.ERROR);
            }
        }
        #endregion

        /// <summary>
        /// Handles each effective SeriesType change once Chart exists. It persists the new type to
        /// the shared config, applies it to both series arrays, redraws and records a behavior
        /// event. Any exception is logged.
        /// </summary>
        private void Chart_ChartType_Changed(SeriesTypeEnum candle)
        {
            try
            {
                // Written only when it differs. A change that came from OnPublicConfigChanged,
                // where the config already holds the value, is not written back.
                if (CorrelationTemplateManager.Instance.PublicConfig.SeriesType != candle)
                {
                    CorrelationTemplateManager.Instance.PublicConfig.SeriesType = candle;
                    CorrelationTemplateManager.Instance.UpdatePublicConfig(CorrelationTemplateManager.Instance.PublicConfig);
                }
                if (MainSeries != null)
                {
                    foreach (var series in MainSeries)
                    {
                        series.SeriesType = candle;
                    }
                }
                if (SeriesSuperposition != null)
                {
                    foreach (var series in SeriesSuperposition)
                    {
                        series.SeriesType = candle;
                    }
                }

                Chart.CandleUpHollow = true;
                Chart.Update();


                // The type comes from GetAddType, and each stock is recorded as product code, a
                // dot, then market code. With no stored stock the value is just ".".
                QUABERIX.Core.QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("touch_Quote_Correlation_Switch_List", new KeyValuePair<string, object>("type", GetAddType()??""), new KeyValuePair<string, object>("component", "QUABERIX.Component.Quote.QuaberixQuoteCorrelationChart"), new KeyValuePair<string, object>("main_variety", this.currentMainStock?.ProdCode + "." + this.currentMainStock?.MarketCode), new KeyValuePair<string, object>("superposition_variety", this.currentVarietyStock?.ProdCode + "." + this.currentVarietyStock?.MarketCode));
            }
            catch (Exception ex)
            {
                QUABERIX.Component.Quote.Common.QuoteLogger.Logger.LogException(ex, "Chart_ChartType_Changed", HSLogLevel.ERROR);
            }
        }

        /// <summary>
        /// Maps the current SeriesType to the name sent with the behavior record. Area, and any
        /// type not listed, gives an empty string.
        /// </summary>
        private string GetAddType()
        {
            var type = string.Empty;
            switch (this.SeriesType)
            {
                case SeriesTypeEnum.HollowCandlestick:
                    type = "Hollow_Candlestick";
                    break;
                case SeriesTypeEnum.OHLC:
                    type = "Bar_Chart";
                    break;
                case SeriesTypeEnum.Line:
                    type = "Line_Chart";
                    break;
                case SeriesTypeEnum.CandleStick:
                    type = "Candlestick";
                    break;
                default:
                    break;
            }

            return type;
        }

        #endregion

        #region【Events】

        #region  [Application]

        private void CorrelationTemplateManagerHelper_OnPublicConfigChanged(CorrelationPublicConfig args)
        {
            // If this equals the current value, WPF raises no change callback, so an echo of this
            // control's own config update does not run the handler again.
            this.SeriesType=  args.SeriesType;
        }
        #endregion

        #region  [Controls]

        /// <summary>
        /// Reapplies style and background on a theme change. It does nothing before the template
        /// supplies Chart, and it skips the panel until a render has created one.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            if (Chart != null)
            {
                if (mainChartPanel != null)
                {
                    mainChartPanel.SetStyle(this);
                    mainChartPanel.SetBackground(this.Background);
                }

                Chart.SetStyle(this);
                Chart.SetBackground(this.Background);
                Chart.Update();
            }
        }
        #endregion

        #region【Disposable】
        /// <summary>
        /// Undoes the two subscriptions made in the constructor and disposes the title bar and
        /// chart if the template supplied them.
        /// </summary>
        public void Dispose()
        {
            CorrelationTemplateManager.Instance.OnPublicConfigChanged -= CorrelationTemplateManagerHelper_OnPublicConfigChanged;
            if (ChartTitle != null)
            {
                ChartTitle.Dispose();
            }
            if (Chart != null)
            {
                this.Chart.Dispose();
            }

            UcfContext.EventAggregator.Unsubscribe(this);
        }
        #endregion
        #endregion
        #endregion
    }
}
