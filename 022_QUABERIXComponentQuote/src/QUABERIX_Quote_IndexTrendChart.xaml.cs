/*
 * Shows an index's intraday trend chart with a header of last price, percent change and the counts
 * of rising, falling and unchanged members, fed from two sources. Once the content is initialized
 * it finds the inner QuaberixQuoteTrendChart, hooks that chart's info panel event and the quote
 * adapter's published snapshots, then applies the bound StockCodeKey. Changing StockCodeKey
 * unsubscribes the old code, subscribes the new one and reloads the chart as a single-day chart.
 * Snapshots for the current code are queued onto the dispatcher and written into the dependency
 * properties the template binds to. The counts also size three bars from the control's width, and
 * these sizes are recomputed on resize.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using ModulusFE;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteIndexTrendChart : ComponentBase, IDisposable
    {
        #region  Fields
        /// <summary>
        /// Inner chart found by name in the visual tree during OnComponentContentInitialized; it
        /// stays null until then, and the Y-axis handler, SetStockCode and Dispose all reach it
        /// through this field.
        /// </summary>
        private QuaberixQuoteTrendChart QuoteTrendChart;

        /// <summary>
        /// Product code currently subscribed; it is empty or null when nothing is shown, and
        /// together with marketCode it filters snapshots and is the key passed to QuoteUtil when
        /// unsubscribing.
        /// </summary>
        private string stockCode;
        private string marketCode;

        /// <summary>
        /// Holds the snapshot's MemberCount, the total used as the divisor when the three bar
        /// widths are computed; while it is 0 SetRiseFallTieInfoValue leaves the widths unchanged.
        /// </summary>
        private int flatCount;
        private int upCount;
        private int downCount;
        /// <summary>
        /// Derived as member count minus rising minus falling, so it is negative if the rise and
        /// fall counts add up to more than the member count.
        /// </summary>
        private int tieCount;
        #endregion

        #region Properties
        /// <summary> 股票详情参数绑定 </summary>
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register(GlobalNames.PropStockCodeKey, typeof(QuoteCode), typeof(QuaberixQuoteIndexTrendChart), new PropertyMetadata(null, OnStockKeyChanged));

        /// <summary>
        /// Private wrapper so that StockCode and MarketCode change only through SetStockCode.
        /// </summary>
        private string StockCode
        {
            get { return stockCode; }
            set { stockCode = value; }
        }
        private string MarketCode
        {
            get { return marketCode; }
            set { marketCode = value; }
        }

        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }
        private static void OnStockKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so the owning instance is recovered from the
            // DependencyObject; any other type is ignored.
            var comp = d as QuaberixQuoteIndexTrendChart;
            if (comp == null)
            {
                return;
            }

            // A value that is not a QuoteCode arrives as null, which SetStockCode treats as
            // clearing the code.
            comp.SetStockCode(e.NewValue as QuoteCode);
        }

        /// <summary>产品名称</summary>
        public string ProdName
        {
            // Written from both UpdateQuote and OnInfoPanelUpdated on the UI thread; whichever
            // runs last wins.
            get { return (string)GetValue(QuaberixQuoteIndexTrendChart.ProdNameProperty); }
            set { SetValue(QuaberixQuoteIndexTrendChart.ProdNameProperty, value); }
        }

        public static DependencyProperty ProdNameProperty = DependencyProperty.Register(GlobalNames.PropProdName, typeof(string), typeof(QuaberixQuoteIndexTrendChart), new PropertyMetadata(String.Empty));

        /// <summary>
        /// 现价
        /// </summary>
        public static readonly DependencyProperty PriceProperty
            = DependencyProperty.Register(GlobalNames.PropPrice,
                                          typeof(string),
                                          typeof(QuaberixQuoteIndexTrendChart),
                                          new PropertyMetadata(string.Empty));
        /// <summary>
        /// 现价
        /// </summary>
        public string Price
        {
            // Text already formatted to the market's price precision by UpdateQuote, or copied
            // from the inner chart's info panel.
            get { return (string)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }

        /// <summary>
        /// 涨跌幅
        /// </summary>
        public static readonly DependencyProperty ChangePctProperty
            = DependencyProperty.Register(GlobalNames.PropChangePct,
                                          typeof(string),
                                          typeof(QuaberixQuoteIndexTrendChart),
                                          new PropertyMetadata(string.Empty));
        /// <summary>
        /// 涨跌幅
        /// </summary>
        public string ChangePct
        {
            // Formatted with a leading '+' for positive values and a trailing '%', for example
            // "+1.23%" or "-0.50%".
            get { return (string)GetValue(ChangePctProperty); }
            set { SetValue(ChangePctProperty, value); }
        }
        /// <summary>
        /// 上涨家数
        /// </summary>
        public static readonly DependencyProperty RiseCountProperty
            = DependencyProperty.Register(GlobalNames.PropRiseCount,
                                          typeof(string),
                                          typeof(QuaberixQuoteIndexTrendChart),
                                          new PropertyMetadata(string.Empty));
        /// <summary>
        /// 上涨家数
        /// </summary>
        public string RiseCount
        {
            // String forms of the counts, set only while ShowRiseFallTie is Visible.
            get { return (string)GetValue(RiseCountProperty); }
            set { SetValue(RiseCountProperty, value); }
        }
        /// <summary>
        /// 下跌家数
        /// </summary>
        public static readonly DependencyProperty FallCountProperty
            = DependencyProperty.Register(GlobalNames.PropFallCount,
                                          typeof(string),
                                          typeof(QuaberixQuoteIndexTrendChart),
                                          new PropertyMetadata(string.Empty));
        /// <summary>
        /// 下跌家数
        /// </summary>
        public string FallCount
        {
            get { return (string)GetValue(FallCountProperty); }
            set { SetValue(FallCountProperty, value); }
        }
        /// <summary>
        /// 平盘家数
        /// </summary>
        public static readonly DependencyProperty TieCountProperty
            = DependencyProperty.Register(GlobalNames.PropTieCount,
                                          typeof(string),
                                          typeof(QuaberixQuoteIndexTrendChart),
                                          new PropertyMetadata(string.Empty));
        /// <summary>
        /// 平盘家数
        /// </summary>
        public string TieCount
        {
            get { return (string)GetValue(TieCountProperty); }
            set { SetValue(TieCountProperty, value); }
        }

        #region 颜色
        /// <summary>
        /// 属性值正常颜色
        /// </summary> 
        public static readonly DependencyProperty ValueNormalBrushProperty
            = DependencyProperty.Register(GlobalNames.PropValueNormalBrush,
                                          typeof(SolidColorBrush),
                                          typeof(QuaberixQuoteIndexTrendChart),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));
        /// <summary>
        /// 属性值正常颜色
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        /// <summary>
        /// 属性值上涨颜色
        /// </summary> 
        public static readonly DependencyProperty ValueUpBrushProperty
            = DependencyProperty.Register(GlobalNames.PropValueUpBrush,
                                          typeof(SolidColorBrush),
                                          typeof(QuaberixQuoteIndexTrendChart),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));
        /// <summary>
        /// 属性值上涨颜色
        /// </summary>
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        /// <summary>
        /// 属性值下跌颜色
        /// </summary> 
        public static readonly DependencyProperty ValueDownBrushProperty
            = DependencyProperty.Register(GlobalNames.PropValueDownBrush,
                                          typeof(SolidColorBrush),
                                          typeof(QuaberixQuoteIndexTrendChart),
            new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));
        /// <summary>
        /// 属性值下跌颜色
        /// </summary>
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }
        /// <summary>
        /// 平盘家数背景颜色
        /// </summary>
        public static readonly DependencyProperty ValueTieBackgroundProperty
         = DependencyProperty.Register(GlobalNames.PropValueTieBackground,
                                       typeof(SolidColorBrush),
                                       typeof(QuaberixQuoteIndexTrendChart),
         new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));
        /// <summary>
        /// 平盘家数背景颜色
        /// </summary>
        [Description("平盘家数背景颜色")]
        public SolidColorBrush ValueTieBackground
        {
            get { return (SolidColorBrush)GetValue(ValueTieBackgroundProperty); }
            set { SetValue(ValueTieBackgroundProperty, value); }
        }
        
        /// <summary>
        /// 下跌背景颜色
        /// </summary>
        public static readonly DependencyProperty ValueDownBackgroundProperty
            = DependencyProperty.Register(GlobalNames.PropValueDownBackground,
                                          typeof(SolidColorBrush),
                                          typeof(QuaberixQuoteIndexTrendChart),
            new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));
        /// <summary>
        /// 下跌背景颜色
        /// </summary>
        [Description("下跌家数背景颜色")]
        public SolidColorBrush ValueDownBackground
        {
            get { return (SolidColorBrush)GetValue(ValueDownBackgroundProperty); }
            set { SetValue(ValueDownBackgroundProperty, value); }
        }

        /// <summary>
        /// 家数颜色
        /// </summary>  
        public static readonly DependencyProperty TitleForegroundProperty
            = DependencyProperty.Register(GlobalNames.PropTitleForeground,
                                          typeof(SolidColorBrush),
                                          typeof(QuaberixQuoteIndexTrendChart),
                                          new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        /// <summary>
        /// 家数颜色
        /// </summary>
        public SolidColorBrush TitleForeground
        {
            get { return (SolidColorBrush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }
        /// <summary>
        /// 涨跌颜色
        /// </summary>
        public static readonly DependencyProperty TitleUpDownValueForegroundProperty
            = DependencyProperty.Register(GlobalNames.PropTitleUpDownValueForeground,
                                          typeof(SolidColorBrush),
                                          typeof(QuaberixQuoteIndexTrendChart),
                                          new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        /// <summary>
        /// 涨跌颜色
        /// </summary>
        public SolidColorBrush TitleUpDownValueForeground
        {
            get { return (SolidColorBrush)GetValue(TitleUpDownValueForegroundProperty); }
            set { SetValue(TitleUpDownValueForegroundProperty, value); }
        }

        /// <summary>
        /// 价格颜色
        /// </summary> 
        public static readonly DependencyProperty PriceForegroundProperty
            = DependencyProperty.Register(GlobalNames.PropPriceForeground,
                                          typeof(SolidColorBrush),
                                          typeof(QuaberixQuoteIndexTrendChart),
                                          new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        /// <summary>
        /// 价格颜色
        /// </summary>
        public SolidColorBrush PriceForeground
        {
            get { return (SolidColorBrush)GetValue(PriceForegroundProperty); }
            set { SetValue(PriceForegroundProperty, value); }
        }

        /// <summary>
        /// 主标题颜色
        /// </summary> 
        public static readonly DependencyProperty TitleMainForegroundProperty
            = DependencyProperty.Register(GlobalNames.PropTitleMainForeground,
                                          typeof(SolidColorBrush),
                                          typeof(QuaberixQuoteIndexTrendChart),
                                          new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        /// <summary>
        /// 主标题颜色
        /// </summary>
        public SolidColorBrush TitleMainForeground
        {
            get { return (SolidColorBrush)GetValue(TitleMainForegroundProperty); }
            set { SetValue(TitleMainForegroundProperty, value); }
        }

       
        /// <summary>
        /// 行情条颜色
        /// </summary> 
        public static readonly DependencyProperty TitleBackgroundProperty
           = DependencyProperty.Register(GlobalNames.PropTitleBackground,
                                         typeof(SolidColorBrush),
                                         typeof(QuaberixQuoteIndexTrendChart),
                                         new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        /// <summary>
        /// 行情条颜色
        /// </summary>
        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }
        /// <summary>
        /// 间隔颜色
        /// </summary> 
        public static readonly DependencyProperty SplitBrushProperty
            = DependencyProperty.Register(GlobalNames.PropSplitBrush,
                                          typeof(SolidColorBrush),
                                          typeof(QuaberixQuoteIndexTrendChart),
                                          new PropertyMetadata(new SolidColorBrush(Colors.Gray)));
        /// <summary>
        /// 间隔颜色
        /// </summary>
        public SolidColorBrush SplitBrush
        {
            get { return (SolidColorBrush)GetValue(SplitBrushProperty); }
            set { SetValue(SplitBrushProperty, value); }
        }
        #endregion

        /// <summary>
        /// 上涨宽度
        /// </summary>
        public static readonly DependencyProperty RiseWidthProperty
           = DependencyProperty.Register(GlobalNames.PropRiseWidth,
                                         typeof(double),
                                         typeof(QuaberixQuoteIndexTrendChart),
                                         new PropertyMetadata(40.0));
        /// <summary>
        /// 上涨宽度
        /// </summary>
        public double RiseWidth
        {
            // Bar widths in device-independent units, starting at 40 and replaced by
            // SetRiseFallTieInfoValue once a member count is known; each is at least 20 after
            // that.
            get { return (double)GetValue(RiseWidthProperty); }
            set { SetValue(RiseWidthProperty, value); }
        }
        /// <summary>
        /// 下跌宽度
        /// </summary>
        public static readonly DependencyProperty FallWidthProperty
           = DependencyProperty.Register(GlobalNames.PropFallWidth,
                                         typeof(double),
                                         typeof(QuaberixQuoteIndexTrendChart),
                                         new PropertyMetadata(40.0));
        /// <summary>
        /// 下跌宽度
        /// </summary>
        public double FallWidth
        {
            get { return (double)GetValue(FallWidthProperty); }
            set { SetValue(FallWidthProperty, value); }
        }
        /// <summary>
        /// 平盘宽度
        /// </summary>
        public static readonly DependencyProperty TieWidthProperty
           = DependencyProperty.Register(GlobalNames.PropTieWidth,
                                         typeof(double),
                                         typeof(QuaberixQuoteIndexTrendChart),
                                         new PropertyMetadata(40.0));
        /// <summary>
        /// 平盘宽度
        /// </summary>
        public double TieWidth
        {
            get { return (double)GetValue(TieWidthProperty); }
            set { SetValue(TieWidthProperty, value); }
        }
        /// <summary>
        /// 是否显示平涨跌家数信息
        /// </summary>
        public static readonly DependencyProperty ShowRiseFallTieProperty
            = DependencyProperty.Register(GlobalNames.PropShowRiseFallTie,
                                          typeof(Visibility),
                                          typeof(QuaberixQuoteIndexTrendChart),
            new PropertyMetadata(Visibility.Visible));
        /// <summary>
        /// 是否显示平涨跌家数信息
        /// </summary>
        public Visibility ShowRiseFallTie
        {
            // Besides hiding the panel in the template, any value other than Visible makes
            // UpdateQuote skip the count and width updates entirely.
            get { return (Visibility)GetValue(ShowRiseFallTieProperty); }
            set { SetValue(ShowRiseFallTieProperty, value); }
        }
        /// <summary>
        ///  Y轴标签的字体高度的倍数，用以设定标签之间的距离
        /// </summary>
        public static readonly DependencyProperty TLineYAxisLabeltexHeightMultiplesProperty
            = DependencyProperty.Register(GlobalNames.PropTLineYAxisLabeltexHeightMultiples,
                                          typeof(double),
                                          typeof(QuaberixQuoteIndexTrendChart),
                                          new PropertyMetadata(2.5,TLineYAxisLabeltexHeightMultiplesPropertyChangeHandler));
        /// <summary>
        /// Y轴标签的字体高度的倍数，用以设定标签之间的距离
        /// </summary>
        public double TLineYAxisLabeltexHeightMultiples
        {
            // Multiplier for the Y-axis label spacing, forwarded to the inner chart through
            // StockChartProperties.
            get { return (double)GetValue(TLineYAxisLabeltexHeightMultiplesProperty); }
            set { SetValue(TLineYAxisLabeltexHeightMultiplesProperty, value); }
        }
        /// <summary>
        /// Y轴标签的字体高度的倍数，用以设定标签之间的距离
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void TLineYAxisLabeltexHeightMultiplesPropertyChangeHandler(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A value set before the inner chart is found is still applied, because
            // OnComponentContentInitialized pushes the current value once the chart exists.
            var c = d as QuaberixQuoteIndexTrendChart;
            if(c != null)
            {
                StockChartProperties.SetYAxisLabeltexHeightMultiples(c.QuoteTrendChart, (double)e.NewValue);
            }
        }

        #endregion

        #region  Constructor
        static QuaberixQuoteIndexTrendChart()
        {
            // Makes WPF look up the default style and template keyed by this type instead of the
            // base ComponentBase style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteIndexTrendChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteIndexTrendChart)));

        }
        public QuaberixQuoteIndexTrendChart()
        {
            // In the designer no event aggregator subscription is made, so the control renders
            // without live services.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            // Registers this instance with the aggregator; Dispose unregisters it, so a control
            // that is not disposed stays referenced by the aggregator.
            UcfContext.EventAggregator.Subscribe(this);
        }
        #endregion

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // The base call runs first so that IsComponentContentInitialized reflects the new
            // state before SetStockCode checks it.
            base.OnComponentContentInitialized(e);

            // The search uses the element name "QuoteTrendChart", so the template must contain a
            // QuaberixQuoteTrendChart with that name; without it no handlers are hooked and no
            // quote is subscribed.
            QuoteTrendChart = this.FindFirstVisualChild<QuaberixQuoteTrendChart>("QuoteTrendChart");
            if (QuoteTrendChart == null)
            {
                return;
            }
            //设置Y轴量标签
            StockChartProperties.SetYAxisLabeltexHeightMultiples(QuoteTrendChart, TLineYAxisLabeltexHeightMultiples);
            
            // Both handlers are attached here rather than in the constructor, so they are only
            // attached once the template has been applied.
            QuoteTrendChart.InfoPanelUpdated += OnInfoPanelUpdated;
            QuaberixContext.QuoteAdapter.OnPublished += OnQuoatePublished;

            // Replays the bound key, because SetStockCode ignores every call made before the
            // content was initialized.
            SetStockCode(StockCodeKey);
        }

        private void OnQuoatePublished(object sender, QuoteSnapshot snapshot)
        {
            // The adapter event may be raised off the UI thread, and dependency properties must be
            // set on the dispatcher's thread; ApplicationIdle priority lets input and rendering
            // run first, so a burst of snapshots queues behind them.
            Dispatcher.BeginInvoke(new Action(() => UpdateQuote(snapshot)), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void UpdateQuote(QuoteSnapshot snapshot)
        {
            // The adapter publishes every subscribed code, so only this panel's code is shown.
            if (snapshot == null || !snapshot.Equals(new QuoteCode(StockCode, MarketCode)))
            {
                return;
            }
            // Price precision comes from the market info when it is present and is 2 otherwise;
            // for example a precision of 3 gives "F3", so 3.14159 is shown as "3.142".
            string format =$"F{(snapshot?.MarketInfo == null ? 2 : snapshot.MarketInfo.PricePrecision)}";
            Price = snapshot.LastPrice.ToString(format);
            // Only strictly positive values get a '+'; 1.234 becomes "+1.23%", -0.5 becomes
            // "-0.50%" and 0 becomes "0.00%".
            ChangePct = (snapshot.ChangePct > 0) ? $"+{snapshot.ChangePct.ToString("F2")}%" : snapshot.ChangePct.ToString("F2") + "%";
            // The brush follows the sign of the absolute change, not the percentage.
            PriceForeground = SelectForegroundWithValue(snapshot.Change);
            ProdName = snapshot.Name;
            if(ShowRiseFallTie == Visibility.Visible)
            {
                flatCount = snapshot.MemberCount;
                upCount = snapshot.RiseCount;
                downCount = snapshot.FallCount;
                // For example 100 members with 60 rising and 30 falling gives 10 unchanged.
                tieCount = flatCount - upCount - downCount;
                RiseCount = upCount.ToString();
                FallCount = downCount.ToString();
                TieCount = tieCount.ToString();
                // The widths are recomputed right away so the bars follow the new counts without
                // waiting for a resize.
                this.SetRiseFallTieInfoValue();
            }
        }
        /// <summary>
        /// 设置上涨平盘下跌家数值
        /// </summary>
        private void SetRiseFallTieInfoValue()
        {
            // Thirty percent of the width left after a fixed 20-unit margin is shared out in
            // proportion to the counts; a width of 520 gives (520 - 20) * 0.3 = 150.
            double highV = (this.ActualWidth - 20) * 0.3 ;
            // Guards the divisions; before any snapshot, or for a snapshot with no members, the
            // previous widths are kept.
            if(flatCount != 0)
            {
                // Each share is clamped to at least 20. With 150, 100 members, 60 up, 10 tied and
                // 30 down: rise 90, tie 15 which becomes 20, fall 45. A negative tie count also
                // ends up as 20.
                this.RiseWidth = (highV * upCount / flatCount) < 20?20: (highV * upCount / flatCount);
                this.TieWidth  = (highV * tieCount / flatCount) < 20 ? 20 : (highV * tieCount / flatCount);
                this.FallWidth = (highV * downCount / flatCount ) < 20 ? 20 : (highV * downCount / flatCount);
            }
        }
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // Recomputes from the last stored counts, so resizing keeps the bars proportional
            // without waiting for a new snapshot.
            this.SetRiseFallTieInfoValue();
        }

        /// <summary>
        /// 根据数值选择前景颜色
        /// </summary>
        /// <param name="avalue"></param>
        /// <returns></returns>
        private SolidColorBrush SelectForegroundWithValue(decimal avalue)
        {
            // Decimal overload used for snapshot changes: positive selects the up brush, negative
            // the down brush, and exactly zero the normal brush.
            if (avalue > 0)
                return ValueUpBrush;
            else if (avalue < 0)
                return ValueDownBrush;
            else
                return ValueNormalBrush;

        }
        /// <summary>
        /// 根据数值选择前景颜色
        /// </summary>
        /// <param name="avalue"></param>
        /// <returns></returns>
        private SolidColorBrush SelectForegroundWithValue(string avalue)
        {
            // String overload used for info panel text; parsing uses the current culture, and text
            // that does not parse as a number, such as one with a '%' suffix, falls back to
            // ValueNormalBrush.
            if (Double.TryParse(avalue, out double value))
            {
                if (value > 0)
                    return ValueUpBrush;
                else if (value < 0)
                    return ValueDownBrush;
                else
                    return ValueNormalBrush;
            }
            else
                return ValueNormalBrush;
        }

        /// <summary>
        /// Undoes the registrations made in the constructor, OnComponentContentInitialized and
        /// SetStockCode; the quote unsubscribe uses the last stored code, and the inner chart is
        /// disposed only if it was found.
        /// </summary>
        public void Dispose()
        {
            QuaberixContext.QuoteAdapter.OnPublished -= OnQuoatePublished;
            UcfContext.EventAggregator.Unsubscribe(this);

            QuoteUtil.UnSubscribeQuote(this, StockCode, MarketCode);
            QuoteTrendChart?.Dispose();
        }

        /// <summary>
        /// Public hook that receives the inner chart's three info panel items before this control
        /// copies their values into its own properties.
        /// </summary>
        public System.Action<InfoPanelItem, InfoPanelItem, InfoPanelItem> InfoPanelUpdated;

        private void OnInfoPanelUpdated(InfoPanelItem price, InfoPanelItem changePct, InfoPanelItem priceForeground)
        {
            // Outside listeners are notified first; the local properties are updated afterwards
            // whether or not a listener is attached.
            if (InfoPanelUpdated != null)
            {
                InfoPanelUpdated(price, changePct, priceForeground);
            }

            // The items' Value strings are taken as they are, so these displays show the inner
            // chart's formatting rather than the one used in UpdateQuote.
            Price = price.Value;
            ChangePct = changePct.Value;
            PriceForeground = SelectForegroundWithValue(priceForeground.Value);
        }

        private async void SetStockCode(QuoteCode value)
        {
            // Calls made before the template is ready are dropped; OnComponentContentInitialized
            // calls this again with the current StockCodeKey.
            if (!IsComponentContentInitialized)
            {
                return;
            }
            try
            {
                // A null key or one with an empty product or market code clears the subscription
                // and the stored codes, so later snapshots no longer pass the filter in
                // UpdateQuote.
                if (value == null || string.IsNullOrEmpty(value.ProdCode) || string.IsNullOrEmpty(value.MarketCode))
                {
                    await QuoteUtil.UnSubscribeQuote(this, StockCode, MarketCode);
                    StockCode = string.Empty;
                    MarketCode = string.Empty;
                    return;
                }
                // The old code is unsubscribed before the fields are overwritten, since the fields
                // are the only record of what was subscribed.
                await QuoteUtil.UnSubscribeQuote(this, StockCode, MarketCode);
                StockCode = value.ProdCode;
                MarketCode = value.MarketCode;
                // Subscribing with the new code makes the adapter publish snapshots for it, and
                // UpdateQuote then accepts them because the fields now match.
                QuoteUtil.SubscribeQuote(this, StockCode, MarketCode);
            }
            catch (Exception ex)
            {
                // Any exception from unsubscribing or subscribing is logged and not rethrown; this
                // matters because the method is async void and an escaping exception would not
                // reach any caller.
                QuoteAdapterLogger.Logger.LogException(ex, "取消订阅行情失败");
            }
            // Runs after the try block whatever its outcome, so the chart is reloaded even when
            // subscription failed or the code was cleared, in which case it receives empty codes.
            QuoteTrendChart.SetChart(StockCode, "", MarketCode, StockChartType.SingleDay, false);
        }
    }
}
