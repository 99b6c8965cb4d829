/*
 * Shows a trading strategy's signal for one stock on a K-line chart and on a single-day trend
 * chart. SetProdCode stores the strategy and fetches the stock's snapshot. LoadOperationDetail
 * then loads the charts, either right away if the window is already loaded or later from the
 * Loaded handler. When each chart finishes initialising, its handler draws an arrow marker at the
 * signal time. LoadTrend keeps one live quote subscription for the shown code. Published snapshots
 * for that code are passed to the UI thread and added to the trend chart only when the signal date
 * is today. Dispose ends the subscription and detaches every handler wired in the constructor.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote;
using QUABERIX.Core;
using ModulusFE;
using ModulusFE.LineStudies;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using QUABERIX.Common.Controls;



namespace QUABERIX.Component.BackTesting.Component
{
    /// <summary>
    /// StrategyKlineWinodow.xaml 的交互逻辑
    /// </summary>
    public partial class StrategyKlineWinodow : HsWindow
    {
        /// <summary>
        /// Defaults to false; a change calls the instance handler, which reloads the trend chart
        /// only when the new value is true.
        /// </summary>
        public static readonly DependencyProperty ShowTrendChartProperty = DependencyProperty.Register("ShowTrendChart", typeof(bool), typeof(StrategyKlineWinodow), new PropertyMetadata(false, OnShowTrendChartPropertyChanged));

        public bool ShowTrendChart
        {
            get { return (bool)GetValue(ShowTrendChartProperty); }
            set { SetValue(ShowTrendChartProperty, value); }
        }

        /// <summary>
        /// The as-cast plus null check ignores any object that is not this window type.
        /// </summary>
        private static void OnShowTrendChartPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctl = d as StrategyKlineWinodow;
            if (ctl != null)
            {
                ctl.OnShowTrendChartPropertyChanged((bool)e.NewValue);
            }
        }

        /// <summary>
        /// Set by SetProdCode and read by every chart handler for the signal's date, time,
        /// direction, price and amount.
        /// </summary>
        private StrategyKlineOpen _strategy;
        /// <summary>
        /// Stays null until a snapshot fetch succeeds, and every loading path checks it before
        /// touching the charts.
        /// </summary>
        private QuoteSnapshot _quote;

        /// <summary>
        /// True only when the trend chart shows today, so pushed snapshots are added only to a live
        /// session.
        /// </summary>
        private bool _trendedForDirty;
        /// <summary>
        /// The single code this window is subscribed to; it is compared in LoadTrend, used to
        /// filter published quotes and released in Dispose.
        /// </summary>
        private QuoteCode _subscribedQuote;

        /// <summary>
        /// The quote adapter is reached through QuaberixContext rather than owned by this window,
        /// so the OnPublished handler stays attached until Dispose removes it.
        /// </summary>
        public StrategyKlineWinodow()
        {
            InitializeComponent();
            this.klineChart.ChartInitComplete += this.klineChart_ChartInitComplete;
            trendChart.ChartInitComplete += TrendChart_ChartInitComplete;
            this.Loaded += WindowDashboard_Loaded;
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
        }

        /// <summary>
        /// Keeps the signal bar centred after a resize: with index 300 and 80 visible records, the
        /// first visible record becomes 260; with index 20, Math.Max clamps it to 0.
        /// </summary>
        private void klineChart_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.klineChart.Chart != null)
            {
                int index = this.klineChart.Chart.GetTimeStampIndexNear(_strategy.Date);
                var visibleCount = klineChart.Chart.VisibleRecordCount;
                this.klineChart.Chart.FirstVisibleRecord= Math.Max(index - visibleCount / 2, 0);
            }
        }

        #region Event

        /// <summary>
        /// Covers the case where SetProdCode finished before the window loaded; SizeChanged is
        /// hooked here because Chart may not exist earlier.
        /// </summary>
        private void WindowDashboard_Loaded(object sender, RoutedEventArgs e)
        {
            if (_quote != null && _strategy != null)
            {
                LoadOperationDetail();
            }
            if (this.klineChart.Chart != null)
            {
                this.klineChart.Chart.EnableSectionAreaStatic = false;
                this.klineChart.Chart.SizeChanged += klineChart_SizeChanged;
            }
        }

        /// <summary>
        /// A buy signal uses the low-price series and a sell uses the high-price series, so the up
        /// arrow sits 10 pixels below the bar's low and the down arrow 10 pixels above its high.
        /// </summary>
        private void klineChart_ChartInitComplete(object sender, EventArgs e)
        {
            try
            {
                int index = this.klineChart.Chart.GetTimeStampIndexNear(_strategy.Date);
                var s = _strategy.Direction == "买进" ? klineChart.Chart.GetSeriesByName("最低价") : klineChart.Chart.GetSeriesByName("最高价");
                if (s == null)
                {
                    HsMessageBox.Show(this, "未获取到K线分时图表的系列【最低价】或者【最高价】，可能QFormulaSharp组件发生更改或出错。请汇报信息部进行更新.", "错误", MessageBoxButton.OK);
                    return;
                }
                // If the series has no value at index, reading Value throws; the catch below logs
                // it and no marker is drawn.
                double val = klineChart.Chart.GetValue(s, index).Value;
                var symbolType = _strategy.Direction == "买进" ? SymbolType.ArrowUp : SymbolType.ArrowDown;
                // The Guid gives each marker a distinct name within the chart.
                ImageObject lineStudy = klineChart.Chart.CreateSymbolObject(symbolType, Guid.NewGuid().ToString(), 0, new Size(10, 10)) as ImageObject;
                lineStudy.Selectable = false;
                lineStudy.Offset = symbolType == SymbolType.ArrowUp ? new Point(0, -10) : new Point(0, 10);
                lineStudy.SetXYValues(index, val, index, val);
                lineStudy.Tooltip = (symbolType == SymbolType.ArrowUp ? "买入" : "卖出") + $"信号：价格={_strategy.LastPrice}，数量={_strategy.Amount}";

                //GO to the center of the chart around the visibility times of Order Chart
                var visibleCount = klineChart.Chart.VisibleRecordCount;
                this.klineChart.Chart.FirstVisibleRecord = Math.Max(index - visibleCount / 2, 0);
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, "2101151416-1 指标.");
            }
        }
        /// <summary>
        /// Unlike the K-line marker, this one is placed at the strategy's LastPrice rather than a
        /// series value, with a larger 50-pixel offset.
        /// </summary>
        private void TrendChart_ChartInitComplete(object sender, EventArgs e)
        {
            try
            {
                if (_strategy == null || trendChart?.Chart == null)
                    return;

                // Time must parse as a TimeSpan, for example "10:30:00"; it is then added to the
                // date part of Date to get the signal moment.
                if (!TimeSpan.TryParse(_strategy.Time, out var ts))
                {
                    UcfContext.LogError("错误的交易时间：" + _strategy.Time);
                    return;
                }

                var sigTime = (_strategy.Date.Date).Add(ts);
                // A signal outside the loaded range is logged and skipped rather than being placed
                // at a clamped edge index.
                if (!sigTime.Between(trendChart.Chart.FirstTimeStamp, trendChart.Chart.LastTimeStamp))
                {
                    UcfContext.LogInfo(
                        $"信号时间超出了走势图的日期范围，{sigTime}不在[{trendChart.Chart.FirstTimeStamp}, {trendChart.Chart.LastTimeStamp}]");
                    return;
                }

                int index = trendChart.Chart.GetTimeStampIndexNear(sigTime);

                //新建信号点
                var val = (double)_strategy.LastPrice;
                var markerTip =
                    $"{(_strategy.Direction == "买进" ? "买入" : "卖出")}信号：价格={_strategy.LastPrice}，数量={_strategy.Amount}";
                var symbolType = _strategy.Direction == "买进" ? SymbolType.ArrowUp : SymbolType.ArrowDown;
                var lineStudy = trendChart.Chart.CreateSymbolObject(symbolType, Guid.NewGuid().ToString(), 0, new Size(10, 10)) as ImageObject;

                lineStudy.Selectable = false;
                lineStudy.Offset = symbolType == SymbolType.ArrowUp ? new Point(0, -50) : new Point(0, 50);
                lineStudy.SetXYValues(index, val, index, val);
                lineStudy.Tooltip = markerTip;
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, "2108231444-2 走势图信号标记.");
            }
        }

        #endregion

        #region Public Function

        /// <summary>
        /// Returns false for a null strategy, an empty code, a code with no '.', or no snapshot;
        /// for example "600000.SH" splits into product "600000" and market "SH".
        /// </summary>
        public async Task<bool> SetProdCode(StrategyKlineOpen strategy)
        {
            if (strategy == null || string.IsNullOrEmpty(strategy.StockCode))
            {
                return false;
            }

            // The strategy is stored before the format check, so a malformed code still replaces
            // the stored strategy.
            _strategy = strategy;
            var codes = strategy.StockCode.Split('.');
            if (codes.Length < 2)
            {
                return false;
            }

            try
            {
                // Runs the fetch on the thread pool; any exception is discarded, and the result
                // then depends on whatever _quote holds.
                _quote = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(codes[0], codes[1]));
            }
            catch
            {
                // ignored
            }

            if (_quote != null)
            {
                // If the window is not loaded yet, WindowDashboard_Loaded performs the same load
                // later.
                if (IsLoaded)
                {
                    LoadOperationDetail();
                }
                return true;
            }
            return false;
        }

        private void LoadOperationDetail()
        {
            if (_quote != null && _strategy != null)
            {
                this.Title = _quote.Name;
                // The K-line chart covers 400 days before the signal date up to today.
                this.klineChart.SetStockCodeKey(new QuoteCode(_quote.ProdCode, _quote.MarketCode), _strategy.Date.AddDays(-400), DateTime.Now.Date);
                LoadTrend(_strategy.Date);
            }
        }

        /// <summary>
        /// Switching codes first awaits the unsubscribe of the old code and then subscribes the new
        /// one, so at most one code is tracked in _subscribedQuote.
        /// </summary>
        private async void LoadTrend(DateTime date)
        {
            if (_quote == null || _strategy == null)
                return;

            try
            {
                var newQuote = new QuoteCode(_quote.ProdCode, _quote.MarketCode);
                if (newQuote != _subscribedQuote)
                {
                    if (_subscribedQuote != null)
                        await QuoteUtil.UnSubscribeQuote(this,_subscribedQuote.ProdCode, _subscribedQuote.MarketCode);

                    _subscribedQuote =newQuote;

                    QuoteUtil.SubscribeQuote(this, _subscribedQuote.ProdCode, _subscribedQuote.MarketCode);
                }

                // The date becomes an eight-digit yyyyMMdd integer, the form GetTrend takes and
                // LoadTrendAsync parses back.
                var tradeDate = int.Parse(date.ToString("yyyyMMdd"));
                _trendedForDirty = IsDateToday(date);
                LoadTrendAsync(_subscribedQuote, tradeDate);
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, "加载分时图订阅.");
            }
        }

        /// <summary>
        /// Sets the chart's code and date, fetches that day's trend on the thread pool, and
        /// initialises the chart only when data is non-empty; empty or null data leaves the chart
        /// as it was.
        /// </summary>
        private async void LoadTrendAsync(QuoteCode quoteCode,int date)
        {
            try
            {
                trendChart.SetMarketCode(quoteCode.ProdCode, quoteCode.MarketCode);
                // Turns the yyyyMMdd integer back into a DateTime for the chart.
                trendChart.InitDate = DateTime.ParseExact(date.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                var data = await Task.Run(() =>
                    QuaberixContext.QuoteAdapter.GetTrend(quoteCode.ProdCode, quoteCode.MarketCode, date, 0, 0));

                if (data != null && data.Count > 0)
                {
                    trendChart.InitChart(quoteCode.ProdCode, data, StockChartType.SingleDay);
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, "2108181855-2 加载分时图.");
            }
        }

        /// <summary>
        /// Reloads the trend for the signal date without changing the subscription or
        /// _trendedForDirty.
        /// </summary>
        private void OnShowTrendChartPropertyChanged(bool show)
        {
            if (show && _quote != null && _strategy != null)
            {
                var date = int.Parse(_strategy.Date.ToString("yyyyMMdd"));
                LoadTrendAsync(new QuoteCode(_quote.ProdCode, _quote.MarketCode), date);
            }
        }

        #endregion

        #region Private Function
        

        /// <summary>
        /// 为走势图添加增量数据。
        /// </summary>
        /// <param name="quote"></param>
        private void WriteToTrendChart(QuoteSnapshot quote)
        {
            // Snapshots taken before or after trading, or while suspended, are dropped so only
            // in-session data reaches the chart.
            if (quote.TradeStatus == TradeStatus.PosTrade
                || quote.TradeStatus == TradeStatus.Suspend
                || quote.TradeStatus == TradeStatus.PreTrade
                || quote.TradeStatus == TradeStatus.EndTrade)
            {
                return;
            }

            trendChart.AddSnapShot(quote, 0, 0);
        }

        /// <summary>
        /// 判断是否是当前日期
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        private bool IsDateToday(DateTime date)
        {
            // Compares date parts only, so any time of day on today's date counts.
            var today = DateTime.Today;
            return date.Date == today;
        }

        /// <summary>
        /// The adapter may raise this off the UI thread, so the call re-posts itself to the
        /// Dispatcher and returns. The re-posted call then passes the access check and filters by
        /// product and market code.
        /// </summary>
        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot e)
        {
            if (!Dispatcher.CheckAccess())
            {
                this.Dispatcher.BeginInvoke(new Action(() => QuoteAdapter_OnPublished(sender, e)));
                return;
            }

            try
            {
                if (_subscribedQuote != null
                    && e.ProdCode == _subscribedQuote.ProdCode
                    && e.MarketCode == _subscribedQuote.MarketCode)
                {
                    if (_trendedForDirty)
                    {
                        WriteToTrendChart(e);
                    }
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex,"2110251514-2 行情推送.");
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Dispose()
        {
            // Releases the subscription and removes the handlers added in the constructor and in
            // the Loaded handler; SizeChanged is detached only if the chart exists.
            if (_subscribedQuote != null)
            {
                QuoteUtil.UnSubscribeQuote(this, _subscribedQuote.ProdCode, _subscribedQuote.MarketCode);
            }

            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            this.klineChart.ChartInitComplete -= this.klineChart_ChartInitComplete;
            trendChart.ChartInitComplete -= TrendChart_ChartInitComplete;
            this.Loaded -= WindowDashboard_Loaded;
            if (this.klineChart.Chart != null)
            {
                this.klineChart.Chart.SizeChanged -= klineChart_SizeChanged;
            }
        }

        #endregion

    }
}
