/*
 * Shows a one-day price line for one security in a StockChartX chart and keeps it current from
 * live quote snapshots. Setting StockCodeKey, or applying the template, runs UpdateStock: it
 * resolves the market code, unsubscribes the old security and awaits Draw. Draw loads a snapshot,
 * trade sections and ticks on background tasks, builds trade periods and passes the ticks to
 * DrawTickChart, which fills one empty slot per minute and then appends prices. Snapshots from the
 * adapter's OnPublished event reach AddSnapShot on the UI dispatcher and are appended only if they
 * match the security and move forward in time. A version counter and a shared cancellation source,
 * which the reconnect and market-initialized handlers also replace, make superseded loads stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using HSUCF.WPF.Core;
using HSUCF.Log;
using QUABERIX.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Common.Config;
using QUABERIX.QuoteAdapter.QuoteCommon;
using ModulusFE;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Must be disposed to detach the adapter event handlers that the constructor attaches.
    /// </summary>
    public class QuaberixQuoteBondTickChart : ComponentBase, IDisposable
    {
        #region 字段
        /// <summary>
        /// Found by name in the control template and null until then, or if the template has no
        /// such element; the drawing methods return early when it is null.
        /// </summary>
        internal StockChartX chart;

        #region cache
        VarietyInfo varietyInfo;
        /// <summary>
        /// Created on the first non-empty draw and reused after that; ClearChart resets it to null,
        /// so the next draw creates and styles a new panel.
        /// </summary>
        ChartPanel chartPanel;
        /// <summary>
        /// Replaced on every DrawTickChart call, after ClearAllSeries has removed the previous one.
        /// </summary>
        Series series;
        #endregion

        /// <summary>
        /// The security that is shown now. UpdateStock changes it only after unsubscribing the
        /// previous one, because the unsubscribe call reads these fields.
        /// </summary>
        string prodCode;
        string marketCode;
        /// <summary>
        /// The part of marketCode before the first '.', for example "A" from "A.B". AddSnapShot
        /// uses it as a second way to match a snapshot, and Draw uses it as the market when it asks
        /// for trade sections again.
        /// </summary>
        string mic;
        internal string stockName;

        /// <summary>
        /// Each new load cancels and disposes this source and creates a new one; Draw checks its
        /// token after each await.
        /// </summary>
        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// 更换证券请求序号
        /// </summary>
        int updateVersion = 0;

        /// <summary>
        /// 成交价值
        /// </summary>
        decimal dAmountValue = 0;

        /// <summary>
        /// 数据是否初始化
        /// </summary>
        bool initializeData = true;

        /// <summary>
        /// 初始时间
        /// </summary>
        DateTime initDate = DateTime.Now.Date;
        /// <summary>
        /// 显示精度
        /// </summary>
        int pricePrecision = 3;
        /// <summary>
        /// 交易时间表
        /// </summary>
        TradePeriods tradePeriods = null;
        /// <summary>
        /// 当前时间轴对应的数据时间
        /// </summary>
        DateTime prevHappningTime;

        #endregion 字段

        #region 属性及依赖属性
        internal VarietyInfo VarietyInfo
        {
            get { return this.varietyInfo; }
            set { this.varietyInfo = value; }
        }

        /// <summary>
        /// Set by CalcTradePeriods to the base date of the periods it builds. This is a different
        /// member from the private initDate field, which CalcInitDate parses from market info.
        /// </summary>
        public DateTime InitDate { get; set; }

        /// <summary>
        /// 单一组合
        /// </summary>
        public bool HasIndividual
        {
            get { return this.GetValue(() => this.HasIndividual); }
            set { this.SetValue(() => this.HasIndividual, value); }
        }

        /// <summary>
        /// 组合
        /// </summary>
        public bool HasIndividualGroup
        {
            get { return this.GetValue(() => this.HasIndividualGroup); }
            set { this.SetValue(() => this.HasIndividualGroup, value); }
        }

        /// <summary>
        /// 是否单一组合
        /// </summary>
        public bool IsIndividualGroup
        {
            get { return this.GetValue(() => this.IsIndividualGroup); }
            set { this.SetValue(() => this.IsIndividualGroup, value); }
        }

         /// <summary>
         /// Setting a non-null value reloads the chart through the callback below; null is ignored,
         /// so the previous security stays on screen.
         /// </summary>
         public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// Read only when DrawTickChart creates the series, so changing it recolours the line only
        /// at the next draw.
        /// </summary>
        public SolidColorBrush SeriesStrokeBrush
        {
            get { return (SolidColorBrush)GetValue(SeriesStrokeBrushProperty); }
            set { SetValue(SeriesStrokeBrushProperty, value); }
        }

        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register(nameof(StockCodeKey), typeof(QuoteCode), typeof(QuaberixQuoteBondTickChart),
            new PropertyMetadata(null, (a, b) =>
            {
                var arg = b.NewValue as QuoteCode;
                // This can run before the template is applied; then DrawTickChart returns early
                // because chart is null, and OnComponentContentInitialized loads the security
                // again.
                if (a is QuaberixQuoteBondTickChart && arg != null)
                {
                    (a as QuaberixQuoteBondTickChart).UpdateStock(arg.ProdCode, arg.MarketCode);
                }
            }));

        public static readonly DependencyProperty SeriesStrokeBrushProperty = DependencyProperty.Register(nameof(SeriesStrokeBrush)
            , typeof(SolidColorBrush), typeof(QuaberixQuoteBondTickChart), new PropertyMetadata(Brushes.White));
        #endregion 属性及依赖属性

        static QuaberixQuoteBondTickChart()
        {
            // Makes the control use its theme style, whose template has to contain the StockChartX
            // named "chart".
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBondTickChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBondTickChart)));
        }


        public QuaberixQuoteBondTickChart()
        {
            // The adapter events keep a reference to this control until Dispose removes the
            // handlers.
            UcfContext.EventAggregator.Subscribe(this);
            //行情订阅
            QuaberixContext.QuoteAdapter.OnPublished += QuaberixContext_OnPublished;
            //服务已经连接完成时
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            //服务已连接时
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
        }

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            chart = VisualTreeOper.FindFirstVisualChild<StockChartX>(this, "chart");
            if (chart != null)
            {
                InitChart();
                // The handler clears every item, so the floating info panel has no rows.
                chart.InfoPanelUpdated += Chart_InfoPanelUpdated;
            }

            // StockCodeKey may have been set before the template existed; now that the chart is
            // there, load it again.
            if (StockCodeKey != null)
            {
                UpdateStock(StockCodeKey.ProdCode, StockCodeKey.MarketCode);
            }
        }
        /// <summary>
        /// 更换证券
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        async void UpdateStock(string prodCode, string marketCode)
        {
            try
            {
                // Each call takes a new version number. After each await, a call whose number is
                // no longer current returns without changing anything. Example: call A gets 1 and
                // call B gets 2; when A resumes after GetTypeCode it sees 2 and stops, and B
                // finishes the change.
                int version = ++this.updateVersion;
                // Cancels at once any Draw still running for the previous security, so its late
                // results are dropped.
                cancellationTokenSource?.Cancel();
                cancellationTokenSource?.Dispose();
                cancellationTokenSource = new CancellationTokenSource();

                // The resolved type code replaces the marketCode argument and is used for
                // everything that follows.
                marketCode = await Task.Run(() =>
                {
                    return QuaberixContext.QuoteAdapter.GetTypeCode(prodCode, marketCode);
                });

                if (version != this.updateVersion)
                {
                    return;
                }

                // Must run before the fields are overwritten, because it unsubscribes the old
                // prodCode and marketCode.
                await QuoteUtil.UnSubscribeQuote(this, this.prodCode, this.marketCode);
                if (version != this.updateVersion)
                {
                    return;
                }
                this.prodCode = prodCode;
                this.marketCode = marketCode;
                this.mic = string.IsNullOrEmpty(marketCode) ? string.Empty : marketCode.Split('.')[0];
                // Resets the amount filter in AddSnapShot, so the new security's first snapshot is
                // not compared with the old one's total.
                this.dAmountValue = 0;

                // Replaced again, because the reconnect or market-initialized handlers may have
                // started their own Draw during the awaits above.
                cancellationTokenSource?.Cancel();
                cancellationTokenSource?.Dispose();
                cancellationTokenSource = new CancellationTokenSource();
                CancellationToken token = cancellationTokenSource.Token;

                // Subscribing happens after Draw has finished or stopped; Draw catches its own
                // exceptions, so subscribing still takes place.
                await Draw(token);

                QuoteUtil.SubscribeQuote(this, this.prodCode, this.marketCode);
            }
            catch (Exception ex)
            {
                // The method is async void, so every failure is logged here and nothing is thrown
                // to the caller.
                QuoteLogger.Logger.LogException(ex, "QuoteBondTickChart.UpdateStock");
            }
        }

        /// <summary>
        /// 获取快照，初始化图表
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        async Task Draw(CancellationToken token)
        {
            try
            {
                // With no security there is nothing to load, and the chart is cleared.
                if (string.IsNullOrEmpty(this.prodCode) || string.IsNullOrEmpty(this.marketCode))
                {
                    ClearChart();
                    return;
                }

                //获取快照，并初始化时间、图表tradeperiod
                QuoteSnapshot quote = QuaberixContext.QuoteAdapter.GetSnapshotByCache(this.prodCode, this.marketCode);
                // The cached snapshot is used when it has market info; only otherwise is a remote
                // snapshot fetched on a background task.
                if (quote == null || quote.MarketInfo == null)
                {
                    quote = await Task.Run(() =>
                    {
                        return QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode, null, null);
                    });
                    // A newer load has replaced the token, so the result of this one is dropped.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }
                if (quote == null)
                {
                    ClearChart();
                    return;
                }
                // If MarketInfo is null, initDate keeps its earlier value, which starts as today's
                // date.
                CalcInitDate(quote.MarketInfo);
                this.stockName = quote.Name;
                // Precision falls back to 3 decimals when the snapshot has no market info.
                this.pricePrecision = quote.MarketInfo?.PricePrecision ?? 3;

                //获取交易时段
                List<TradeSection> tradeSections = await Task.Run(() =>
                {
                    return QuaberixContext.QuoteAdapter.GetTradeSectionsByCache(prodCode, this.marketCode);
                });
                if (token.IsCancellationRequested)
                {
                    return;
                }
                // Fallback: asks for a snapshot by mic with the trade-section field group. If this
                // also yields nothing, tradeSections stays null or empty.
                if (tradeSections == null || tradeSections.Count == 0)
                {
                    var newQuote = await Task.Run(() =>
                    {
                        return QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, mic, new List<string>() { QuoteUtil.TRADE_SECTION_GRP }, null);
                    });
                    if (newQuote != null && newQuote.MarketInfo != null)
                    {
                        tradeSections = newQuote.MarketInfo.TradeSections.ToList();
                    }
                }
                // Null sections make tradePeriods null, and DrawTickChart then uses fixed
                // sessions; an empty list gives an empty TradePeriods instead. initDate is always
                // a midnight date, so only the last branch of CalcTradePeriods runs from here:
                // OpenMinutes 570 and CloseMinutes 690 give 09:30 to 11:30 on initDate.
                CalcTradePeriods(this.initDate, this.initDate, tradeSections);

                //获取完整分时数据
                IList<TickInfo> ticks = new List<TickInfo>();
                ticks = await Task.Run(() =>
                {
                    return QuaberixContext.QuoteAdapter.GetTick(prodCode, marketCode, 0, 0, SearchDirection.Backward, 0, null);
                });
                if (token.IsCancellationRequested)
                {
                    return;
                }
                // With no ticks, a single point at the snapshot's change base price is drawn so
                // the chart is not blank.
                if (ticks.Count == 0)
                {
                    ticks = CreateTicksByQuote(quote);
                }

                // The same list is passed twice; the first argument only provides the first
                // timestamp, which sets the date of the fixed sessions.
                DrawTickChart(ticks, ticks);
            }
            catch(Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QuoteBondTickChart.Draw");
            }
        }

        /// <summary>
        /// 为图表赋值
        /// </summary>
        /// <param name="evenData"></param>
        /// <param name="normalData"></param>
        private void DrawTickChart(IList<TickInfo> evenData, IList<TickInfo> normalData)
        {
            try
            {
                if (chart == null)
                {
                    return;
                }

                // Freeze suspends painting while the chart is rebuilt; both normal exits call Melt
                // before Update.
                chart.Freeze();
                chart.ClearAllSeries();
                if (normalData.Count == 0)
                {
                    // ClearChart sets chartPanel and Symbol to null, so the next non-empty draw
                    // creates the panel again, and AddSnapShot ignores snapshots until then.
                    ClearChart();
                    chart.CrossHairsText = false;
                    chart.Melt();
                    chart.Update();
                    return;
                }

                // The panel is created and styled only once and reused on later draws.
                if (chartPanel == null)
                {
                    chartPanel = chart.AddChartPanel(ChartPanel.PositionType.Top);
                    this.SetChartPanel();
                }
                // Periods and axis labels are rebuilt from scratch on every draw.
                chart.TradePeriods.Clear();
                chart.UserXAxisLabels.Clear();
                var firstDate = evenData.First().DateTime;
                // Truncates the first tick's time to the whole minute, and actualDate adds one
                // minute. Example: 09:30:27 becomes 09:30:00 and then 09:31:00; only
                // actualDate.Date is used below, so a first tick at 23:59:30 gives the following
                // day.
                var firstHour = new DateTime(firstDate.Date.AddHours(firstDate.Hour).AddMinutes(firstDate.Minute).Ticks);
                var actualDate = firstHour.AddMinutes(1);

                //无交易时段时，使用固定交易时段 9点30-11点30 13点-15点
                if (this.tradePeriods == null)
                {
                    // Without trade sections, the sessions 09:30–11:30 and 13:00–15:00 are used on
                    // that date, with labels at 09:30, 10:30, 11:30, 14:00 and 15:00.
                    chart.TradePeriods.Add(new TradePeriod(actualDate.Date.Add(new TimeSpan(9, 30, 0)), actualDate.Date.Add(new TimeSpan(11, 30, 0))));
                    chart.TradePeriods.Add(new TradePeriod(actualDate.Date.Add(new TimeSpan(13, 0, 0)), actualDate.Date.Add(new TimeSpan(15, 0, 0))));
                    chart.UserXAxisLabels.Add(actualDate.Date.Add(new TimeSpan(9, 30, 0)));
                    chart.UserXAxisLabels.Add(actualDate.Date.Add(new TimeSpan(10, 30, 0)));
                    chart.UserXAxisLabels.Add(actualDate.Date.Add(new TimeSpan(11, 30, 0)));
                    chart.UserXAxisLabels.Add(actualDate.Date.Add(new TimeSpan(14, 0, 0)));
                    chart.UserXAxisLabels.Add(actualDate.Date.Add(new TimeSpan(15, 0, 0)));
                }
                else
                {
                    chart.CalenderXAxisDateTimeFormat = "HH:mm";
                    chart.CrossHairsTextTimeFormat = "HH:mm:ss";
                    chart.TradePeriods.AddRange(this.tradePeriods);

                    #region 显示当前交易时间段对应的X轴坐标

                    // Only the first period adds its start label, because the list is empty only
                    // then. Each period then adds every full hour after its start that is still
                    // before its end, and then its end. Example: 09:30–11:30 and 13:00–15:00 give
                    // 09:30, 10:30, 11:30, 14:00 and 15:00, without 13:00.
                    foreach (var tradePeriod in this.tradePeriods)
                    {
                        if (!chart.UserXAxisLabels.Any())
                        {
                            chart.UserXAxisLabels.Add(tradePeriod.StartTime);
                        }
                        for (DateTime time = tradePeriod.StartTime.AddHours(1); time < tradePeriod.EndTime; time = time.AddHours(1))
                        {
                            chart.UserXAxisLabels.Add(time);
                        }

                        chart.UserXAxisLabels.Add(tradePeriod.EndTime);
                    }
                    #endregion 显示当前交易时间段对应的X轴坐标
                }

                chart.CrossHairsPosition = new System.Windows.Point(0, 0);
                chart.Symbol = this.stockName;
                chartPanel.SymbolName = this.stockName;
                chartPanel.YAxisScalePrecision = this.pricePrecision;
                chart.ScalePrecision = this.pricePrecision;
                // The series name "Price" is the key that the AppendValue calls here and in
                // AddSnapShot use.
                series = chart.AddSeries("Price", chartPanel.Index, false);
                series.StrokeColor = this.SeriesStrokeBrush.Color;
                series.UpColor = this.SeriesStrokeBrush.Color;
                series.DownColor = this.SeriesStrokeBrush.Color;
                (series as ModulusFE.Standard).PaintDotWhileOnlyOnePoint = true;
                chartPanel.CrossHairsFollowSeries = series;

                //为时间轴赋值
                foreach (var tradePeriod in chart.TradePeriods)
                {
                    // Appends one empty value per minute from the start of each period up to, but
                    // not including, its end, so the x axis covers the whole session before any
                    // price arrives. Example: 09:30–11:30 gives 120 slots.
                    for (DateTime time = tradePeriod.StartTime; time < tradePeriod.EndTime; time = time.AddMinutes(1))
                    {
                        chart.AppendValue("Price", time, null);
                    }
                }
                for (int i = 0; i < normalData.Count; i++)
                {
                    var item = normalData[i];
                    chart.AppendValue("Price", item.DateTime, item.Price.ToDouble());
                }
                // Sets the time guard in AddSnapShot to the timestamp of the first tick in the
                // list.
                this.prevHappningTime = normalData[0].DateTime;
                chart.CrossHairsText = true;
                chart.Melt();
                chart.Update(true);
            }
            catch (Exception)
            {
                // Any failure leaves the chart as it is; the finally block still applies the grid
                // frame setting.
                return;
            }
            finally
            {
                // The attached property overrides the value of true that InitChart set.
                if (chart != null)
                    chart.GridFrameLine = StockChartProperties.GetShowGridFrameLine(this);
            }
        }

        /// <summary>
        /// 更新证券相关信息
        /// </summary>
        /// <param name="marketInfo"></param>
        void CalcInitDate(MarketInfo marketInfo)
        {
            //初始化时间
            if (marketInfo != null)
            {
                try
                {
                    // InitDate has to turn into eight digits in yyyyMMdd form. If parsing fails,
                    // the exception is logged and initDate keeps its previous value.
                    this.initDate = DateTime.ParseExact(marketInfo.InitDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QuoteBondTickChart.CalcInitDate");
                }
            }
        }

        /// <summary>
        /// 根据Quote创建Tick数据；如果没有查找到历史分时数据，将通过快照的昨收构建图
        /// </summary>
        /// <param name="product"></param>
        IList<TickInfo> CreateTicksByQuote(QuoteSnapshot product)
        {
            var ticks = new List<TickInfo>();
            if (product == null)
            {
                return ticks;
            }

            TickInfo tick = new TickInfo();
            tick.Date = DateTime.Now.Date.ToDate();
            // Places the only tick at the start of the first trade period; its price and previous
            // close are both ChangeBasePrice, so the line is one flat point.
            tick.DateTime = this.tradePeriods.FirstOrDefault().StartTime;
            tick.Time = (long)(tick.DateTime.ToTime() * 1000);
            tick.SharesPerHand = product.SharesPerHand;
            tick.PreClosePrice = product.ChangeBasePrice;
            tick.Price = product.ChangeBasePrice;
            ticks.Add(tick);

            return ticks;
        }

        /// <summary>
        /// 添加快照事件
        /// </summary>
        /// <param name="product"></param>
        public void AddSnapShot(QuoteSnapshot product)
        {
            if (chart == null || product == null)
            {
                return;
            }
            // Snapshots with CCALL status are ignored.
            if (product.TradeStatus == TradeStatus.CCALL)
            {
                return;
            }
            // An empty symbol means there is no drawn chart yet, or it was cleared, so there is
            // nothing to append to.
            if (string.IsNullOrEmpty(chart.Symbol))
            {
                return;
            }

            // The product code has to match, and either the full market code or the mic has to
            // match.
            if (!(product.ProdCode == this.prodCode && (product.MarketCode == this.marketCode || product.Mic == this.mic)))
            {
                return;
            }
            //非交易时段的时候，不绘制
            if (this.initializeData && StockChartProperties.GetHasVolume(this))
            {
                // When volume display is on, a snapshot is drawn only if its total amount is above
                // zero and has grown. Example: totals 1000, 1000 and 1500 draw the first and third
                // snapshots and drop the second.
                if (product.TotalAmount == 0 || product.TotalAmount <= dAmountValue)
                {
                    return;
                }
            }
            //保存上一次的值用于下次的比较
            dAmountValue = product.TotalAmount;

            // These statuses are skipped after dAmountValue has already been updated, so they
            // still move the amount baseline forward.
            if (product.TradeStatus == TradeStatus.PreTrade || product.TradeStatus == TradeStatus.CollectBid || product.TradeStatus == TradeStatus.Start)
            {
                return;
            }
            DateTime date;
            if (product.TradeStatus == TradeStatus.EndTrade)
            {
                // At end of trade, the point time comes from the chart's last record. If there is
                // no record, GetValueOrDefault gives MinValue and the snapshot is dropped.
                date = chart.GetTimestampByIndex(chart.RecordCount - 1).GetValueOrDefault();
                if (date == DateTime.MinValue)
                {
                    return;
                }
                date = date.AddMinutes(-1);
                // Subtracting one minute, removing seconds and milliseconds and adding the minute
                // back rounds the time down to the minute. Example: 14:59:30.250 becomes
                // 14:58:30.250, then 14:58:00, then 14:59:00.
                date = date.AddSeconds(-date.Second).AddMilliseconds(-date.Millisecond).AddMinutes(1);
            }
            else if (product.TradeStatus == TradeStatus.Trade && product.TradeMinutes == 0)//开盘转换开盘时间=交易交易时段.最小值
            {
                if (this.tradePeriods == null)
                {
                    QuoteLogger.Logger.LogWarn("开盘转换开盘时间:交易时间段为空");
                    return;
                }
                // The first trade snapshot with zero trade minutes is placed at the earliest
                // session start.
                date = tradePeriods.Min(a => a.StartTime);
            }
            else
            {
                date = product.DataTime;
            }
            //判断考察时间是否有效
            if (!chart.TradePeriods.Any(a => date >= a.StartTime && date <= a.EndTime))
            {
                return;
            }

            //判断数据的时间是否比上一次大，如果不大，不绘制
            if (prevHappningTime.Ticks >= date.Ticks)
            {
                return;
            }
            //记录上一次的时间
            prevHappningTime = date;

            chart.AppendValue("Price", date, product.LastPrice.ToDouble());
            chart.Update();
        }

        /// <summary>
        /// 图表初始化
        /// </summary>
        private void SetChartPanel()
        {
            // Does nothing until DrawTickChart has created the panel.
            if (this.chartPanel == null)
            {
                return;
            }

            this.chartPanel.ShowHighLowPriceText = false;
            this.chartPanel.EnableZoomArea = false;
            this.chartPanel.ShowSelectedBorder = false;
            this.chartPanel.Background = this.Background;
            this.chartPanel.CloseBox = false;
            this.chartPanel.MaximizeBox = false;
            this.chartPanel.MinimizeBox = false;
            this.chartPanel.EnlargeCoordinate = false;
            this.chartPanel.CrossHairsAlowaysFollowSeries = false;
            this.chartPanel.IncludeMaxMinPoints = true;
            this.chartPanel.ShowCurrentPriceLine = false;
            this.chartPanel.DisplayTitleBar = false;
            this.chartPanel.ShowSeriesTitleWhenNull = false;
            this.chartPanel.YAxisUseUpDownColors = false;
            this.chartPanel.UniformDistributePoints = true;
            this.chartPanel.IncludeMaxMinPoints = true;
            // These StockChartProperties values are read once, when the panel is created; changes
            // made later affect only a panel created afterwards.
            this.chartPanel.YAxisLabeltexHeightMultiples = StockChartProperties.GetYAxisLabeltexHeightMultiples(this);
            this.chartPanel.ShowLinesThatAreTooCloseToTheFrame = false;
            this.chartPanel.YFrameLine = true;
            this.chartPanel.XGridScaleLine = false;
            this.chartPanel.YAxisScalePrecision = this.pricePrecision;
            // TryFindResource returns null for a missing key, and the 'as' cast also gives null
            // for a resource that is not a SolidColorBrush.
            this.chartPanel.YAxesBackground = Application.Current.TryFindResource("BackgroundQuaternaryColor") as SolidColorBrush;
            this.chartPanel.TitleBarBackground = Application.Current.TryFindResource("BackgroundSecondaryColor") as SolidColorBrush;
            this.chartPanel.TitleBarComboxSelectBackground = Application.Current.TryFindResource("BackgroundTertiaryColor") as SolidColorBrush;
            this.chartPanel.TitleBarBorderThickness = new Thickness(0, 0, 0, 1);
            this.chartPanel.TitleBarBorderBrush = Application.Current.TryFindResource("LineColor") as SolidColorBrush;
            this.chartPanel.TitleBarButtonForeground = Application.Current.TryFindResource("WhiteColor") as SolidColorBrush;
            this.chartPanel.TitleBarLabelForground = Application.Current.TryFindResource("HighLightFontColor") as SolidColorBrush;
            this.chartPanel.ShowSymbolAndChartType = true;
            this.chartPanel.IncludeLineStudiesInSeriesMinMax = true;
            this.chartPanel.IncludeMaxMinPoints = true;
            this.chartPanel.ReverseYCoordinate = StockChartProperties.GetReverseYCoordinate(this);
            this.chartPanel.YAxisMutiples = 4;
        }

        /// <summary>
        /// 初始化图表
        /// </summary>
        private void InitChart()
        {
            // Runs once when the template is applied; DrawTickChart sets later settings, such as
            // precision and time formats, again on each draw.
            if (chart == null)
                return;

            StockChartHelper.SetStyle(this.chart, this);
            StockChartHelper.SetBackground(this.chart, this.Background);
            chart.HideStatistic();
            StockChartHelper.SetZoomStyle(this.chart);
            chart.DisplayCollectBid = false;
            chart.IsChartScrollerVisible = false;
            chart.DisableZoomArea = true;
            chart.ShowZoomButton = false;
            chart.ShowCalendar = true;
            chart.CalendarVersion = CalendarVersionType.Four;
            chart.PaintXAxisLabelWithTradePeriods = true;
            chart.EnableSectionAreaStatic = true;
            chart.DisplayAllRecords = true;
            chart.FirstVisibleRecord = 0;
            chart.CalenderXAxisDateTimeFormat = "HH:mm";
            chart.CrossHairsTextTimeFormat = "HH:mm:ss";
            chart.IsShowDefaultTradePeriods = false;
            chart.ScaleAlignment = ScaleAlignmentTypeEnum.Value;
            chart.YGridStepType = YGridStepType.Info;
            chart.GridFrameLine = true;
            chart.XGrid = true;
            chart.CrossHairsText = false;
            // The chained assignment sets all three crosshair flags from one attached property,
            // overriding the CrossHairsText value of false set just above.
            this.chart.ShowCrossHair = this.chart.CrossHairs = this.chart.CrossHairsText = StockChartProperties.GetShowCrossHair(this);
            chart.InfoPanelCaptionWidth = 60;
            chart.ShowInfoPanel = true;
            chart.InfoPanelPosition = InfoPanelPositionEnum.FloatingRightDown;
            chart.InfoPanelValueWidth = 70;
            chart.UseLineSeriesUpDownColors = false;
            chart.ScalePrecision = this.pricePrecision;
            chart.OptimizePainting = true;
            // The UpColor and DownColor resources are converted through their string form, so they
            // have to be values that ColorConverter can parse.
            var colorUp = (Color)ColorConverter.ConvertFromString(Application.Current.TryFindResource("UpColor")?.ToString());
            var colorDown = (Color)ColorConverter.ConvertFromString(Application.Current.TryFindResource("DownColor")?.ToString());
            chart.ChartUpColor = colorUp;
            chart.UpColor = colorUp;
            chart.ChartDownColor = colorDown;
            chart.DownColor = colorDown;
        }

        /// <summary>
        /// 计算交易时间安排
        /// </summary>
        /// <param name="firstDate">第一条历史分时数据的日期</param>
        /// <param name="actualDate">实时分时数据的日期</param>
        /// <param name="tradeSection">交易阶段（开盘时间，闭盘时间）列表</param>
        /// <returns></returns>
        public void CalcTradePeriods(DateTime firstDate, DateTime actualDate, List<TradeSection> tradeSection)
        {
            // Null sections set tradePeriods to null, which makes DrawTickChart and AddSnapShot
            // fall back to the fixed sessions.
            if (tradeSection != null)
            {
                this.tradePeriods = new TradePeriods();

                //在某市场中，按照不同的日期性质（连续交易日：如期货的开盘时间为20点，则下一个交易日的Intraday应该从当日20点开始），进行TradePeriods的赋值
                if (firstDate.Hour > 18)
                {
                    // For an evening first date on the same day as actualDate, the periods are
                    // placed on the next calendar day.
                    if (firstDate.Date == actualDate.Date)//当前日期与数据日期相同（第1页Product）
                    {
                        //以tick的时间为前一交易日，查询当日全程的分时数据
                        this.InitDate = firstDate.Date.AddDays(1);
                        foreach (var tradeTimeForOneDay in tradeSection)
                        {
                            //主要用于期货
                            this.tradePeriods.Add(new TradePeriod(this.InitDate.AddMinutes(tradeTimeForOneDay.OpenMinutes), this.InitDate.AddMinutes(tradeTimeForOneDay.CloseMinutes)));
                        }
                    }
                    else//当前日期与数据日期不相同，无交易数据（点击折线到下一交易日的第1页，firstDate代表的是收盘前一交易日，firstDate作为initTime，会导致TradePeriod为前一交易日，而不是应该为当前交易日）
                    {
                        //以actualDate作为tickistory查询的initDate
                        this.InitDate = actualDate.Date;
                        foreach (var tradeTimeForOneDay in tradeSection)
                        {
                            // A negative OpenMinutes value reaches back before midnight. Example:
                            // -240 on the day after firstDate gives 20:00 on firstDate.
                            if (tradeTimeForOneDay.OpenMinutes < 0)
                            {
                                this.tradePeriods.Add(new TradePeriod(firstDate.Date.AddDays(1).AddMinutes(tradeTimeForOneDay.OpenMinutes), firstDate.Date.AddDays(1).AddMinutes(tradeTimeForOneDay.CloseMinutes)));
                            }
                            else
                            {
                                this.tradePeriods.Add(new TradePeriod(this.InitDate.AddMinutes(tradeTimeForOneDay.OpenMinutes), this.InitDate.AddMinutes(tradeTimeForOneDay.CloseMinutes)));
                            }
                        }
                    }
                }
                else
                {
                    // For a first date at or before 18:59, every section is simply offset from
                    // midnight of firstDate.
                    this.InitDate = firstDate.Date;
                    foreach (var tradeTimeForOneDay in tradeSection)
                    {
                        this.tradePeriods.Add(new TradePeriod(this.InitDate.AddMinutes(tradeTimeForOneDay.OpenMinutes), this.InitDate.AddMinutes(tradeTimeForOneDay.CloseMinutes)));
                    }
                }
            }
            else
            {
                this.tradePeriods = null;
            }
        }

        /// <summary>
        /// 清空图标控件
        /// </summary>
        public void ClearChart()
        {
            if (chart != null)
            {
                // Resets the panel so the next draw recreates it, and clears Symbol so AddSnapShot
                // ignores snapshots until the next draw.
                chart.ClearAll();
                this.chartPanel = null;
                chart.Symbol = null;
            }
        }

        #region IDisposable实现

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Detaches every handler the constructor attached, so the adapter no longer keeps a
            // reference to this control.
            UcfContext.EventAggregator.Unsubscribe(this);
            QuaberixContext.QuoteAdapter.OnPublished -= QuaberixContext_OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;
        }
        #endregion IDisposable实现

        private void Chart_InfoPanelUpdated(object sender, StockChartX.InfoPanelUpdatedEventArgs e)
        {
            e.Items.Clear();
        }

        #region 行情与状态事件
        private void QuaberixContext_OnPublished(object sender, QuoteSnapshot stock)
        {
            // Moves the snapshot to this control's dispatcher at idle priority, so AddSnapShot
            // works with the chart on the UI thread.
            this.Dispatcher.BeginInvoke(new Action(() => { AddSnapShot(stock); }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo arg2, MarketInfo marketInfo)
        {
            // Reacts only when the initialized market's mic equals the part of the current
            // marketCode before the first '.'. With no market code this compares against an empty
            // string.
            if (marketInfo.Mic == (string.IsNullOrEmpty(this.marketCode) ? string.Empty : this.marketCode.Split('.')[0]))
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Replacing the source cancels any Draw in progress, including the one
                    // UpdateStock may be awaiting, and this Draw takes its place. The Draw task is
                    // not awaited, and Draw logs its own errors.
                    cancellationTokenSource?.Cancel();
                    cancellationTokenSource?.Dispose();
                    cancellationTokenSource = new CancellationTokenSource();
                    CancellationToken token = cancellationTokenSource.Token;
                    CalcInitDate(marketInfo);
                    Draw(token);
                }));
            }
        }

        void QuoteAdapter_OnConnected(object sender, ServerInfo serverInfo, SessionStatus sessionStatus)
        {
            // Every connection event, from any server, triggers a full redraw of the current
            // security with a fresh token.
            this.Dispatcher.BeginInvoke(new Action(() => {
                cancellationTokenSource?.Cancel();
                cancellationTokenSource?.Dispose();
                cancellationTokenSource = new CancellationTokenSource();
                CancellationToken token = cancellationTokenSource.Token;
                Draw(token);
            }));
        }
        #endregion
    }
}
