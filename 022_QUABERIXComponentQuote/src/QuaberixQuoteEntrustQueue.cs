/*
 * Shows the order queue at the first bid level and the first offer level for one quote code, and
 * keeps it in step with snapshots that the shared quote adapter publishes. A change to
 * StockCodeKey, activation, content initialization, server connection and market initialization
 * can each call Subscribe. Subscribe drops the previous subscription, clears both sides and
 * subscribes the new code, but only once the content is initialized and the control is active.
 * Adapter events are moved onto the dispatcher, filtered by code and passed to UpdateData. On the
 * first snapshot after a code change, UpdateData derives the big-order threshold and the price
 * precision, then rebuilds BidOne and OfferOne. Dispose detaches everything that initialization
 * hooked up.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using HSUCF.WPF.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 柜台报单队列
    /// </summary>
    public class QuaberixQuoteEntrustQueue : ComponentBase, IDisposable
    {

        #region 依赖属性
        /// <summary>
        /// When true, OnComponentActived subscribes the current code again and OnComponentDeactived
        /// unsubscribes it; with the default false, activation changes leave the subscription as it
        /// is.
        /// </summary>
        public static DependencyProperty EnableActiveAndDeActiveProperty = DependencyProperty.Register("EnableActiveAndDeactive", typeof(bool), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(false));
        public bool EnableActiveAndDeactive
        {
            get { return (bool)GetValue(EnableActiveAndDeActiveProperty); }
            set { SetValue(EnableActiveAndDeActiveProperty, value); }
        }

        /// <summary>
        /// 空显示字符串
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty = DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata("--"));
        /// <summary>
        /// 空显示字符串
        /// </summary>
        public string NullDisplayString
        {
            // Defaults to "--"; DataClear writes it into Time and into both prices, so a cleared
            // control shows this text instead of stale values.
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>
        /// 小数精度
        /// </summary>
        public static readonly DependencyProperty PrecisionProperty = DependencyProperty.Register("Precision", typeof(int), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(2));

        /// <summary>
        /// 小数精度
        /// </summary>
        public int Precision
        {
            // Number of decimals SetEntrustQueueData uses to format prices; the default 2 is
            // replaced by the market's PricePrecision on the first snapshot after a code change,
            // so a value set by hand lasts only until then.
            get { return (int)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }

        /// <summary>
        /// 平盘颜色
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 平盘颜色
        /// </summary>
        [Description("平盘色")]
        public SolidColorBrush ValueNormalBrush
        {
            // The default for this brush and for the other brush properties is a single
            // SolidColorBrush created at registration, so every instance that keeps the default
            // shares that same brush object.
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        /// <summary>
        /// 上涨颜色
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 上涨颜色
        /// </summary>
        [Description("上涨色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        /// <summary>
        /// 下跌颜色
        /// </summary>
        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 下跌颜色
        /// </summary>
        [Description("下跌色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public static readonly DependencyProperty ItemBackgroundBrushProperty = DependencyProperty.Register("ItemBackgroundBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 背景颜色
        /// </summary>
        [Description("背景色")]
        public SolidColorBrush ItemBackgroundBrush
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundBrushProperty); }
            set { SetValue(ItemBackgroundBrushProperty, value); }
        }

        /// <summary>
        /// 委买卖标题前景
        /// </summary>
        public static readonly DependencyProperty BidOfferTitleForegroundProperty = DependencyProperty.Register("BidOfferTitleForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 委买卖标题前景
        /// </summary>
        [Description("委买卖标题颜色")]
        public SolidColorBrush BidOfferTitleForeground
        {
            get { return (SolidColorBrush)GetValue(BidOfferTitleForegroundProperty); }
            set { SetValue(BidOfferTitleForegroundProperty, value); }
        }

        /// <summary>
        /// 委买委卖前景
        /// </summary>
        public static readonly DependencyProperty BidOfferForegroundProperty = DependencyProperty.Register("BidOfferForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 委买委卖前景
        /// </summary>
        [Description("委买卖前景色")]
        public SolidColorBrush BidOfferForeground
        {
            get { return (SolidColorBrush)GetValue(BidOfferForegroundProperty); }
            set { SetValue(BidOfferForegroundProperty, value); }
        }

        /// <summary>
        /// 成交前景
        /// </summary>
        public static readonly DependencyProperty BidOfferOverForegroundProperty = DependencyProperty.Register("BidOfferOverForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 成交前景
        /// </summary>
        [Description("委买卖成交前景色")]
        public SolidColorBrush BidOfferOverForeground
        {
            get { return (SolidColorBrush)GetValue(BidOfferOverForegroundProperty); }
            set { SetValue(BidOfferOverForegroundProperty, value); }
        }

        /// <summary>
        /// 委卖前景
        /// </summary>
        public static readonly DependencyProperty OfferForegroundProperty = DependencyProperty.Register("OfferForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 委卖前景
        /// </summary>
        [Description("委卖内容颜色")]
        public SolidColorBrush OfferForeground
        {
            get { return (SolidColorBrush)GetValue(OfferForegroundProperty); }
            set { SetValue(OfferForegroundProperty, value); }
        }

        /// <summary>
        /// 委买前景
        /// </summary>
        public static readonly DependencyProperty BidForegroundProperty = DependencyProperty.Register("BidForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 委买前景
        /// </summary>
        [Description("委买内容颜色")]
        public SolidColorBrush BidForeground
        {
            get { return (SolidColorBrush)GetValue(BidForegroundProperty); }
            set { SetValue(BidForegroundProperty, value); }
        }

        /// <summary>
        /// 新增单背景颜色
        /// </summary>
        public static readonly DependencyProperty AddOrderBackgroundProperty = DependencyProperty.Register("AddOrderBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 新增单背景颜色
        /// </summary>
        [Description("新增单颜色")]
        public SolidColorBrush AddOrderBackground
        {
            get { return (SolidColorBrush)GetValue(AddOrderBackgroundProperty); }
            set { SetValue(AddOrderBackgroundProperty, value); }
        }

        /// <summary>
        /// 撤单背景颜色
        /// </summary>
        public static readonly DependencyProperty CancelOrderBackgroundProperty = DependencyProperty.Register("CancelOrderBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 撤单背景颜色
        /// </summary>
        [Description("撤单颜色")]
        public SolidColorBrush CancelOrderBackground
        {
            get { return (SolidColorBrush)GetValue(CancelOrderBackgroundProperty); }
            set { SetValue(CancelOrderBackgroundProperty, value); }
        }

        /// <summary>
        /// 分割线画刷
        /// </summary>
        public static readonly DependencyProperty SpliterBrushProperty = DependencyProperty.Register("SpliterBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White)));

        /// <summary>
        /// 分割线画刷
        /// </summary>
        [Description("分割线颜色")]
        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        /// <summary>
        /// 生成时间
        /// </summary>
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register("Time", typeof(string), typeof(QuaberixQuoteEntrustQueue));

        /// <summary>
        /// 生成时间
        /// </summary>
        public string Time
        {
            // Holds the snapshot's DataTime as 24-hour text, or NullDisplayString after a clear;
            // no default is registered, so it is null until DataClear first runs.
            get { return (string)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }



        /// <summary>
        /// 大单余额，当委托金额大于等于大单余额时算作大单委托
        /// </summary>
        public static readonly DependencyProperty BigOrderBalanceProperty = DependencyProperty.Register("BigOrderBalance", typeof(decimal), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new decimal(200000.0)));

        /// <summary>
        /// 大单余额，当委托金额大于等于大单余额时算作大单委托
        /// </summary>
        public decimal BigOrderBalance
        {
            // Money value, default 200000, that UpdateBigOrderPercent turns into a per-entry
            // threshold; the threshold is cached, so a change here takes effect only after
            // _IsFirst is set again and a snapshot arrives.
            get { return (decimal)GetValue(BigOrderBalanceProperty); }
            set { SetValue(BigOrderBalanceProperty, value); }
        }

        /// <summary>
        /// 大单委卖背景颜色
        /// </summary>
        public static readonly DependencyProperty BigOfferBackgroundProperty = DependencyProperty.Register("BigOfferBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        /// <summary>
        /// 大单委卖背景颜色
        /// </summary>
        public SolidColorBrush BigOfferBackground
        {
            get { return (SolidColorBrush)GetValue(BigOfferBackgroundProperty); }
            set { SetValue(BigOfferBackgroundProperty, value); }
        }

        /// <summary>
        /// 大单委买背景颜色
        /// </summary>
        public static readonly DependencyProperty BigBidBackgroundProperty = DependencyProperty.Register("BigBidBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        /// <summary>
        /// 大单委买背景颜色
        /// </summary>
        public SolidColorBrush BigBidBackground
        {
            get { return (SolidColorBrush)GetValue(BigBidBackgroundProperty); }
            set { SetValue(BigBidBackgroundProperty, value); }
        }

        /// <summary>
        /// 标的代码
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(null, OnStockCodeKey));

        /// <summary>
        /// 标的代码
        /// </summary>
        public QuoteCode StockCodeKey
        {
            // Setting it runs OnStockCodeKey, which resubscribes; a null value, or one with an
            // empty ProdCode or MarketCode, only unsubscribes and clears (when initialized and
            // active).
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// 委卖盘口1
        /// </summary>
        public static readonly DependencyProperty OfferOneProperty = DependencyProperty.Register("OfferOne", typeof(EnturstQueueItemModel), typeof(QuaberixQuoteEntrustQueue));

        /// <summary>
        /// 委卖盘口1
        /// </summary>
        public EnturstQueueItemModel OfferOne
        {
            get { return (EnturstQueueItemModel)GetValue(OfferOneProperty); }
            set { SetValue(OfferOneProperty, value); }
        }

        /// <summary>
        /// 委买盘口1
        /// </summary>
        public static readonly DependencyProperty BidOneProperty = DependencyProperty.Register("BidOne", typeof(EnturstQueueItemModel), typeof(QuaberixQuoteEntrustQueue));

        /// <summary>
        /// 委买盘口1
        /// </summary>
        public EnturstQueueItemModel BidOne
        {
            get { return (EnturstQueueItemModel)GetValue(BidOneProperty); }
            set { SetValue(BidOneProperty, value); }
        }

        /// <summary>
        /// 控件列值
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof(int), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(11));

        /// <summary>
        /// 控件列值
        /// </summary>
        public int Columns
        {
            // Default 11, but UpdateColumns overwrites it on content initialization and on every
            // size change, so a value set here does not persist.
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        /// <summary>
        /// 最大队列数
        /// </summary>
        public static readonly DependencyProperty MaxCountProperty = DependencyProperty.Register("MaxCount", typeof(int), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(50));

        /// <summary>
        /// 最大队列数
        /// </summary>
        public int MaxCount
        {
            // Display cap for SetEntrustQueueData; entries are added while the list holds at most
            // MaxCount items, so the default 50 allows 51 entries plus one overflow marker.
            get { return (int)GetValue(MaxCountProperty); }
            set { SetValue(MaxCountProperty, value); }
        }

        /// <summary>
        /// 列最小值
        /// </summary>
        public static readonly DependencyProperty ColumnMinWidthProperty = DependencyProperty.Register("ColumnMinWidth", typeof(double), typeof(QuaberixQuoteEntrustQueue), new PropertyMetadata(43.0));

        /// <summary>
        /// 列最小值
        /// </summary>
        public double ColumnMinWidth
        {
            // Minimum width of one value; UpdateColumns divides ActualWidth by twice this because
            // each column shows two values.
            get { return (double)GetValue(ColumnMinWidthProperty); }
            set { SetValue(ColumnMinWidthProperty, value); }
        }
        #endregion

        /// <summary>
        /// Threshold that each queue entry is compared with to count as a big order; it is 0 until
        /// UpdateBigOrderPercent runs, and also when the per-hand value is not positive, in which
        /// case every entry counts as big.
        /// </summary>
        private decimal _CbeBigOrderBalance;//计算得出的大单比例
        /// <summary>
        /// Set by the constructor and by a code change so the next UpdateData recomputes the
        /// threshold and precision; cleared by that update and also by the connection and
        /// market-initialization handlers before they resubscribe.
        /// </summary>
        private bool _IsFirst;
        /// <summary>
        /// Codes passed to the last SubscribeQuote call, kept so the next Subscribe, deactivation
        /// or Dispose can unsubscribe them; null before the first subscription.
        /// </summary>
        private string prodCode;
        private string marketCode;

        public QuaberixQuoteEntrustQueue()
        {

            _IsFirst = true;
            // Each control gets its own models here because OfferOne and BidOne register no
            // default; a reference-type default in metadata would be shared by all instances.
            OfferOne = new EnturstQueueItemModel(Common.Language.LanguageSwitch.Sell);
            BidOne = new EnturstQueueItemModel(Common.Language.LanguageSwitch.Buy);
            // Only SizeChanged is hooked in the constructor; adapter events are hooked later, in
            // OnComponentContentInitialized.
            SizeChanged += OnSizeChanged;
        }



        static QuaberixQuoteEntrustQueue()
        {
            // Points the default style key at this type, so WPF looks up this control's own theme
            // style instead of the base class's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteEntrustQueue), new FrameworkPropertyMetadata(typeof(QuaberixQuoteEntrustQueue)));
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateColumns();
        }

        /// <summary>
        /// 数据重置
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
     
            // Dispose removes these same three handlers; until then the adapter's events hold a
            // reference to this control.
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnPublished += OnDataChanged;
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnConnected += OnServerStatusChanged;
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnMarketInitialized += OnMarketInitialized;
            UpdateColumns();
            // Puts placeholders in place so the view shows NullDisplayString until the first
            // snapshot arrives.
            DataClear();
            // Subscribe repeats these checks itself; this test avoids an unsubscribe-and-clear
            // round when no valid code is set yet.
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                Subscribe(StockCodeKey);
            }
        }

        private void OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            // Queued onto the control's dispatcher because dependency properties may only be
            // touched on the thread that owns the control; BeginInvoke returns without waiting.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Clearing _IsFirst means the first snapshot after market initialization keeps the
                // existing threshold and Precision instead of recomputing them.
                _IsFirst = false;
                Subscribe(StockCodeKey);
            }), new object[0]);
        }

        /// <summary>
        /// 组件激活
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            if (EnableActiveAndDeactive == false)
            {
                return;
            }
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                Subscribe(StockCodeKey);
            }
        }

        /// <summary>
        /// 组件撤销激活
        /// </summary>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            if (EnableActiveAndDeactive == false)
            {
                return;
            }

            // Not awaited, unlike in Subscribe; prodCode and marketCode are kept, so a later
            // Subscribe unsubscribes these codes again before resubscribing.
            QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);
        }

        /// <summary>
        /// 服务状态改变
        /// </summary>
        private void OnServerStatusChanged(object sender, ServerInfo serverInfo, SessionStatus sessionStatus)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Runs on every OnConnected event, whatever the session status, and resubscribes
                // the current code while keeping the cached threshold and precision.
                _IsFirst = false;
                Subscribe(StockCodeKey);
            }), new object[0]);
        }

        /// <summary>
        /// 订阅
        /// </summary>
        private async void Subscribe(QuoteCode value)
        {
            // A call that returns here is picked up later by OnComponentContentInitialized, or by
            // OnComponentActived when EnableActiveAndDeactive is true.
            if (!IsComponentContentInitialized || !IsActived)
            {
                return;
            }
            try
            {
                // Awaiting the unsubscribe keeps it ahead of the new subscription; since the
                // method is async void, this catch is the only place its exceptions are handled.
                await QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);//先退订
                DataClear();
                if (value != null && !string.IsNullOrEmpty(value.ProdCode) && !string.IsNullOrEmpty(value.MarketCode))
                {
                    QuoteUtil.SubscribeQuote(this, value.ProdCode, value.MarketCode);
                    // The codes are stored only when the new value is valid; otherwise the
                    // previous ones remain.
                    prodCode = value.ProdCode;
                    marketCode = value.MarketCode;
                }
            }
            catch (Exception e)
            {
                QuoteLogger.Logger.LogException(e, $"{nameof(QuaberixQuoteEntrustQueue)}.{nameof(Subscribe)}");
            }
        }

        /// <summary>
        /// 行情数据清空
        /// </summary>
        private void DataClear()
        {
            // Resets Time and both sides to placeholders and zeros; QueueItems is not cleared
            // here, and SetEntrustQueueData rebuilds it on the next snapshot.
            Time = NullDisplayString;
            //初始化委卖
            OfferOne.State = QueueItemState.Normal;
            OfferOne.QueueDescription = Common.Language.LanguageSwitch.Sell;
            OfferOne.Price = NullDisplayString;
            OfferOne.AmountPerEntrust = 0;
            OfferOne.BigOrderAmount = 0;
            OfferOne.BigOrderCount = 0;
            OfferOne.EntrustAmountCount = 0;
            OfferOne.EntrustCount = 0;
            OfferOne.TotalEntrustAmount = 0;

            //初始化委买
            BidOne.State = QueueItemState.Normal;
            BidOne.QueueDescription = Common.Language.LanguageSwitch.Buy;
            BidOne.Price = NullDisplayString;
            BidOne.AmountPerEntrust = 0;
            BidOne.BigOrderAmount = 0;
            BidOne.BigOrderCount = 0;
            BidOne.EntrustAmountCount = 0;
            BidOne.EntrustCount = 0;
            BidOne.TotalEntrustAmount = 0;
        }

        /// <summary>
        /// 行情改变
        /// </summary>
        private void OnDataChanged(object sender, QuoteSnapshot snapshot)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Every published snapshot reaches this handler; any snapshot for which Equals
                // against StockCodeKey is false is logged and ignored.
                if (!snapshot.Equals(StockCodeKey))//代码不匹配，直接返回
                {
                    QuoteLogger.Logger.LogInfo("代码不匹配", "QUABERIX.Component.Quote.QuaberixQuoteEntrustQueue");
                    return;
                }
                UpdateData(snapshot);
            }), new object[0]);
        }

        /// <summary>
        /// 股票代码变化
        /// </summary>
        private static void OnStockCodeKey(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is QuaberixQuoteEntrustQueue element)
            {
                // Marks the next snapshot as first, so the new code's threshold and price
                // precision are recomputed from it.
                element._IsFirst = true;
                element.Subscribe(e.NewValue as QuoteCode);
            }
        }

        /// <summary>
        /// 数据更新
        /// </summary>
        internal void UpdateData(QuoteSnapshot data)
        {
            // 24-hour format, e.g. 14:05:09.
            Time = data.DataTime.ToString("HH:mm:ss");
            // Threshold and precision are computed once per code, from the first snapshot, not on
            // each update.
            if (_IsFirst)
            {
                _IsFirst = false;
                UpdateBigOrderPercent(data);
                //修改小数点
                if (data.MarketInfo != null)
                {
                    Precision = data.MarketInfo.PricePrecision;
                }
            }
            //委买
            if (data.BidInfos.Count > 0)
            {
                // Only the first level of each side is shown; a missing level, a null entry or a
                // null EntrustAmount leaves that side's previous values in place.
                var tempBid = data.BidInfos[0];
                if (tempBid != null && tempBid.EntrustAmount != null)
                {
                    // ChangeBasePrice is the reference for the up/down colour here and, in
                    // UpdateBigOrderPercent, for the big-order threshold.
                    SetEntrustQueueData(BidOne, tempBid, data.ChangeBasePrice);
                }
            }
            //委卖
            if (data.OfferInfos.Count > 0)
            {
                var tempOffer = data.OfferInfos[0];
                if (tempOffer != null && tempOffer.EntrustAmount != null)
                {
                    SetEntrustQueueData(OfferOne, tempOffer, data.ChangeBasePrice);
                }
            }
        }

        /// <summary>
        /// 填充挂单明细
        /// </summary>
        private void SetEntrustQueueData(EnturstQueueItemModel item, BidOfferInfo bidOfferInfo, decimal preClosePrice)
        {
            // Precision chooses the format; e.g. Precision 2 turns 10.5 into "10.50".
            item.Price = bidOfferInfo.Price.ToString(string.Format("F{0}", Precision));
            item.EntrustCount = bidOfferInfo.EntrustCount;
            item.TotalEntrustAmount = bidOfferInfo.Amount;
            // Guarded against zero entrusts; e.g. a total of 1000 over 3 entrusts gives 333.33.
            item.AmountPerEntrust = item.EntrustCount == 0 ? 0 : System.Math.Round(item.TotalEntrustAmount / (double)item.EntrustCount, 2);

            //设置价格颜色
            QueueItemState state = QueueItemState.Normal;
            // A price above ChangeBasePrice is Up, below it is Down, and an equal price stays
            // Normal; this state colours every queue entry that is not a big order.
            if (bidOfferInfo.Price > preClosePrice)//上涨
            {
                state = QueueItemState.Up;
            }
            else if (bidOfferInfo.Price < preClosePrice)//下跌
            {
                state = QueueItemState.Down;
            }
            item.State = state;

            //填充队列
            uint bigOrderAccount = 0;
            // Big-order totals cover every entry, including entries past the display cap.
            int bigOrderCount = 0;
            item.QueueItems.Clear();
            foreach (var entrustAmount in bidOfferInfo.EntrustAmount)
            {
                var tempState = state;//填充状态
                // E.g. with a threshold of 200, an entry of 250 is shown as NormalBigOrder and
                // adds 250 to the totals, whatever the side's price state.
                if (entrustAmount >= _CbeBigOrderBalance)//大单，计算总委托金额和委托笔数
                {
                    tempState = QueueItemState.NormalBigOrder;
                    bigOrderAccount += entrustAmount;
                    bigOrderCount++;
                }
                // Checked before adding, so with MaxCount 50 entries are added while the list
                // holds 0 to 50 items, giving at most 51.
                if (item.QueueItems.Count <= MaxCount)//不超出最大队列显示
                {
                    item.QueueItems.Add(new QueueItemModel(entrustAmount, tempState));
                }
            }
            // The overflow marker carries uint.MaxValue as its amount; whether it is added depends
            // on EntrustCount, not on how many entries EntrustAmount held.
            if (item.EntrustCount > MaxCount)//超出队显示最大队列
            {
                item.QueueItems.Add(new QueueItemModel(uint.MaxValue, QueueItemState.Normal));
            }
            item.BigOrderAmount = bigOrderAccount;
            item.BigOrderCount = bigOrderCount;
            item.EntrustAmountCount = (int)item.EntrustCount;

        }

        /// <summary>
        /// 更新控件列
        /// </summary>
        private void UpdateColumns()
        {
            // E.g. ActualWidth 500 and ColumnMinWidth 43 give 500 / 86 = 5.81, truncated to 5
            // columns; before layout ActualWidth is 0, which the floor below lifts to 1.
            int columns = (int)(ActualWidth / (ColumnMinWidth * 2));//1组2种数据
            if (columns <= 1)
            {
                columns = 1;
            }
            Columns = columns;
        }

        /// <summary>
        /// 计算大单总金额
        /// </summary>
        private void UpdateBigOrderPercent(QuoteSnapshot quote)
        {
            try
            {
                // E.g. ChangeBasePrice 10 and SharesPerHand 100 give 1000 per hand, so the default
                // BigOrderBalance of 200000 yields a threshold of 200.
                decimal balance = quote.ChangeBasePrice * quote.SharesPerHand;//每手总金额
                // A zero or negative per-hand value makes the threshold fall back to 0 and avoids
                // dividing by zero.
                if (balance <= 0)
                {
                    _CbeBigOrderBalance = 0;
                    return;
                }
                _CbeBigOrderBalance = BigOrderBalance / balance;
            }
            catch (Exception e)
            {
                // Any failure, such as a decimal overflow in the multiplication, also resets the
                // threshold to 0 and is logged rather than rethrown.
                _CbeBigOrderBalance = 0;
                QuoteLogger.Logger.LogInfo(e.Message);
            }
        }

        /// <summary>
        /// 注销
        /// </summary>
        public void Dispose()
        {
            // Removes this control from the event aggregator and from the quote subscription
            // before detaching handlers; the unsubscribe is not awaited.
            UcfContext.EventAggregator.Unsubscribe(this);
            QuoteUtil.UnSubscribeQuote(this, prodCode, marketCode);
            SizeChanged -= OnSizeChanged;
            
            // Mirrors the three handlers attached in OnComponentContentInitialized; removing them
            // releases the references the adapter's events hold to this control.
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnPublished -= OnDataChanged;
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnConnected -= OnServerStatusChanged;
            QUABERIX.Core.QuaberixContext.QuoteAdapter.OnMarketInitialized -= OnMarketInitialized;
            
        }
    }
}
