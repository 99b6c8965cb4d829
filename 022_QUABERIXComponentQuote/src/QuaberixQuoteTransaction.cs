/*
 * Shows a live, scrollable list of level-2 tick-by-tick trades for one security. Setting
 * StockCodeKey, once the template content is ready, drops the old subscription, clears the cache,
 * subscribes to the new code and loads history on a background task. Pushed trades are then
 * handled on the main thread: each one is appended to the visible rows and to transCacheList.
 * transCacheList holds the trades in TradeIndex order. transCollection holds at most ShowItemNum
 * view-model rows, with indexOfShowList and indexOfLatestInLocal marking the cache indexes of its
 * top and bottom rows. Keyboard and wheel paging move that window and fetch older history when the
 * top is reached, and a pause button freezes the rows while pushes keep filling the cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// InitializeListBox looks both parts up by name, so the template must supply a ListBox named
    /// PART_ItemsControl and an HsButton named PART_transHisPause.
    /// </summary>
    [TemplatePart(Name = "PART_transHisPause", Type = typeof(HsButton))]
    [TemplatePart(Name = "PART_ItemsControl", Type = typeof(ItemsControl))]
    public class QuaberixQuoteTransaction : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Found in the template by InitializeListBox and given transCollection as its ItemsSource;
        /// null until then.
        /// </summary>
        private ListBox listBox;
        private HsButton btnTransHisStop;

        /// <summary>
        /// The rows on screen, ordered oldest at index 0 to newest at the end. Paging keeps its
        /// size at ShowItemNum by adding at one end and removing at the other, or by overwriting
        /// row values in MoveItem.
        /// </summary>
        private ObservableCollection<QuaberixQuoteTransactionVM> transCollection;

        /// <summary>
        /// Trades kept in ascending TradeIndex order, with zero-price trades left out. Pushes are
        /// appended at the tail and history is inserted at the front. Created in
        /// OnComponentContentInitialized, so it is null before the template content is ready.
        /// </summary>
        private List<TranscationInfo> transCacheList;

        /// <summary>
        /// 获取实时推送逐笔成交数据使用锁
        /// </summary>
        private object locker;

        /// <summary>
        /// 成交记录分析暂停标志
        /// </summary>
        private bool isTransHisPause = false;
        /// <summary>
        /// Identity of the current subscription; empty strings mean nothing is subscribed. Incoming
        /// snapshots are matched on StockCode and Mic, while MarketCode is used to subscribe and to
        /// fetch history.
        /// </summary>
        private string StockCode;
        private string MarketCode;
        private string Mic;
        /// <summary>
        /// 今日昨日基准价
        /// </summary>
        private decimal? PreClosePrice;

        /// <summary>
        /// 价格字符串格式
        /// </summary>
        private string priceFormatString;

        /// <summary>
        /// 列表显示数
        /// </summary>
        private int ShowItemNum = 10;

        /// <summary>
        /// GetPriceForeground and getDirectionForeground pick among the normal, up and down
        /// brushes; the defaults apply until a style or caller sets them.
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register(nameof(ValueNormalBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteTransaction),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(140, 164, 182))));
        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register(nameof(ValueUpBrush), typeof(Brush), typeof(QuaberixQuoteTransaction),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 0, 0))));
        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register(nameof(ValueDownBrush), typeof(Brush), typeof(QuaberixQuoteTransaction),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0, 230, 0))));
        public static readonly DependencyProperty NumTimeBrushProperty = DependencyProperty.Register(nameof(NumTimeBrush), typeof(SolidColorBrush), typeof(QuaberixQuoteTransaction),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(247, 255, 145))));
        public static readonly DependencyProperty ItemSelectedBackgroundProperty = DependencyProperty.Register(nameof(ItemSelectedBackground), typeof(SolidColorBrush), typeof(QuaberixQuoteTransaction),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(31,56,89))));
        public static readonly DependencyProperty ItemMouseOverBackgroundProperty = DependencyProperty.Register(nameof(ItemMouseOverBackground), typeof(SolidColorBrush), typeof(QuaberixQuoteTransaction),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(17, 36, 55))));
        /// <summary>
        /// When true, GetNewTransactionItem formats the amount with "###0", which drops the
        /// fraction and rounds, so 1234.6 shows as "1235".
        /// </summary>
        public static readonly DependencyProperty IsAmountForRoundingProperty = DependencyProperty.Register(nameof(IsAmountForRounding), typeof(bool), typeof(QuaberixQuoteTransaction),
            new PropertyMetadata(true));
        /// <summary>
        /// Every change is routed through OnStockCodeKeyPropertyChanged into ResetSubject.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register(nameof(StockCodeKey), typeof(QuoteCode), typeof(QuaberixQuoteTransaction),
            new PropertyMetadata(null, OnStockCodeKeyPropertyChanged));

        /// <summary>
        /// Offset passed to GetL2Transcation when fetching history. It is reset to 0 for each new
        /// subject, advanced by the raw size of every history batch and by each push that is
        /// cached.
        /// </summary>
        private int transIndex = 0;
        /// <summary>
        /// Cache index of the top visible row; together with indexOfLatestInLocal it has to move
        /// whenever rows are added to the front of transCacheList, or the window would point at the
        /// wrong trades.
        /// </summary>
        private int indexOfShowList = 0;
        /// <summary>
        /// Cache index of the bottom visible row; paging down stops once it reaches
        /// transCacheList.Count - 1.
        /// </summary>
        private int indexOfLatestInLocal = 0;
        /// <summary>
        /// Written only by countBackDown, which stores there the number of cached trades in the
        /// same second.
        /// </summary>
        private int indexOfLatestInHostory = 0;

        /// <summary>
        /// Each InitData call cancels the previous token, so a history load that finishes after the
        /// subject has changed does not touch the list.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();
        #endregion

        #region Public Properties
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        [Description("股票详情属性值上涨颜色")]
        public Brush ValueUpBrush
        {
            get { return (Brush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        [Description("股票详情属性值下跌颜色")]
        public Brush ValueDownBrush
        {
            get { return (Brush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        [Description("时间显示编号时前景色")]
        public SolidColorBrush NumTimeBrush
        {
            get { return (SolidColorBrush)GetValue(NumTimeBrushProperty); }
            set { SetValue(NumTimeBrushProperty, value); }
        }

        [Description("选中背景色")]
        public SolidColorBrush ItemSelectedBackground
        {
            get { return (SolidColorBrush)GetValue(ItemSelectedBackgroundProperty); }
            set { SetValue(ItemSelectedBackgroundProperty, value); }
        }
        [Description("鼠标移入背景色")]
        public SolidColorBrush ItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty); }
            set { SetValue(ItemMouseOverBackgroundProperty, value); }
        }
        public bool IsAmountForRounding
        {
            get { return (bool)GetValue(IsAmountForRoundingProperty); }
            set { SetValue(IsAmountForRoundingProperty, value); }
        }
        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }


        /// <summary>
        /// Callbacks are static, so the instance is recovered from d; a new value that is not a
        /// QuoteCode reaches ResetSubject as null and clears the subject.
        /// </summary>
        private static void OnStockCodeKeyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tempcomp = d as QuaberixQuoteTransaction;
            tempcomp?.ResetSubject(e.NewValue as QuoteCode);
        }

        /// <summary>
        /// Does nothing until the template content is initialized; OnComponentContentInitialized
        /// calls it again with StockCodeKey, so a value set earlier is applied then. forceFlag
        /// makes it resubscribe even when the code has not changed, which QuoteAdapter_OnConnected
        /// needs after a reconnect.
        /// </summary>
        private void ResetSubject(QuoteCode code,bool forceFlag=false)
        {
            if (!IsComponentContentInitialized)
            {
                return;
            }
            try
            {
                // A null code, or one missing ProdCode or MarketCode, unsubscribes the old code,
                // empties the cache and clears the identity fields, leaving the control with no
                // subject.
                if (null == code || string.IsNullOrEmpty(code.ProdCode) || string.IsNullOrEmpty(code.MarketCode))
                {
                    if (!string.IsNullOrWhiteSpace(StockCode) && !string.IsNullOrWhiteSpace(MarketCode))
                    {
                        L2TranscationUnSubscribe(StockCode, MarketCode);
                    }

                    lock (this.locker)
                    {
                        transCacheList.Clear();
                    }

                    StockCode = string.Empty;
                    MarketCode = string.Empty;
                    Mic = string.Empty;
                    return;
                }

                // Without force, setting the same ProdCode and MarketCode again is a no-op. For
                // example, re-assigning the current code keeps the existing list and subscription.
                if (false == forceFlag && code.ProdCode == StockCode && code.MarketCode == MarketCode)
                    return;

                if (!string.IsNullOrWhiteSpace(StockCode) && !string.IsNullOrWhiteSpace(MarketCode))
                {
                    L2TranscationUnSubscribe(StockCode, MarketCode);
                }

                // Taken under locker because the PageReSet continuation inserts into the same list
                // under that lock.
                lock (this.locker)
                {
                    transCacheList.Clear();
                }

                StockCode = code.ProdCode;
                MarketCode = code.MarketCode;
                Mic = code.Mic;

                // History for the new code must be fetched from offset 0, so the offset is reset
                // before subscribing and before InitData reads it.
                this.transIndex = 0;
                L2TranscationSubscribe(StockCode, MarketCode);

                // InitData is async void: it returns at its first await, and the rest runs later,
                // guarded by the cancellation token.
                InitData();
            }
            catch (Exception ex)
            {
                // Any failure while switching subjects is logged here and not rethrown, so a bad
                // code leaves the control as far as it got.
                QuoteLogger.Logger.LogException(ex, "逐笔成交订阅异常", HSLogLevel.Error);
            }


        }

        /// <summary>
        /// Returns true when the incoming trade is not newer than the last cached entry marked
        /// TradeIdentify; both callers then drop it. For example, last cached TradeIndex 500 and
        /// incoming 499 or 500 gives true. An empty or null cache gives false, and only
        /// TradeIdentify entries are compared, whatever kind the incoming trade is.
        /// </summary>
        private bool AddToTranscationCacheList(TranscationInfo transInfo)
        {
            bool Ret = false;

            if (transCacheList != null && transCacheList.Count > 0)
            {
                TranscationInfo Last = transCacheList.LastOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify);

                if (Last != null && Last.TradeIndex >= transInfo.TradeIndex)
                {
                    Ret = true;
                }
            }

            return Ret;
        }

        /// <summary>
        /// Adds one pushed trade to the visible rows. Zero-price trades and trades already covered
        /// by the cache are skipped, and then the trade is checked against the last displayed row
        /// of the same kind. BackPrice is the reference used to colour the price.
        /// </summary>
        private void UpdateTransactionInformation(TranscationInfo transInfo, decimal? BackPrice)
        {
            if (decimal.Zero == transInfo.Price)
                return;

            if (AddToTranscationCacheList(transInfo))
                return;

            QuaberixQuoteTransactionVM LstItem = null;
            if (transInfo.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)
            {
                LstItem = this.transCollection.LastOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify);
            }
            else
            {
                LstItem = this.transCollection.LastOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify);
            }

            // A trade whose TradeIndex is not above the newest row of its own kind already on
            // screen is ignored, so a repeated push does not add a second row.
            if (LstItem != null && LstItem.TradeIndex >= transInfo.TradeIndex)
            {
                return;
            }

            var transactionItem = GetNewTransactionItem(transInfo, BackPrice);

            // The insert index is always the current row count, so new trades go to the bottom of
            // the list.
            InsertNewestTransaction(transCollection.Count, transactionItem);
        }

        /// <summary>
        /// Appends to the cache only when the trade is strictly newer than the cache tail of any
        /// kind, and counts it into transIndex so later history fetches start past it.
        /// </summary>
        private void CacheTranscationInfo(TranscationInfo transInfo)
        {
            if (decimal.Zero == transInfo.Price)
                return;

            if (AddToTranscationCacheList(transInfo))
                return;

            if (transCacheList.Count == 0 || transCacheList.Last().TradeIndex < transInfo.TradeIndex)
            {
                transCacheList.Add(transInfo);
                transIndex++;
            }
        }

        /// <summary>
        /// Counts cached trades whose BusinessTime formats to the same HH:mm:ss as t. With no
        /// matching vmTemp it returns that count, or t when the count is 1; for example, three
        /// trades at 09:30:01 give "3". When vmTemp falls in the same second, a Time shorter than 8
        /// characters is read as a number and returned minus one unless the result is 1. A full
        /// time string returns the count. Time must then be numeric or Convert.ToInt32 throws.
        /// </summary>
        private string insertTransactionCount(string t, QuaberixQuoteTransactionVM vmTemp)
        {
            var vmTime = t;
            string ret = vmTime;

            if (transCacheList == null || transCacheList.Count == 0)
            {
                return vmTime;
            }

            int count = transCacheList.Where(c => c.BusinessTime.ToString("HH:mm:ss") == vmTime).Count();
            if (vmTemp != null)
            {
                if (vmTemp.TimeStamp.ToString("HH:mm:ss") == vmTime)
                {
                    if (vmTemp.Time.Length < 8)
                    {
                        int aa = Convert.ToInt32(vmTemp.Time) - 1;
                        if (aa != 1)
                        {
                            ret = aa.ToString();
                        }
                    }
                    else
                    {
                        ret = count.ToString();
                    }
                    return ret;
                }
            }

            if (1 != count)
            {
                ret = count.ToString();
            }

            return ret;
        }

        /// <summary>
        /// When vmTemp falls in the same second as t, a numeric Time is returned plus one and a
        /// full time string becomes "&gt;1"; otherwise t itself is returned. It also stores in
        /// indexOfLatestInHostory how many cached trades share that second.
        /// </summary>
        private string countBackDown(string t, QuaberixQuoteTransactionVM vmTemp)
        {
            var vmTime = t;
            string ret = vmTime;

            if (vmTemp != null)
            {
                if (vmTemp.TimeStamp.ToString("HH:mm:ss") == vmTime)
                {
                    if (vmTemp.Time.Length < 8)
                    {
                        ret = (Convert.ToInt32(vmTemp.Time) + 1).ToString();
                    }
                    else
                    {
                        ret = ">1";
                    }
                }
            }

            if (transCacheList != null)
            {
                indexOfLatestInHostory = transCacheList.Where(c => c.BusinessTime.ToString("HH:mm:ss") == vmTime).Count();
            }
            return ret;
        }

        /// <summary>
        /// Builds a display row from a trade. The price colour comes from the sign of price minus
        /// BackPrice; a null BackPrice gives a difference of 0 and the normal brush. For example,
        /// price 10.05 against 10.00 is +0.05 and uses ValueUpBrush. Tie trades get icon size 10
        /// and all others 14. Count is not set here.
        /// </summary>
        private QuaberixQuoteTransactionVM GetNewTransactionItem(TranscationInfo transInfo, decimal? BackPrice)
        {
            var vmPriceBrush = GetPriceForeground(transInfo.Price - (BackPrice ?? transInfo.Price));
            var vmTime = transInfo.BusinessTime;
            // priceFormatString is "F2" by default or "F" plus the market's price precision from
            // InitData, so 10.05 with precision 3 shows as "10.050".
            var vmPrice = transInfo.Price.ToString(this.priceFormatString);
            var vmAmount = IsAmountForRounding
                            ? transInfo.BusinessAmount.ToString("###0")
                            : transInfo.BusinessAmount.ToString();
            var vmAmountForeground = getDirectionForeground(transInfo.BusinessDirection);
            var vmIconPath = getTransactionDirectionString(transInfo.BusinessDirection);
            var fontSize = transInfo.BusinessDirection == DealDirection.Tie ? 10 : 14;
            var vmTimeForeground = this.ValueNormalBrush;


            QuaberixQuoteTransactionVM transactionItem = new QuaberixQuoteTransactionVM
            {
                TimeStamp = vmTime,
                Time = vmTime.ToString("HH:mm:ss"),
                TimeBrush = vmTimeForeground,
                Price = vmPrice,
                PriceBrush = vmPriceBrush,
                Amount = vmAmount,
                AmountBrush = vmAmountForeground,
                IconPath = vmIconPath,
                IconSize = fontSize,
                TradeIndex = transInfo.TradeIndex,
                TransIdentifyAM = transInfo.TransIdentifyAM,
            };

            return transactionItem;

        }
        #endregion
        #region Protected Method
        /// <summary>
        /// The order matters here: the list box and button must be found before ResetSubject runs,
        /// because InitData and the row builders use listBox and ShowItemNum. The cache must exist
        /// before ResetSubject clears it. ResetSubject is called here because changes to
        /// StockCodeKey before this point were ignored.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            InitializeListBox();
            this.transCacheList = new List<TranscationInfo>();
            ResetSubject(StockCodeKey);
        }
        #endregion
        #region Public Method
        //行情加载时主题改变
        public void Reload()
        {
            // Clearing first and then re-applying the same code gets past ResetSubject's
            // unchanged-code check, so the subscription and the history load are redone.
            var code = StockCodeKey;
            ResetSubject(null);
            ResetSubject(code);
        }

        /// <summary>
        /// 成交记录分析暂停与启动
        /// </summary>
        private void btnTransHisStop_Click(object sender, RoutedEventArgs e)
        {
            // While paused, pushes only grow the cache and the rows stay frozen. Resuming rebuilds
            // the window at the newest cached trades through RefreshListBox and does not keep the
            // paused scroll position. The icon key shows the action the next click will take.
            isTransHisPause = !isTransHisPause;
            if (isTransHisPause)
            {
                this.btnTransHisStop.IconResourceKey = "Quote_Detail_Start";
            }
            else
            {
                this.btnTransHisStop.IconResourceKey = "Quote_Detail_Stop";
            }

            if (!isTransHisPause)
            {
                RefreshListBox();
            }
        }
        #endregion
        #region Private Method
        private Brush GetPriceForeground(decimal value)
        {
            // Zero means the trade matched the reference price, a positive value means it traded
            // above it, and a negative value means below.
            if (value == 0)
            {
                return this.ValueNormalBrush;
            }
            else if (value > 0)
            {
                return ValueUpBrush;
            }
            else
            {
                return ValueDownBrush;
            }
        }

        private Brush getDirectionForeground(DealDirection direction)
        {
            // Sell trades use the down brush and buy trades the up brush; any other direction,
            // including Tie, uses the normal brush.
            if (direction == DealDirection.Sell)
            {
                return ValueDownBrush;
            }
            else if (direction == DealDirection.Buy)
            {
                return ValueUpBrush;
            }
            else
            {
                return this.ValueNormalBrush;
            }
        }
        /// <summary>
        /// 处理逐笔成交
        /// </summary>
        private void QuoteSnapshot_L2TranscationReceived(object sender, TranscationSnap snap)
        {
            // The adapter event can arrive off the UI thread, so all work is wrapped in an action
            // and queued to DelayTask.Main. Snapshots for another ProdCode or Mic are dropped,
            // which also covers late pushes for a previous subject.
            Action action = new Action(() =>
            {
                if (snap.ProdCode != this.StockCode || snap.Mic != this.Mic)
                {
                    return;
                }
                // Paused pushes are cached only if the cache already has entries and the trade is
                // newer than its tail. A zero-price trade is not stored but still advances
                // transIndex. With an empty cache, nothing is kept while paused.
                if (isTransHisPause)
                {
                    foreach (var item in snap.Transcations)
                    {
                        if (this.transCacheList != null && this.transCacheList.Count > 0)
                        {
                            TranscationInfo Last = this.transCacheList.Last();
                            if (Last.TradeIndex < item.TradeIndex)
                            {
                                if (decimal.Zero != item.Price)
                                {
                                    this.transCacheList.Add(item);
                                }

                                this.transIndex++;
                            }
                        }
                    }
                }
                else
                {
                    // Every trade in the batch is shown before any of them is cached. As a result,
                    // InsertNewestTransaction still sees the last visible row at the cache tail,
                    // or not in the cache at all, while the batch is being added.
                    snap.Transcations.ForEach(c => UpdateTransactionInformation(c, PreClosePrice));
                    snap.Transcations.ForEach(c => CacheTranscationInfo(c));
                }
            });
            //在主线程处理行情数据
            DelayTask.Main.QueueExcute(action);
        }
        /// <summary>
        /// 初始化ListBox
        /// </summary>
        private void InitializeListBox()
        {
            // If the template has no such list box, the method returns before hooking the button
            // and the adapter events, so no pushes are handled.
            listBox = VisualTreeOper.FindFirstVisualChild<ListBox>(this, "PART_ItemsControl");
            if (null == listBox) return;
            // Rows that fit the current height: an ActualHeight of 209 gives (209 - 4) / 20.47 =
            // 10.01, truncated to 10. Before layout, ActualHeight is 0 and the cast gives 0; the
            // SizeChanged handler recalculates the value later.
            ShowItemNum = (int)((listBox.ActualHeight - 4) / 20.47);

            listBox.ItemsSource = this.transCollection;
            listBox.PreviewKeyDown += ListBox_PreviewKeyDown;
            listBox.PreviewMouseWheel += ListBox_PreviewMouseWheel;

            btnTransHisStop = VisualTreeOper.FindFirstVisualChild<HsButton>(this, "PART_transHisPause");
            btnTransHisStop.Click += btnTransHisStop_Click;
            // All three adapter handlers are removed again in Dispose.
            QuaberixContext.QuoteAdapter.OnL2TranscationPublish += QuoteSnapshot_L2TranscationReceived;
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
        }

        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            // Marshalled to the dispatcher because the adapter may raise the event on another
            // thread; only a market whose Mic matches the current subject triggers a full Reload.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (marketInfo.Mic == this.Mic)
                {
                    Reload();
                }
            }));
        }
        /// <summary>
        /// 当连接后重新订阅主题
        /// </summary>
        private void QuoteAdapter_OnConnected(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            // Resubscribes with force after a connection, because the code is unchanged and
            // ResetSubject would otherwise skip it.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (StockCodeKey != null)
                {
                    ResetSubject(StockCodeKey,true);
                }
            }));

        }
        /// <summary>
        /// 处理滚动
        /// </summary>
        private void ListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel up moves the selection one row toward older trades and wheel down one row
            // toward newer trades. Handled stops the ListBox from scrolling on its own.
            if (e.Delta > 0)
            {
                ActionPageUp();

            }
            else
            {
                ActionPageDown();
            }
            e.Handled = true;
        }
        /// <summary>
        /// 处理键盘事件
        /// </summary>
        private void ListBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Arrow keys move one row and PageUp/PageDown move a whole window; any other key is
            // left to the ListBox.
            switch (e.Key)
            {
                case Key.Up:
                    ActionPageUp();
                    e.Handled = true;
                    break;
                case Key.Down:
                    ActionPageDown();
                    e.Handled = true;
                    break;
                case Key.PageUp:
                    HandlePageUp();
                    e.Handled = true;
                    break;
                case Key.PageDown:
                    HandlePageDown();
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Clamps the index into the cache instead of throwing: with 5 cached trades, index 7
        /// becomes 4 and index -2 becomes 0. An empty cache returns null.
        /// </summary>
        private TranscationInfo GetNewestTransactionItem(int index)
        {
            if (this.transCacheList.Count == 0)
            {
                return null;
            }
            if (index >= this.transCacheList.Count)
            {
                index = this.transCacheList.Count - 1;
            }
            if (index < 0)
            {
                index = 0;
            }
            return this.transCacheList[index];
        }

        /// <summary>
        /// With no selection, the first press only selects row 0. At row 0 it shifts the window up
        /// by one cached trade if there is one. If not, it fetches older history first, and the
        /// PageReSet continuation then shifts through UpdataOneUp.
        /// </summary>
        private void ActionPageUp()
        {
            if (listBox.SelectedIndex < 0)
            {
                listBox.SelectedIndex = 0;
                return;
            }

            if (listBox.SelectedIndex == 0)
            {
                if (this.indexOfShowList > 0)
                {
                    UpdataOneUp();
                }
                else
                {
                    PageReSet(false);
                }
                return;
            }
            listBox.SelectedIndex -= 1;
        }
        /// <summary>
        /// Shifts the window one trade toward older data. For example, with the top at cache index
        /// 20, cache[19] becomes the new row 0, both window indexes drop by one, and the bottom
        /// row's values are discarded. Row 0 is then selected.
        /// </summary>
        private void UpdataOneUp()
        {
            if (this.indexOfShowList <= 0)
            {
                return;
            }
            var transInfo = GetNewestTransactionItem(this.indexOfShowList - 1);
            this.indexOfShowList -= 1;
            this.indexOfLatestInLocal -= 1;
            var lastItem = transCollection.FirstOrDefault();
            var vmLatestItem = GetNewTransactionItem(transInfo, this.PreClosePrice);
            MoveItem(vmLatestItem, transCollection, true);
            listBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Slides the rows by overwriting their values, so no items are added or removed and the
        /// row count stays the same. Page-up copies each row's values down one row and writes the
        /// new item into row 0: rows A,B,C with new N become N,A,B. Page-down does the reverse and
        /// writes into the last row. The collection must hold at least one row.
        /// </summary>
        private void MoveItem(QuaberixQuoteTransactionVM itemTocopy, ObservableCollection<QuaberixQuoteTransactionVM> collection, bool isPageUp)
        {
            if (isPageUp)
            {
                for (int i = collection.Count - 1; i >= 1; i--)
                {
                    CopyItem(collection[i], collection[i - 1]);
                }

                CopyItem(collection[0], itemTocopy);
            }
            else
            {
                for (int i = 0; i < collection.Count - 1; i++)
                {
                    CopyItem(collection[i], collection[i + 1]);
                }

                CopyItem(collection[collection.Count - 1], itemTocopy);
            }
        }
        /// <summary>
        /// Copies every displayed value, including Count, so the target row takes on the source's
        /// complete appearance.
        /// </summary>
        private void CopyItem(QuaberixQuoteTransactionVM target, QuaberixQuoteTransactionVM source)
        {
            target.Amount = source.Amount;
            target.AmountBrush = source.AmountBrush;
            target.IconPath = source.IconPath;
            target.IconSize = source.IconSize;
            target.Price = source.Price;
            target.PriceBrush = source.PriceBrush;
            target.Time = source.Time;
            target.TimeBrush = source.TimeBrush;
            target.TimeStamp = source.TimeStamp;
            target.TradeIndex = source.TradeIndex;
            target.TransIdentifyAM = source.TransIdentifyAM;
            target.Count = source.Count;
        }
        /// <summary>
        /// 展示逐笔列表往下翻一页
        /// </summary>
        private void ActionPageDown()
        {
            // On the bottom row it shifts one newer trade in, unless the bottom already shows the
            // cache tail. For example, with bottom index 41 of 50 cached trades, cache[42] becomes
            // the last row and both indexes rise by one. Elsewhere it just moves the selection
            // down.
            if (listBox.SelectedIndex == this.transCollection.Count - 1)
            {
                TranscationInfo transInfo = new TranscationInfo();
                if (this.indexOfLatestInLocal >= this.transCacheList.Count - 1)
                {
                    return;
                }
                transInfo = GetNewestTransactionItem(this.indexOfLatestInLocal + 1);
                this.indexOfShowList += 1;
                this.indexOfLatestInLocal += 1;
                var firstItem = transCollection.LastOrDefault();
                var vmLatestItem = GetNewTransactionItem(transInfo, this.PreClosePrice);
                MoveItem(vmLatestItem, transCollection, false);
                listBox.SelectedIndex = this.transCollection.Count - 1;
            }
            else
            {
                listBox.SelectedIndex += 1;
            }
        }

        private void HandlePageUp()
        {
            new List<TranscationInfo>();
            // When fewer than a full page of older rows is cached, older history is fetched first.
            // For example, a top index of 8 with ShowItemNum 10 gives 8 - 10 <= 0, so
            // PageReSet(true) runs and pages afterwards.
            if (this.indexOfShowList - ShowItemNum <= 0)
            {
                PageReSet(true);
                return;
            }
            PageUp();
        }
        /// <summary>
        /// 展示逐笔列表往上翻一页
        /// </summary>
        private void PageUp()
        {
            // With the top at 25 and ShowItemNum 10, it takes cache[15..24] and moves both indexes
            // back by 10. Near the start it takes everything above the current top, sets the top
            // to 0 and sets the bottom index to ShowItemNum.
            var showList = new List<TranscationInfo>();
            if (this.indexOfShowList <= 0)
            {
                return;
            }
            if (this.indexOfShowList - ShowItemNum <= 0)
            {
                showList = this.transCacheList.Take(this.indexOfShowList).ToList();
                this.indexOfShowList = 0;
                this.indexOfLatestInLocal = ShowItemNum;
            }
            else
            {
                var skipNum = this.indexOfShowList - ShowItemNum;
                showList = this.transCacheList.Skip(skipNum).Take(ShowItemNum).ToList();
                this.indexOfShowList -= ShowItemNum;
                this.indexOfLatestInLocal -= ShowItemNum;
            }
            ReviseTransOrder(showList);
            listBox.SelectedIndex = 0;
        }
        private void HandlePageDown()
        {
            // With 100 cached trades, a bottom index of 85 and 10 rows, it takes cache[86..95] and
            // both indexes rise by 10. With a bottom index of 92, 92 + 10 >= 99, so it shows the
            // last 10 trades: the top becomes 90 and the bottom 99.
            int defaultShowNum = ShowItemNum;
            List<TranscationInfo> showList = new List<TranscationInfo>();
            var totalCount = this.transCacheList.Count;
            if (this.indexOfLatestInLocal >= totalCount - 1)
            {
                return;
            }
            if (this.indexOfLatestInLocal + defaultShowNum >= totalCount - 1)
            {
                showList = this.transCacheList.Skip(totalCount - defaultShowNum).Take(defaultShowNum).ToList();
                this.indexOfShowList = totalCount - defaultShowNum;
                this.indexOfLatestInLocal = totalCount - 1;
            }
            else
            {
                showList = this.transCacheList.Skip(this.indexOfLatestInLocal + 1).Take(defaultShowNum).ToList();
                this.indexOfShowList += defaultShowNum;
                this.indexOfLatestInLocal += defaultShowNum;
            }
            AppendTransList(showList);
            listBox.SelectedIndex = this.transCollection.Count - 1;
        }
        private List<TranscationInfo> GetTransHistory(QuoteCode code, int transIndex, int cnt)
        {
            var transInfoList = new List<TranscationInfo>();
            try
            {
                // Adapter errors are logged and produce an empty list, so callers see a failure
                // the same way as having no more history.
                transInfoList = QuaberixContext.QuoteAdapter.GetL2Transcation(code, transIndex, cnt).ToList();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "分时成交", HSLogLevel.Error);
            }
            return transInfoList;
        }
        /// <summary>
        /// 获取历史成交数据
        /// </summary>
        /// <returns></returns>
        private List<TranscationInfo> getTransHistory()
        {
            // Fetches batches of 200 starting at transIndex and places each batch's non-zero-price
            // trades in front of what was already fetched. It keeps going until at least
            // ShowItemNum trades are kept and the first and last span different BusinessTimes, or
            // until a batch comes back empty. transIndex advances by the raw batch size,
            // zero-price trades included. It runs on a thread-pool thread.
            var result = new List<TranscationInfo>();
            var res = new List<TranscationInfo>();
            do
            {
                //指定获取的分笔成交的个数,当返回实际获得的分笔成交数目
                res = GetTransHistory(new QuoteCode(StockCode, MarketCode), transIndex, 200);
                if (null == res || res.Count == 0)
                    break;
                result.InsertRange(0, res.Where(c => c.Price != decimal.Zero));
                transIndex += res.Count;
            } while (result.Count < ShowItemNum || result[0].BusinessTime == result[result.Count - 1].BusinessTime);

            return result;
        }
        private void AddDataBeforeInitListBox(List<TranscationInfo> transInfoList)
        {
            // Walks the history from its last entry to its first and inserts each kept trade at
            // the front, so the history's order is kept ahead of the cache. A trade is skipped if
            // it is not older than the first cached trade of its own kind. For example, with the
            // cache starting at 300, history 298..301 adds 298 and 299. With no cached trade of
            // that kind, the lifted comparison with null is false and the trade is kept.
            var addCount = 0;
            lock (this.locker)
            {
                for (int i = transInfoList.Count - 1; i >= 0; i--)
                {
                    TranscationInfo item = transInfoList[i];
                    if (this.transCacheList.Count != 0)
                    {
                        if (item.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)
                        {
                            if (item.TradeIndex >= this.transCacheList.FirstOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)?.TradeIndex)
                            {
                                continue;
                            }
                        }
                        else if (item.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify)
                        {
                            if (item.TradeIndex >= this.transCacheList.FirstOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify)?.TradeIndex)
                            {
                                continue;
                            }
                        }
                    }
                    this.transCacheList.Insert(0, item);
                    addCount++;
                }
                // Rows added at the front shift every existing cache index, so both window indexes
                // move by the same amount to keep pointing at the same trades.
                this.indexOfShowList += addCount;
                this.indexOfLatestInLocal += addCount;
            }
        }
        private void PageReSet(bool isPageUp)
        {
            // The history fetch runs on the thread pool. The continuation runs on the
            // synchronization context captured here, which is the UI thread when called from the
            // key and wheel handlers. It merges older trades into the front of the cache under
            // locker, using the same per-kind rule as AddDataBeforeInitListBox, and then completes
            // the page or single-row move. If nothing was added, PageUp or UpdataOneUp finds the
            // top at 0 and does nothing.
            Task.Factory.StartNew(() => getTransHistory(), CancellationToken.None,
                TaskCreationOptions.None, TaskScheduler.Default).ContinueWith(
                (task) =>
                {
                    var addCount = 0;
                    lock (this.locker)
                    {
                        if (null != task.Result && task.Result.Count > 0)
                        {
                            for (int i = task.Result.Count - 1; i >= 0; i--)
                            {
                                TranscationInfo item = task.Result[i];
                                if (item.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)
                                {
                                    if (item.TradeIndex >= this.transCacheList.FirstOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)?.TradeIndex)
                                    {
                                        continue;
                                    }
                                }
                                else if (item.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify)
                                {
                                    if (item.TradeIndex >= this.transCacheList.FirstOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify)?.TradeIndex)
                                    {
                                        continue;
                                    }
                                }
                                this.transCacheList.Insert(0, item);
                                addCount++;
                            }
                            this.indexOfShowList += addCount;
                            this.indexOfLatestInLocal += addCount;
                        }
                    }
                    if (isPageUp)
                    {
                        this.PageUp();
                    }
                    else
                    {
                        this.UpdataOneUp();
                    }
                }
                , CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext()
                );
        }
        /// <summary>
        /// 初始化成交ListBox数据
        /// </summary>
        private async void InitData()
        {
            // Cancels and replaces the previous load's token, so an older InitData still waiting
            // on its history returns without touching the list.
            this.cts?.Cancel();
            this.cts?.Dispose();
            this.cts = new CancellationTokenSource();
            var token = this.cts.Token;

            // The cached snapshot supplies the price that colours are measured against and the
            // price precision; if no snapshot exists, the previous values stay.
            var snap = QuaberixContext.QuoteAdapter.GetSnapshotByCache(StockCode, MarketCode);
            if (null != snap)
            {
                this.PreClosePrice = snap.ChangeBasePrice;
                this.priceFormatString = null == snap.MarketInfo ? "F2" : string.Format("F{0}", snap.MarketInfo.PricePrecision);
            }

            // History is fetched off the UI thread; the await resumes on the calling context, so
            // the code below can change the collection directly.
            var transInfoList = await Task.Run(() => getTranscationHistory());
            if (token.IsCancellationRequested)
            {
                return;
            }

            if (transInfoList == null || transInfoList.Count <= 0)
            {
                if (transCollection != null)
                {
                    transCollection.Clear();
                }
                return;
            }
            // The history is merged into the front of the cache, which may already hold pushes
            // that arrived after the subscription.
            AddDataBeforeInitListBox(transInfoList);

            if (this.transCacheList.Count == 0)
            {
                if (transCollection != null)
                {
                    transCollection.Clear();
                }
                return;
            }

            int transactionTotalCount = this.transCacheList.Count;
            // The window opens at the newest trades: with 25 cached and 10 rows, the top is 15,
            // the bottom is 24 and cache[15..24] is shown; with only 6 cached, the top is 0 and
            // all 6 are shown.
            this.indexOfShowList = transactionTotalCount < ShowItemNum
                                    ? 0
                                    : transactionTotalCount - ShowItemNum;

            this.indexOfLatestInLocal = transactionTotalCount - 1;
            var showLis = this.transCacheList.Skip(this.indexOfShowList).Take(ShowItemNum).ToList();
            if (null == showLis || 0 == showLis.Count)
            {
                if (transCollection != null)
                {
                    transCollection.Clear();
                }
                return;
            }
            this.TransformCollection(showLis);
        }
        /// <summary>
        /// 交易记录翻页
        /// </summary>
        /// <param name="showList"></param>
        private void ReviseTransOrder(List<TranscationInfo> showList)
        {
            var selectedItem = listBox.SelectedIndex;
            if (showList.Count == 0)
            {
                return;
            }
            // Reversed so the newest is inserted first; each insert at index 0 pushes it down. For
            // example, a full window X1..Xn with older trades a,b,c becomes a,b,c,X1..Xn-3, and
            // the newest rows drop off the bottom.
            showList.Reverse();

            for (int i = 0; i < showList.Count; i++)
            {
                if (i >= ShowItemNum)
                {
                    break;
                }
                if (showList[i].TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)
                {
                    transCollection.FirstOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify);
                }
                else
                {
                    transCollection.FirstOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify);
                }
                var vmTemp = GetNewTransactionItem(showList[i], this.PreClosePrice);
                SumFormerTransactions(0, vmTemp);
            }
            listBox.ItemsSource = transCollection;
        }

        /// <summary>
        /// 交易记录往后翻页
        /// </summary>
        /// <param name="showList"></param>
        private void AppendTransList(List<TranscationInfo> showList)
        {
            var selectedItem = listBox.SelectedIndex;
            if (showList.Count == 0)
            {
                return;
            }
            // Trades are added in order at the end and each removes the top row once the window is
            // full. For example, rows X1..X10 plus a,b become X3..X10,a,b.
            for (int i = 0; i < showList.Count; i++)
            {
                if (i >= ShowItemNum)
                {
                    break;
                }
                if (showList[i].TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)
                {
                    transCollection.LastOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify);
                }
                else
                {
                    transCollection.LastOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify);
                }
                var TransactionInfo = GetNewTransactionItem(showList[i], this.PreClosePrice);
                SumFormerTransactions(transCollection.Count, TransactionInfo);
            }
            listBox.ItemsSource = transCollection;
        }

        private void RefreshListBox()
        {
            // Rebuilds the window at the newest cached trades, using the same rule as InitData.
            // The pause button calls it on resume, and the size handler calls it after
            // recalculating ShowItemNum.
            if (this.transCacheList.Count == 0)
            {
                if (transCollection != null)
                {
                    transCollection.Clear();
                }
                return;
            }

            int transactionTotalCount = this.transCacheList.Count;
            this.indexOfShowList = transactionTotalCount < ShowItemNum
                                    ? 0
                                    : transactionTotalCount - ShowItemNum;

            this.indexOfLatestInLocal = transactionTotalCount - 1;
            var showLis = this.transCacheList.Skip(this.indexOfShowList).Take(ShowItemNum).ToList();
            if (null == showLis || 0 == showLis.Count)
            {
                if (transCollection != null)
                {
                    transCollection.Clear();
                }
                return;
            }
            this.TransformCollection(showLis);
        }
        /// <summary>
        /// 转换集合
        /// </summary>
        /// <param name="showList"></param>
        private void TransformCollection(List<TranscationInfo> showList)
        {
            if (transCollection != null)
            {
                transCollection.Clear();
            }
            var selectedItem = listBox.SelectedIndex;
            if (showList.Count == 0)
            {
                return;
            }
            // After reversal, inserting each trade at index 0 puts the list back in its original
            // order: [a,b,c] becomes [c,b,a], and inserting c, then b, then a gives rows a,b,c. At
            // most ShowItemNum rows are built.
            showList.Reverse();

            for (int i = 0; i < showList.Count; i++)
            {
                if (i >= ShowItemNum)
                {
                    break;
                }
                if (showList[i].TransIdentifyAM == TranscationIdentifyAM.TradeIdentify)
                {
                    transCollection.FirstOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.TradeIdentify);
                }
                else
                {
                    transCollection.FirstOrDefault(c => c.TransIdentifyAM == TranscationIdentifyAM.POSMTIdentify);
                }
                var vmTemp = GetNewTransactionItem(showList[i], this.PreClosePrice);

                SumFormerTransactions(0, vmTemp);
            }
            listBox.ItemsSource = transCollection;
        }
        private void ViewletQuoteTransaction_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The row count depends on the list height, so each resize recalculates it and jumps
            // back to the newest trades.
            if (listBox != null)
            {
                ShowItemNum = (int)((listBox.ActualHeight - 4) / 20.47);
                RefreshListBox();
            }
        }

        private void L2TranscationSubscribe(string prodCode, string marketCode)
        {
            // An empty code is ignored. Otherwise the subscription request is sent from a
            // thread-pool task and not awaited, so it may still be pending when ResetSubject goes
            // on to InitData.
            if (string.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(marketCode))
            {
                return;
            }

            Task.Factory.StartNew(() =>
            {
                QuaberixContext.QuoteAdapter.L2TranscationSubscribe(new QuoteCode(prodCode, marketCode), this, QUABERIX.Common.Models.SubscribeType.Add);
            }, CancellationToken.None,
            TaskCreationOptions.None, TaskScheduler.Default);
        }
        private void L2TranscationUnSubscribe(string prodCode, string marketCode)
        {
            if (string.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(marketCode))
            {
                return;
            }

            Task.Factory.StartNew(() =>
            {
                // Releasing a subscription is done by asking the adapter for the same code with
                // QUABERIX.Common.Models.SubscribeType.Cancel.
                QuaberixContext.QuoteAdapter.L2TranscationSubscribe(new QuoteCode(prodCode, marketCode), this, QUABERIX.Common.Models.SubscribeType.Cancel);
            }, CancellationToken.None,
            TaskCreationOptions.None, TaskScheduler.Default);
        }
        private void InsertNewestTransaction(int index, QuaberixQuoteTransactionVM vmObj)
        {
            // While the window is not full, the row is always added and both indexes advance. Once
            // the window is full, it slides only when the last visible row is the cache tail or is
            // not in the cache, meaning the user is at the newest trades. If the user has scrolled
            // back, the trade is only cached and no row is added.
            var count = this.transCacheList.Count;

            var TransactionInfotemp = FindIndexInTransactionCacheList(this.transCollection.LastOrDefault());
            if (transCollection.Count < ShowItemNum || transCollection.Count <= 1)
            {
                transCollection.Insert(index, vmObj);
                indexOfShowList += 1;
                indexOfLatestInLocal += 1;
            }
            else
            {
                if (TransactionInfotemp == count - 1 || TransactionInfotemp == -1)
                {
                    if (index == 0)
                    {
                        transCollection.RemoveAt(transCollection.Count - 1);
                        transCollection.Insert(index, vmObj);
                    }
                    else
                    {
                        transCollection.RemoveAt(0);
                        transCollection.Insert(transCollection.Count, vmObj);
                    }

                    indexOfShowList += 1;
                    indexOfLatestInLocal += 1;
                }
            }
        }

        private void SumFormerTransactions(int index, QuaberixQuoteTransactionVM vmObj)
        {
            // Same add-or-slide rule as InsertNewestTransaction, but it leaves the window indexes
            // alone because the paging callers set them. Index 0 drops the bottom row, and any
            // other index drops the top row and appends.
            if (transCollection.Count < ShowItemNum || transCollection.Count <= 1)
            {
                transCollection.Insert(index, vmObj);
            }
            else
            {
                if (index == 0)
                {
                    transCollection.RemoveAt(transCollection.Count - 1);
                    transCollection.Insert(index, vmObj);
                }
                else
                {
                    transCollection.RemoveAt(0);
                    transCollection.Insert(transCollection.Count, vmObj);
                }
            }
        }
        //具体的方向箭头str
        private string getTransactionDirectionString(DealDirection direction)
        {
            // Returns a resource key for the arrow icon; any direction other than buy or sell,
            // including Tie, gets "NoData".
            if (direction == DealDirection.Buy)
                return "Platte_FontIconRes_DirectionUP";
            else if (direction == DealDirection.Sell)
                return "Platte_FontIconRes_DirectionDown";
            else
                return "NoData";
        }

        private int FindIndexInTransactionCacheList(QuaberixQuoteTransactionVM transaction)
        {
            // Searches from the end by TradeIndex and returns -1 for a null row or a trade that is
            // not cached; InsertNewestTransaction treats -1 as being at the newest trades.
            if (transaction == null)
            {
                return -1;
            }

            return transCacheList.FindLastIndex(c => c.TradeIndex == transaction.TradeIndex);
        }

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            // Reload recreates the rows through GetNewTransactionItem, so they pick up the brush
            // values in effect after the theme change.
            Reload();
        }

        //主动销毁
        public void Dispose()
        {
            // Undoes everything the constructor and InitializeListBox hooked up, and releases the
            // live subscription for the current code.
            UcfContext.EventAggregator.Unsubscribe(this);

            if (!string.IsNullOrWhiteSpace(StockCode) && !string.IsNullOrWhiteSpace(MarketCode))
            {
                L2TranscationUnSubscribe(StockCode, MarketCode);
            }
            if (listBox != null)
            {
                listBox.PreviewKeyDown -= ListBox_PreviewKeyDown;
                listBox.PreviewMouseWheel -= ListBox_PreviewMouseWheel;
            }

            if (btnTransHisStop != null)
            {
                btnTransHisStop.Click -= btnTransHisStop_Click;
            }

            QuaberixContext.QuoteAdapter.OnL2TranscationPublish -= QuoteSnapshot_L2TranscationReceived;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            this.SizeChanged -= ViewletQuoteTransaction_SizeChanged;
            transCacheList?.Clear();
        }

        /// <summary>
        /// 获取行情历史记录
        /// </summary>
        private List<TranscationInfo> getTranscationHistory()
        {
            // Called from InitData on a thread-pool thread; it shares getTransHistory's use of the
            // transIndex offset.
            return getTransHistory();
        }
        #endregion

        #region 构造函数
        static QuaberixQuoteTransaction()
        {
            // Points the default style key at this type so the theme's style and template for it
            // are applied, and sets default background and border colours.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteTransaction), new FrameworkPropertyMetadata(typeof(QuaberixQuoteTransaction)));
            BackgroundProperty.OverrideMetadata(typeof(QuaberixQuoteTransaction), new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromRgb(35, 35, 37))));
            BorderBrushProperty.OverrideMetadata(typeof(QuaberixQuoteTransaction), new FrameworkPropertyMetadata(new SolidColorBrush(Color.FromRgb(52, 52, 54))));
        }

        /// <summary>
        /// Creates the row collection, the lock and the default format before anything else can use
        /// them. In design mode it stops before subscribing to the event aggregator and to
        /// SizeChanged, so the designer hooks neither.
        /// </summary>
        public QuaberixQuoteTransaction()
        {
            transCollection = new ObservableCollection<QuaberixQuoteTransactionVM>();
            locker = new object();
            priceFormatString = "F2";
            ShowItemNum = 10;
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            UcfContext.EventAggregator.Subscribe(this, null);
            this.SizeChanged += ViewletQuoteTransaction_SizeChanged;
        }
        #endregion
    }
}
