/*
 * Replays one product's intraday trend for a chosen Date in a StockChartX chart, one minute slot
 * at a time. Initialize fetches the snapshot, the daily bar, the day's trend records and the trade
 * sections. LoadDataIntoStockX then draws only the first record and pads every session with empty
 * slots, so the x axis spans the whole day from the start. ChangeTimeIndex is the one place that
 * moves the replay: moving forward it writes stored records into their slots, moving back it
 * blanks them, and then it syncs selectedIndex, Time and CurrentIndex. The Time and CurrentIndex
 * callbacks, the step methods, the companion tool window and the DispatcherTimer all move the
 * replay through it.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using QUABERIX.Common.Controls;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Positions in selectedIndex and CurrentIndex are 1-based while chart records are 0-based, so
    /// position n is chart record n - 1. stockChartX comes from the template in
    /// OnComponentContentInitialized.
    /// </summary>
    public class QuaberixQuoteHistoryTrendReplay : ComponentBase
    {
        #region 参数
        private StockChartX stockChartX;
        private HistroyTrendReplayTool searchTool;
        private readonly DispatcherTimer playTimer;
        /// <summary>
        /// Current replay position, 1-based. ChangeTimeIndex compares the target with it to decide
        /// whether to fill or blank records, and returns at once when they are equal.
        /// </summary>
        private int selectedIndex = 0;
        private string prodCode = null;
        private string marketCode = null;
        /// <summary>
        /// All trend records for the day, loaded once per Initialize. The chart receives them
        /// gradually as the position advances, each matched to its slot by DateTime.
        /// </summary>
        private IList<TrendInfo> stockRecords;
        private string stockName;
        private ChartPanel mainChartPanel;
        private ChartPanel volumeChartPanel;
        private Series avgSeries;
        private Series priceSeries;
        private Series volumeSeries;
        /// <summary>
        /// Base for the change and change-percentage columns and for the up/down Y-axis colouring.
        /// It is taken from the daily bar and then from the first trend record.
        /// </summary>
        private decimal preClosePrice;
        /// <summary>
        /// Used as the step in seconds between chart slots (60), both when padding sessions and
        /// when finding the slot after the last loaded record.
        /// </summary>
        private int dayClosePrice;
        /// <summary>
        /// Sessions for the replayed day built by CalcTradePeriods, or null when no trade sections
        /// were available, in which case fixed default sessions are used.
        /// </summary>
        private TradePeriods tradePeriods;
        public string ProdCode
        {
            set { prodCode = value; }
            get { return prodCode; }
        }
        public string MarketCode
        {
            set { marketCode = value; }
            get { return marketCode; }
        }

        #endregion


        #region dependency properties

        /// <summary>
        /// Changing Date reloads everything through Initialize, which resets the position to 1.
        /// </summary>
        public static readonly DependencyProperty DateProperty = DependencyProperty.Register("Date", typeof(DateTime),
            typeof(QuaberixQuoteHistoryTrendReplay),
            new PropertyMetadata(DateTime.MinValue, new PropertyChangedCallback(OnDateChangedCallback)));

        public DateTime Date
        {
            get { return (DateTime)GetValue(DateProperty); }
            set { SetValue(DateProperty, value); }
        }

        private static void OnDateChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            QuaberixQuoteHistoryTrendReplay q = obj as QuaberixQuoteHistoryTrendReplay;
            if (q == null)
            {
                return;
            }
            q.Initialize();
        }

        /// <summary>
        /// Time follows the position: ChangeTimeIndex writes it back after each move, and a value
        /// set from outside jumps the replay to that time.
        /// </summary>
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register("Time", typeof(DateTime),
            typeof(QuaberixQuoteHistoryTrendReplay),
            new PropertyMetadata(DateTime.MaxValue, new PropertyChangedCallback(OnTimeChangedCallback)));
        public DateTime Time
        {
            get { return (DateTime)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        /// <summary>
        /// Snaps an arbitrary time to a chart slot. If the timestamp of the slot from
        /// GetTimeStampIndexNear differs from Time, Time is reassigned to it and this callback runs
        /// again with the exact value. Only then does the replay move, converting the 0-based slot
        /// index to a 1-based position with index + 1.
        /// </summary>
        private static void OnTimeChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            QuaberixQuoteHistoryTrendReplay q = obj as QuaberixQuoteHistoryTrendReplay;
            if (q == null)
            {
                return;
            }
            int timestampIndex = q.stockChartX.GetTimeStampIndexNear(q.Time);
            // -1 means no slot was found, and the time is left as set without moving the replay.
            if (timestampIndex == -1)
            {
                return;
            }
            DateTime? time = q.stockChartX.GetTimestampByIndex(timestampIndex);
            if (time != q.Time)
            {
                q.Time = time.Value;
                return;
            }
            q.ChangeTimeIndex(timestampIndex + 1);
        }

        /// <summary>
        /// Number of chart slots for the whole day, empty padding included, set after loading.
        /// Stepping is clamped to it.
        /// </summary>
        public static readonly DependencyProperty TotalRecordCountProperty = DependencyProperty.Register("TotalRecordCount", typeof(int),
            typeof(QuaberixQuoteHistoryTrendReplay),
            new PropertyMetadata(0));
        public int TotalRecordCount
        {
            get { return (int)GetValue(TotalRecordCountProperty); }
            set { SetValue(TotalRecordCountProperty, value); }
        }

        /// <summary>
        /// Replay speed. Play turns it into a timer interval of 60 / StepsPerMinute seconds, so the
        /// default 120 gives one step every 0.5 s. It is read only when Play starts, so a change
        /// takes effect on the next Play.
        /// </summary>
        public static readonly DependencyProperty StepsPerMinuteProperty = DependencyProperty.Register("StepsPerMinute", typeof(int),
            typeof(QuaberixQuoteHistoryTrendReplay),
            new PropertyMetadata(120));
        public int StepsPerMinute
        {
            get { return (int)GetValue(StepsPerMinuteProperty); }
            set { SetValue(StepsPerMinuteProperty, value); }
        }

        /// <summary>
        /// Bindable mirror of selectedIndex. Setting it from outside moves the replay, and
        /// ChangeTimeIndex sets it back after each move; the callback then returns early because
        /// the position already matches.
        /// </summary>
        public static readonly DependencyProperty CurrentIndexProperty = DependencyProperty.Register("CurrentIndex", typeof(int),
            typeof(QuaberixQuoteHistoryTrendReplay),
            new PropertyMetadata(1, new PropertyChangedCallback(OnCurrentIndexChangedCallback)));
        public int CurrentIndex
        {
            get { return (int)GetValue(CurrentIndexProperty); }
            set { SetValue(CurrentIndexProperty, value); }
        }
        private static void OnCurrentIndexChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            QuaberixQuoteHistoryTrendReplay q = obj as QuaberixQuoteHistoryTrendReplay;
            if (q == null)
            {
                return;
            }
            q.ChangeTimeIndex(q.CurrentIndex);
        }
        /// <summary>
        /// Only Play and Pause change this; ProceedOneStep calls Pause when the last slot is
        /// reached.
        /// </summary>
        public static readonly DependencyProperty PlayingProperty = DependencyProperty.Register("Playing", typeof(bool),
            typeof(QuaberixQuoteHistoryTrendReplay),
            new PropertyMetadata(false));
        public bool Playing
        {
            get { return (bool)GetValue(PlayingProperty); }
            private set { SetValue(PlayingProperty, value); }
        }

        #endregion

        /// <summary>
        /// Makes WPF look up the default template keyed by this type, which must contain the chart
        /// named stockChartX.
        /// </summary>
        static QuaberixQuoteHistoryTrendReplay()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteHistoryTrendReplay), new FrameworkPropertyMetadata(typeof(QuaberixQuoteHistoryTrendReplay)));
        }

        /// <summary>
        /// dayClosePrice is fixed at 60 seconds here. The tool window opens on Loaded, and the
        /// timer is created stopped; only Play starts it.
        /// </summary>
        public QuaberixQuoteHistoryTrendReplay()
        {
            dayClosePrice = 60;
            this.Loaded += new RoutedEventHandler(LoadedMethod);
            playTimer = new DispatcherTimer();
            playTimer.Tick += new EventHandler(ProceedOneStep);
        }

        /// <summary>
        /// Handles one timer tick. The timer is stopped first so the next interval counts from the
        /// end of this step. It is restarted in finally unless the last slot was reached, in which
        /// case playback pauses. Exceptions from the move are swallowed so playback continues.
        /// </summary>
        private void ProceedOneStep(object sender, EventArgs e)
        {
            playTimer.Stop();
            // Without codes or loaded records there is nothing to replay, and the timer stays
            // stopped.
            if (string.IsNullOrEmpty(ProdCode) || string.IsNullOrEmpty(MarketCode) || stockRecords == null)
            {
                return;
            }
            try
            {
                ChangeTimeIndex(selectedIndex + 1);
            }
            catch { }
            finally
            {
                // Comparing CurrentIndex instead of selectedIndex works because ChangeTimeIndex
                // sets both to the same value in its finally block.
                if (CurrentIndex == TotalRecordCount)
                {
                    this.Pause();
                }
                else
                {
                    playTimer.Start();
                }
            }
        }

        /// <summary>
        /// Creates the companion tool window on the first load, owned by the host window so it
        /// stays above that window, and shows it on every Loaded.
        /// </summary>
        private void LoadedMethod(object sender, RoutedEventArgs e)
        {
            if (this.searchTool == null)
            {
                Window owner = Window.GetWindow(this);
                searchTool = new HistroyTrendReplayTool(this);
                this.searchTool.Owner = owner;
                searchTool.Closed += new EventHandler(OnSearchToolClosed);
            }
            this.searchTool.Show();
        }

        /// <summary>
        /// Clearing the reference makes the next Loaded create a new tool window. Jumping to the
        /// last slot then shows the whole day.
        /// </summary>
        private void OnSearchToolClosed(object sender, EventArgs e)
        {
            this.searchTool = null;
            this.StepToTail();
        }

        /// <summary>
        /// The chart exists only once the template content is in place, so the first Initialize
        /// runs here; later reloads come from Date changes.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            this.stockChartX = this.FindFirstVisualChild<StockChartX>("stockChartX");
            this.stockChartX.YAxisWidth = StockChartProperties.GetYAxisWidth(this);
            Initialize();
        }

        /// <summary>
        /// 开始播放
        /// </summary>
        public void Play()
        {
            // Repeated calls are ignored while already playing.
            if (this.Playing)
            {
                return;
            }

            // At the last slot the first tick would stop playback at once, so the replay rewinds
            // to position 1 first. Setting CurrentIndex moves the chart through its callback and
            // blanks every later slot.
            if (CurrentIndex == TotalRecordCount)
            {
                CurrentIndex = 1;
            }

            this.Playing = true;
            // StepsPerMinute must be positive: 120 gives 0.5 s and 30 gives 2 s. Zero makes the
            // interval infinite, which TimeSpan.FromSeconds rejects.
            playTimer.Interval = TimeSpan.FromSeconds((double)60 / (StepsPerMinute));
            playTimer.Start();
        }

        /// <summary>
        /// 暂停播放
        /// </summary>
        public void Pause()
        {
            if (!this.Playing)
            {
                return;
            }
            this.Playing = false;
            playTimer.Stop();

        }

        public void StepPrevOne()
        {
            if (stockRecords == null || stockRecords.Count == 0)
            {
                return;
            }
            // The local variable shadows the field. ChangeTimeIndex clamps the result, so stepping
            // back from position 1 stays at 1.
            int selectedIndex = this.selectedIndex - 1;
            this.ChangeTimeIndex(selectedIndex);
        }

        public void StepPrevTen()
        {
            if (stockRecords == null || stockRecords.Count == 0)
            {
                return;
            }
            // From position 4, the target 4 - 10 = -6 is clamped to 1 inside ChangeTimeIndex.
            int selectedIndex = this.selectedIndex - 10;
            ChangeTimeIndex(selectedIndex);
        }

        public void StepNextOne()
        {
            if (stockRecords == null || stockRecords.Count == 0)
            {
                return;
            }
            int selectedIndex = this.selectedIndex + 1;
            ChangeTimeIndex(selectedIndex);
        }

        public void StepNextTen()
        {
            if (stockRecords == null || stockRecords.Count == 0)
            {
                return;
            }
            // A target past the end is clamped to TotalRecordCount, e.g. 235 + 10 with 240 slots
            // lands on 240.
            int selectedIndex = this.selectedIndex + 10;
            ChangeTimeIndex(selectedIndex);
        }

        public void StepToHead()
        {
            if (stockRecords == null || stockRecords.Count == 0)
            {
                return;
            }
            // Position 1 keeps only the first chart record; the backward branch of ChangeTimeIndex
            // blanks the records that were filled after it.
            ChangeTimeIndex(1);
        }

        public void StepToTail()
        {
            if (stockRecords == null || stockRecords.Count == 0)
            {
                return;
            }
            // Moving to the last slot fills every stored record whose timestamp matches a slot;
            // slots without a record stay empty.
            int selectedIndex = this.TotalRecordCount;
            ChangeTimeIndex(selectedIndex);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public async void Initialize()
        {
            // Runs as async void, so callers such as the Date callback cannot wait for it. The
            // adapter calls run on the thread pool, and the chart work resumes on the UI thread.
            // Nothing happens unless both codes are set.
            if (string.IsNullOrEmpty(ProdCode) || string.IsNullOrEmpty(MarketCode))
            {
                return;
            }

            // selectedIndex is set before CurrentIndex so that the CurrentIndex callback finds the
            // position already at 1 and leaves the chart alone.
            this.selectedIndex = 1;
            this.CurrentIndex = this.selectedIndex;
            this.TotalRecordCount = 1;

            IQuoteBase quotePlugin = QuaberixContext.QuoteAdapter;
            // A cached snapshot is used when present; otherwise one is fetched on a worker thread,
            // and a failure is logged and treated like a missing snapshot.
            QuoteSnapshot snapshot = quotePlugin.GetSnapshotByCache(this.ProdCode, this.MarketCode);
            if (snapshot == null)
            {
                try
                {
                    snapshot = await Task.Run(() => quotePlugin.GetSnapshot(this.ProdCode, this.MarketCode, null, null));
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "加载历史分时回放数据异常", HSLogLevel.Error);
                }
            }

            if (snapshot == null)
            {
                QuoteLogger.Logger.LogError("获取快照失败, 代码:" + this.ProdCode + ", 市场:" + this.MarketCode, null);
                return;
            }

            // The title shows the name, the code, the Date in the current culture's full date/time
            // pattern and the Chinese weekday.
            Title = snapshot.Name + "[" + snapshot.ProdCode + "] " + Date.ToString("F") + " " + CNDayOfWeek(Date.DayOfWeek);
            stockName = snapshot.Name;
            // Date as a yyyyMMdd integer, e.g. month 3, day 7 of year Y gives Y * 10000 + 307.
            int date = Date.Year * 10000 + Date.Month * 100 + Date.Day;

            IList<KLineInfo> kLines;
            try
            {
                // Daily bar for the date. A failure becomes an empty list, so the check below
                // clears the chart and stops.
                kLines = await Task.Run(() => quotePlugin.GetKLineByOffset(snapshot.ProdCode, snapshot.MarketCode, KLinePeriod.Day, date, -1, 1, SearchDirection.Forward, RightRecoveryMode.Backward, null));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteHistoryTrendReplay", HSLogLevel.Error);
                kLines = new List<KLineInfo>();
            }

            if (kLines == null || kLines.Count == 0)
            {
                ClearData();
                QuoteLogger.Logger.LogError(string.Format("日K线数据为空, 代码:{0}, 市场:{1}, 日期:{2}", snapshot.ProdCode, snapshot.MarketCode, date), null);
                return;
            }
            // This previous close is always replaced once trend data loads, so the daily bar only
            // decides whether loading continues.
            preClosePrice = kLines.First().ClosePrice;

            try
            {
                // Full intraday trend for the date, kept in stockRecords and fed to the chart step
                // by step.
                stockRecords = await Task.Run(() => quotePlugin.GetTrend(snapshot.ProdCode, snapshot.MarketCode, date, 0, 0, null));
            }
            catch (Exception ex)
            {
                stockRecords = null;
                QuoteLogger.Logger.LogException(ex, "加载历史分时回放数据异常", HSLogLevel.Error);
            }

            if (stockRecords == null || stockRecords.Count == 0)
            {
                ClearData();
                QuoteLogger.Logger.LogError(string.Format("历史分时数据为空, 代码:{0}, 市场:{1}, 日期:{2}", snapshot.ProdCode, snapshot.MarketCode, date), null);
                return;
            }
            preClosePrice = stockRecords.First().PreClosePrice;

            // The first and last timestamps tell CalcTradePeriods whether the data begins in an
            // evening session and whether it crosses midnight.
            DateTime tradetime1 = stockRecords.First().DateTime;
            DateTime tradetime2 = stockRecords.Last().DateTime;
            // Trade sections come from the cache, or else from a snapshot that requests the
            // trade-section group. If both fail, tradeSections stays null and the default sessions
            // are used.
            List<TradeSection> tradeSections = quotePlugin.GetTradeSectionsByCache(this.ProdCode, this.MarketCode);
            if (tradeSections == null)
            {
                try
                {
                    QuoteSnapshot sectionSnapshot = await Task.Run(() => quotePlugin.GetSnapshot(this.ProdCode, this.MarketCode, new List<string> { QuoteUtil.TRADE_SECTION_GRP }, null));
                    if (sectionSnapshot != null && sectionSnapshot.MarketInfo != null)
                    {
                        tradeSections = sectionSnapshot.MarketInfo.TradeSections.ToList();
                    }
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "加载历史分时回放数据异常", HSLogLevel.Error);
                }
            }

            this.CalcTradePeriods(tradetime1, tradetime2, tradeSections);
            // Only the first record is drawn; the rest enter the chart as the position moves.
            List<TrendInfo> infos_first_row = stockRecords.Take(1).ToList();
            LoadDataIntoStockX(snapshot.ProdCode, infos_first_row);
            // Setting Time runs its callback, which finds this record's slot at index 0 and calls
            // ChangeTimeIndex(1). That call returns at once because the position is already 1.
            Time = infos_first_row.First().DateTime;
        }

        /// <summary>
        /// 计算交易时间
        /// </summary>
        public void CalcTradePeriods(DateTime firstDate, DateTime actualDate, List<TradeSection> tradeSection)
        {
            // Section minutes are added to a trade date's midnight, so negative values land on the
            // evening before that date.
            if (tradeSection != null)
            {
                tradePeriods = new TradePeriods();
                // The check is Hour > 18, so only data that starts at 19:00 or later takes the
                // night branch.
                if (firstDate.Hour > 18)//行情服务器上夜盘从晚上18点开始
                {
                    DateTime tradeDate;
                    // Data that stays on one calendar day after 19:00 belongs to the next trade
                    // date. With OpenMinutes -180, next-day midnight minus 180 minutes is 21:00 on
                    // the first day.
                    if (firstDate.Date == actualDate.Date)//首日为19点数据,使用首日数据作为开盘时间
                    {
                        tradeDate = firstDate.Date.AddDays(1);
                        foreach (TradeSection s in tradeSection)
                        {
                            tradePeriods.Add(new TradePeriod(tradeDate.AddMinutes(s.OpenMinutes), tradeDate.AddMinutes(s.CloseMinutes)));
                        }

                    }
                    else
                    {
                        // Data that crosses midnight takes its day sessions from the last record's
                        // date, while negative sections are anchored to the day after the first
                        // record. Over a weekend, first data on a Friday night and last data on a
                        // Monday put the night session on Friday evening and the day sessions on
                        // Monday.
                        tradeDate = actualDate.Date;
                        foreach (TradeSection s in tradeSection)
                        {
                            if (s.OpenMinutes < 0)//负数为夜盘,所以开市时间应该为前一个工作日交易日,并且为前日的日期.
                            {
                                tradePeriods.Add(
                                        new TradePeriod(firstDate.Date.AddDays(1).AddMinutes(s.OpenMinutes),
                                                        firstDate.Date.AddDays(1).AddMinutes(s.CloseMinutes)));
                            }
                            else
                            {
                                tradePeriods.Add(
                                    new TradePeriod(tradeDate.AddMinutes(s.OpenMinutes),
                                                    tradeDate.AddMinutes(s.CloseMinutes)));
                            }
                        }
                    }
                }
                else
                {
                    // Daytime data places every section on the first record's date.
                    DateTime tradeDate = firstDate.Date;
                    foreach (TradeSection s in tradeSection)
                    {
                        tradePeriods.Add(new TradePeriod(tradeDate.AddMinutes(s.OpenMinutes), tradeDate.AddMinutes(s.CloseMinutes)));
                    }
                }
            }
            else
            {
                // Null makes LoadDataIntoStockX fall back to the fixed 9:30–11:30 and 13:00–15:00
                // sessions.
                tradePeriods = null;
            }
        }

        /// <summary>
        /// Rebuilds the chart for a fresh replay. Series are cleared and recreated and the given
        /// data is drawn. Then every remaining minute slot of every session is appended with null
        /// values, so the x axis covers the whole day and TotalRecordCount is known. All of this
        /// runs between Freeze and Melt, and any exception is swallowed.
        /// </summary>
        private void LoadDataIntoStockX(string symbol, IList<TrendInfo> data)
        {
            try
            {
                // 强制显示十字架光标，启用详情面板      
                stockChartX.HideInfoPanelAndCrossHair();
                stockChartX.HideStatistic();
                StockChartHelper.SetZoomStyle(stockChartX);
                stockChartX.Freeze();
                stockChartX.ClearAllSeries();
                stockChartX.Symbol = symbol;
                stockChartX.BeforeCollectBidPeriod = null;
                stockChartX.DisplayCollectBid = false;
                stockChartX.ShowInfoPanelAndCrossHairs = true;
                stockChartX.CrossHairsText = false;
                // The chained assignment sets CrossHairs, ShowCrossHair and CrossHairsText from
                // the attached setting, overriding the false assigned just above.
                stockChartX.CrossHairs = stockChartX.ShowCrossHair = stockChartX.CrossHairsText = StockChartProperties.GetShowCrossHair(this);
                stockChartX.InfoPanelItemsOrientation = InfoPanelItemsOrientation.Horizontal;
                bool isStockFuture = false;
                
                if (this.stockChartX.YAxisWidth != StockChartProperties.GetYAxisWidth(this))
                {
                    stockChartX.YAxisWidth = StockChartProperties.GetYAxisWidth(this);
                }

                stockChartX.InfoPanelUpdated += new EventHandler<StockChartX.InfoPanelUpdatedEventArgs>(OnInfoPanelUpdated);

                // The main panel is created once and reused across reloads.
                if (this.mainChartPanel == null)
                {
                    this.mainChartPanel = this.stockChartX.AddChartPanel();
                }

                StockChartHelper.SetStyle(mainChartPanel, this);
                StockChartHelper.SetBackground(mainChartPanel, this.Background);

                // AddVolumePanel names the volume series after stockChartX.Symbol, so Symbol must
                // already be set above.
                this.AddVolumePanel();

                // The series named "价格线" receives AvgPrice values in AddItem and is drawn as a
                // smoothed yellow line.
                this.avgSeries = (ModulusFE.Standard)stockChartX.AddSeries("价格线", this.mainChartPanel.Index, false);
                this.avgSeries.SmoothLineChart = true;
                this.avgSeries.StrokeColor = StockChartHelper.GetResource("YellowLineBrush").Color;
                this.avgSeries.UpColor = StockChartHelper.GetResource("YellowLineBrush").Color;
                this.avgSeries.DownColor = StockChartHelper.GetResource("YellowLineBrush").Color;


                this.mainChartPanel.RightYAxisDisplayMode = YAxisDisplayMode.None;

                StockChartHelper.SetStyle(stockChartX, this);
                StockChartHelper.SetBackground(stockChartX, this.Background);

                this.stockChartX.YAxisWidth = 60;
                this.stockChartX.InfoPanelCaptionWidth = 40;
                this.stockChartX.InfoPanelValueWidth = 70;

                // The series named "价格" receives Price values. The crosshair and the volume
                // up/down colours follow it, and ChangeTimeIndex reads it to place the crosshair.
                this.priceSeries = (ModulusFE.Standard)stockChartX.AddSeries("价格", mainChartPanel.Index, false);
                this.priceSeries.VarietyInfo = new VarietyInfo(stockName, ProdCode, MarketCode);
                this.stockChartX.VolumeUpDownFollowSeries = this.priceSeries;
                stockChartX.DisableZoomArea = true;
                stockChartX.EnableZoomAreaZoom = false;
                this.mainChartPanel.EnableZoomArea = false;
                this.mainChartPanel.ShowCurrentPriceLine = false;
                this.mainChartPanel.CrossHairsFollowSeries = this.priceSeries;
                this.mainChartPanel.CrossHairsAlowaysFollowSeries = StockChartProperties.GetCrossHairsAlowaysFollowSeries(this);
                this.mainChartPanel.YAxisUseUpDownColors = true;
                this.mainChartPanel.UniformDistributePoints = !StockChartProperties.GetEnlargeCoordinateProperty(this);
                this.mainChartPanel.IncludeMaxMinPoints = true;
                this.mainChartPanel.YAxisLabeltexHeightMultiples = StockChartProperties.GetYAxisLabeltexHeightMultiples(this);
                stockChartX.YGridStepType = YGridStepType.TypeTwo;
                SolidColorBrush strokebr = StockChartHelper.GetResource("VolumeStock_StrokeBrush"); ;
                if (strokebr != null)
                {
                    priceSeries.StrokeColor = strokebr.Color;
                }
                priceSeries.UpColor = priceSeries.DownColor = StockChartHelper.GetResource("StockUpBrush").Color;

                if (data != null && data.Count > 0)
                {
                    // Futures data gets an extra position column; the first record decides this
                    // for the padding slots.
                    isStockFuture = MarketCodeConstant.IsFutureData(data[0].MarketCode);
                }

                foreach (TrendInfo info in data)
                {
                    this.AddItem(info);
                }
                stockChartX.DisplayAllRecords = true;
                stockChartX.FirstVisibleRecord = 0;

                // Y-axis up/down colours are split at the previous close rather than at another
                // series.
                this.mainChartPanel.YAxisColorsBaseOnValue = preClosePrice.ToDouble();
                this.mainChartPanel.YAxisColorsBaseOnSeries = null;

                // Padding starts one step (60 s) after the last drawn record, so that record's
                // slot is not appended a second time.
                DateTime tradeTime = data.Last().DateTime.AddSeconds(dayClosePrice);

                stockChartX.CalendarVersion = CalendarVersionType.Custom;
                stockChartX.PaintXAxisLabelWithTradePeriods = true;
                stockChartX.UserXAxisLabels.Clear();
                stockChartX.TradePeriods.Clear();
                // Without trade sections the default sessions get fixed labels. With sections, the
                // labels are the first session's start, each whole hour after a session start, and
                // each session's end. For example, sessions 9:30–11:30 and 13:00–15:00 give 9:30,
                // 10:30, 11:30, 14:00 and 15:00.
                if (this.tradePeriods == null)
                {
                    stockChartX.TradePeriods.Add(new TradePeriod(tradeTime.Date.Add(new TimeSpan(9, 30, 0)), tradeTime.Date.Add(new TimeSpan(11, 30, 0))));
                    stockChartX.TradePeriods.Add(new TradePeriod(tradeTime.Date.Add(new TimeSpan(13, 0, 0)), tradeTime.Date.Add(new TimeSpan(15, 0, 0))));
                    stockChartX.UserXAxisLabels.Add(tradeTime.Date.Add(new TimeSpan(9, 30, 0)));
                    stockChartX.UserXAxisLabels.Add(tradeTime.Date.Add(new TimeSpan(10, 30, 0)));
                    stockChartX.UserXAxisLabels.Add(tradeTime.Date.Add(new TimeSpan(11, 30, 0)));
                    stockChartX.UserXAxisLabels.Add(tradeTime.Date.Add(new TimeSpan(14, 0, 0)));
                    stockChartX.UserXAxisLabels.Add(tradeTime.Date.Add(new TimeSpan(15, 0, 0)));
                }
                else
                {
                    stockChartX.CalenderXAxisDateTimeFormat = "HH:mm";
                    stockChartX.CrossHairsTextTimeFormat = "HH:mm:ss";

                    stockChartX.TradePeriods.AddRange(this.tradePeriods);
                    foreach (TradePeriod tradePeriod in tradePeriods)
                    {
                        if (!stockChartX.UserXAxisLabels.Any())
                        {
                            stockChartX.UserXAxisLabels.Add(tradePeriod.StartTime);
                        }
                        for (DateTime time = tradePeriod.StartTime.AddHours(1); time < tradePeriod.EndTime; time = time.AddHours(1))
                        {
                            stockChartX.UserXAxisLabels.Add(time);
                        }

                        stockChartX.UserXAxisLabels.Add(tradePeriod.EndTime);
                    }


                }
                // Pads each session that has not ended before tradeTime. A later session restarts
                // at its start plus one step, and slots run up to and including its end. With the
                // default sessions and a first record at 9:31, this appends 9:32–11:30 and
                // 13:01–15:00, for 240 slots in all.
                for (int index = 0; index < stockChartX.TradePeriods.Count; index++)
                {
                    TradePeriod period = stockChartX.TradePeriods[index];
                    if (tradeTime > period.EndTime)
                    {
                        continue;
                    }

                    if (tradeTime < period.StartTime)
                    {
                        tradeTime = period.StartTime.AddSeconds(dayClosePrice);
                    }
                    while (tradeTime <= period.EndTime)
                    {
                        stockChartX.AppendVolumeValue(stockChartX.Symbol, tradeTime, null);
                        stockChartX.AppendValue("价格线", tradeTime, null);
                        stockChartX.AppendValue("价格", tradeTime, null);
                        if (isStockFuture)
                        {
                            stockChartX.AppendExtraValue("持仓_期货", tradeTime, null);
                        }
                        stockChartX.AppendExtraValue("涨跌", tradeTime, null);
                        stockChartX.AppendExtraValue("涨幅%", tradeTime, null);

                        tradeTime = tradeTime.AddSeconds(dayClosePrice);
                    }
                }

                // Stepping is bounded by the slot count, not by the number of trend records.
                this.TotalRecordCount = stockChartX.RecordCount;
                stockChartX.FirstVisibleRecord = 0;

                // 打开波段
                stockChartX.UseLineSeriesUpDownColors = true;

                // The price panel gets 94% of the combined height in small-screen mode, otherwise
                // 75%.
                double height = this.stockChartX.PanelsCollection.Sum(p => p.Height);
                if (StockChartProperties.GetSmallScreenMode(this))
                {
                    stockChartX.SetPanelHeight(0, height * 0.94);
                }
                else
                {
                    this.stockChartX.SetPanelHeight(0, height * 0.75);
                }
                // Chooses the volume unit from the values in the volume series at this point.
                this.AdjustVolumeUnitForPanel();
                this.stockChartX.InfoPanelPosition = InfoPanelPositionEnum.TopRight;
                this.stockChartX.IsChartScrollerVisible = false;
                // Y-axis decimals come from the first record's precision, or 2 when there is no
                // data.
                this.mainChartPanel.YAxisScalePrecision = data.Count > 0 ? data[0].PricePricesion : 2;
                this.stockChartX.Melt();
                this.stockChartX.Update();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Empties the stored records and the whole chart after a failed load, so the step methods
        /// find no records and return.
        /// </summary>
        private void ClearData()
        {
            if (stockRecords != null)
            {
                stockRecords.Clear();
            }
            stockChartX.Freeze();
            stockChartX.ClearAll();
            // ClearAll drops the panels, so the next load adds a new volume panel.
            this.volumeChartPanel = null;
            stockChartX.Melt();
            stockChartX.Update();
        }

        /// <summary>
        /// Writes one trend record into all series at its own timestamp. The change is Price minus
        /// the previous close, and the percentage is change / previous close * 100. For example, a
        /// previous close of 10.00 and a price of 10.25 give 0.25 and 2.5. A zero previous close
        /// makes the decimal division throw.
        /// </summary>
        private void AddItem(TrendInfo trend)
        {
            stockChartX.AppendValue("价格线", trend.DateTime, trend.AvgPrice.ToDouble());
            stockChartX.AppendValue("价格", trend.DateTime, trend.Price.ToDouble());
            stockChartX.AppendVolumeValue(this.stockChartX.Symbol, trend.DateTime, trend.Amount.ToDouble());
            decimal zd = trend.Price - preClosePrice;
            decimal zdf = (zd) / preClosePrice * 100;
            if (MarketCodeConstant.IsFutureData(trend.MarketCode))
            {
                stockChartX.AppendExtraValue("持仓_期货", trend.DateTime, (double)trend.Position);
            }
            stockChartX.AppendExtraValue("涨跌", trend.DateTime, zd.ToDouble());
            stockChartX.AppendExtraValue("涨幅%", trend.DateTime, zdf.ToDouble());
            // Sets the display postfix of the percentage column on every call.
            stockChartX.ExtraData["涨幅%"].PostFix = "涨幅%";
        }

        /// <summary>
        /// 导航移动到第几条记录
        /// </summary>
        /// <param name="selected"></param>
        private void ChangeTimeIndex(int selected)
        {
            // Returning on an unchanged target ends the callback loop: the finally block sets Time
            // and CurrentIndex, and their callbacks call back here with the same position.
            if (this.selectedIndex == selected)
            {
                return;
            }
            // Only the upper bound is clamped here; the lower bound of 1 is applied in the
            // backward branch.
            if (selected > this.TotalRecordCount)
            {
                selected = TotalRecordCount;
            }
            stockChartX.Freeze();

            try
            {
                // Moving back keeps chart records 0 to selected - 1 and writes null over indices
                // selected to the old position. For example, from 5 to 2, indices 2–5 are cleared
                // and the records at 0 and 1 stay.
                if (this.selectedIndex > selected)
                {
                    selected = Math.Max(1, selected);

                    for (int i = selected; i <= this.selectedIndex; i++)
                    {
                        DateTime dateNoDay = stockChartX.GetTimestampByIndex(i) ?? DateTime.MinValue;
                        if (dateNoDay == DateTime.MinValue)
                        {
                            continue;
                        }
                        stockChartX.AppendVolumeValue(this.stockChartX.Symbol, dateNoDay, null);
                        stockChartX.AppendValue("价格线", dateNoDay, null);
                        stockChartX.AppendValue("价格", dateNoDay, null);
                        if (MarketCodeConstant.IsFutureData(this.MarketCode))
                        {
                            stockChartX.AppendExtraValue("持仓_期货", dateNoDay, null);
                        }
                        stockChartX.AppendExtraValue("涨跌", dateNoDay, null);
                        stockChartX.AppendExtraValue("涨幅%", dateNoDay, null);
                    }
                }
                else if (this.selectedIndex < selected)
                {
                    // Moving forward fills chart indices from the old position up to selected - 1,
                    // looking up each slot's record by exact timestamp; slots without a record
                    // stay empty. From 1 to 5, indices 1–4 are filled, since index 0 was loaded
                    // already.
                    int maxSelected = selected;
                    maxSelected = Math.Min(maxSelected, TotalRecordCount);
                    for (int i = this.selectedIndex; i < maxSelected; i++)
                    {
                        DateTime date = stockChartX.GetTimestampByIndex(i) ?? DateTime.MinValue;
                        if (date == DateTime.MinValue)
                        {
                            continue;
                        }
                        TrendInfo trend = stockRecords.FirstOrDefault(r => r.DateTime == date);
                        if (trend == null)
                        {
                            continue;
                        }
                        AddItem(trend);
                    }
                }

                // The crosshair moves to the new last shown record, using its price for the y
                // pixel, or 0 when that slot is empty.
                DataEntry entry = stockChartX.GetSeriesByName("价格")[selected - 1];
                double? y = stockChartX.GetYPixel(entry.Value.GetValueOrDefault());
                double x = stockChartX.GetXPixel(selected - 1);
                stockChartX.RelocateCrossHairs(new System.Windows.Point(x, y.GetValueOrDefault()), selected - 1);
            }
            catch
            {
            }
            finally
            {
                // Even after an exception, the new position is stored and Time and CurrentIndex
                // are synced. This re-enters their callbacks, which stop at the early return
                // above.
                this.selectedIndex = selected;
                Time = stockChartX.GetTimestampByIndex(this.selectedIndex - 1).Value;
                CurrentIndex = this.selectedIndex;
                stockChartX.Melt();
                stockChartX.Update();
            }
        }

        /// <summary>
        /// Adds a volume panel at the bottom on the first call and a volume series each time it is
        /// called. Heights are split as 75/25 for
        /// two panels, or 60/20/20 for three.
        /// </summary>
        private void AddVolumePanel()
        {
            if (this.volumeChartPanel == null)
            {
                this.volumeChartPanel = stockChartX.AddChartPanel(ChartPanel.PositionType.bottom);
            }
            StockChartHelper.SetStyle(volumeChartPanel, this);
            StockChartHelper.SetBackground(volumeChartPanel, this.Background);
            // AddItem and the padding loop append volume under this Symbol-based series name.
            this.volumeSeries = this.stockChartX.AddVolumeSeries(this.stockChartX.Symbol, this.volumeChartPanel.Index, StandSeriesBarType.Solid);
            this.volumeSeries.StrokeThickness = 1;
            SolidColorBrush br = StockChartHelper.GetResource("VolumeStock_StrokeBrush");
            if (br != null)
            {
                volumeSeries.StrokeColor = br.Color;
            }
            volumeSeries.UpColor = StockChartHelper.GetResource("VolumeStock_UpBrush").Color;
            volumeSeries.DownColor = StockChartHelper.GetResource("VolumeStock_DownBrush").Color;

            double height = this.stockChartX.PanelsCollection.Sum(p => p.Height);
            if (this.stockChartX.PanelsCollection.Count() == 2)
            {
                this.stockChartX.SetPanelHeight(0, height * 0.75);
            }
            else if (this.stockChartX.PanelsCollection.Count() == 3)
            {
                this.stockChartX.SetPanelHeight(0, height * 0.6);
                this.stockChartX.SetPanelHeight(1, height * 0.2);
                this.stockChartX.SetPanelHeight(2, height * 0.2);
            }

            stockChartX.Update();
        }

        /// <summary>
        /// 根据宽度调整成交量单位
        /// </summary>
        private void AdjustVolumeUnitForPanel()
        {
            // 调整成交量的单位
            if (this.volumeSeries != null)
            {
                // The unit follows the series maximum. Below 100,000, values are shown raw. Below
                // 100,000,000, they are divided by 10,000 with 万, so 5,000,000 shows as 500万.
                // Otherwise they are divided by 100,000,000 with 亿.
                if (this.volumeSeries.Max < 100000)
                {
                    this.stockChartX.VolumePostfixLetter = "";
                    this.stockChartX.VolumeDivisor = 1;
                }
                else if (this.volumeSeries.Max < 100000000)
                {
                    this.stockChartX.VolumePostfixLetter = "万";
                    this.stockChartX.VolumeDivisor = 10000;
                }
                else
                {
                    this.stockChartX.VolumePostfixLetter = "亿";
                    this.stockChartX.VolumeDivisor = 100000000;
                }
            }
        }

        private void OnInfoPanelUpdated(object sender, StockChartX.InfoPanelUpdatedEventArgs e)
        {

        }

        /// <summary>
        /// Maps a weekday to its Chinese name for the title; a value outside the enum falls back to
        /// its ToString.
        /// </summary>
        private string CNDayOfWeek(DayOfWeek dw)
        {
            switch (dw)
            {
                case DayOfWeek.Sunday:
                    return "星期日";
                case DayOfWeek.Monday:
                    return "星期一";
                case DayOfWeek.Tuesday:
                    return "星期二";
                case DayOfWeek.Wednesday:
                    return "星期三";
                case DayOfWeek.Thursday:
                    return "星期四";
                case DayOfWeek.Friday:
                    return "星期五";
                case DayOfWeek.Saturday:
                    return "星期六";
            }
            return dw.ToString();
        }
    }
}
