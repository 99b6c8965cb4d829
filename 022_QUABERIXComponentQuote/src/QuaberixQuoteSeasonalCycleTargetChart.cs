/*
 * Draws one daily closing-price line per year of seasonal-cycle history, then extends the newest
 * year's line with live quote snapshots. InitData stores the parameters, swaps quote subscriptions
 * for the long and short codes, and calls InitChart. InitChart loads history on a worker thread
 * and rebuilds every series. QuoteAdapter_OnPublished moves each snapshot onto the dispatcher,
 * where a single price, a spread or a ratio point is added to the selected series. String messages
 * zoom the chart to one month, theme messages restyle and redraw it, and Dispose releases the
 * subscriptions and clears the chart.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Documents;
using System.Windows.Media;
using HSUCF.WPF.Core;
using QUABERIX.Core;
using QUABERIX.Common.Config;
using QUABERIX.Adapter.Quote;
using HSUCF.Log;
using System.Windows.Controls.Primitives;
using ModulusFE;
using System.Windows.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Controls;
using ModulusFE.Indicators;

namespace QUABERIX.Component.Quote
{
    // The series type, not the framework's global Standard namespace.
    using Standard = ModulusFE.Standard;

    /// <summary>
    /// 图表 QuaberixQuoteSeasonalCycleTargetChart.cs
    /// </summary>
    [TemplatePart(Name = "PART_CustomTitle", Type = typeof(QuaberixQuoteCustomChartTitleBar))]
    [TemplatePart(Name = "PART_TargetChart", Type = typeof(ModulusFE.StockChartX))]
    public class QuaberixQuoteSeasonalCycleTargetChart : ComponentBase, IHandle<string>, IDisposable, IHandle<ThemeChangedMessage>
    {
        #region 字段
        private QuaberixQuoteCustomChartTitleBar _customChartTitleBar;
        private ChartPanel _timeChartPanel;
        /// <summary>
        /// Series for the newest year, the only one that receives live points. It is null before
        /// the first successful draw, after an empty load, and when the newest year's list is
        /// empty.
        /// </summary>
        private Standard _selectLineSeries;
        /// <summary>
        /// Codes currently subscribed. InitData compares them with the new parameters to decide
        /// what to unsubscribe, and Dispose uses them to release subscriptions.
        /// </summary>
        private QuoteCode _longCode;
        private QuoteCode _shortCode;
        /// <summary>
        /// Last accepted snapshot for each leg. The legs arrive as separate events, so spread and
        /// ratio values combine the cached last prices of both legs.
        /// </summary>
        private QuoteSnapshot _longSnapshot;
        private QuoteSnapshot _shortSnapshot;
        private SeasonalCycleParamsModel _param;
        /// <summary>
        /// Replaced on every InitChart call so that a slower, earlier history load can tell it has
        /// been superseded.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        #endregion

        #region 属性
        /// <summary>
        /// 图表
        /// </summary>
        public StockChartX TargetChart { get; private set; }

        /// <summary>
        /// Holds one label per drawn series. The title bar is handed this same instance, and
        /// InitChart refills it. It stays null in design mode.
        /// </summary>
        public ObservableCollection<CustomChartTitleLable> CustomTitleLables { get; set; }

        #endregion

        #region 构造函数定义
        static QuaberixQuoteSeasonalCycleTargetChart()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSeasonalCycleTargetChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSeasonalCycleTargetChart)));
        }

        public QuaberixQuoteSeasonalCycleTargetChart()
        {
            // Created before the design-mode return, so InitChart's Cancel and Dispose always find
            // a source to work on.
            _cancellationTokenSource = new CancellationTokenSource();
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                // 如果在设计器中，则不进行其他处理, 否则会影响设计器
                return;
            }

            CustomTitleLables = new ObservableCollection<CustomChartTitleLable>();
            // Registers this instance with the event aggregator for its string and theme messages.
            // Dispose unsubscribes it.
            UcfContext.EventAggregator.Subscribe(this);
            // Dispose detaches this handler. Until then, the adapter keeps a reference to the
            // control.
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
        }

        private void QuoteAdapter_OnPublished(object sender, QUABERIX.Common.Models.QuoteSnapshot data)
        {
            // Queues the work on the control's dispatcher at ApplicationIdle priority, so the
            // chart is only touched on its owning thread.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The series name is the year of its last history point. For example, a series
                // named "2024" accepts only snapshots dated in 2024; a 2025 snapshot is dropped
                // until the chart is rebuilt.
                if (_selectLineSeries is null || _selectLineSeries.Name != data.DataTime.Year.ToString())
                {
                    return;
                }
                this.SetSeasonalCycleTargetChartSeriesValue(data);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }


        /// <summary>
        /// 设置图表值
        /// </summary>
        /// <param name="snapshot"></param>
        private void SetSeasonalCycleTargetChartSeriesValue(QuoteSnapshot snapshot)
        {
            // Snapshots with no-trade or unknown status are dropped before the leg caches are
            // updated, so they never replace a cached price.
            if (snapshot is null || snapshot.TradeStatus == TradeStatus.NoTrade || snapshot.TradeStatus == TradeStatus.Unknow)
            {
                return;
            }

            // The two checks are independent. If both legs use the same code, one snapshot updates
            // both caches.
            if (_longCode != null && snapshot.ProdCode == _longCode.ProdCode && snapshot.MarketCode == _longCode.MarketCode)
            {
                _longSnapshot = snapshot;
            }

            if (_shortCode != null && snapshot.ProdCode == _shortCode.ProdCode && snapshot.MarketCode == _shortCode.MarketCode)
            {
                _shortSnapshot = snapshot;
            }

            // For single-variety data, the incoming snapshot's own last price is plotted. The
            // cached legs are not consulted.
            decimal value = 0;
            if (_param.DataType == SeasonalCycleDataType.SingleVariety)
            {
                value = snapshot.LastPrice;
            }
            else
            {
                // Spread and ratio wait until both legs have a cached snapshot. A zero long price
                // also skips the point.
                if (_longSnapshot == null || _shortSnapshot == null || Decimal.Zero == _longSnapshot.LastPrice)
                {
                    return;
                }
                if (_param.DataType == SeasonalCycleDataType.VaritetySpread)
                {
                    // Example: long 5200 and short 4800 give a spread of 400.
                    value = _longSnapshot.LastPrice - _shortSnapshot.LastPrice;
                }
                else if (_param.DataType == SeasonalCycleDataType.VaritetyRatio)
                {
                    // Example: long 5200 and short 4000 give a ratio of 1.3. A zero short price
                    // plots 0 instead of dividing.
                    value = Decimal.Zero == _shortSnapshot.LastPrice ? Decimal.Zero : _longSnapshot.LastPrice / _shortSnapshot.LastPrice;
                }
            }
            //显示时间
            DateTime.TryParse(snapshot.DataTime.ToString("yyyy-MM-dd"), out DateTime time);
            // The date string round trip above drops the time of day, so every live point lands on
            // that day's date. The point is added to the series by name.
            this.TargetChart.AppendValue(_selectLineSeries.Name, time, value.ToDouble());

        }


        /// <summary>
        /// 组件内容初始化完成时调用该方法
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // Template parts are looked up by name. If the chart part is missing, the title bar is
            // not wired either.
            this.TargetChart = this.FindFirstVisualChild<StockChartX>("PART_TargetChart");
            if (this.TargetChart == null)
            {
                return;
            }
            StockChartHelper.SetStyle(this.TargetChart, this);
            StockChartHelper.SetBackground(this.TargetChart, this.Background);
            //显示文本
            this._customChartTitleBar = this.FindFirstVisualChild<QuaberixQuoteCustomChartTitleBar>("PART_CustomTitle");
            if (this._customChartTitleBar != null)
            {
                // The title bar gets the same collection instance, so InitChart's Clear and Add
                // calls show up without reassigning it.
                this._customChartTitleBar.CustomTitleLables = this.CustomTitleLables;
            }
        }

        /// <summary>
        /// 当组件被激活时调用该方法
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            // Only forwards to the base class. Activation does not change subscriptions or redraw.
            base.OnComponentActived(e);
        }

        /// <summary>
        /// 当组件被反激活时调用该方法
        /// </summary>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            // Deactivation also keeps subscriptions and chart state unchanged.
            base.OnComponentDeactived(e);

        }

        #endregion

        #region 公共方法/属性


        /// <summary>
        /// This is async void, so callers cannot await it. Failures inside the awaited unsubscribes
        /// are caught by the handler below.
        /// </summary>
        public async void InitData(SeasonalCycleParamsModel param)
        {
            _param = param;
            bool subscribeLong = true;
            bool subscribeShort = true;
            try
            {
                //移除多余行情订阅
                if (_longCode != null)
                {
                    // A long code equal to the current one keeps its subscription instead of being
                    // dropped and added again.
                    if (_longCode == param.LongStock)
                    {
                        subscribeLong = false;
                    }
                    else
                    {
                        await QuoteUtil.UnSubscribeQuote(this, _longCode.ProdCode, _longCode.MarketCode);
                    }
                }
                // Only ratio and spread use a short leg. Otherwise any old short subscription is
                // removed and none is added.
                if (!(param.DataType == SeasonalCycleDataType.VaritetyRatio || param.DataType == SeasonalCycleDataType.VaritetySpread))
                {
                    if (_shortCode != null)
                    {
                        await QuoteUtil.UnSubscribeQuote(this, _shortCode.ProdCode, _shortCode.MarketCode);
                    }
                    subscribeShort = false;
                }
                else
                {
                    if (_shortCode != null)
                    {
                        if (_shortCode == param.ShortStock)
                        {
                            subscribeShort = false;
                        }
                        else
                        {
                            await QuoteUtil.UnSubscribeQuote(this, _shortCode.ProdCode, _shortCode.MarketCode);
                        }
                    }
                }

                // The codes are replaced only after the old subscriptions are removed, because
                // unsubscribing needs the old codes.
                _longCode = param.LongStock;
                _shortCode = param.ShortStock;
                //绘制图表
                InitChart(param);

                //订阅行情，显示最新 曲线
                if (subscribeLong)
                {
                    // InitChart is not awaited, so subscriptions start while history is still
                    // loading. Snapshots that arrive before the selected series exists are dropped
                    // by the null check in the handler.
                    QuoteUtil.SubscribeQuote(this, _longCode.ProdCode, _longCode.MarketCode);
                }
                if (subscribeShort)
                {
                    QuoteUtil.SubscribeQuote(this, _shortCode.ProdCode, _shortCode.MarketCode);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. If an unsubscribe throws, the stored codes stay
                // unchanged and InitChart is not called.
                QuoteAdapterLogger.Logger.LogException(ex, "[OnComponentContentInitialized]界面上的数据处理出现异常", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// Rebuilds the whole chart from the given parameters. It is called by InitData and by
        /// theme changes.
        /// </summary>
        public async void InitChart(SeasonalCycleParamsModel param)
        {
            TargetChart.HideStatistic();

            // Cancelling marks the previous call's token. That call, after its worker finishes,
            // sees the flag and returns, so only the newest call draws.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;

            //获取历史数据
            var data = await Task.Run(() =>
            {
                // Runs on the thread pool. The result is a list of per-year point lists, and the
                // loop below treats the last list as the year that receives live data.
                return SeasonalCycleHelper.GetMakeUpDataListByYear(param, QUABERIX.Common.Models.KLinePeriod.Day);
            });
            // Execution resumes on the UI thread here, so a stale result is discarded before any
            // chart property is touched.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // A null or empty result resets the chart. Dropping the panel reference makes the next
            // successful draw add a fresh panel.
            if (data == null || data.Count == 0)
            {
                this._selectLineSeries = null;

                this.TargetChart.ShowCalendar = false;
                this.TargetChart.IsShowDefaultTradePeriods = false;
                this.TargetChart.ClearAll();
                this._timeChartPanel = null;
                return;
            }

            this.CustomTitleLables.Clear();
            // Data can contain only empty years. The total count catches that case, which gets the
            // same reset.
            int dataCount = 0;
            foreach (var item in data)
            {
                dataCount += item.Count;
            }
            if (dataCount == 0)
            {
                this._selectLineSeries = null;

                this.TargetChart.ShowCalendar = false;
                this.TargetChart.IsShowDefaultTradePeriods = false;
                this.TargetChart.ClearAll();
                this._timeChartPanel = null;
                return;
            }

            this._selectLineSeries = null;

            this.TargetChart.Symbol = param.LongStock.ProdCode;
            StockChartHelper.SetStyle(this.TargetChart, this);
            StockChartHelper.SetBackground(this.TargetChart, this.Background);
            this.TargetChart.HideStatistic();
            StockChartHelper.SetZoomStyle(this.TargetChart);
            // Freeze is paired with Melt and Update at the end of the method, and no early return
            // sits between them.
            this.TargetChart.Freeze();
            this.TargetChart.ClearAllSeries();
            this.TargetChart.DisplayCollectBid = false;
            this.TargetChart.CrossHairsText = false;
            // The chained assignment gives all three flags the attached property's value,
            // overriding the false set just above.
            this.TargetChart.ShowCrossHair = this.TargetChart.CrossHairs = this.TargetChart.CrossHairsText = StockChartProperties.GetShowCrossHair(this);
            this.TargetChart.CrossHairsTextTimeFormat = "yyyy-MM-dd";
            this.TargetChart.FirstCalenderXAxisDateTimeFormat = "yyyy-MM-dd";
            this.TargetChart.InfoPanelItemsOrientation = StockChartProperties.GetInfoPanelItemsHorizontalOrientation(this) ? InfoPanelItemsOrientation.Horizontal : InfoPanelItemsOrientation.Vertical;

            //则画布上添加一个图表区域
            if (_timeChartPanel == null)
            {
                // The panel is reused across redraws. It is added only on the first draw or after
                // an empty-data reset.
                this._timeChartPanel = this.TargetChart.AddChartPanel();
            }
            Panel.SetZIndex(_timeChartPanel, 0);

            //设置图表Panel的属性
            this.SetChartPanelProperty();

            // Fixed widths for the info panel columns, which is placed bottom right below.
            this.TargetChart.InfoPanelCaptionWidth = 40;
            this.TargetChart.InfoPanelValueWidth = 70;

            this.TargetChart.DisableZoomArea = false;
            this.TargetChart.ShowZoomButton = false;
            this.TargetChart.EnableZoomAreaZoom = false;

            this.TargetChart.ShowCalendar = true;
            this.TargetChart.IsShowDefaultTradePeriods = false;
            this.TargetChart.YGridStepType = YGridStepType.Adaptive;

            this.TargetChart.GridFrameLine = true;
            this.TargetChart.ShowInfoPanel = true;
            this.TargetChart.YAxisWidth = 60;
            this.TargetChart.XGrid = false;

            // Counts only non-empty years and picks the default colour. Because the loop runs
            // backwards, the newest year gets colour 0.
            int index = 0;
            for (int i = data.Count - 1; i >= 0; i--)
            {
                if (data[i].Count == 0)
                {
                    continue;
                }

                // The series is named after the year of its last point; a list ending on
                // 2023-12-29 becomes "2023". That name is the key for AppendValue and for the
                // live-snapshot year check.
                string seriesString = data[i].LastOrDefault()?.DateTime.Year.ToString();
                //添加一条数据线
                var lineSeries = (Standard)this.TargetChart.AddSeries(seriesString, _timeChartPanel.Index, false);
                SolidColorBrush brush = StockChartHelper.GetDefaultColor(index++);
                if (brush != null)
                {
                    lineSeries.StrokeColor = brush.Color;
                    lineSeries.UpColor = brush.Color;
                    lineSeries.DownColor = brush.Color;
                }
                this.CustomTitleLables.Add(new CustomChartTitleLable
                {
                    BindingSeries = lineSeries,
                    Foreground = brush,
                    ChartTitles = new System.Collections.ObjectModel.ObservableCollection<BaseTitle> { new BaseTitle() { Title = seriesString + " 中月合约", Foreground = brush } }
                });
                // Only the last list can become the selected series. If that list is empty, the
                // continue above skips it and live updates stay off.
                if (i == data.Count - 1)
                {
                    this._selectLineSeries = lineSeries;
                }
                foreach (var item in data[i])
                {
                    DateTime.TryParse(item.DateTime.ToString("yyyy-MM-dd"), out DateTime time);
                    // A failed parse leaves MinValue, and that point is skipped.
                    if (time != DateTime.MinValue)
                    {
                        if (param.MonthType == MonthType.Lately12Month)
                        {
                            // In the latest-12-months mode, points in months after the current
                            // month move back one year. Example: in June, a point dated 2023-09-15
                            // is plotted at 2022-09-15, while 2023-03-10 stays unchanged.
                            if (item.DateTime.Month > DateTime.Now.Month)
                            {
                                time = time.AddYears(-1);
                            }
                        }

                        this.TargetChart.AppendValue(seriesString, time, item.ClosePrice.ToDouble());
                    }
                }
            }
            // Shows every record from the first one, with no scroller, so all years are visible at
            // once.
            this.TargetChart.DisplayAllRecords = true;
            this.TargetChart.FirstVisibleRecord = 0;
            this.TargetChart.InfoPanelPosition = ModulusFE.InfoPanelPositionEnum.BottomRight;
            this.TargetChart.IsSeasonalCycle = true;
            this.TargetChart.IsChartScrollerVisible = false;

            this.TargetChart.Melt();
            this.TargetChart.Update();
        }

        /// <summary>
        /// 设置图表Panel的属性
        /// </summary>
        private void SetChartPanelProperty()
        {
            // Applies the panel's behaviour and theme brushes. It runs on every redraw, so theme
            // changes reach the panel.
            this._timeChartPanel.EnableZoomArea = false;
            this._timeChartPanel.ShowSelectedBorder = false;
            this._timeChartPanel.Background = this.Background;
            this._timeChartPanel.CloseBox = false;
            this._timeChartPanel.MaximizeBox = false;
            this._timeChartPanel.MinimizeBox = false;

            this._timeChartPanel.CrossHairsFollowSeries = _selectLineSeries;
            this._timeChartPanel.CrossHairsAlowaysFollowSeries = StockChartProperties.GetCrossHairsAlowaysFollowSeries(this);
            this._timeChartPanel.ShowCurrentPriceLine = false;
            this._timeChartPanel.ShowSeriesTitleWhenNull = true;
            this._timeChartPanel.YAxisUseUpDownColors = false;

            this._timeChartPanel.UniformDistributePoints = !StockChartProperties.GetEnlargeCoordinateProperty(this);
            this._timeChartPanel.IncludeMaxMinPoints = true;

            this._timeChartPanel.YAxisLabeltexHeightMultiples = StockChartProperties.GetYAxisLabeltexHeightMultiples(this);
            this._timeChartPanel.ShowLinesThatAreTooCloseToTheFrame = false;

            this._timeChartPanel.YFrameLine = false;
            this._timeChartPanel.XGridScaleLine = false;
            // Brushes come from application resources by key. A missing key yields null through
            // TryFindResource and the as cast.
            this._timeChartPanel.YAxesBackground = Application.Current.TryFindResource("BK_TT6_SolidColorBrush") as SolidColorBrush;

            // 设置标题的相关信
            this._timeChartPanel.TitleBarBackground = Application.Current.TryFindResource("BK_TT3_SolidColorBrush") as SolidColorBrush;
            this._timeChartPanel.TitleBarComboxSelectBackground = Application.Current.TryFindResource("BK_TT4_SolidColorBrush") as SolidColorBrush; ;
            this._timeChartPanel.TitleBarButtonForeground = Application.Current.TryFindResource("TT4_SolidColorBrush") as SolidColorBrush;
            this._timeChartPanel.TitleBarBorderThickness = new Thickness(0, 0, 0, 1);
            this._timeChartPanel.TitleBarBorderBrush = Application.Current.TryFindResource("BD2_SolidColorBrush") as SolidColorBrush;
            // Convert.ToInt32 turns a missing (null) resource into 0, which leaves
            // MinTitleBarHeight unchanged.
            int minTitleBarHeight = Convert.ToInt32(Application.Current.TryFindResource("MinTitleBarHeight"));
            if (minTitleBarHeight > 0)
                this._timeChartPanel.MinTitleBarHeight = minTitleBarHeight;

        }

        /// <summary>
        /// The value is a month number from 1 to 12. Non-numeric text makes int.Parse throw, and
        /// numbers outside 1 to 12 make DateTime.Parse throw. The method reads _param, so it
        /// expects InitData to have run.
        /// </summary>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            if (value == null)
            {
                return;
            }
            int monthNum = int.Parse(value);
            DateTime startTime = DateTime.MinValue;
            DateTime endTime = DateTime.MaxValue;
            if (_param.MonthType == MonthType.Lately12Month)
            {

                // In the latest-12-months mode, a month later than the current one belongs to last
                // year. Example: in June, "9" selects last year's September 1 to 30, while "3"
                // selects this year's March 1 to 31.
                if (monthNum > DateTime.Now.Month)
                {
                    startTime = DateTime.Parse(string.Format("{0}-{1}-1", DateTime.Now.AddYears(-1).Year, monthNum));
                    // December uses 12-31 directly, because month + 1 would be 13 and fail to
                    // parse. Other months end on the day before the next month's first day.
                    if (monthNum == 12)
                    {
                        endTime = DateTime.Parse(string.Format("{0}-12-31", DateTime.Now.AddYears(-1).Year));
                    }
                    else
                    {
                        endTime = DateTime.Parse(string.Format("{0}-{1}-1", DateTime.Now.AddYears(-1).Year, monthNum + 1)).AddDays(-1);

                    }
                }
                else
                {
                    startTime = DateTime.Parse(string.Format("{0}-{1}-1", DateTime.Now.Year, monthNum));
                    if (monthNum == 12)
                    {
                        endTime = DateTime.Parse(string.Format("{0}-12-31", DateTime.Now.Year));
                    }
                    else
                    {
                        endTime = DateTime.Parse(string.Format("{0}-{1}-1", DateTime.Now.Year, monthNum + 1)).AddDays(-1);
                    }
                }
            }
            else
            {
                // The other month mode always uses the current calendar year.
                startTime = DateTime.Parse(string.Format("{0}-{1}-1", DateTime.Now.Year, monthNum));
                if (monthNum == 12)
                {
                    endTime = DateTime.Parse(string.Format("{0}-12-31", DateTime.Now.Year));
                }
                else
                {
                    endTime = DateTime.Parse(string.Format("{0}-{1}-1", DateTime.Now.Year, monthNum + 1)).AddDays(-1);
                }
            }
            // Zooms the visible area to the computed range without changing the series.
            this.TargetChart.ShowAreaByDate(startTime, endTime);
        }

        #endregion



        #region 控件Dispose时发生
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Releases everything the constructor and InitData set up, in the reverse roles:
            // aggregator, quote subscriptions, then the adapter event.
            UcfContext.EventAggregator.Unsubscribe(this);
            if (_longCode != null)
            {
                // Unlike in InitData, these unsubscribe calls are not awaited.
                QuoteUtil.UnSubscribeQuote(this, _longCode.ProdCode, _longCode.MarketCode);
            }
            if (_shortCode != null)
            {
                QuoteUtil.UnSubscribeQuote(this, _shortCode.ProdCode, _shortCode.MarketCode);
            }
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            this._selectLineSeries = null;
            // Clears the chart after the selected series is reset, so no live point is added to a
            // cleared chart.
            this.TargetChart.ClearAll();
        }

        #endregion


        #region 颜色修改

        /// <summary>
        /// Restyles the chart and then redraws it with the stored parameters, so series colours and
        /// panel brushes pick up the new theme. Any history load still running is superseded by the
        /// new InitChart call.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            StockChartHelper.SetStyle(this.TargetChart, this);
            StockChartHelper.SetBackground(this.TargetChart, this.Background);
            this.InitChart(this._param);
        }
        #endregion
    }
}
