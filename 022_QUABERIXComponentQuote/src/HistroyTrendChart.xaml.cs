/*
 * Shows one instrument's intraday trend for a single day in a WPF window, with a per-minute list
 * and a panel of summary rows beside the chart. ReShow asks the quote adapter for the day's minute
 * series, then fills the minute list (DisSetHisTrend), builds the summary rows (SetStaticValue)
 * and hands the series to the TrendChart control. When the loaded series ends on today, snapshots
 * published by the adapter are passed to OnlineChart, which updates the chart, the current
 * minute's volume and the summary values. PageUp, PageDown and SetDate run ReShow again. Each run
 * rebuilds both collections, resets the high/low trackers and cancels the previous request's
 * token, so a late callback from an earlier request is dropped.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using QUABERIX.Common.Controls;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    ///     HistroyTrendChart.xaml 的交互逻辑
    /// </summary>
    public partial class HistroyTrendChart : HsWindow
    {
        /// <summary>
        /// Registered defaults for the three price brushes; the Loaded handler replaces each one
        /// with an application resource of the matching key when that resource exists.
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(HistroyTrendChart), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(140, 164, 182))));
        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(HistroyTrendChart), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0xff, 0, 0))));
        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(HistroyTrendChart), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0, 0xe6, 0))));
     
          /// <summary>
          /// GetChangeBrush picks one of these three brushes by the sign of a difference, so
          /// restyling these properties changes the colour of every row created after the change.
          /// </summary>
          [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get => (SolidColorBrush)GetValue(ValueNormalBrushProperty);
            set => SetValue(ValueNormalBrushProperty, value);
        }

        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get => (SolidColorBrush)GetValue(ValueUpBrushProperty);
            set => SetValue(ValueUpBrushProperty, value);
        }

        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get => (SolidColorBrush)GetValue(ValueDownBrushProperty);
            set => SetValue(ValueDownBrushProperty, value);
        }

        #region 对象
        /// <summary>
        /// 采集日期
        /// </summary>
        private int Date;

        /// <summary>
        /// 是否是当日的分时
        /// </summary>
        private bool IsTodayDayTime = false;

        /// <summary>
        /// 品种编码
        /// </summary>
        private QuoteCode m_QuoteCode;

        /// <summary>
        /// 当在线图表时，切换品种，行情快照
        /// </summary>
        private QuoteSnapshot m_snapshotOnOff = null;

        /// <summary>
        /// 记录最后几天的偏移量
        /// </summary>
        private int m_LastOffset = 0;

        /// <summary>
        /// 记录是否是最近几天的标志   
        /// </summary>
        private bool IsLatestTrend = false;

        /// <summary>
        /// 当日最高价
        /// </summary>
        private decimal m_PriceH = decimal.MinValue;

        /// <summary>
        /// 当日最低价
        /// </summary>
        private decimal m_PriceL = decimal.MaxValue;

        /// <summary>
        /// 价格格式化
        /// </summary>
        private string m_FormateStr = "0.000";

        /// <summary>
        /// 昨总成交量
        /// </summary>
        private decimal m_OldTotalAmount = 0M;

        /// <summary>
        /// 最新分时
        /// </summary>
        private TrendInfo m_NewestTrend = new TrendInfo();

        /// <summary>
        /// 最新详细报价
        /// </summary>
        private decimal m_NewestTrade = 0;

        /// <summary>
        /// 静态价格集合
        /// </summary>
        private ObservableCollection<MiniteAmoutInfo> MinuteAmountSet;

        /// <summary>
        /// Summary name/value rows shown in itemsControl. UpStaticValue finds rows by their exact
        /// Name string. ReShow replaces the collection, so it is null until the first ReShow runs.
        /// </summary>
        private ObservableCollection<StaticInfo> StaticInfoSet;


        //刷新任务ID
        private CancellationTokenSource _cts = new CancellationTokenSource();
        #endregion

        #region 构造函数
        /// <summary>
        /// Wires Loaded, which starts loading and subscribing, and KeyUp. The public constructor
        /// chains here, so both handlers are always attached.
        /// </summary>
        private HistroyTrendChart()
        {
            InitializeComponent();
            this.Loaded += HistroyTrendChart_Loaded;
            this.KeyUp += HistroyTrendChart_KeyUp;
        }

        /// <summary>
        /// The date is an integer in yyyyMMdd form, because ReShow parses it with that exact
        /// pattern. For a null code the method returns early, so Date stays 0.
        /// </summary>
        public HistroyTrendChart(QuoteCode quoteCode, int date) : this()
        {
            this.m_QuoteCode = quoteCode;
            if (quoteCode == null)
            {
                return;
            }
            this.Date = date;
        }

        /// <summary>
        /// Escape is handled on KeyUp, while paging is handled on KeyDown, so the two key paths
        /// never interfere.
        /// </summary>
        private void HistroyTrendChart_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.Key==Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Sets brushes from resources, loads and subscribes the instrument, attaches the
        /// live-quote handler and paging keys, then places the window over its owner's bottom-right
        /// corner.
        /// </summary>
        private void HistroyTrendChart_Loaded(object sender, RoutedEventArgs e)
        {
            // A missing resource keeps the registered default. A found resource is cast with as,
            // so a resource of another type sets the property to null.
            object resourceUp = Application.Current.TryFindResource("Pricing->ValueUp");
            if (resourceUp != null)
                this.ValueUpBrush = resourceUp as SolidColorBrush;

            object resourceDown = Application.Current.TryFindResource("Pricing->ValueDown");
            if (resourceDown != null)
                this.ValueDownBrush = resourceDown as SolidColorBrush;

            object resourceNormal = Application.Current.TryFindResource("Pricing->ValueNormal");
            if (resourceNormal != null)
                this.ValueNormalBrush = resourceNormal as SolidColorBrush;

            // Passes the code that is already stored, so LoadQuoteCode unsubscribes and
            // resubscribes the same instrument before the first ReShow.
            LoadQuoteCode(this.m_QuoteCode);
            // Detached again in OnClosed; until then every published snapshot is queued to this
            // window's dispatcher.
            QuaberixContext.QuoteAdapter.OnPublished += this.QuoteAdapter_OnPublished;
            UcfContext.EventAggregator.Subscribe(this);
            this.KeyDown += new KeyEventHandler(StockChartController_KeyDown);

            // Aligns this window's bottom-right corner with the owner's, capped so it does not run
            // past the right or bottom edge of the owner's screen working area.
            if (this.Owner != null)
            {
                //当父窗口关闭后，Owner仍然存在
                var handle = new System.Windows.Interop.WindowInteropHelper(this.Owner).Handle;
                if (handle != IntPtr.Zero)
                {
                    RECT rc = new RECT();
                    // GetWindowRect gives device pixels, so rc.Left and rc.Top are divided by the
                    // DPI scale below. For example, at 144 DPI the scale is 1.5: a left edge of
                    // 1920 px becomes 1280, and with an owner 1000 wide and this window 600 wide,
                    // Left = 1280 + 1000 - 600 = 1680, unless maxLeft is smaller.
                    Win32.GetWindowRect(handle, ref rc);
                    double dpiX = 1;
                    // Reads the DPI from a Graphics created for the desktop window (handle zero)
                    // and turns it into a scale factor relative to 96.
                    using (var graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
                        dpiX = graphics.DpiX / 96;
                     
                    // 计算弹窗的其实位置是否合法
                    var screen = System.Windows.Forms.Screen.FromHandle(handle);
                    var maxLeft = screen.WorkingArea.Left + screen.WorkingArea.Width - Width;
                    var maxTop = screen.WorkingArea.Top + screen.WorkingArea.Height - Height;

                    this.Left = Math.Min(maxLeft, (rc.Left / dpiX) + Owner.ActualWidth - this.Width );
                    this.Top = Math.Min(maxTop, (rc.Top / dpiX) + Owner.ActualHeight - this.Height );
                }
            }
        }

        /// <summary>
        /// 上下翻页切换日期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StockChartController_KeyDown(object sender, KeyEventArgs e)
        {
            // The offset is passed to GetTrend relative to Date; PageUp passes one less, PageDown
            // one more. The callback resets m_LastOffset to 0 once a day is loaded or rejected. If
            // no callback arrives, for example on an empty result, presses add up: two PageUps
            // send -2.
            switch (e.Key)
            {
                case Key.PageUp:
                    // Tells the callback to reject a returned day newer than the current Date.
                    IsLatestTrend = true;
                    m_LastOffset--;
                    ReShow(m_QuoteCode, Date, m_LastOffset);
                    e.Handled = true;
                    break;
                case Key.PageDown:
                    IsLatestTrend = false;
                    // Both sides are yyyyMMdd integers, so numeric order matches calendar order.
                    // On today or later, PageDown does nothing and leaves the key unhandled, but
                    // IsLatestTrend has already been cleared.
                    if (Date >= int.Parse(DateTime.Today.ToString("yyyyMMdd")))
                    {
                        return;
                    }
                    m_LastOffset++;
                    ReShow(m_QuoteCode, Date, m_LastOffset);
                    e.Handled = true;
                    break;
            }
        }
        #endregion

        #region 实时接收 行情消息
        /// <summary>
        /// Queues each published snapshot onto the window's dispatcher at idle priority.
        /// IsTodayDayTime is read when the queued action runs, not when the snapshot arrives.
        /// </summary>
        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (IsTodayDayTime)
                {
                    OnlineChart(e);
                }
            }), DispatcherPriority.ApplicationIdle);
        }
        #endregion

        #region 加载相应任务
        /// <summary>
        /// async void: the caller in Loaded does not wait. Any exception in the unsubscribe,
        /// subscribe or the synchronous part of ReShow is logged here and not rethrown.
        /// </summary>
        private async void LoadQuoteCode(QuoteCode quoteCode)
        {
            try
            {
                // Awaited so that the old instrument's unsubscription finishes before the new one
                // is subscribed.
                await QuoteUtil.UnSubscribeQuote(this, this.m_QuoteCode.ProdCode, this.m_QuoteCode.MarketCode);
                this.m_QuoteCode = quoteCode;

                //订阅品种行情
                QuoteUtil.SubscribeQuote(this, this.m_QuoteCode.ProdCode, this.m_QuoteCode.MarketCode);
                // By now m_QuoteCode equals quoteCode, so ReShow skips its own
                // unsubscribe/subscribe branch and only reloads data.
                ReShow(quoteCode, this.Date);
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 单位转换
        /// </summary>
        /// <param name="BigMoney"></param>
        /// <returns></returns>
        private string Unit4Money(decimal BigMoney)
        {
            // Scales a large value into one of three ranges and appends that range's suffix, using
            // m_FormateStr, which SetStaticValue sets from the series' price precision (default
            // "0.000"). For example, 250,000,000 falls through to the last branch: 250,000,000 /
            // 100,000,000 = 2.5, formatted "2.50" under F2. Values of 999,999,999,999 or less,
            // including zero and negatives, take that last branch. The initial ToString result is
            // always overwritten.
            string Money = BigMoney.ToString();
            if (99999999999999 < BigMoney)
            {
                Money = (BigMoney / 1000000000000000m).ToString(m_FormateStr) + "万亿";
            }
            else if (999999999999 < BigMoney)
            {
                Money = (BigMoney / 1000000000000m).ToString(m_FormateStr) + "千亿";
            }
            else
            {
                Money = (BigMoney / 100000000m).ToString(m_FormateStr) + "百亿";
            }
            return Money;
        }

        /// <summary>
        /// 获取涨跌颜色
        /// </summary>
        /// <param name="change"></param>
        /// <returns></returns>
        private SolidColorBrush GetChangeBrush(decimal change)
        {
            // Zero maps to the normal brush, a positive difference to the up brush and a negative
            // one to the down brush. For example, 10.2 - 10.0 = 0.2 gives ValueUpBrush.
            if (change == decimal.Zero)
            {
                return ValueNormalBrush;
            }
            if (change > decimal.Zero)
            {
                return ValueUpBrush;
            }
            return ValueDownBrush;
        }
        #endregion



        #region 数据处理
        /// <summary>
        /// 在线获取数据
        /// </summary>
        /// <param name="snapshotOnOff"></param>
        private void OnlineChart(QuoteSnapshot snapshotOnOff)
        {
            // Snapshots in the listed trade states are ignored completely: the chart, minute list,
            // summary rows and stored snapshot all stay as they were.
            if (snapshotOnOff.TradeStatus == TradeStatus.Break || snapshotOnOff.TradeStatus == TradeStatus.Break || snapshotOnOff.TradeStatus == TradeStatus.Halt || snapshotOnOff.TradeStatus == TradeStatus.Stop)
            {
                return;
            }
            // The chart receives m_OldTotalAmount and m_NewestTrade as they were before this
            // snapshot; UpTime recomputes both right after, so swapping these two calls would
            // change what the chart gets.
            TrendChart.AddSnapShot(snapshotOnOff, m_OldTotalAmount, m_NewestTrade);

            // Must run before UpStaticValue only by convention; the two touch separate
            // collections, but UpTime also advances the volume state used by the next AddSnapShot.
            UpTime(snapshotOnOff);

            UpStaticValue(snapshotOnOff);

            m_snapshotOnOff = QuaberixCommon.Clone(snapshotOnOff);
        }

        /// <summary>
        /// 更新分时时间
        /// </summary>
        /// <param name="snapshotOnOff"></param>
        private void UpTime(QuoteSnapshot snapshotOnOff)
        {
            //下一个分钟
            DateTime dtPre = snapshotOnOff.DataTime;
            // Truncates the snapshot time to the whole minute and adds one minute, so a bucket is
            // labelled by its end. For example, 10:31:27.450 becomes 10:32:00.
            DateTime dtAfter = dtPre.AddSeconds(-dtPre.Second);
            dtAfter = dtAfter.AddMilliseconds(-dtPre.Millisecond);
            dtAfter = dtAfter.AddMinutes(1);

            // An earlier stored bucket end means a new minute has started. The finished minute's
            // volume is folded into the running total and the current minute restarts at zero. For
            // example, an old total of 1000 with 50 in the previous minute becomes 1050 and 0.
            if (m_NewestTrend.DateTime < dtAfter)
            {
                m_OldTotalAmount += m_NewestTrade;
                m_NewestTrade = default;
            }

            m_NewestTrend = snapshotOnOff.ToTrend();
            m_NewestTrend.DateTime = dtAfter;
            // Current-minute volume is the cumulative volume minus all completed minutes.
            // Continuing the example, a TotalAmount of 1080 gives 1080 - 1050 = 30.
            m_NewestTrade = snapshotOnOff.TotalAmount - m_OldTotalAmount;

            // Rows are matched by ToShortTimeString, which depends on culture and has minute
            // resolution. An existing row only gets its Amount updated; its Price and PriceBrush
            // keep the values from the first snapshot of that minute.
            if (MinuteAmountSet.ToList().Exists(q => (q.Time == dtAfter.ToShortTimeString())))
            {
                var item = MinuteAmountSet.FirstOrDefault(q => q.Time == dtAfter.ToShortTimeString());
                if (item != null)
                {
                    item.Amount = m_NewestTrade.ToString("#,##0");
                }
            }
            else
            {
                MiniteAmoutInfo Minute = new MiniteAmoutInfo()
                {
                    Time = dtAfter.ToShortTimeString(),
                    Price = snapshotOnOff.LastPrice.ToString(),
                    Amount = m_NewestTrade.ToString("#,##0"),
                    PriceBrush = GetChangeBrush(snapshotOnOff.LastPrice - snapshotOnOff.PreClose),
                };
                MinuteAmountSet.Add(Minute);
                // Scrolls the minute list to the row just appended so the newest minute stays
                // visible.
                Minite.ScrollIntoView(MinuteAmountSet[MinuteAmountSet.Count - 1]);
            }
        }

        /// <summary>
        /// 更新分时静态值域
        /// </summary>
        /// <param name="snapshotOnOff"></param>
        private void UpStaticValue(QuoteSnapshot snapshotOnOff)
        {
            // Nothing to update before SetStaticValue has run. Each row below is found by Name,
            // and a missing row is skipped; for example, the turnover row is never created when
            // CirculationShares was zero.
            if (StaticInfoSet == null)
            {
                return;
            }
            var priceClose = StaticInfoSet.FirstOrDefault(x => x.Name == "当日价");
            if (priceClose != null)
            {
                priceClose.Value = snapshotOnOff.LastPrice.ToString();
            }

            // High and low change only when the live price goes beyond the tracked extreme that
            // SetStaticValue seeded from the history. Only Value changes; each row keeps the brush
            // it was created with.
            if (snapshotOnOff.LastPrice > m_PriceH)
            {
                m_PriceH = snapshotOnOff.LastPrice;
                priceClose = StaticInfoSet.FirstOrDefault(x => x.Name == "最高价");
                if (priceClose != null)
                {
                    priceClose.Value = snapshotOnOff.LastPrice.ToString();
                }
                 
            }
            if (snapshotOnOff.LastPrice < m_PriceL)
            {
                m_PriceL = snapshotOnOff.LastPrice;
                priceClose = StaticInfoSet.FirstOrDefault(x => x.Name == "最低价");
                if (priceClose != null)
                {
                    priceClose.Value = snapshotOnOff.LastPrice.ToString();
                }
               
            }
             
            // Volume and amount rows take the snapshot's cumulative totals directly instead of
            // adding them to the historical sums.
            var totalAmount1 = StaticInfoSet.FirstOrDefault(x => x.Name == "总手数");
            if (totalAmount1 != null)
            {
                totalAmount1.Value = snapshotOnOff.TotalAmount.ToString("#,##0");
            }
            

            totalAmount1 = StaticInfoSet.FirstOrDefault(x => x.Name == "总金额");
            if (totalAmount1 != null)
            {
                // Uses the same range scaling as SetStaticValue, so the live value keeps the same
                // suffix rules.
                totalAmount1.Value = Unit4Money(snapshotOnOff.TotalBalance);
            }
             
            var change = StaticInfoSet.FirstOrDefault(x => x.Name == "涨跌");
            if (change != null)
            {
                change.Value = snapshotOnOff.Change.ToString();
            }
            
            var Amplitude = StaticInfoSet.FirstOrDefault(x => x.Name == "涨跌幅");
            if (Amplitude != null)
            {
                Amplitude.Value = snapshotOnOff.ChangePct.ToString(m_FormateStr) + "%";
            }
            

            var Am = StaticInfoSet.FirstOrDefault(x => x.Name == "振幅");
            if (Am != null)
            {
                Am.Value = snapshotOnOff.Amplitude.ToString(m_FormateStr) + "%";
            }
            

            // Turnover is TotalAmount × 10000 / CirculationShares, formatted with m_FormateStr.
            // For example, 5,000 and 10,000,000 give 50,000,000 / 10,000,000 = 5, shown "5.00%"
            // under F2.
            var Rate = StaticInfoSet.FirstOrDefault(x => x.Name == "换手");
            if (Rate != null)
            {
                Rate.Value = ((snapshotOnOff.TotalAmount * 10000) / snapshotOnOff.CirculationShares).ToString(m_FormateStr) + "%";
            }
            
        }
        /// <summary>
        /// Trend历史数据
        /// </summary>
        /// <param name="trendList"></param>
        private void DisSetHisTrend(List<TrendInfo> trendList)
        {
            // Adds one row per minute point, coloured by that point's price against its own
            // PreClosePrice, then binds the list.
            foreach (TrendInfo a in trendList)
            {
                MiniteAmoutInfo Minute = new MiniteAmoutInfo()
                {
                    Time = a.DateTime.ToShortTimeString(),
                    Price = a.Price.ToString(),
                    Amount = a.Amount.ToString("#,##0"),
                    PriceBrush = GetChangeBrush(a.Price - a.PreClosePrice),
                };
                MinuteAmountSet.Add(Minute);
            }
            // Rebinding is needed because ReShow created a new collection instance; the old
            // binding still points at the previous day's rows.
            Minite.ItemsSource = MinuteAmountSet;
            Minite.ScrollIntoView(MinuteAmountSet[MinuteAmountSet.Count - 1]);
        }

        /// <summary>
        /// 历史价格请求
        /// </summary>
        /// <param name="trendList"></param>

        private async void SetStaticValue(List<TrendInfo> trendList)
        {
            // 先取缓存中的快照，为空时再获取远端
            QuoteSnapshot snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(this.m_QuoteCode.ProdCode, this.m_QuoteCode.MarketCode);
            // Tries the adapter cache first and only then the remote request. If both fail, the
            // method logs and returns before building any rows, so itemsControl is not rebound.
            if (snapshot == null)
            {
                try
                {
                    // Runs the synchronous GetSnaphot on the thread pool. Because this method is
                    // async void, ReShow's callback goes on to draw the chart without waiting for
                    // the summary rows.
                    snapshot = await Task.Run(() => GetSnaphot());
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "获取QuoteSnapshot出错");
                }
            }
            if (snapshot == null)
            {
                QuoteLogger.Logger.LogError("HistroyTrendChart.LoadQuoteCode:获取快照失败，prodCode=" + m_QuoteCode.ProdCode + ";marketCode=" + m_QuoteCode.MarketCode);
                return;
            }

            decimal priceOpen = 0;
            decimal priceClose = 0;
            decimal priceOpenReset = 0;
            decimal ChangePct = 0;
            decimal Change = 0;
            decimal Amplitude = 0;
            // Price precision comes from the first point. For example, a precision of 2 gives
            // "F2", which Unit4Money and the live updates then also use.
            m_FormateStr = string.Format("F{0}", trendList[0].PricePricesion);

            // 求开盘价
            priceOpen = trendList[0].Price;

            // 求收盘价
            priceClose = trendList[trendList.Count - 1].Price;

            // 求上一次收盘价
            priceOpenReset = trendList[0].PreClosePrice;

            // Multiplier applied to each point's volume when building the total amount: 1 when
            // IsHKData is true for the snapshot's Mic, otherwise the snapshot's SharesPerHand.
            int MINUTE_SHARES = MarketCodeConstant.IsHKData(snapshot.Mic) ? 1 : snapshot.SharesPerHand;
            decimal amount = 0;
            decimal OldTotalAmount = 0;
            // A single pass updates the high/low trackers that ReShow reset and sums both totals.
            // For example, points (AvgPrice 10, Amount 3) and (AvgPrice 11, Amount 2) with a
            // multiplier of 100 give 3000 + 2200 = 5200 for the amount total and 5 for volume.
            for (int i = 0; i < trendList.Count; i++)
            {
                var item = trendList[i];

                if (item.Price > m_PriceH)
                {
                    m_PriceH = item.Price;
                }

                if (item.Price < m_PriceL)
                {
                    m_PriceL = item.Price;
                }

                // 求总成交金额
                OldTotalAmount = OldTotalAmount + item.AvgPrice * item.Amount * MINUTE_SHARES;

                // 求总成交量
                amount = amount + item.Amount;
            }
            // Every change figure is measured against the first point's previous close. For
            // example, with a close of 10.5, a previous close of 10, a high of 10.8 and a low of
            // 9.9: change 0.5, change percent 5, amplitude 9.
            Change = priceClose - priceOpenReset;
            // The zero checks keep a missing previous close from dividing by zero; the
            // result is then 0.
            ChangePct = decimal.Zero == priceOpenReset ? decimal.Zero : Change * 100 / priceOpenReset;
            Amplitude = decimal.Zero == priceOpenReset ? decimal.Zero : (m_PriceH - m_PriceL) * 100 / priceOpenReset;

            // Rows are appended in a fixed display order. Their Name strings must match the
            // lookups in UpStaticValue exactly, or live updates skip them. Price rows are coloured
            // against the previous close.
            var priceOpenReset2 = new StaticInfo()
            {
                Name = "开盘价",
                Value = priceOpen.ToString(),
                ValueBrush = GetChangeBrush(priceOpen - priceOpenReset),
                ShowLine = Visibility.Collapsed,
            };
            StaticInfoSet.Add(priceOpenReset2);

            var priceH = new StaticInfo()
            {
                Name = "最高价",
                Value = m_PriceH.ToString(),
                ValueBrush = GetChangeBrush(m_PriceH - priceOpenReset),
                ShowLine = Visibility.Collapsed,
            };
            StaticInfoSet.Add(priceH);

            var priceL = new StaticInfo()
            {
                Name = "最低价",
                Value = m_PriceL.ToString(),
                ValueBrush = GetChangeBrush(m_PriceL - priceOpenReset),
                ShowLine = Visibility.Collapsed,
            };
            StaticInfoSet.Add(priceL);

            var priceClosee = new StaticInfo()
            {
                Name = "当日价",
                Value = priceClose.ToString(),
                ValueBrush = GetChangeBrush(priceClose - priceOpenReset),
                ShowLine = Visibility.Collapsed,
            };
            StaticInfoSet.Add(priceClosee);

            var amount1 = new StaticInfo()
            {
                Name = "总手数",
                Value = amount.ToString("#,##0"),
                ValueBrush = ValueNormalBrush,
                ShowLine = Visibility.Collapsed,
            };
            StaticInfoSet.Add(amount1);

            var oldTotalAmount = new StaticInfo()
            {
                Name = "总金额",
                Value = Unit4Money(OldTotalAmount),
                ValueBrush = ValueNormalBrush,
                ShowLine = Visibility.Collapsed,
            };
            StaticInfoSet.Add(oldTotalAmount);

            // The change row and the turnover row leave ShowLine at its default, unlike the other
            // rows, which collapse it.
            var change = new StaticInfo()
            {
                Name = "涨跌",
                Value = Change.ToString(),
                ValueBrush = GetChangeBrush(Change),
            };
            StaticInfoSet.Add(change);

            var changePct = new StaticInfo()
            {
                Name = "涨跌幅",
                Value = ChangePct.ToString(m_FormateStr) + "%",
                ValueBrush = GetChangeBrush(ChangePct),
                ShowLine = Visibility.Collapsed,
            };
            StaticInfoSet.Add(changePct);

            var amplitude = new StaticInfo()
            {
                Name = "振幅",
                Value = Amplitude.ToString(m_FormateStr) + "%",
                ValueBrush = ValueNormalBrush,
                ShowLine = Visibility.Collapsed,
            };
            StaticInfoSet.Add(amplitude);

            // The turnover row is added only when circulating shares are nonzero, which avoids a
            // division by zero here.
            if (decimal.Zero != snapshot.CirculationShares)
            {
                var rate = new StaticInfo()
                {
                    Name = "换手",
                    Value = ((amount * 10000) / snapshot.CirculationShares).ToString(m_FormateStr) + "%",
                    ValueBrush = ValueNormalBrush,
                };
                StaticInfoSet.Add(rate);
            }
            // Share counts go through Unit4Money too, so they get the same range scaling and
            // suffixes as money values.
            var totalShares = new StaticInfo()
            {
                Name = "总股本",
                Value = Unit4Money(snapshot.TotalShares),
                ValueBrush = ValueNormalBrush,
                ShowLine = Visibility.Collapsed,
            };
            StaticInfoSet.Add(totalShares);

            var cirCularTotalShares = new StaticInfo()
            {
                Name = "流通股本",
                Value = Unit4Money(snapshot.CirculationShares),
                ValueBrush = ValueNormalBrush,
                ShowLine = Visibility.Collapsed,
            };
            StaticInfoSet.Add(cirCularTotalShares);

            // Binds only after every row is in place, to the collection that ReShow created for
            // this load.
            itemsControl.ItemsSource = StaticInfoSet;
        }

        /// <summary>
        /// 同步获取品种信息
        /// </summary>
        /// <returns></returns>
        private QuoteSnapshot GetSnaphot()
        {
            // Blocking adapter call; SetStaticValue runs it through Task.Run so it stays off the
            // UI thread.
            return QuaberixContext.QuoteAdapter.GetSnapshot(this.m_QuoteCode.ProdCode, this.m_QuoteCode.MarketCode);
        }
        #endregion
        /// <summary>
        /// 会外部，传入时间，刷新重绘
        /// </summary>
        /// <param name="date"></param>
        public void SetDate(int date)
        {
            // Public entry point for choosing a day from outside. It clears any pending page
            // offset so the requested date is loaded as given.
            this.Date = date;
            m_LastOffset = 0;
            ReShow(m_QuoteCode, this.Date);
        }
         
        /// <summary>
        /// Loads one day's minute series for the code: switches the subscription if the instrument
        /// changed, resets per-day state, then requests the trend. All display work happens in the
        /// dispatcher callback. The offset moves the request relative to date, as the paging keys
        /// use it.
        /// </summary>
        public async void ReShow(QuoteCode quoteCode, int date, int offset = 0)
        {
            if (quoteCode == null)
            {
                return;
            }
            try
            {
                // Switches the subscription only when a different code object is passed; the old
                // one is unsubscribed before the new one is subscribed.
                if (this.m_QuoteCode != quoteCode)
                {
                    //如果不是同一个品种，则先取消订阅之前的品种
                    await QuoteUtil.UnSubscribeQuote(this, this.m_QuoteCode.ProdCode, this.m_QuoteCode.MarketCode);
                    this.m_QuoteCode = quoteCode;

                    //订阅新的品种行情
                    QuoteUtil.SubscribeQuote(this, this.m_QuoteCode.ProdCode, this.m_QuoteCode.MarketCode);
                }
                // Fresh collections and high/low sentinels for every load, so one day's rows and
                // extremes never mix into another's. The controls are rebound to them in
                // DisSetHisTrend and SetStaticValue.
                MinuteAmountSet = new ObservableCollection<MiniteAmoutInfo>();
                StaticInfoSet = new ObservableCollection<StaticInfo>();
                m_PriceH = decimal.MinValue;
                m_PriceL = decimal.MaxValue;

                // The date must be yyyyMMdd. Anything else makes ParseExact throw, which the catch
                // below logs, and nothing is requested.
                TrendChart.InitDate = DateTime.ParseExact(date.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                // Cancelling the previous source makes a callback still pending from an earlier
                // request return without touching the window; each request gets its own token.
                _cts?.Cancel();
                _cts?.Dispose();
                _cts = new System.Threading.CancellationTokenSource();
                var token = _cts.Token;
                //获取分时数据
                QuaberixContext.QuoteAdapter.GetTrend(quoteCode.ProdCode, this.m_QuoteCode.MarketCode, date, offset, -1, (code, typeCode, result) =>
                {
                    // The adapter callback is queued to the dispatcher. Empty results and
                    // cancelled requests leave the current display unchanged.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (result == null || result.Count == 0)
                        {
                            return;
                        }
                        if(token.IsCancellationRequested)
                        {
                            return;
                        }
                        // 设置最近的采集数据
                        this.m_OldTotalAmount = result.Sum(x => x.Amount);

                        int size = result.Count - 1;
                        m_NewestTrend = result[size];
                        this.m_OldTotalAmount = this.m_OldTotalAmount - result[size].Amount;
                        this.m_NewestTrade = result[size].Amount;

                        // Blocking snapshot call on the UI thread, used for trade sections and the
                        // name; both are read null-conditionally, so a missing snapshot leaves
                        // them null.
                        QuoteSnapshot snapshot = QuaberixContext.QuoteAdapter.GetSnapshot(this.m_QuoteCode.ProdCode, this.m_QuoteCode.MarketCode);
                        List<TradeSection> tradePeriods = snapshot?.MarketInfo?.TradeSections?.ToList();

                        // 得到最近日期的 yyyy-MM-dd 格式化时间字符串, DateTime.Today.ToShortDateString() 
                        // 如果是同一天则默认为与当天时间的分时图，启用实时图表更新，当换了天数后，不更新实时图表，
                        // 只显示当前加载的分时图
                        this.IsTodayDayTime = (result.LastOrDefault()?.DateTime ?? default(DateTime)).ToShortDateString().Equals(DateTime.Today.ToShortDateString()) ? true : false;

                        // The day number comes from the first point. If TryParse fails, dateInt
                        // stays 0.
                        int dateInt = 0;
                        DateTime firstTime = result.FirstOrDefault()?.DateTime ?? default(DateTime);
                        DateTime lastTime = result.LastOrDefault()?.DateTime ?? default(DateTime);
                        // 得到年月日
                        int.TryParse(firstTime.ToString("yyyyMMdd"), out dateInt);

                        // 向前翻页时，返回的日期比当前日期新则不再切换
                        if (IsLatestTrend && dateInt > Date)
                        {
                            // The offset is cleared even when the page is rejected, so the next
                            // key press starts again from the unchanged Date.
                            m_LastOffset = 0;
                            return;
                        }

                        // 更新时间
                        Date = dateInt;

                        // 偏移量置0                               
                        m_LastOffset = 0;

                        // For the US market, when after-market refresh is turned off, the third
                        // trade section is dropped, and so is every point later than 15:00 on its
                        // own date. For example, 15:00 is kept and 15:01 is dropped.
                        if (!StockChartProperties.GetIsRefreshAfterMarketQuoteSnapshot(this) && this.m_QuoteCode.MarketCode == "US")
                        {
                            // 不显示盘后时，去掉第三个交易时段，只保留15点前的分时
                            if (tradePeriods != null && tradePeriods.Count > 2)
                            {
                                tradePeriods.RemoveAt(2);
                            }

                            result = result.Where(a => a.DateTime <= a.DateTime.Date.AddHours(15)).ToList();
                        }

                        // Each consumer gets its own list copy. SetStaticValue is async void and
                        // may finish after the chart below is drawn.
                        DisSetHisTrend(result.ToList());

                        SetStaticValue(result.ToList());

                        // Reference price for the chart, taken from the first point; it is 0 if
                        // there is none.
                        double preClosePrice = (double)(result.FirstOrDefault()?.PreClosePrice ?? decimal.Zero);
                        //计算交易市场结束时分时图的结束及补位
                        TrendChart.CalcTradePeriods(firstTime, lastTime, tradePeriods);
                        TrendChart.SetMarketCode(m_QuoteCode.ProdCode, m_QuoteCode.MarketCode);
                        TrendChart.SetProdName(snapshot?.Name);

                        //加载数据
                        TrendChart.InitChart(m_QuoteCode.ProdCode, result, StockChartType.SingleDay, preClosePrice);
                        // Indexed by DayOfWeek, whose Sunday value is 0, so the array starts with
                        // Sunday.
                        string[] s = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
                        string strTime = " 分时";
                        Title = string.Format("{0} {1} {2} {3} {4}", snapshot?.Name, this.m_QuoteCode.ProdCode, firstTime.ToString("yyyy年MM月dd日"), s[(int)firstTime.DayOfWeek], strTime);// 设置弹窗的头部日期
                    }));
                });
            }
            catch (Exception ex)
            {
                // Catches only failures raised before the request is sent, such as the unsubscribe
                // or ParseExact; the dispatcher callback runs later and is outside this try.
                QuoteLogger.Logger.LogException(ex, "请求历史日期分时图异常");
            }
        }
        #region 按钮点击事件
        /// <summary>
        /// 切换到成交信息页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenMinute(object sender, RoutedEventArgs e)
        {
            // The minute list and the static-info panel share one area; the two handlers show one
            // and collapse the other.
            Minite.Visibility = Visibility.Visible;
            StaticInfo.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 切换到静态信息页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenStaticInfo(object sender, RoutedEventArgs e)
        {
            Minite.Visibility = Visibility.Collapsed;
            StaticInfo.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 伸展更多信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightExpanderButton_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the detail border. The tooltip and icon describe what the next click will
            // do.
            if (rightBorder.Visibility == Visibility.Visible)
            {
                rightExpanderButton.ToolTip = "展开明细";
                rightExpanderButton.Source = "/Themes;component/Images/SVG/右展开-把手-圆-空心-52x52.svg";
                rightExpanderButton.MouseOverSource = "/Themes;component/Images/SVG/右展开-把手-圆-空心-52x52.svg";
                rightBorder.Visibility = Visibility.Collapsed;
            }
            else
            {
                rightExpanderButton.ToolTip = "收起明细";
                rightExpanderButton.Source = "/Themes;component/Images/SVG/左展开-把手-圆-空心-52x52.svg";
                rightExpanderButton.MouseOverSource = "/Themes;component/Images/SVG/左展开-把手-圆-空心-52x52.svg";
                rightBorder.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 历史回放弹窗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnPop_Click(object sender, RoutedEventArgs e)
        {
         
            // The replay window takes this window's owner rather than this window, because this
            // window closes right after showing it.
            HistroyTrendReplayWindow histroyTrendReplayWindow = new HistroyTrendReplayWindow()
            {
                Owner = this.Owner,
            };

            // Splits the yyyyMMdd integer: dividing by 10000 gives the year, dividing by 100 and
            // taking the remainder by 100 gives the month, and the remainder by 100 gives the day.
            histroyTrendReplayWindow.Initialize(m_QuoteCode.ProdCode, m_QuoteCode.MarketCode, new DateTime(Date / 10000, (Date / 100) % 100, Date % 100));
            histroyTrendReplayWindow.Closing += HistroyTrendReplayWindow_Closing;
            histroyTrendReplayWindow.Closed += HistroyTrendReplayWindow_Closed;
            histroyTrendReplayWindow.Show();
            this.Close();
        }

        /// <summary>
        /// Brings the original owner back to the front after the replay window closes.
        /// </summary>
        private void HistroyTrendReplayWindow_Closed(object sender, EventArgs e)
        {
            this.Owner?.Activate();
        }

        /// <summary>
        /// Clears the replay window's Owner while it is closing, so the owner relationship is
        /// removed before the window goes away.
        /// </summary>
        private void HistroyTrendReplayWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var wd = sender as Window;
            if (wd == null)
                return;
            wd.Owner = null;
        }

 
        #endregion

        #region 销毁回收
        /// <summary>
        /// Ends the instrument subscription without awaiting it and detaches the published-snapshot
        /// handler, so no more snapshots are queued to this closed window.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (this.m_QuoteCode != null)
                _ = QuoteUtil.UnSubscribeQuote(this, this.m_QuoteCode.ProdCode, this.m_QuoteCode.MarketCode);
            QuaberixContext.QuoteAdapter.OnPublished -= this.QuoteAdapter_OnPublished;
        }
        #endregion

    }
}
