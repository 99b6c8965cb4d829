/*
 * A WPF quote control that shows one security's bid and offer depth as a grid of rows, one
 * bid/offer pair per row, for the quote code in StockCodeKey. Setting the key moves the quote
 * subscription from the old code to the new one, and stores the copy in _key, which every later
 * step reads. Updates from the quote adapter are posted to the Dispatcher and checked against
 * _key. Matching snapshots are copied into the EntrustSource row models by ShowQuoteSnapshotInner.
 * Named template parts must exist before any key is applied, row heights follow the presenter's
 * size, and Dispose detaches everything the constructor attached.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote {
    public class QuaberixQuoteBondMatchEntrust : ComponentBase,IDisposable, IHandle<ThemeChangedMessage> {

        /// <summary>
        /// Makes the control look up its default style by its own type, so the template that holds
        /// MatchEntrustGrid, RowsPresenter and PART_VerticalScrollBar gets applied.
        /// </summary>
        static QuaberixQuoteBondMatchEntrust() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBondMatchEntrust), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBondMatchEntrust)));
        }

        /// <summary>
        /// The three adapter handlers attached here stay attached until Dispose removes them, so
        /// each instance should be disposed when it leaves the view.
        /// </summary>
        public QuaberixQuoteBondMatchEntrust()
        {
            EntrustSource = new ObservableCollection<BondMatchEntrustVM>();
            QuaberixContext.QuoteAdapter.OnPublished += OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected += OnServerConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += OnMarketInitialized;

        }

        /// <summary>
        /// Refreshes only when the initialized market has the same Mic as the current key; the
        /// refresh is posted at Background priority so it runs on the control's UI thread.
        /// </summary>
        private void OnMarketInitialized(object sender, ServerInfo server, MarketInfo market) {
            if(_key != null && _key.Mic == market?.Mic)
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(UpdateShowInDispatcher));
        }

        /// <summary>
        /// Any connection status triggers a refresh once a key is set; the status value itself is
        /// not examined.
        /// </summary>
        private void OnServerConnected(object sender, ServerInfo server, SessionStatus status) {
            if(_key != null)
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(UpdateShow));
        }

        public QuoteBoardViewManager ViewManager => _viewManager;

        public QUABERIX.Common.Models.QuoteCode StockCodeKey {
            get { return (QUABERIX.Common.Models.QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        private readonly QuoteBoardViewManager _viewManager = new QuoteBoardViewManager();
        /// <summary>
        /// 证券代码
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register("StockCodeKey", typeof(QUABERIX.Common.Models.QuoteCode), typeof(QuaberixQuoteBondMatchEntrust), new PropertyMetadata(null, delegate (DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // Changes made before the template content is ready are ignored here;
            // OnComponentContentInitialized applies the current StockCodeKey once the grid exists.
            QuaberixQuoteBondMatchEntrust control = d as QuaberixQuoteBondMatchEntrust;
            if(control == null || !control.IsComponentContentInitialized) return;
            control.UpdateKeyProperty(e.NewValue as QUABERIX.Common.Models.QuoteCode);
        }));
        public static readonly DependencyProperty EntrustSourceProperty = DependencyProperty.Register("EntrustSource", typeof(ObservableCollection<BondMatchEntrustVM>), typeof(QuaberixQuoteBondMatchEntrust));
        /// <summary>
        /// The placeholder text written for zero prices, missing depth levels and the time of
        /// halted or broken trading.
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty = DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteBondMatchEntrust), new PropertyMetadata("-"));
        /// <summary>
        /// Bid cells use ValueUpBrush, offer cells use ValueDownBrush, and NormalValueBrush is used
        /// for placeholder cells on either side.
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBondMatchEntrust), new UIPropertyMetadata(Brushes.Red));//涨的颜色
        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBondMatchEntrust), new UIPropertyMetadata(Brushes.Green));//跌的颜色
        public static readonly DependencyProperty NormalValueBrushProperty = DependencyProperty.Register("NormalValueBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBondMatchEntrust), new UIPropertyMetadata(Brushes.White));//正常的颜色

        public ObservableCollection<BondMatchEntrustVM> EntrustSource {
            get { return (ObservableCollection<BondMatchEntrustVM>)GetValue(EntrustSourceProperty); }
            set { SetValue(EntrustSourceProperty, value); }
        }

        public string NullDisplayString {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        public SolidColorBrush ValueUpBrush {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        public SolidColorBrush ValueDownBrush {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        public SolidColorBrush NormalValueBrush {
            get { return (SolidColorBrush)GetValue(NormalValueBrushProperty); }
            set { SetValue(NormalValueBrushProperty, value); }
        }

        /// <summary>
        /// Starting row height only; UpdateRows replaces it from the presenter's actual height.
        /// </summary>
        public static readonly DependencyProperty ItemRowHeightProperty =
            DependencyProperty.Register("ItemRowHeight", typeof(double), typeof(QuaberixQuoteBondMatchEntrust), new PropertyMetadata(24.0));

        public double ItemRowHeight {
            get { return (double)GetValue(ItemRowHeightProperty); }
            set { SetValue(ItemRowHeightProperty, value); }
        }

        /// <summary>
        /// Each of the three named parts is required, and a missing one throws before any key is
        /// applied. After the parts are found, the rows are sized once and any key set earlier is
        /// applied.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // 当主体部分加载时进入
            _grid = VisualTreeOper.FindFirstVisualChild<QUABERIX.Common.Controls.EvnoRioGrid>(this,"MatchEntrustGrid");
            if (_grid == null)
                throw new ArgumentNullException("MatchEntrustGrid", "找不到名称为MatchEntrustGrid的DataGrid控件");  // 检测控件
            _datagridRowsPresenter = VisualTreeOper.FindFirstVisualChild<DataGridRowsPresenter>(this, "RowsPresenter");
            if(_datagridRowsPresenter == null)
                throw new ArgumentNullException("RowsPresenter", "找不到名称为RowsPresenter的DataGridRowsPresenter控件");  // 检测控件
            _datagridRowsPresenter.SizeChanged += OnRowsPresenterSizeChanged;
            _datagridScroll = VisualTreeOper.FindFirstVisualChild<ScrollBar>(this, "PART_VerticalScrollBar");
            if (_datagridScroll == null)
                throw new ArgumentNullException("PART_VerticalScrollBar", "找不到名称为PART_VerticalScrollBar的控件");  // 检测控件
            // 在主体部分加载后，调用一次行的逻辑判断
            UpdateRows();
            if(StockCodeKey != null)
                UpdateKeyProperty(StockCodeKey);
        }


        private QUABERIX.Common.Models.QuoteCode _key;
        /// <summary>
        /// Bumped by each accepted key change so that a change still waiting on an unsubscribe can
        /// tell a newer change has started.
        /// </summary>
        private int _keyVersion;
        private QUABERIX.Common.Controls.EvnoRioGrid _grid;
        private ScrollBar _datagridScroll;
        private DataGridRowsPresenter _datagridRowsPresenter;

        /// <summary>
        /// Rejects a null key, a key missing either code, or the key already in use. Example: with
        /// _key = A, setting B takes version 2 and awaits the unsubscribe of A; setting C meanwhile
        /// takes version 3. When B resumes, 2 ≠ 3, so only C clears the rows and subscribes.
        /// Because this method is async void, failures are logged, not thrown.
        /// </summary>
        private async void UpdateKeyProperty(QUABERIX.Common.Models.QuoteCode key) {
            if(key == null || string.IsNullOrEmpty(key.ProdCode) || string.IsNullOrEmpty(key.MarketCode) || key.Equals(_key))
                return;
            var version = ++_keyVersion;
            try
            {
                if(_key != null) {
                    await QuoteUtil.UnSubscribeQuote(this, _key.ProdCode, _key.MarketCode);
                }
                // A later key change made during the await takes over; this one stops here.
                if(version != _keyVersion)
                    return;
                // Rows from the previous code are dropped before the new subscription starts, so
                // old prices are not shown under the new key.
                EntrustSource.Clear();
                // Stores a new QuoteCode built from the two codes, not the instance passed in.
                _key = new QUABERIX.Common.Models.QuoteCode(key.ProdCode, key.MarketCode);
                QuoteUtil.SubscribeQuote(this, _key.ProdCode, _key.MarketCode);
            }
            catch(Exception ex) {
                QuoteLogger.Logger.LogException(ex, OriginalMethod.ExceptionWhenSubscribeBondKey, HSLogLevel.Error);
            }
        }


        private void OnRowsPresenterSizeChanged(object sender, SizeChangedEventArgs e) {
            UpdateRows();
        }
        /// <summary>
        /// Every published snapshot is posted, and the filter runs later on the UI thread against
        /// the _key current at that moment. Snapshots for a code replaced in the meantime are
        /// therefore ignored.
        /// </summary>
        private void OnPublished(object sender, QuoteSnapshot snapshot) {
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(OnReceiveData));
            void OnReceiveData() {
                if(snapshot.ProdCode == _key?.ProdCode && snapshot.Mic == _key?.Mic) {
                    ShowQuoteSnapshotInner(snapshot);
                }
            }
        }

        /// <summary>
        /// Pulls the current snapshot for _key and renders it; a null snapshot leaves the rows as
        /// they are, and any failure is logged.
        /// </summary>
        private void UpdateShow() {
            try {
                var snapshot = QuaberixContext.QuoteAdapter.GetSnapshot(_key.ProdCode, _key.MarketCode);
                if(snapshot != null)
                    ShowQuoteSnapshotInner(snapshot);
            }
            catch(Exception ex) {//捕获异常，防止线程崩溃
                QuoteLogger.Logger.LogException(ex, OriginalMethod.ExceptionWhenUpdateShow, HSLogLevel.Error);
            }
        }

        /// <summary>
        /// Same pull-and-render as UpdateShow, used by the market-initialized path.
        /// </summary>
        private void UpdateShowInDispatcher() {
            try {
                var snapshot = QuaberixContext.QuoteAdapter.GetSnapshot(_key.ProdCode, _key.MarketCode);
                if(snapshot != null)
                    ShowQuoteSnapshotInner(snapshot);
            }
            catch(Exception ex) {//捕获异常，防止线程崩溃
                QuoteLogger.Logger.LogException(ex, OriginalMethod.ExceptionWhenUpdateShow, HSLogLevel.Error);
            }
        }
        /// <summary>
        /// The row count is the deeper of the two sides. Example: 3 bids and 5 offers give 5 rows,
        /// and rows 4–5 show placeholders on the bid side with NormalValueBrush. Surplus rows are
        /// removed from the end, missing rows are appended with labels 委托1, 委托2 …, and existing row
        /// models are reused.
        /// </summary>
        private void ShowQuoteSnapshotInner(QuoteSnapshot snapshot)
        {
            // Falls back to 3 decimal places when the snapshot carries no market information.
            var pricePrecision = snapshot.MarketInfo?.PricePrecision ?? 3;
            var recordCount = Math.Max(snapshot.BidInfos.Count, snapshot.OfferInfos.Count);
            while(EntrustSource.Count > recordCount) {
                EntrustSource.RemoveAt(EntrustSource.Count - 1);
            }
            for(var i = 0; i < recordCount; i++) {
                if(EntrustSource.Count <= i)
                    EntrustSource.Add(new BondMatchEntrustVM() { Index = string.Format("委托{0}", i + 1) });
                var vm = EntrustSource[i];
                if(snapshot.BidInfos.Count > i) {
                    var bidInfo = snapshot.BidInfos[i];
                    vm.BidPrice = bidInfo.Price == decimal.Zero ? NullDisplayString : QuoteUtil.ToString(bidInfo.Price, pricePrecision);
                    // The shown amount is Amount × 0.01 × SharesPerHand, e.g. Amount 500 with
                    // SharesPerHand 10 shows 50. A zero price blanks both the price and the
                    // amount.
                    vm.BidAmount = bidInfo.Price == decimal.Zero ? NullDisplayString : (bidInfo.Amount * 0.01 * (double)snapshot.SharesPerHand).ToString();
                    vm.BidPriceBrush = ValueUpBrush;
                }
                else {
                    vm.BidPrice = NullDisplayString;
                    vm.BidAmount = NullDisplayString;
                    vm.BidPriceBrush = NormalValueBrush;
                }
                if(snapshot.OfferInfos.Count > i) {
                    var offerInfo = snapshot.OfferInfos[i];
                    vm.OfferPrice = offerInfo.Price == decimal.Zero ? NullDisplayString : QuoteUtil.ToString(offerInfo.Price, pricePrecision);
                    vm.OfferAmount = offerInfo.Price == decimal.Zero ? NullDisplayString : (offerInfo.Amount * 0.01 * (double)snapshot.SharesPerHand).ToString();
                    vm.OfferPriceBrush = ValueDownBrush;
                }
                else {
                    vm.OfferPrice = NullDisplayString;
                    vm.OfferAmount = NullDisplayString;
                    vm.OfferPriceBrush = NormalValueBrush;
                }
                // Every row gets the same snapshot time, replaced by the placeholder while trading
                // is halted or in a break.
                vm.DateTime = snapshot.TradeStatus == TradeStatus.Halt||snapshot.TradeStatus == TradeStatus.Break ? NullDisplayString : snapshot.DataTime.ToString("yyyy/MM/dd HH:mm:ss");
            }
        }


        /// <summary>
        /// 更新行的方法，逻辑为自动调整行高，以实际的高度除以预设值，得到一个不为零商
        /// </summary>
        protected void UpdateRows()
        {
            if(_grid == null || _datagridRowsPresenter == null)
            {
                return;  // 空指针不执行
            }

            var actualRowCount = (int)(_datagridRowsPresenter.ActualHeight / SystemCommomStyle.QuoteBoardRowHeight);
            // A presenter shorter than one base row, including one not yet laid out, keeps the
            // previous height.
            if(actualRowCount <= 0)
            {
                return;  // 除数不能为零
            }

            ItemRowHeight = _datagridRowsPresenter.ActualHeight / actualRowCount;

        }

        #region IDisposable 成员

        /// <summary>
        /// Unsubscribes the current code and detaches the size handler, which is only attached once
        /// the template has been initialized. It then removes the three adapter handlers the
        /// constructor added.
        /// </summary>
        public void Dispose() {
            if(_key != null)
                QuoteUtil.UnSubscribeQuote(this, _key.ProdCode, _key.MarketCode);
            if(_datagridRowsPresenter != null) _datagridRowsPresenter.SizeChanged -= OnRowsPresenterSizeChanged;
            QuaberixContext.QuoteAdapter.OnPublished -= OnPublished;
            QuaberixContext.QuoteAdapter.OnConnected -= OnServerConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= OnMarketInitialized;
        }

        #endregion



        #region 行情主题切换
        /// <summary>
        /// A theme change resizes the rows and re-renders the current key. The cached snapshot is
        /// tried first, and only on a cache miss is the snapshot fetched with GetSnapshot on a
        /// thread-pool thread, keeping the fetch off the UI thread. Rendering resumes on the
        /// dispatcher, and a failed fetch is logged, leaving the rows unchanged.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null) {
            UpdateRows();
            if(_key != null) {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(UpdateShowasync));
                async void UpdateShowasync() {
                    var newsnapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(_key.ProdCode, _key.MarketCode);
                    try {
                        if(newsnapshot == null)
                            newsnapshot = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(_key.ProdCode, _key.MarketCode));
                    }
                    catch(Exception ex) {//捕获异常，防止线程崩溃
                        QuoteLogger.Logger.LogException(ex, OriginalMethod.ExceptionWhenQuoteSnapAsyn, HSLogLevel.Error);
                    }
                    if(newsnapshot != null)
                        ShowQuoteSnapshotInner(newsnapshot);
                }
            }
        }
        #endregion
    }
}
