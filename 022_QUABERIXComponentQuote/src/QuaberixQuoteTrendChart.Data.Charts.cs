using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using ModulusFE;
using ModulusFE.LineStudies;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 分时走势图: loading the trend of the product, its trading periods and the running totals
    /// the pushed snapshots are added to.
    /// </summary>
    public partial class QuaberixQuoteTrendChart
    {
        #region 显示设置

        public static readonly DependencyProperty DisplayDaysProperty =
            DependencyProperty.Register("DisplayDays", typeof(int), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(1));

        public static readonly DependencyProperty IndicatorProperty =
            DependencyProperty.Register("Indicator", typeof(string), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(null));

        public static readonly DependencyProperty VolRibbonValuesProperty =
            DependencyProperty.Register("VolRibbonValues", typeof(VolIndicator), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(VolIndicator.Amount));

        public static readonly DependencyProperty ShowBidAmountProperty =
            DependencyProperty.Register("ShowBidAmount", typeof(bool), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowCurrentPriceLineProperty =
            DependencyProperty.Register("ShowCurrentPriceLine", typeof(bool), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowInfoPanelProperty =
            DependencyProperty.Register("ShowInfoPanel", typeof(bool), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowAverageHorizontalProperty =
            DependencyProperty.Register("ShowAverageHorizontal", typeof(bool), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(false));

        public static readonly DependencyProperty IsDefaultFocusedProperty =
            DependencyProperty.Register("IsDefaultFocused", typeof(bool), typeof(QuaberixQuoteTrendChart), new PropertyMetadata(false));

        /// <summary>显示天数 (1: today's trend, more: the last days).</summary>
        public int DisplayDays
        {
            get { return (int)GetValue(DisplayDaysProperty); }
            set { SetValue(DisplayDaysProperty, value); }
        }

        /// <summary>副图指标名</summary>
        public string Indicator
        {
            get { return (string)GetValue(IndicatorProperty); }
            set { SetValue(IndicatorProperty, value); }
        }

        /// <summary>量能副图 (成交量 or 成交额; None: no volume panel).</summary>
        public VolIndicator VolRibbonValues
        {
            get { return (VolIndicator)GetValue(VolRibbonValuesProperty); }
            set { SetValue(VolRibbonValuesProperty, value); }
        }

        /// <summary>集合竞价区显示委托量</summary>
        public bool ShowBidAmount
        {
            get { return (bool)GetValue(ShowBidAmountProperty); }
            set { SetValue(ShowBidAmountProperty, value); }
        }

        /// <summary>显示现价线</summary>
        public bool ShowCurrentPriceLine
        {
            get { return (bool)GetValue(ShowCurrentPriceLineProperty); }
            set { SetValue(ShowCurrentPriceLineProperty, value); }
        }

        /// <summary>显示信息面板</summary>
        public bool ShowInfoPanel
        {
            get { return (bool)GetValue(ShowInfoPanelProperty); }
            set { SetValue(ShowInfoPanelProperty, value); }
        }

        /// <summary>均分坐标 (symmetric Y grid around the previous close)</summary>
        public bool ShowAverageHorizontal
        {
            get { return (bool)GetValue(ShowAverageHorizontalProperty); }
            set { SetValue(ShowAverageHorizontalProperty, value); }
        }

        /// <summary>加载后获得焦点</summary>
        public bool IsDefaultFocused
        {
            get { return (bool)GetValue(IsDefaultFocusedProperty); }
            set { SetValue(IsDefaultFocusedProperty, value); }
        }

        /// <summary>Overlays the host asks for once the trend is drawn.</summary>
        public IEnumerable<VarietyInfo> CustomerVarietyInfos { get; set; }

        /// <summary>Whether the host's overlays are drawn when the trend is (re)drawn.</summary>
        public bool InitTrendChartComplete { get; set; } = true;

        /// <summary>Draws only the first point (the host fills the rest through AddSnapShot).</summary>
        public bool SkipFirstTrendInfo { get; set; }

        /// <summary>The trend is drawn up to 15:30 (the exchange's holiday data).</summary>
        public bool showExChangeHolidayData { get; set; }

        /// <summary>An index's trend keeps the points after 15:00.</summary>
        public bool isAfterTradeTimeData { get; set; }

        /// <summary>Date of a history trend (set by the history windows).</summary>
        public DateTime InitDate { get; set; }

        public bool IsHistoryTrendLoaded { get; set; }

        public event EventHandler InitChartCompleted;

        public event EventHandler<PanelsCountChangedEventArgs> PanelsCountChanged;

        private void OnPanelsCountChanged(int panelsCount)
        {
            PanelsCountChanged?.Invoke(this, new PanelsCountChangedEventArgs(panelsCount));
        }

        #endregion

        #region 状态

        private StockChartType _chartType = StockChartType.SingleDay;
        private string CurrentProdCode;
        private StockChartType CurrentChartType;
        private string _strProdName;
        private string _displayProdCode;
        private string _previousQuoteKey;
        private string symbolName;
        private string reportName;
        private CancellationTokenSource cts;
        private Timer _dataFixTimer;
        private ColorFactory colorFactory;
        private ChartPanel mainPanel;
        private ChartPanel ExtraPanel;
        private ChartPanel ExtraPanel2;
        private ChartPanel _extraPanel;
        private ModulusFE.Standard _priceSeries;
        private Series OcallSeries;
        private Series volumeSeries;
        private Series positionSeries;
        private LineStudy _residualLineStudy;
        private QuaberixQuoteIndicatorList _indicatorSelector = new QuaberixQuoteIndicatorList();
        private YGridStepType _yGridStepType;
        private bool _useXGridStepValue;
        private bool _bHasInitSeriesByDrawLineAndPolygon;
        private bool isFutureData;
        private bool IsBondFutures;
        private bool _isCCIfutures;
        private bool _isMMCOneKeyRate;
        private bool _isNormalBond;
        private bool _isInternationalFutureData;
        private bool _isFutureInactive;
        private TradePeriod _inactiveTradePeriod;
        private bool _hasPositionPanel;
        private bool _hasSecondPositionPanel;
        private bool _hasCustomerPositionPanel;
        private bool SupportCoordinate = true;
        private bool HasRedGreenCol;
        private int _multipleDays;
        private int m_nContractShares = 100;
        private int pricesion = 2;
        private double PriceLimitHigh;
        private double PriceLimitLow;
        private double price_limit_up;
        private double price_limit_down;
        private decimal _preClosePrice;
        private decimal CloseValue;
        private decimal DebtAmount;
        private decimal CurrDateVol;
        private decimal CurrDateAmount;

        /// <summary>Seconds between two points of the trend.</summary>
        private double TimeGap = 60;

        /// <summary>港股收市竞价开始的时间</summary>
        private readonly TimeSpan HKFilterTime = new TimeSpan(16, 0, 0);

        /// <summary>All points of the trend drawn and the last one.</summary>
        private IList<TrendInfo> AllProductInfo;
        private TrendInfo AllProductInfoRecentOne = new TrendInfo();

        /// <summary>Points added by the pushed snapshots since the trend was drawn.</summary>
        private readonly List<TrendInfo> snapshotTrendPoints = new List<TrendInfo>();

        /// <summary>Running totals: volume and balance before the current minute, the last total.</summary>
        private decimal totalVolume;
        private decimal totalBalance;
        private decimal totalVolumeWithAfterMarket;
        private decimal totalBalanceWithAfterMarket;

        /// <summary>Volume and balance of the current minute, the after-market volume drawn.</summary>
        private decimal minuteVolume;
        private decimal minuteBalance;
        private decimal drawnAfterMarketVolume;

        /// <summary>The after-market (盘后) period taken off the chart, whether it is drawn.</summary>
        private TradePeriod afterMarketPeriod;
        private bool isAfterMarketPeriodShown;
        private bool requireEndDataDelete;

        /// <summary>The Hong Kong market is in its closing auction.</summary>
        private bool isHKClosingAuction;

        /// <summary>The average line is not drawn from the snapshots.</summary>
        private bool skipSnapshotAverageLine;

        /// <summary>The trade status shown with the trend.</summary>
        private readonly TrendTradeStatus trendTradeStatus = new TrendTradeStatus();

        private decimal SetYesterdayClosePrice { get => _preClosePrice; set => _preClosePrice = value; }
        private bool IsRefreshAfterMarketQuoteSnapshot => StockChartProperties.GetIsRefreshAfterMarketQuoteSnapshot(this);
        private VarietyObject VarieetyInfo => SuperposedVarieties;
        private int ProductDecimalDigits => pricesion;
        private StockChartType defaultTradePeriods => _chartType;
        private string LastPriceColSeriesName => StringProtector.Get(92098);

        #endregion

        #region 加载

        /// <summary>Shows another product (or the same again when isReConnect).</summary>
        public void SetChart(string prodCode, string prodName, string marketCode, StockChartType chartType, bool isReConnect = false)
        {
            if (!string.IsNullOrEmpty(prodName))
            {
                ProdName = prodName;
            }
            ReloadCurrentInstrumentAsync(prodCode, marketCode, isReConnect, prodName, chartType);
        }

        /// <summary>A product (QuoteCode) passed on the layout's link group is shown.</summary>
        public override void Receive<T>(T message)
        {
            var code = message as QuoteCode;
            if (code == null)
                return;

            SetChart(code.ProdCode, code.Name, code.MarketCode, _chartType);
        }

        /// <summary>Loads the trend of the product shown again.</summary>
        public void ReloadChart(bool isRelocateCrossHairs = false, CancellationToken? token = null)
        {
            InitTrendDataAsync(isRelocateCrossHairs, token);
        }

        /// <summary>Empties the chart.</summary>
        public void ClearChart()
        {
            if (Chart == null)
            {
                return;
            }
            Chart.ClearAll();
            mainPanel = null;
            _extraPanel = ExtraPanel = ExtraPanel2 = null;
            volumeSeries = positionSeries = null;
            ColSeries = null;
            Chart.Symbol = string.Empty;
            StockChartHelper.SetStyle(Chart, this);
            StockChartHelper.SetBackground(Chart, Background);
            Chart.Update();
        }

        /// <summary>Hides the statistics window of the chart.</summary>
        public void CloseStatistic()
        {
            Chart?.HideStatistic();
        }

        /// <summary>Forgets the running totals (a new trend is drawn).</summary>
        private void ResetRange()
        {
            snapshotTrendPoints.Clear();
            AllProductInfoRecentOne = new TrendInfo();
            totalVolume = totalBalance = totalVolumeWithAfterMarket = totalBalanceWithAfterMarket = 0;
            minuteVolume = minuteBalance = drawnAfterMarketVolume = 0;
            afterMarketPeriod = null;
            isAfterMarketPeriodShown = false;
            isHKClosingAuction = false;
        }

        private QuoteSnapshot GetSnapshot(string prodCode, string marketCode) => QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode);

        private QuoteSnapshot GetSnapshotByCache() => QuaberixContext.QuoteAdapter.GetSnapshotByCache(ProductCode, MarketCode) ?? GetSnapshot(ProductCode, MarketCode);

        /// <summary>The snapshot of the server (with its market info and trading periods).</summary>
        private QuoteSnapshot GetTradeSectionsByCache() => GetSnapshot(ProductCode, MarketCode);

        private List<TradeSection> GetTradeSections() => QuaberixContext.QuoteAdapter.GetTradeSectionsByCache(ProductCode, MarketCode);

        /// <summary>The trend of the trading day days - 1 days before the latest.</summary>
        private IList<TrendInfo> GetTrendInfo(int days) => QuaberixContext.QuoteAdapter.GetTrend(ProductCode, MarketCode, 0, days - 1);

        /// <summary>The trend as far as the quote cache holds it (the multi-day chart).</summary>
        private IList<TrendInfo> GetTrendInfoLocal(int days) => QuaberixContext.QuoteAdapter.GetTrendRealTime(ProductCode, MarketCode, 0, days - 1);

        private IList<OcallTickInfo> GetOrderTickInfo() => QuaberixContext.QuoteAdapter.GetOcallTick(ProductCode, MarketCode);

        /// <summary>One point at the previous close (a product without any trade today).</summary>
        private TrendInfo CreateDummyTrendInfo(QuoteSnapshot snapshot)
        {
            decimal preClose = snapshot.PreClose != 0 ? snapshot.PreClose : snapshot.ChangeBasePrice;
            DateTime time = GetTradePeriod()?.FirstOrDefault()?.StartTime ?? snapshot.DataTime;
            return new TrendInfo
            {
                ProdCode = snapshot.ProdCode,
                MarketCode = snapshot.MarketCode,
                DateTime = time,
                Date = time.ToDate(),
                Time = time.ToKLineTime(),
                PricePricesion = snapshot.MarketInfo?.PricePrecision ?? 2,
                PreClosePrice = preClose,
                Price = preClose,
                AvgPrice = preClose,
            };
        }

        private bool IsIndex(string marketCode) => CategoryEnum == MarketCategoryEnum.Index;

        /// <summary>CFETS interbank bonds trade too rarely for minute points: their ticks are drawn.</summary>
        private bool IsDrawSeriesByDrawLineAndPolygon(QuoteSnapshot snapshot) => snapshot != null && MarketCodeConstant.IsBONDCFES(snapshot.MarketCode);

        /// <summary>Draws the product's trades of the day as the trend.</summary>
        private async void DrawSeriesByDrawLine()
        {
            string prodCode = ProductCode, marketCode = MarketCode;
            IList<TickInfo> ticks = await Task.Run(() => QuaberixContext.QuoteAdapter.GetTick(prodCode, marketCode, BusinessType.LastPrice));
            if (ticks == null || ticks.Count == 0 || prodCode != ProductCode)
            {
                return;
            }
            var trend = ticks.Where(t => t.Price != 0).Select(t => new TrendInfo
            {
                ProdCode = prodCode,
                MarketCode = marketCode,
                DateTime = t.DateTime,
                Price = t.Price,
                AvgPrice = t.Price,
                Amount = t.Amount,
                PreClosePrice = _preClosePrice,
                PricePricesion = pricesion,
            }).ToList();
            InitChart(prodCode, trend, _chartType, -1, null);
        }

        /// <summary>The trading periods of the days drawn (null before CalcTradePeriods).</summary>
        private List<TradePeriod> customTradePeriods;

        private List<TradePeriod> GetCustomTradePeriods() => customTradePeriods;

        private List<TradePeriod> GetChartPeriods() => customTradePeriods;

        private List<TradePeriod> GetTradePeriod() => customTradePeriods;

        /// <summary>
        /// Works out the trading periods of every trading day from begin to end (a period closing
        /// before it opens ends the next day; a night session belongs to the evening before).
        /// </summary>
        internal void CalcTradePeriods(DateTime begin, DateTime end, List<TradeSection> sections)
        {
            if (sections == null || sections.Count == 0)
            {
                customTradePeriods = null;
                return;
            }
            var periods = new List<TradePeriod>();
            DateTime first = begin.Date;
            if (sections.Any(s => s.OpenTime >= 1800))
            {
                // A trend starting in the night session belongs to the next trading day.
                first = begin.TimeOfDay >= new TimeSpan(18, 0, 0) ? begin.Date.AddDays(1) : begin.Date;
            }
            for (DateTime day = first; day <= end.Date.AddDays(end.TimeOfDay >= new TimeSpan(18, 0, 0) ? 1 : 0); day = day.AddDays(1))
            {
                if (DisplayDays > 1 && (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday))
                {
                    continue;
                }
                foreach (var section in sections)
                {
                    DateTime open = day.Add(ToTime(section.OpenTime));
                    DateTime close = day.Add(ToTime(section.CloseTime));
                    if (section.OpenTime >= 1800)
                    {
                        open = open.AddDays(-1);
                        close = close.AddDays(-1);
                    }
                    if (close <= open)
                    {
                        close = close.AddDays(1);
                    }
                    periods.Add(new TradePeriod(open, close));
                }
            }
            customTradePeriods = periods.OrderBy(p => p.StartTime).ToList();
        }

        private static TimeSpan ToTime(int hhmm) => new TimeSpan(hhmm / 100 % 24, hhmm % 100, 0);

        /// <summary>
        /// Whether the after-market (15:00 to 15:30) period is drawn: only while the product
        /// trades in it.
        /// </summary>
        private void PrepareTradeBreakTime(bool isTrading)
        {
            UpdateChartTradePeriods(isTrading);
        }

        /// <summary>The limit prices the Y axis may span (涨跌停坐标).</summary>
        private void PrepareTrendRangeY()
        {
            price_limit_up = PriceLimitHigh;
            price_limit_down = PriceLimitLow;
        }

        /// <summary>Grid step of an index: 1% of the previous close.</summary>
        private double CalcStepValue(decimal preClose) => preClose <= 0 ? 1 : (double)preClose * 0.01;

        private string GetAvgSeriesName() => CategoryEnum == MarketCategoryEnum.Index ? "加权" : "均价";

        private string CreatePercentSeriesName() => GetAvgSeriesName();

        /// <summary>The volume panel under the trend (and the open interest of futures).</summary>
        private void InitExtraPanel()
        {
            if (ExtraPanel == null || !Chart.PanelsCollection.Contains(ExtraPanel))
            {
                ExtraPanel = Chart.AddChartPanel(ChartPanel.PositionType.Below);
            }
            _extraPanel = ExtraPanel;
            StockChartHelper.SetStyle(ExtraPanel, this);
            StockChartHelper.SetBackground(ExtraPanel, Background);
            volumeSeries = Chart.AddVolumeSeries(Chart.Symbol, ExtraPanel.Index);
            if (isFutureData)
            {
                if (ExtraPanel2 == null || !Chart.PanelsCollection.Contains(ExtraPanel2))
                {
                    ExtraPanel2 = Chart.AddChartPanel(ChartPanel.PositionType.Below);
                }
                StockChartHelper.SetStyle(ExtraPanel2, this);
                StockChartHelper.SetBackground(ExtraPanel2, Background);
                positionSeries = Chart.AddSeries(Chart.Symbol, ExtraPanel2.Index, false);
                _hasPositionPanel = true;
            }
            else
            {
                ExtraPanel2 = null;
                positionSeries = null;
                _hasPositionPanel = false;
            }
            foreach (var item in AllProductInfo ?? new List<TrendInfo>())
            {
                Chart.AppendVolumeValue(Chart.Symbol, item.DateTime, (VolRibbonValues == VolIndicator.Balance ? item.Balance : item.Amount).ToDouble());
                if (positionSeries != null)
                {
                    Chart.AppendValue(Chart.Symbol, item.DateTime, (double)item.Position);
                }
            }
        }

        private void SetTrendPanelStyle(ChartPanel panel)
        {
            panel.DisplayTitleBar = StockChartProperties.GetShowTopPanelTitle(this);
        }

        /// <summary>The sub panel indicator chosen last time is shown again.</summary>
        private void SavedSettingNonLiberalIndicator()
        {
            if (IsIndicatorsVisible)
            {
                _ = RestoreIndicator();
            }
        }

        private void OnTxtReportToolTipChanged(VarietyInfo varietyInfo)
        {
            symbolName = string.IsNullOrEmpty(varietyInfo?.Name) ? ProdName ?? varietyInfo?.ProdCode : varietyInfo.Name;
            ToolTip = symbolName;
        }

        private void OnQuotePropertyChanged()
        {
            OnPropertyChanged(nameof(ProductCode));
            OnPropertyChanged(nameof(MarketCode));
        }

        /// <summary>Whether the product is in the watchlist, for the menus.</summary>
        private void SetRadioBtnVerifyEnable()
        {
            HasIndividual = !string.IsNullOrEmpty(ProductCode) && UserContext.IndividualManager.ExistIndividualStock(ProductCode, MarketCode);
        }

        /// <summary>The open interest of the last point follows the snapshot.</summary>
        private void UpdateHoldVolByQuoteSnapshot(QuoteSnapshot snapshot)
        {
            if (snapshot == null || positionSeries == null || Chart == null || Chart.RecordCount == 0)
            {
                return;
            }
            DateTime? last = Chart.GetTimestampByIndex(Chart.LastValidValueIndex);
            if (last != null)
            {
                Chart.AppendValue(Chart.Symbol, last.Value, (double)snapshot.Position);
                Chart.Update();
            }
        }

        /// <summary>Reloads the trend now and then, so points missed between pushes get filled.</summary>
        private void DataFillTimerFixTimerCallback(object state)
        {
            Dispatcher.BeginInvoke(new Action(() => ReloadChart(false)));
            _dataFixTimer?.Change(30 * 1000, Timeout.Infinite);
        }

        /// <summary>The crosshair goes back to the last point.</summary>
        private void RelocateCrossHairs()
        {
            if (Chart != null && Chart.RecordCount > 0)
            {
                Chart.RelocateCrossHairs(Chart.CrossHairsPosition, Chart.LastValidValueIndex);
            }
        }

        /// <summary>The title shows the price, change and change percent of the snapshot.</summary>
        private void TraderCollectBid(QuoteSnapshot product)
        {
            if (TitlePanelUpdated == null || product == null)
            {
                return;
            }
            int precision = product.MarketInfo?.PricePrecision ?? pricesion;
            string sign = product.Change > 0 ? "+" : string.Empty;
            TitlePanelUpdated(QuoteUtil.PriceToStr(product.LastPrice, precision), sign + product.ChangePct.ToString("0.00") + "%", sign + QuoteUtil.PriceToStr(product.Change, precision));
        }

        private void VipDiagnosticDataRefresh()
        {
            TraderCollectBid(QuaberixContext.QuoteAdapter.GetSnapshotByCache(ProductCode, MarketCode));
        }

        /// <summary>The Hong Kong closing auction started: the day's trend ends here.</summary>
        private void OnHKExchangeRest()
        {
            UpdateChartEndData(false);
            Chart?.Update();
        }

        /// <summary>Draws the overlays (their trends on the main panel) and keeps them for the product.</summary>
        private async void VarietiesSuperposition(IEnumerable<VarietyInfo> varieties)
        {
            var code = new QuoteCode(ProductCode, MarketCode);
            var list = varieties.ToList();
            SuperposedVarieties.InitVarietyInfo(code, false);
            SuperposedVarieties.SuperpositionVariety(code, list, false);
            if (mainPanel == null)
            {
                return;
            }
            foreach (var v in list)
            {
                IList<TrendInfo> trend = await Task.Run(() => QuaberixContext.QuoteAdapter.GetTrend(v.ProdCode, v.MarketCode));
                if (trend == null || Chart == null || mainPanel == null)
                {
                    continue;
                }
                string key = SuperposedVarieties.GetVarietyInfoKey(v.ProdCode, v.Name, v.MarketCode?.Split('.')[0]);
                if (Chart.GetSeriesByName(key) == null)
                {
                    var series = Chart.AddSeries(key, mainPanel.Index, false);
                    series.IsSuperposition = true;
                    series.VarietyInfo = v;
                    if (colorFactory != null)
                    {
                        series.StrokeColor = series.UpColor = series.DownColor = colorFactory.VarietyUnique;
                    }
                }
                foreach (var point in trend)
                {
                    Chart.AppendValue(key, point.DateTime, point.Price == 0 ? (double?)null : point.Price.ToDouble());
                }
            }
            Chart?.Update();
        }

        /// <summary>Reports a failure of the chart to the log.</summary>
        private void SendSyncMessage(string topic, short[] flags, int timeout, string target, string content)
        {
            QuoteLogger.Logger.LogWarn(topic, content);
        }

        #endregion
    }

    /// <summary>
    /// The trade status text shown with a trend.
    /// </summary>
    public class TrendTradeStatus : HSUCF.WPF.Core.ViewModelBase
    {
        public string TradeStatus
        {
            get { return GetValue(() => TradeStatus); }
            set { SetValue(() => TradeStatus, value); }
        }
    }
}
