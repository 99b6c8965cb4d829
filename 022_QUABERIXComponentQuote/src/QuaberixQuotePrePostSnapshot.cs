/*
 * Shows a four-row pre-market or after-hours quote panel for the stock in StockCodeKey. Setting
 * the key, or the control finishing its content setup, calls ShowSnapshotData, which blanks the
 * rows, looks up a snapshot only to learn the price precision, and moves the adapter's pre/post
 * subscription to the new code. Values arrive later through OnSnapshotChanged, which marshals each
 * pushed snapshot onto the UI thread and fills the rows according to the trade status. _stockCode
 * holds the code that is currently subscribed. Activation, deactivation and reconnects re-send Add
 * or Remove for that code.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuotePrePostSnapshot : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        #region Fields

        /// <summary>
        /// Code this control has subscribed for, kept as its own QuoteCode instance. It stays null
        /// until a lookup succeeds, and every subscribe and unsubscribe path skips its work while
        /// it is null.
        /// </summary>
        private QuoteCode _stockCode;

        /// <summary>
        /// Incremented on each ShowSnapshotData call so that a slower lookup can tell it has been
        /// overtaken by a newer one and drop its result.
        /// </summary>
        private int _showVersion;

        #endregion

        #region Properties

        public QuoteCode StockCodeKey
        {
            get => (QuoteCode)GetValue(StockCodeKeyProperty);
            set => SetValue(StockCodeKeyProperty, value);
        }

        /// <summary>
        /// 股票详情属性值正常颜色
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get => (SolidColorBrush)GetValue(ValueNormalBrushProperty);
            set => SetValue(ValueNormalBrushProperty, value);
        }

        /// <summary>
        /// 股票详情属性值上涨颜色
        /// </summary>
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get => (SolidColorBrush)GetValue(ValueUpBrushProperty);
            set => SetValue(ValueUpBrushProperty, value);
        }

        /// <summary>
        /// 股票详情属性值下跌颜色
        /// </summary>
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get => (SolidColorBrush)GetValue(ValueDownBrushProperty);
            set => SetValue(ValueDownBrushProperty, value);
        }

        /// <summary>
        /// 股票详情属性名称颜色
        /// </summary>
        [Description("股票详情属性名称颜色")]
        public SolidColorBrush KeyBrush
        {
            get => (SolidColorBrush)GetValue(KeyBrushProperty);
            set => SetValue(KeyBrushProperty, value);
        }

        /// <summary>
        /// 空值或者默认显示字符串,默认为 -
        /// </summary>
        [Description("空值或者默认显示字符串,默认为 -")]
        public string NullDisplayString
        {
            get => (string)GetValue(NullDisplayStringProperty);
            set => SetValue(NullDisplayStringProperty, value);
        }

        /// <summary>
        /// 基本报价盘背景色
        /// </summary>
        [Description("基本报价盘背景色")]
        public SolidColorBrush BackgroundBrush
        {
            get => (SolidColorBrush)GetValue(BackgroundBrushProperty);
            set => SetValue(BackgroundBrushProperty, value);
        }

        public ObservableCollection<QuaberixQuoteSnapshotDataVM> DataSource
        {
            get => (ObservableCollection<QuaberixQuoteSnapshotDataVM>)GetValue(DataSourceProperty);
            set => SetValue(DataSourceProperty, value);
        }

        private string[] _dataProperties = {
            "C_215_7"// 价格
        };
        private int _pricePrecision = 3;

        #endregion

        #region DependencyProperties

        /// <summary>
        /// The callback runs only after content initialization. A key set before then is picked up
        /// by OnComponentContentInitialized, because the four rows that ResetDataSource indexes do
        /// not exist earlier.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register(
            "StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuotePrePostSnapshot),
            new PropertyMetadata(null, new PropertyChangedCallback((a, b) =>
            {
                if (a is QuaberixQuotePrePostSnapshot control && control.IsComponentContentInitialized)
                {
                    control.ShowSnapshotData(b.NewValue as QuoteCode);
                }
            }))
            );

        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register(
            "ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuotePrePostSnapshot),
            new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(235, 238, 244)))
            );

        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register(
            "ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuotePrePostSnapshot),
            new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 102, 112)))
            );

        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register(
            "ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuotePrePostSnapshot),
            new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(45, 231, 210)))
            );

        public static readonly DependencyProperty KeyBrushProperty = DependencyProperty.Register(
            "KeyBrush", typeof(SolidColorBrush), typeof(QuaberixQuotePrePostSnapshot),
            new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(140, 164, 182)))
            );

        public static readonly DependencyProperty NullDisplayStringProperty = DependencyProperty.Register(
            "NullDisplayString", typeof(string), typeof(QuaberixQuotePrePostSnapshot),
            new PropertyMetadata("-")
            );

        public static readonly DependencyProperty BackgroundBrushProperty = DependencyProperty.Register(
            "BackgroundBrush", typeof(SolidColorBrush), typeof(QuaberixQuotePrePostSnapshot),
            new UIPropertyMetadata(new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 102, 112)))
            );

        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(ObservableCollection<QuaberixQuoteSnapshotDataVM>), typeof(QuaberixQuotePrePostSnapshot),
            new PropertyMetadata());

        #endregion

        #region Constructors
        static QuaberixQuotePrePostSnapshot()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuotePrePostSnapshot), new FrameworkPropertyMetadata(typeof(QuaberixQuotePrePostSnapshot)));
        }

        public QuaberixQuotePrePostSnapshot()
        {
            // In the designer, construction stops here, so DataSource stays null and no adapter
            // events are hooked up. ResetDataSource's null check covers that case.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            DataSource = new ObservableCollection<QuaberixQuoteSnapshotDataVM>();
            //订阅消息
            UcfContext.EventAggregator.Subscribe(this);
            QuaberixContext.QuoteAdapter.OnPrePostQuotePublished += OnSnapshotChanged;
            //行情连接成功回调
            QuaberixContext.QuoteAdapter.OnConnected += OnQuoteServerConnectCompleted;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += OnMarketInitialized;

        }
        #endregion

        #region Override Sub

        /// <summary>
        /// Creates exactly four rows, which is the count that ResetDataSource and OnSnapshotChanged
        /// index as [0] to [3]. KeyBrush is copied into each row once at this point.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            DataSource.Add(new QuaberixQuoteSnapshotDataVM() { LableBrush = KeyBrush });
            DataSource.Add(new QuaberixQuoteSnapshotDataVM() { LableBrush = KeyBrush });
            DataSource.Add(new QuaberixQuoteSnapshotDataVM() { LableBrush = KeyBrush });
            DataSource.Add(new QuaberixQuoteSnapshotDataVM() { LableBrush = KeyBrush });

            ResetDataSource();

            if (StockCodeKey != null)
            {
                ShowSnapshotData(StockCodeKey);
            }
        }

        //行情市场状态变更
        private void OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (marketInfo.Mic == StockCodeKey?.Mic && IsComponentContentInitialized)
                {
                    this.ResetDataSource();
                }
            }));
        }

        /// <summary>
        /// After a connection completes, the subscription for the code already held is sent again
        /// as Remove followed by Add. This restores the push feed without this control adding the
        /// same code twice in a row.
        /// </summary>
        private void OnQuoteServerConnectCompleted(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_stockCode != null)
                {
                    QuaberixContext.QuoteAdapter.SubscribePrePostHQ(_stockCode.ProdCode, _stockCode.MarketCode, this, QUABERIX.Common.Models.SubscribeType.Remove);
                    QuaberixContext.QuoteAdapter.SubscribePrePostHQ(_stockCode.ProdCode, _stockCode.MarketCode, this, QUABERIX.Common.Models.SubscribeType.Add);
                }
            }));
        }

        /// <summary>
        /// The method is async void, so callers cannot await it, and exceptions are caught inside.
        /// Rows are blanked synchronously before any lookup. The snapshot found here only sets
        /// _pricePrecision, and the displayed values come from later pushes.
        /// </summary>
        private async void ShowSnapshotData(QuoteCode value)
        {
            // Example: call A takes version 1 and waits on GetSnapshot, then call B takes version
            // 2 and finds a cached result. When A resumes, 1 != 2, so A neither changes precision
            // nor touches subscriptions.
            var version = ++_showVersion;
            //每次操作之前先重置展示数据
            ResetDataSource();

            //如果股票代码为空，不再获取数据
            if (value == null || string.IsNullOrEmpty(value.ProdCode) || string.IsNullOrEmpty(value.MarketCode))
            {
                return;
            }

            try
            {
                var snapshotCache = QuaberixContext.QuoteAdapter.GetSnapshotByCache(value.ProdCode, value.MarketCode);
                // The cache is tried first. Only a cache miss pays for the blocking GetSnapshot,
                // which runs on the thread pool so the UI stays responsive. The code after the
                // await then runs on the caller's context.
                var result = snapshotCache ?? await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(value.ProdCode, value.MarketCode));
                if (result != null && version == _showVersion)
                {
                    // Falls back to 3 decimals when the snapshot has no market info or that info
                    // has no precision.
                    _pricePrecision = result.MarketInfo?.PricePrecision ?? 3;

                    //取消之前的行情订阅
                    if (_stockCode != null)
                    {
                        // The old code is unsubscribed before _stockCode is replaced, since after
                        // the assignment the previous code is no longer reachable.
                        QuaberixContext.QuoteAdapter.SubscribePrePostHQ(_stockCode.ProdCode, _stockCode.MarketCode, this, QUABERIX.Common.Models.SubscribeType.Remove);
                    }

                    _stockCode = new QuoteCode(value.ProdCode, value.MarketCode);
                    //订阅行情
                    QuaberixContext.QuoteAdapter.SubscribePrePostHQ(_stockCode.ProdCode, _stockCode.MarketCode, this, QUABERIX.Common.Models.SubscribeType.Add);
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIXGrid控件在获取StockCodeKey时失败");
            }
        }

        /// <summary>
        /// Puts every row back to the placeholder text, no unit and the normal brush (value 0
        /// against standard 0), then restores the pre-market labels. It does nothing while there
        /// are no rows, such as in the designer or before content initialization.
        /// </summary>
        private void ResetDataSource()
        {

            if (this.DataSource == null || this.DataSource.Count == 0)
            {
                return;
            }

            //先将所有数据全部初始化
            foreach (var data in this.DataSource)
            {
                data.Text = NullDisplayString;
                data.Unit = string.Empty;
                data.ValueBrush = _getValueBrush(0);
            }

            this.DataSource[0].Lable = "X_241_0";//"最新"
            this.DataSource[1].Lable = "X_244_0";//"涨跌幅"
            this.DataSource[2].Lable = "X_243_0";//"涨跌额"
            this.DataSource[3].Lable = "X_242_0";//"成交"

        }
        #endregion

        /// <summary>
        /// Chooses the up brush when value &gt; standard, the down brush when value &lt; standard,
        /// and the normal brush otherwise. Example: -0.12 against 0 gives ValueDownBrush. When
        /// standard is null, both comparisons are false and the normal brush is returned.
        /// </summary>
        private SolidColorBrush _getValueBrush(decimal value, decimal? standard = 0)
        {
            if (value > standard)
            {
                return (ValueUpBrush);
            }
            else if (value < standard)
            {
                return (ValueDownBrush);
            }
            return (ValueNormalBrush);
        }

        /// <summary>
        /// Re-adds the subscription for the held code whenever the component becomes active again.
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            if (_stockCode != null)
            {
                QuaberixContext.QuoteAdapter.SubscribePrePostHQ(_stockCode.ProdCode, _stockCode.MarketCode, this, QUABERIX.Common.Models.SubscribeType.Add);
            }
        }

        /// <summary>
        /// Drops the push subscription while the component is inactive, and keeps _stockCode so
        /// activation can restore it.
        /// </summary>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            if (_stockCode != null)
            {
                QuaberixContext.QuoteAdapter.SubscribePrePostHQ(_stockCode.ProdCode, _stockCode.MarketCode, this, QUABERIX.Common.Models.SubscribeType.Remove);
            }
        }

        /// <summary>
        /// Raised by the adapter for every published pre/post snapshot. The cheap null check runs
        /// off the UI thread, and all row updates are queued to the dispatcher.
        /// </summary>
        private void OnSnapshotChanged(object sender, QuotePrePostSnapshot snapshot)
        {

            if (_stockCode == null)
            {
                return;
            }

            Dispatcher.BeginInvoke(new Action(() =>
             {
                 if (StockCodeKey == null)
                 {
                     return;
                 }

                //确实是自己订阅的row的Quote
                if (StockCodeKey.ProdCode == snapshot.ProdCode && StockCodeKey.Mic == snapshot.Mic)
                 {
                     // In pre-market, the price, change and change-percent rows are all coloured
                     // by the sign of PreChange. Example: PreChange -0.12 colours all three with
                     // ValueDownBrush. Prices use the looked-up precision, and the percent always
                     // uses 2 decimals.
                     if (snapshot.TradeStatus == PrePostTradeStatus.PreTrade)
                     {
                         this.DataSource[0].Lable = "X_241_0";//"最新"
                         this.DataSource[0].Text = QuoteUtil.PriceToStr(snapshot.PreLastPrice, this._pricePrecision);
                         this.DataSource[0].ValueBrush = _getValueBrush(snapshot.PreChange, 0);

                         this.DataSource[1].Lable = "X_244_0";//"涨跌幅"
                         this.DataSource[1].Text = QuoteUtil.PriceToStr(snapshot.PreChangePct, 2);
                         this.DataSource[1].ValueBrush = _getValueBrush(snapshot.PreChange, 0);
                         this.DataSource[1].Unit = "%";

                         this.DataSource[2].Lable = "X_243_0";//"涨跌额"
                         this.DataSource[2].Text = QuoteUtil.PriceToStr(snapshot.PreChange, this._pricePrecision);
                         this.DataSource[2].ValueBrush = _getValueBrush(snapshot.PreChange, 0);

                         this.DataSource[3].Lable = "X_242_0";//"成交"
                         this.DataSource[3].Text = QuoteUtil.ConvertToChineseUnitNumber(snapshot.PreAmount);
                         // The amount row is always given the normal brush by passing 0 against 0.
                         this.DataSource[3].ValueBrush = _getValueBrush(0.0M, 0);

                     }
                     else if (snapshot.TradeStatus == PrePostTradeStatus.PostTrade)
                     {
                         this.DataSource[0].Lable = "X_1506_242_0";//"盘后成交"
                         this.DataSource[0].Text = QuoteUtil.PriceToStr(snapshot.PostLastPrice, this._pricePrecision);
                         this.DataSource[0].ValueBrush = _getValueBrush(snapshot.PostChange, 0);

                         this.DataSource[1].Lable = "X_1506_244_0";//"盘后涨跌幅"
                         this.DataSource[1].Text = QuoteUtil.PriceToStr(snapshot.PostChangePct, 2);
                         this.DataSource[1].ValueBrush = _getValueBrush(snapshot.PostChange, 0);
                         this.DataSource[1].Unit = "%";

                         this.DataSource[2].Lable = "X_1506_243_0";//"盘后涨跌额"
                         this.DataSource[2].Text = QuoteUtil.PriceToStr(snapshot.PostChange, this._pricePrecision);
                         this.DataSource[2].ValueBrush = _getValueBrush(snapshot.PostChange, 0);

                         this.DataSource[3].Lable = "X_1506_242_243_0";//"盘后成交值"
                         this.DataSource[3].Text = QuoteUtil.ConvertToChineseUnitNumber(snapshot.PostAmount);
                         this.DataSource[3].ValueBrush = _getValueBrush(0.0M, 0);
                     }
                     else
                     {
                         this.ResetDataSource();
                     }
                 }
             }));
        }

        /// <summary>
        /// Unsubscribes from the event aggregator and detaches the three adapter handlers that the
        /// constructor attached.
        /// </summary>
        public void Dispose()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
            //取消消息注册
            QuaberixContext.QuoteAdapter.OnPrePostQuotePublished -= OnSnapshotChanged;

            //行情连接成功回调
            QuaberixContext.QuoteAdapter.OnConnected -= OnQuoteServerConnectCompleted;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= OnMarketInitialized;
        }

        /// <summary>
        /// On a theme change, the lookup runs again for the current key. Rows are blanked using the
        /// current brushes and refill on the next pushed snapshot.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            this.ShowSnapshotData(StockCodeKey);
        }
    }
}
