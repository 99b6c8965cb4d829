/*
 * Draws a seasonal chart that sets one year's daily closing line against the maximum, minimum and
 * average close of all records sharing each timestamp, then keeps it current from live quote
 * pushes. InitData stores the parameters, swaps quote subscriptions for the long and short
 * contracts and starts HandleAndDrawData, which loads the history off the UI thread and rebuilds
 * four series. Pushes arrive through OnPublished, are marshalled to the dispatcher and merged by
 * HandlerPublishedData into the same four series. Month selections and theme changes reach the
 * control through the event aggregator. Dispose releases every subscription made by the
 * constructor and InitData.
 */
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
    // The series type, not the framework's global Standard namespace.
    using Standard = ModulusFE.Standard;

    /// <summary>
    /// 季节性高低曲线图
    /// </summary>
    [TemplatePart(Name = "PART_Chart", Type = typeof(ModulusFE.StockChartX))]
    public class QuaberixQuoteSeasonalCycleHLALValue : ComponentBase, IHandle<string>, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// K线图channel1
        /// </summary>
        public StockChartX HLALChart { get; private set; }

        /// <summary>
        /// 标题栏背景色
        /// </summary>
        [Description("标题背景色")]
        public Brush TitleBackground
        {
            get { return (Brush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        /// <summary>
        /// 月份数据
        /// </summary>
        public ObservableCollection<string> MonthList
        {
            get { return (ObservableCollection<string>)GetValue(MonthListProperty); }
            set { SetValue(MonthListProperty, value); }
        }

        /// <summary>
        /// 最近一个年份
        /// </summary>
        [Description("最近一年")]
        public string LastYear
        {
            get { return (string)GetValue(LastYearProperty); }
            set { SetValue(LastYearProperty, value); }
        }

        /// <summary>
        /// Width for each month item, recomputed from the control width on every resize; its
        /// default is 55.
        /// </summary>
        public double ListboxItemWidth
        {
            get { return (double)GetValue(ListboxItemWidthProperty); }
            set { SetValue(ListboxItemWidthProperty, value); }
        }

        /// <summary>
        /// Default title background is a fixed light blue brush, used until a style or caller
        /// overrides it.
        /// </summary>
        public static readonly DependencyProperty TitleBackgroundProperty =
            DependencyProperty.Register("TitleBackground", typeof(Brush), typeof(QuaberixQuoteSeasonalCycleHLALValue),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(246, 249, 255))));

        public static DependencyProperty MonthListProperty = DependencyProperty.Register("MonthList", typeof(ObservableCollection<string>), typeof(QuaberixQuoteSeasonalCycleHLALValue));
        /// <summary>
        /// Holds "2021" only until the first successful draw replaces it with the year of the last
        /// loaded record.
        /// </summary>
        public static readonly DependencyProperty LastYearProperty = DependencyProperty.Register("LastYear", typeof(string), typeof(QuaberixQuoteSeasonalCycleHLALValue),
                 new UIPropertyMetadata("2021"));
        public static DependencyProperty ListboxItemWidthProperty = DependencyProperty.Register("ListboxItemWidth", typeof(double),
            typeof(QuaberixQuoteSeasonalCycleHLALValue), new PropertyMetadata(55.0d));

        /// <summary>
        /// 图表根panel
        /// </summary>
        ChartPanel hlalChartPanel;
        /// <summary>
        /// 多头合约
        /// </summary>
        private QuoteCode bullSymbol;
        /// <summary>
        /// 空头合约
        /// </summary>
        private QuoteCode bearSymbol;

        //多头行情快照
        private QuoteSnapshot bullSnapshot;
        //空头行情快照
        private QuoteSnapshot bearSnapshot;
        /// <summary>
        /// 行情数据
        /// </summary>
        private List<SeasonalCycleModel> _dataList;

        /// <summary>
        /// Set by InitData and read by drawing, live pushes and month selection, so InitData must
        /// run before any of those can work.
        /// </summary>
        SeasonalCycleParamsModel _Params;

        /// <summary>
        /// Lets a newer HandleAndDrawData call cancel an older one that is still loading.
        /// </summary>
        CancellationTokenSource _cts;

        /// <summary>
        /// The first series (the latest year's line), kept so the panel's crosshair can follow it.
        /// </summary>
        Standard HLALSeries;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static QuaberixQuoteSeasonalCycleHLALValue()
        {
            // Points the default style key at this type, so the theme's template supplies the
            // PART_Chart element that InitializeChart looks for.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSeasonalCycleHLALValue),
                  new FrameworkPropertyMetadata(typeof(QuaberixQuoteSeasonalCycleHLALValue)));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public QuaberixQuoteSeasonalCycleHLALValue()
        {
            // Created before the design-mode check, so HandleAndDrawData always has a source to
            // cancel.
            _cts = new CancellationTokenSource();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            //订阅事件
            UcfContext.EventAggregator.Subscribe(this);
            this.SizeChanged += StockChartXClassic_SizeChanged;
            // Quote pushes go to OnPublished until Dispose detaches the handler.
            QuaberixContext.QuoteAdapter.OnPublished += OnPublished;
        }

        private void StockChartXClassic_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Leaves 110 pixels and splits the rest into six items; for example, an ActualWidth of
            // 440 gives (440 - 110) / 6 = 55.
            ListboxItemWidth = (this.ActualWidth - 110) / 6.0;
        }

        /// <summary>
        /// 行情推送处理
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPublished(object a, QuoteSnapshot b)
        {
            // Pushes may arrive off the UI thread, so the work is queued on the control's
            // dispatcher at idle priority before the chart is touched.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Only pushes dated in the same year as the plotted latest-year line are merged;
                // pushes from any other year are dropped.
                if (LastYear != b.DataTime.Year.ToString())
                    return;

                HandlerPublishedData(b);
            }), DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// 行情推送处理
        /// </summary>
        /// <param name="snapshot"></param>
        void HandlerPublishedData(QuoteSnapshot snapshot)
        {
            // Snapshots with an unknown or break trade status carry no usable price and are
            // skipped.
            if (snapshot == null || snapshot.TradeStatus == TradeStatus.Unknow || snapshot.TradeStatus == TradeStatus.Break)
                return;

            // Nothing to compare against until a history load has filled the list.
            if (_dataList == null || _dataList.Count == 0)
                return;

            // Each push updates the cached snapshot of whichever contract it belongs to, so spread
            // and ratio can pair it with the other leg's latest price.
            if (this.bullSymbol != null && snapshot.ProdCode == this.bullSymbol.ProdCode && snapshot.MarketCode == this.bullSymbol.MarketCode)
            {
                bullSnapshot = snapshot;
            }
            if (this.bearSymbol != null && snapshot.ProdCode == this.bearSymbol.ProdCode && snapshot.MarketCode == this.bearSymbol.MarketCode)
            {
                bearSnapshot = snapshot;
            }

            decimal closePrice = 0;

            if (this._Params.DataType == SeasonalCycleDataType.SingleVariety)
            {
                closePrice = snapshot.LastPrice;
            }
            else
            {
                // Spread and ratio need both legs, and a zero long price is treated as not yet
                // quoted.
                if (this.bullSnapshot == null || this.bearSnapshot == null || decimal.Zero == this.bullSnapshot.LastPrice)
                    return;
                if (this._Params.DataType == SeasonalCycleDataType.VaritetySpread)
                {
                    closePrice = this.bullSnapshot.LastPrice - this.bearSnapshot.LastPrice;
                }
                else if (this._Params.DataType == SeasonalCycleDataType.VaritetyRatio)
                {
                    // A zero short price yields 0 rather than a division by zero; for example,
                    // 4200 / 3500 gives 1.2.
                    closePrice = decimal.Zero == this.bearSnapshot.LastPrice ? decimal.Zero : this.bullSnapshot.LastPrice / this.bearSnapshot.LastPrice;
                }
            }


            DateTime preClosePriceTime;
            // Formatting to whole seconds and parsing back drops the sub-second part, so the point
            // lands on the same time key as the history records.
            DateTime.TryParse(snapshot.DataTime.ToString("yyyy-MM-dd HH:mm:ss"), out preClosePriceTime);

            // Collects every history record whose timestamp matches the push to the second; these
            // form the group behind that x point.
            var queryResult1 = _dataList.FindAll(a => a.DateTime.ToString("yyyy-MM-dd HH:mm:ss") == snapshot.DataTime.ToString("yyyy-MM-dd HH:mm:ss"));

            if (queryResult1 == null || queryResult1.Count == 0)
                return;

            try
            {
                #region 显示极值
                //最大值
                var maxQueryResult = queryResult1.Max(a => a.ClosePrice);
                // The live value is appended to the maximum series only when it beats the group's
                // historical maximum; the minimum below works the same way.
                if (maxQueryResult < closePrice)
                    HLALChart.AppendValue("最大值", preClosePriceTime, closePrice.ToDouble());
                //最小值
                var minQueryResult = queryResult1.Min(a => a.ClosePrice);
                if (minQueryResult > closePrice)
                    HLALChart.AppendValue("最小值", preClosePriceTime, closePrice.ToDouble());
                // The latest-year line always receives the live value.
                HLALChart.AppendValue(LastYear, preClosePriceTime, closePrice.ToDouble());
                //平均值
                var avgQueryResult = (queryResult1.Sum(a => a.ClosePrice) + closePrice - queryResult1[queryResult1.Count - 1].ClosePrice) / queryResult1.Count;
                HLALChart.AppendValue("平均值", preClosePriceTime, avgQueryResult.ToDouble());
                #endregion
            }
            catch (Exception ex)
            {
                // Errors are logged at INFO level and swallowed, so a bad push never breaks the
                // dispatcher loop.
                QuoteLogger.Logger.LogException(ex, "季节性高低曲线图GetValue", HSLogLevel.INFO);
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            // The template is applied by now, so the chart part can be found.
            InitializeChart();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
        }

        /// <summary>
        /// 渲染图表
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private async void HandleAndDrawData(SeasonalCycleParamsModel param)
        {
            // Hidden again after restyling below, so statistics stay off whichever path runs.
            HLALChart.HideStatistic();
            // Cancels any earlier load still in flight; when that load resumes, its token check
            // stops it before it draws.
            _cts?.Cancel();
            _cts?.Dispose();

            _cts = new CancellationTokenSource();
            var token = _cts.Token;

            var _dataList = await Task.Run(() =>
             {
                 // Daily history is loaded on a worker thread so the UI stays responsive.
                 return SeasonalCycleHelper.GetDataList(param, KLinePeriod.Day);
             });

            this._dataList = _dataList;

            // A superseded load stops here instead of redrawing over the newer one.
            if (token.IsCancellationRequested)
                return;


            if (this._dataList == null || this._dataList.Count == 0)
            {
                // With no data the chart is emptied and the panel reference dropped, so the next
                // successful draw creates a fresh panel.
                HLALChart.ShowCalendar = false;
                HLALChart.IsShowDefaultTradePeriods = false;
                HLALChart.ClearAll();
                hlalChartPanel = null;
                return;
            }

            // Records are grouped by second-precision timestamp; each group becomes one x point
            // carrying its last, maximum, minimum and average close.
            var _lineGroupByQuery = this._dataList.GroupBy(a => a.DateTime.ToString("yyyy-MM-dd HH:mm:ss")).ToList();

            if (_lineGroupByQuery == null || _lineGroupByQuery.Count() == 0)
                return;

            // The latest year comes from the last record, so the list's ordering decides which
            // year is highlighted and which pushes are accepted.
            LastYear = this._dataList[this._dataList.Count - 1].DateTime.Year.ToString();

            // The order matters: index 0 is the highlighted line and takes the first brush, and
            // the names must match those used by HandlerPublishedData.
            var legends = new List<string>
            {
                LastYear, "最大值", "最小值", "平均值"
            };

            StockChartHelper.SetStyle(HLALChart, this);
            StockChartHelper.SetBackground(HLALChart, this.Background);
            // Reads _Params rather than the argument; InitData and the theme handler both pass
            // _Params, so the two agree.
            HLALChart.Symbol = this._Params.LongStock.ProdCode;
            HLALChart.HideStatistic();
            StockChartHelper.SetZoomStyle(HLALChart);

            // Series are rebuilt while the chart is frozen and redrawn once by Melt and Update at
            // the end.
            HLALChart.Freeze();

            // Removes the previous draw's series so the four below replace them instead of
            // stacking up.
            HLALChart.ClearAllSeries();

            HLALChart.DisplayCollectBid = false;
            HLALChart.CrossHairsText = false;
            HLALChart.ShowCrossHair = HLALChart.CrossHairsText = HLALChart.CrossHairs = StockChartProperties.GetShowCrossHair(this);
            HLALChart.CrossHairsTextTimeFormat = "yyyy-MM-dd HH:mm:ss";
            HLALChart.FirstCalenderXAxisDateTimeFormat = "yy/MM/dd";
            HLALChart.InfoPanelItemsOrientation = StockChartProperties.GetInfoPanelItemsHorizontalOrientation(this) ? InfoPanelItemsOrientation.Horizontal : InfoPanelItemsOrientation.Vertical;

            // The panel is kept across redraws and created only on the first draw or after the
            // empty-data reset.
            if (hlalChartPanel == null)
                hlalChartPanel = HLALChart.AddChartPanel();
            Canvas.SetZIndex(hlalChartPanel, 0);
            UpdateChartPanelBrush();

            HLALChart.InfoPanelCaptionWidth = 40;
            HLALChart.InfoPanelValueWidth = 70;

            HLALChart.DisableZoomArea = false;
            HLALChart.EnableZoomAreaZoom = false;

            HLALChart.ShowCalendar = true;
            HLALChart.IsShowDefaultTradePeriods = false;
            HLALChart.ShowZoomButton = false;
            HLALChart.YGridStepType = YGridStepType.Stretch;
            HLALChart.ScaleAlignment = ScaleAlignmentTypeEnum.Left;
            HLALChart.GridFrameLine = true;

            HLALChart.ShowInfoPanel = false;

            HLALChart.XGrid = false;

            for (int i = 0; i < legends.Count; i++)
            {
                // Every series goes on the single panel; only the first is kept as HLALSeries.
                var series = (Standard)HLALChart.AddSeries(legends[i], hlalChartPanel.Index);
                var color = GetDefaultSeriesBrushes(i);
                // A missing theme resource gives a null brush, and the series then keeps the
                // chart's default colours.
                if (color != null)
                {
                    series.StrokeColor = color.Color;
                    series.UpColor = color.Color;
                    series.DownColor = color.Color;
                }
                if (i == 0)
                    HLALSeries = series;
            }

            for (int i = 0; i < _lineGroupByQuery.Count(); i++)
            {
                DateTime time;
                DateTime.TryParse(_lineGroupByQuery[i].FirstOrDefault().DateTime.ToString("yyyy-MM-dd HH:mm:ss"), out time);
                // A timestamp that fails to parse leaves DateTime.MinValue, and that group is
                // skipped.
                if (time == DateTime.MinValue)
                {
                    continue;
                }

                if (_Params.MonthType == MonthType.Lately12Month)
                {
                    // In the latest-12-months view, months after the current month belong to the
                    // previous year; for example, in month 3 a group from month 10 is moved back
                    // one year so it plots before months 1 to 3.
                    if (_lineGroupByQuery[i].FirstOrDefault().DateTime.Month > DateTime.Now.Month)
                    {
                        time = time.AddYears(-1);
                    }
                }

                // When the latest year is the current year, its line stops at today; maximum,
                // minimum and average are drawn for every point.
                if (LastYear != DateTime.Today.Year.ToString() || time <= DateTime.Today)
                {
                    HLALChart.AppendValue(legends[0], time, (double)_lineGroupByQuery[i].LastOrDefault().ClosePrice);
                }
                HLALChart.AppendValue(legends[1], time, (double)_lineGroupByQuery[i].Max(a => a.ClosePrice));
                HLALChart.AppendValue(legends[2], time, (double)_lineGroupByQuery[i].Min(a => a.ClosePrice));
                // The average is rounded to three decimals by formatting and parsing it again.
                HLALChart.AppendValue(legends[3], time, double.Parse(_lineGroupByQuery[i].Average(a => a.ClosePrice).ToString("0.000")));
            }

            // Shows every record from the first one, with the scroller hidden, as one seasonal
            // view.
            HLALChart.DisplayAllRecords = true;
            HLALChart.FirstVisibleRecord = 0;
            HLALChart.InfoPanelPosition = StockChartProperties.GetInfoPanelPosition(this);
            HLALChart.IsSeasonalCycle = true;
            HLALChart.IsChartScrollerVisible = false;
            HLALChart.Melt();
            HLALChart.Update();
        }

        /// <summary>
        /// Styles the panel from theme resources; it needs hlalChartPanel to be non-null, so it
        /// runs only after the panel exists.
        /// </summary>
        private void UpdateChartPanelBrush()
        {
            hlalChartPanel.EnableZoomArea = false;
            hlalChartPanel.ShowSelectedBorder = false;

            hlalChartPanel.Background = this.Background;
            hlalChartPanel.CloseBox = false;
            hlalChartPanel.MaximizeBox = false;
            hlalChartPanel.MinimizeBox = false;

            // The crosshair follows whatever HLALSeries holds at the moment this runs.
            hlalChartPanel.CrossHairsFollowSeries = HLALSeries;
            hlalChartPanel.CrossHairsAlowaysFollowSeries = StockChartProperties.GetCrossHairsAlowaysFollowSeries(this);


            hlalChartPanel.ShowCurrentPriceLine = false;
            hlalChartPanel.ShowSeriesTitleWhenNull = true;

            hlalChartPanel.YAxesBackground = Application.Current.TryFindResource("WhiteSmoke") as SolidColorBrush;

            hlalChartPanel.YAxisUseUpDownColors = false;
            hlalChartPanel.UniformDistributePoints = !StockChartProperties.GetEnlargeCoordinateProperty(this);
            hlalChartPanel.IncludeMaxMinPoints = true;
            hlalChartPanel.YAxisLabeltexHeightMultiples = StockChartProperties.GetYAxisLabeltexHeightMultiples(this);

            hlalChartPanel.ShowLinesThatAreTooCloseToTheFrame = false;
            hlalChartPanel.YFrameLine = true;
            hlalChartPanel.XGridScaleLine = false;


            //..........标题栏
            hlalChartPanel.TitleBarBackground = Application.Current.TryFindResource("Gray4") as SolidColorBrush;
            hlalChartPanel.TitleBarComboxSelectBackground = Application.Current.TryFindResource("ThemeSecondaryColor") as SolidColorBrush;
            hlalChartPanel.TitleBarButtonForeground = Application.Current.TryFindResource("Gray10") as SolidColorBrush;

            hlalChartPanel.TitleBarBorderThickness = new Thickness(0, 1, 0, 1);
            hlalChartPanel.TitleBarBorderBrush = Application.Current.TryFindResource("Gray6") as SolidColorBrush;
            // A missing resource converts to 0, so the minimum title bar height is set only for a
            // positive value.
            int titleBarHeight = Convert.ToInt32(Application.Current.TryFindResource("NormalComponentHeight"));
            if (titleBarHeight > 0)
                hlalChartPanel.MinTitleBarHeight = titleBarHeight;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public async void InitData(SeasonalCycleParamsModel param)
        {
            // Stored first, because drawing, pushes and month selection all read _Params.
            _Params = param;
            bool subscribeBull = true;
            bool subscribeBear = true;

            try
            {
                if (this.bullSymbol != null)
                {
                    // The same long contract keeps its existing subscription; a different one is
                    // unsubscribed before the swap.
                    if (this.bullSymbol == param.LongStock)
                        subscribeBull = false;
                    else
                        await QuoteUtil.UnSubscribeQuote(this, this.bullSymbol.ProdCode, this.bullSymbol.MarketCode);
                }
                // Only spread and ratio modes use a short contract; in any other mode an old short
                // subscription is dropped and none is made.
                if (param.DataType == SeasonalCycleDataType.VaritetyRatio || param.DataType == SeasonalCycleDataType.VaritetySpread)
                {
                    if (this.bearSymbol != null)
                    {
                        if (this.bearSymbol == param.ShortStock)
                            subscribeBear = false;
                        else
                            await QuoteUtil.UnSubscribeQuote(this, this.bearSymbol.ProdCode, this.bearSymbol.MarketCode);
                    }
                }
                else
                {
                    if (this.bearSymbol != null)
                    {
                        await QuoteUtil.UnSubscribeQuote(this, this.bearSymbol.ProdCode, this.bearSymbol.MarketCode);
                    }
                    subscribeBear = false;
                }

                this.bullSymbol = param.LongStock;
                // bearSymbol is null outside spread and ratio, which also stops
                // HandlerPublishedData from matching short snapshots.
                this.bearSymbol = (param.DataType == SeasonalCycleDataType.VaritetyRatio || param.DataType == SeasonalCycleDataType.VaritetySpread) ? param.ShortStock : null;

                // Not awaited: subscribing goes ahead while the history is still loading, and
                // pushes that arrive meanwhile are checked against whatever list is held at that
                // moment.
                HandleAndDrawData(param);

                //更新行情数据
                if (subscribeBull)
                    QuoteUtil.SubscribeQuote(this, this.bullSymbol.ProdCode, this.bullSymbol.MarketCode);

                if (subscribeBear)
                    QuoteUtil.SubscribeQuote(this, this.bearSymbol.ProdCode, this.bearSymbol.MarketCode);
            }
            catch (Exception ex)
            {
                // Subscription failures are logged and swallowed; the draw started above still
                // goes ahead.
                QuoteAdapterLogger.Logger.LogException(ex, "季节性高低曲线图订阅行情", HSLogLevel.INFO);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void InitializeChart()
        {
            // If the template has no PART_Chart, HLALChart stays null and no styling is applied.
            HLALChart = VisualTreeOper.FindFirstVisualChild<StockChartX>(this, "PART_Chart");
            if (HLALChart == null)
                return;
            StockChartHelper.SetStyle(HLALChart, this);
            StockChartHelper.SetBackground(HLALChart, this.Background);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private SolidColorBrush GetDefaultSeriesBrushes(int index)
        {
            // Four brushes in legend order: latest year, maximum (up colour), minimum (down
            // colour), average; only indexes 0 to 3 are valid.
            var queryResult = new List<SolidColorBrush>() {
                Application.Current.TryFindResource("Tobe") as SolidColorBrush,
                SystemCommomStyle.TextUpBrush,
                SystemCommomStyle.TextDownBrush,
                Application.Current.TryFindResource("nd4_line_5") as SolidColorBrush
            };

            return queryResult[index];
        }

        /// <summary>
        /// 显示指定月份的区域
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void MsgHandle(string value, string srcHandleID = null)
        {
            if (value == null)
                return;
            // The message is expected to be a month number from 1 to 12; any other text makes
            // int.Parse throw.
            int month = int.Parse(value);
            DateTime firstDateValue = DateTime.MinValue;
            DateTime lastDateValue = DateTime.MaxValue;
            // Builds the range from the first to the last day of the selected month. In the
            // latest-12-months view a month after the current one is taken from last year, and
            // otherwise from this year.
            if (_Params.MonthType == MonthType.Lately12Month)
            {
                if (month > DateTime.Now.Month)
                {
                    firstDateValue = DateTime.Parse(string.Format("{0}-{1}-01", DateTime.Now.AddYears(-1).Year, month));
                    if (month == 12)
                    {
                        // December has no month 13, so its end is the next January 1st minus one
                        // day: the range runs from the 1st to the 31st of December.
                        lastDateValue = DateTime.Parse(string.Format("{0}-01-01", DateTime.Now.AddYears(-1).Year + 1)).AddDays(-1);
                    }
                    else
                    {
                        // The last day of the month is the first day of the next month minus one
                        // day; for example, month 2 ends on the 28th or 29th.
                        lastDateValue = DateTime.Parse(string.Format("{0}-{1}-01", DateTime.Now.AddYears(-1).Year, month + 1)).AddDays(-1);
                    }
                }
                else
                {
                    firstDateValue = DateTime.Parse(string.Format("{0}-{1}-01", DateTime.Now.Year, month));
                    if (month == 12)
                    {
                        lastDateValue = DateTime.Parse(string.Format("{0}-01-01", DateTime.Now.Year + 1)).AddDays(-1);
                    }
                    else
                    {
                        lastDateValue = DateTime.Parse(string.Format("{0}-{1}-01", DateTime.Now.Year, month + 1)).AddDays(-1);
                    }
                }
            }

            else
            {
                // Outside the latest-12-months view every month is taken from the current year.
                firstDateValue = DateTime.Parse(string.Format("{0}-{1}-01", DateTime.Now.Year, month));
                if (month == 12)
                {
                    lastDateValue = DateTime.Parse(string.Format("{0}-01-01", DateTime.Now.Year + 1)).AddDays(-1);
                }
                else
                {
                    lastDateValue = DateTime.Parse(string.Format("{0}-{1}-01", DateTime.Now.Year, month + 1)).AddDays(-1);
                }
            }
            HLALChart.ShowAreaByDate(firstDateValue, lastDateValue);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Reverses the constructor's aggregator subscription and, below, its quote handler;
            // the quote unsubscribes are not awaited.
            UcfContext.EventAggregator.Unsubscribe(this);
            if (bullSymbol != null)
                QuoteUtil.UnSubscribeQuote(this, bullSymbol.ProdCode, bullSymbol.MarketCode);
            if (bearSymbol != null)
                QuoteUtil.UnSubscribeQuote(this, bearSymbol.ProdCode, bearSymbol.MarketCode);

            QuaberixContext.QuoteAdapter.OnPublished -= OnPublished;

            _dataList?.Clear();

            this.HLALChart?.ClearAll();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // Restyles for the new theme, then redraws completely so series colours pick up the
            // new theme brushes.
            StockChartHelper.SetStyle(HLALChart, this);
            StockChartHelper.SetBackground(HLALChart, this.Background);

            HandleAndDrawData(_Params);
        }
    }
}
