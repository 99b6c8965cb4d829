/*
 * Shows the trade-by-trade ticks of one bond code as a grid of cells in a WPF control. Setting
 * StockCodeKey, a reconnect or a market initialization runs Reload. Reload subscribes to the code,
 * fetches a first page of ticks from QuaberixContext.QuoteAdapter on a background task and keeps
 * them oldest-first in tickList. Published snapshots of the same code become new ticks on the UI
 * thread: the code takes cumulative volume and turnover and subtracts the values from the previous
 * snapshot. The visible cells are a window of DataCount ticks ending moveIndex ticks before the
 * newest one. Keys and the mouse wheel move that window, GotoWhole fetches older pages as needed,
 * and Dispose detaches every handler the constructor and content initialization attach.
 */
using HSUCF.Log;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteBondTick : ComponentBase, IDisposable
    {
        /// <summary>
        /// Found by name in the template when the content is initialized; its selection index is
        /// the row within TickInfoSource, not within tickList.
        /// </summary>
        ListBox tickListBox;
        /// <summary>
        /// Item panel of the list box; its actual height decides how many rows fit.
        /// </summary>
        WrapPanel wrapPanel;

        /// <summary>
        /// Guards appends from UiDataSend and front inserts from
        /// PostRequestTickList_InsertToTickList on tickList.
        /// </summary>
        object SyncLock = new object();
        /// <summary>
        /// Every loaded tick of the current code, ordered oldest to newest; replaced by a new list
        /// on each code change and null until the first Reload.
        /// </summary>
        List<TickInfo> tickList;

        /// <summary>
        /// The code currently subscribed and loaded; Reload creates a fresh instance each time, so
        /// reference comparison can tell one load from the next.
        /// </summary>
        QuoteCode currentStockCodeKey;
        /// <summary>
        /// Incremented by each Reload(key) that passes its checks, so a call resumed after an await
        /// can see that a newer one started.
        /// </summary>
        int reloadVersion;
        /// <summary>
        /// How many ticks have been fetched from the server so far for the current code; used as
        /// the offset of the next older page.
        /// </summary>
        int lastEndIndex;
        /// <summary>
        /// Page size asked of the adapter per fetch.
        /// </summary>
        int m_dataCountPerQuote = 600;
        /// <summary>
        /// Decimal places used when formatting prices; refreshed from each matching published
        /// snapshot.
        /// </summary>
        int pricePrecision = 3;

        /// <summary>
        /// Previous snapshot of the current code; the next snapshot's cumulative totals are
        /// differenced against it to build a tick.
        /// </summary>
        QuoteSnapshot lastStockData;
        int m_actualAddTickCount;

        #region Dependency Property

        /// <summary>
        /// Null after a reload, which makes the first published snapshot only set the baseline.
        /// </summary>
        public QuoteSnapshot LastStockData
        {
            get { return lastStockData; }
            set { lastStockData = value; }
        }

        /// <summary>
        /// Number of cells the grid can show, computed as columns times rows in
        /// Local_CalculateColumnAndRow.
        /// </summary>
        public int DataCount
        {
            get { return m_actualAddTickCount; }
            set { m_actualAddTickCount = value; }
        }

        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register(
          "StockCodeKey",
          typeof(QuoteCode),
          typeof(QuaberixQuoteBondTick),
          new PropertyMetadata(null, OnStockCodeKeyChanged));

        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }
        /// <summary>
        /// Changes that arrive before the template is ready are ignored;
        /// OnComponentContentInitialized loads the code present at that time.
        /// </summary>
        private static void OnStockCodeKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteBondTick quaberixQuoteBondTick = d as QuaberixQuoteBondTick;
            if (quaberixQuoteBondTick != null && quaberixQuoteBondTick.IsComponentContentInitialized)
            {
                quaberixQuoteBondTick.Reload(e.NewValue as QuoteCode);
            }
        }

        public static readonly DependencyProperty TickTitleSourceProperty =
            DependencyProperty.Register("TickTitleSource", typeof(ObservableCollection<BondTickVM>), typeof(QuaberixQuoteBondTick));
        public ObservableCollection<BondTickVM> TickTitleSource
        {
            get { return (ObservableCollection<BondTickVM>)GetValue(TickTitleSourceProperty); }
            set { SetValue(TickTitleSourceProperty, value); }
        }

        public static readonly DependencyProperty TickInfoSourceProperty =
            DependencyProperty.Register("TickInfoSource", typeof(ObservableCollection<BondTickVM>), typeof(QuaberixQuoteBondTick));
        public ObservableCollection<BondTickVM> TickInfoSource
        {
            get { return (ObservableCollection<BondTickVM>)GetValue(TickInfoSourceProperty); }
            set { SetValue(TickInfoSourceProperty, value); }
        }

        /// <summary>
        /// Overwritten with the computed column count whenever the size is recalculated.
        /// </summary>
        public static readonly DependencyProperty ColumnCountProperty =
            DependencyProperty.Register("ColumnCount", typeof(int), typeof(QuaberixQuoteBondTick), new PropertyMetadata(2));

        public int ColumnCount
        {
            get { return (int)GetValue(ColumnCountProperty); }
            set { SetValue(ColumnCountProperty, value); }
        }

        public static readonly DependencyProperty RowCountProperty =
            DependencyProperty.Register("RowCount", typeof(int), typeof(QuaberixQuoteBondTick), new PropertyMetadata(2));

        public int RowCount
        {
            get { return (int)GetValue(RowCountProperty); }
            set { SetValue(RowCountProperty, value); }
        }

        public static readonly DependencyProperty ItemWidthProperty =
            DependencyProperty.Register("ItemWidth", typeof(double), typeof(QuaberixQuoteBondTick), new PropertyMetadata(200.0));

        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        public static readonly DependencyProperty ItemHeightProperty =
            DependencyProperty.Register("ItemHeight", typeof(double), typeof(QuaberixQuoteBondTick), new PropertyMetadata(26.0));

        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        /// <summary>
        /// Mirrors tickList.Count: set after each bulk load and incremented for each appended live
        /// tick.
        /// </summary>
        public static readonly DependencyProperty ActualDataCountProperty =
            DependencyProperty.Register("ActualDataCount", typeof(int), typeof(QuaberixQuoteBondTick), new PropertyMetadata(0));

        public int ActualDataCount
        {
            get { return (int)GetValue(ActualDataCountProperty); }
            set { SetValue(ActualDataCountProperty, value); }
        }

        public static readonly DependencyProperty ItemMouseOverBackgroundProperty =
        DependencyProperty.Register("ItemMouseOverBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteBondTick), new UIPropertyMetadata(Brushes.Red));

        public SolidColorBrush ItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty); }
            set { SetValue(ItemMouseOverBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemSelectedBackgroundProperty =
        DependencyProperty.Register("ItemSelectedBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteBondTick), new UIPropertyMetadata(Brushes.Red));

        public SolidColorBrush ItemSelectedBackground
        {
            get { return (SolidColorBrush)GetValue(ItemSelectedBackgroundProperty); }
            set { SetValue(ItemSelectedBackgroundProperty, value); }
        }

        public static readonly DependencyProperty TitleVisibilityProperty =
            DependencyProperty.Register("TitleVisibility", typeof(Visibility), typeof(QuaberixQuoteBondTick), new PropertyMetadata(Visibility.Visible));

        public Visibility TitleVisibility
        {
            get { return (Visibility)GetValue(TitleVisibilityProperty); }
            set { SetValue(TitleVisibilityProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(BondTickVM), typeof(QuaberixQuoteBondTick));
        public BondTickVM SelectedItem
        {
            get { return (BondTickVM)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Raised in place of the list box's MouseDoubleClick, bubbling from this control.
        /// </summary>
        public static readonly RoutedEvent ItemMouseDoubleClickedEvent =
            EventManager.RegisterRoutedEvent("ItemMouseDoubleClicked", RoutingStrategy.Bubble, typeof(MouseButtonEventHandler), typeof(QuaberixQuoteBondTick));
        public event MouseButtonEventHandler ItemMouseDoubleClicked
        {
            add { AddHandler(ItemMouseDoubleClickedEvent, value); }
            remove { RemoveHandler(ItemMouseDoubleClickedEvent, value); }
        }

        #endregion


        #region method

        static QuaberixQuoteBondTick()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBondTick), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBondTick)));
        }

        /// <summary>
        /// Each instance gets its own collections. The adapter events are attached before any
        /// template exists, and their handlers marshal to the UI thread through the Dispatcher.
        /// </summary>
        public QuaberixQuoteBondTick()
        {
            TickTitleSource = new ObservableCollection<BondTickVM>();
            TickInfoSource = new ObservableCollection<BondTickVM>();

            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
        }
        /// <summary>
        /// Resolves the template parts, sizes the grid and hooks list box input; throws if the
        /// template has no list box named TickListBox.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            tickListBox = VisualTreeOper.FindFirstVisualChild<ListBox>(this, "TickListBox");
            if (tickListBox == null)
            {
                throw new ArgumentNullException("TickListBox", "未找到TickListBox");
            }
            // Must be found before Local_CalculateColumnAndRow, which reads its height.
            wrapPanel = VisualTreeOper.GetVisualChild<WrapPanel>(tickListBox);
            Local_CalculateColumnAndRow();
            tickListBox.SizeChanged += tickListBox_SizeChanged;
            tickListBox.PreviewKeyDown += TickListBox_PreviewKeyDown;
            tickListBox.MouseDoubleClick += DelegateCommand;
            tickListBox.PreviewMouseWheel += TickListBox_PreviewMouseWheel;




            // A code set before initialization was skipped by OnStockCodeKeyChanged, so it is
            // loaded here.
            if (StockCodeKey != null)
            {
                Reload(StockCodeKey);
            }
        }

        /// <summary>
        /// Copies the fields the tick calculation needs into LastStockData, creating it on first
        /// use; a null snapshot leaves the baseline unchanged.
        /// </summary>
        private void Local_UiDataSend(QuoteSnapshot e)
        {
            if (e == null)
            {
                return;
            }

            if (this.LastStockData == null)
            {
                LastStockData = new QuoteSnapshot();
            }

            LastStockData.ProdCode = e.ProdCode;
            LastStockData.MarketCode = e.MarketCode;
            LastStockData.TotalAmount = e.TotalAmount;
            LastStockData.BusinessCount = e.BusinessCount;
            LastStockData.LastPrice = e.LastPrice;
            LastStockData.BuyPrice = e.BuyPrice;
            LastStockData.SellPrice = e.SellPrice;
            LastStockData.PreClose = e.PreClose;
            LastStockData.SharesPerHand = e.SharesPerHand;
            LastStockData.TimeStamp = e.TimeStamp;
            LastStockData.BusinessAmountAfterMarket = e.BusinessAmountAfterMarket;

            //总资金
            LastStockData.TotalBalance = e.TotalBalance;
        }

        /// <summary>
        /// Appends a live tick to tickList only when it is strictly later than the last stored
        /// tick, or the list is empty; equal or older times are dropped.
        /// </summary>
        private void UiDataSend(TickInfo e)
        {
            if (tickList != null)
            {
                if (tickList.Count == 0 || tickList.Last().Time < e.Time)
                {
                    lock (SyncLock)
                    {
                        //此时只是将数据添加进去，不添加到TickInfoSource里面，如果滚动到最后重新加载数据，会出
                        //现跳跃现像
                        tickList.Add(e);
                        ActualDataCount++;
                    }
                }
            }
        }

        #region 事件处理

        /// <summary>
        /// Reuses the list box's event args and retargets them to ItemMouseDoubleClickedEvent so
        /// handlers on this control see the double click.
        /// </summary>
        private void DelegateCommand(object sender, MouseButtonEventArgs e)
        {
            e.RoutedEvent = ItemMouseDoubleClickedEvent;
            RaiseEvent(e);
        }

        /// <summary>
        /// A positive delta means wheel away from the user and moves one tick older, anything else
        /// one tick newer; Navigate does nothing without a selection.
        /// </summary>
        private void TickListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                Navigate(Key.Up);
            }
            else
            {
                Navigate(Key.Down);
            }
        }

        /// <summary>
        /// Only acts while an item is selected; other keys fall through to the list box.
        /// </summary>
        private void TickListBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (SelectedItem == null)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Up:
                case Key.Down:
                case Key.PageUp:
                case Key.PageDown:
                    Navigate(e.Key);
                    // Marked handled so the list box does not also move its selection for the same
                    // key.
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on the adapter's thread; the reload is queued to the UI thread.
        /// </summary>
        private void QuoteAdapter_OnConnected(object sender, ServerInfo info, SessionStatus sessionStatus)
        {
            this.Dispatcher.BeginInvoke(new Action(ReloadAfterConnected), new object[] { });
        }

        /// <summary>
        /// Only a market matching the current code's Mic triggers a reload, which resubscribes and
        /// refetches the ticks.
        /// </summary>
        private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo info, MarketInfo marketInfo)
        {
            Dispatcher.BeginInvoke((System.Action)delegate
            {
                if (marketInfo.Mic == currentStockCodeKey?.Mic)
                {
                    Reload();
                }
            });
        }

        /// <summary>
        /// Snapshots for other codes are ignored. The tick itself is built on the UI thread, where
        /// LastStockData, tickList and TickInfoSource are touched.
        /// </summary>
        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot product)
        {
            if (product.Equals(currentStockCodeKey))
            {
                // The price precision comes from the market of the shown code's snapshot and falls
                // back to 3.
                pricePrecision = product?.MarketInfo?.PricePrecision ?? 3;
                Dispatcher.BeginInvoke((System.Action)delegate
                {
                    // With no baseline, during call auction or after the end of trading, the
                    // snapshot only becomes the new baseline and no tick is produced.
                    if (LastStockData == null || product.TradeStatus == TradeStatus.CollectBid || product.TradeStatus == TradeStatus.EndTrade)
                    {
                        Local_UiDataSend(product);
                        return; //完全可以不做处理，集合竞价时依据新的lastStock处理。
                    }
                    // Cumulative volume that did not grow means no trade happened since the
                    // baseline, and the baseline is left as it was.
                    if (product.TotalAmount <= LastStockData.TotalAmount) //没有更新
                    {
                        return;
                    }

                    decimal amount = product.TotalAmount - LastStockData.TotalAmount;
                    decimal balance = product.TotalBalance - LastStockData.TotalBalance;
                    int balanceResult;
                    // Turnover is rounded to a whole number through its F0 text; a value outside
                    // the int range fails to parse and leaves 0.
                    Int32.TryParse(balance.ToString("F0"), out balanceResult);
                    TickInfo tickInfo = new TickInfo()
                    {
                        DateTime = product.DataTime,
                        Time = product.TimeStamp,
                        Price = product.LastPrice,
                        Amount = amount,
                        Balance = balanceResult
                    };
                    UiDataSend(tickInfo);
                    // A moveIndex of 0 means the grid ends at the newest tick, so the new row is
                    // added at the end and the oldest row is dropped to keep DataCount cells.
                    if (moveIndex == 0)
                    {
                        int index = tickListBox.SelectedIndex;
                        TickInfoSource.Add(Local_TickInfo_To_BondTickInfo(tickInfo));
                        if (TickInfoSource.Count > DataCount)
                        {
                            TickInfoSource.RemoveAt(0);
                        }
                        // Restores the selected row index, so the selection keeps its position on
                        // screen while the rows shift beneath it.
                        tickListBox.SelectedIndex = index;
                    }
                    else
                    {
                        // While the view shows older ticks, the window keeps the same ticks
                        // because their distance from the newest one grows by one.
                        moveIndex++;
                    }
                    // Must run last: the differences above are computed against the previous
                    // baseline.
                    Local_UiDataSend(product);
                });
            }
        }

        private void tickListBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Local_CalculateColumnAndRow();
        }

        #endregion


        private void ReloadAfterConnected()
        {
            Reload();
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <remarks>
        /// 行情TICK导出功能的原始需求是可以修改存储位置等所以采用SaveFileDialog保存，如果对用户不修改存储位置，
        /// 可以采用FolderBrowserDialog当用户选择“是”时才选择存储位置，增加客最好像然程序没有任何操作难免会让客
        /// 户觉得系统出问题了，所以采用第一种方式
        /// </remarks>
        public async void Export()
        {
            try
            {
                // Asks for a target file first; the export is built from all of tickList, not only
                // the visible cells.
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.Filter = "excel files (.xls)|*.xls";
                sfd.FilterIndex = 1;
                sfd.RestoreDirectory = true;
                // Suggested file name is "TICK" followed by the product code.
                sfd.FileName = "TICK" + currentStockCodeKey.ProdCode;
                if (sfd.ShowDialog() == true)
                {
                    if (tickList == null)
                    {
                        return;
                    }
                    List<BondTickVM> tickListVM = new List<BondTickVM>();
                    foreach (TickInfo tickInfo in tickList)
                    {
                        tickListVM.Add(Local_TickInfo_To_BondTickInfo(tickInfo));
                    }

                    // Maps BondTickVM property names to the column headers written to the sheet.
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add(nameof(BondTickVM.Time), "Time");
                    dic.Add(nameof(BondTickVM.Price), "Price");
                    dic.Add(nameof(BondTickVM.Balance), "Bal");
                    NPOIHelper.ExportListToExcel<BondTickVM>(tickListVM, String.Empty,
                        sfd.FileName.ToString(), dic);
                }
                // Records the export action after the dialog closes, whether or not a file was
                // chosen, unless the tick list was null.
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior("quote_tick_export",
                    new KeyValuePair<string, object>[]
                    {
                        new KeyValuePair<string, object>("quote_tick_code", "bond"),
                        new KeyValuePair<string, object>("quote_tick_stockcode",
                        this.currentStockCodeKey?.ProdCode + "." + this.currentStockCodeKey?.Mic)
                    });
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "BondTick.Export");
            }
        }

        #region 加载数据
        /// <summary>
        /// Loads a new code only when it has both a market and a product code and differs from the
        /// current one; on success, at most 600 of its latest ticks are fetched and the last
        /// DataCount are shown.
        /// </summary>
        private async void Reload(QuoteCode key)
        {
            if (key != null && !string.IsNullOrEmpty(key.MarketCode) && !string.IsNullOrEmpty(key.ProdCode) && !key.Equals(currentStockCodeKey))
            {
                try
                {
                    // If another Reload(key) starts while the unsubscribe is awaited, this call's
                    // version no longer matches and it stops.
                    int version = ++reloadVersion;
                    if (currentStockCodeKey != null)
                    {
                        await QuoteUtil.UnSubscribeQuote(this, currentStockCodeKey.ProdCode, currentStockCodeKey.MarketCode);
                    }
                    // A later code change made during the await takes over; this one stops here.
                    if (version != reloadVersion)
                    {
                        return;
                    }
                    //初始化变量
                    tickList = new List<TickInfo>();
                    // Clearing the baseline makes the first snapshot of the new code only set the
                    // baseline.
                    LastStockData = null;
                    lastEndIndex = 0;
                    moveIndex = 0;

                    // A new instance is stored so that ReferenceEquals after the fetch fails if
                    // another reload replaced it meanwhile.
                    currentStockCodeKey = new QuoteCode(key.ProdCode, key.MarketCode);
                    QuoteUtil.SubscribeQuote(this, currentStockCodeKey.ProdCode, currentStockCodeKey.MarketCode);

                    // Key and offset are captured before the background task, so the task does not
                    // read fields the UI thread may change.
                    QuoteCode requestKey = currentStockCodeKey;
                    int requestOffset = lastEndIndex;
                    List<TickInfo> tickInfoList = await Task.Run(() =>
                    {
                        return GetTickInfo(requestKey, requestOffset, m_dataCountPerQuote);
                    });
                    if (!ReferenceEquals(requestKey, currentStockCodeKey))
                    {
                        return;
                    }
                    // Advances the server offset so the next fetch in GotoWhole asks for older
                    // ticks.
                    lastEndIndex += tickInfoList.Count;

                    #region 排序
                    //数据排序
                    PostRequestTickList_InsertToTickList(tickInfoList);
                    ActualDataCount = tickList.Count;
                    // Skip with a negative count skips nothing, so with fewer ticks than cells all
                    // of them are shown; e.g. 600 ticks and 60 cells shows ticks 540 to 599.
                    List<TickInfo> lastList = tickList.Skip(tickList.Count - DataCount).Take(DataCount).ToList();
                    TickInfoSource = new ObservableCollection<BondTickVM>(lastList.Select(a => Local_TickInfo_To_BondTickInfo(a)).ToList());
                    #endregion
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "BondTick.Reload");
                }
            }
        }
        /// <summary>
        /// Forces a full reload of the current code. StockCodeKey is first set to null and then
        /// back to the key, so the change callback fires even though the value is the same.
        /// Clearing currentStockCodeKey lets Reload(key) accept the same key again. Setting null
        /// itself calls Reload(null), which returns at once.
        /// </summary>
        public async void Reload()
        {
            //初始化变量
            if (currentStockCodeKey != null)
            {
                await QuoteUtil.UnSubscribeQuote(this, currentStockCodeKey.ProdCode, currentStockCodeKey.MarketCode);
                QuoteCode key = new QuoteCode(currentStockCodeKey.ProdCode, currentStockCodeKey.MarketCode);
                StockCodeKey = null;
                currentStockCodeKey = null;
                StockCodeKey = key;
            }
        }
        #endregion

        /// <summary>
        /// Number of ticks between the last visible cell and the newest tick; 0 means the grid
        /// follows live data.
        /// </summary>
        int moveIndex;

        /// <summary>
        /// 返回包含指定数据的存储List对象
        /// </summary>
        private List<TickInfo> GetTickInfo(QuoteCode key, int offset, int count)
        {
            // A null key yields an empty list; adapter failures are logged and also yield an empty
            // list, so callers treat both as no more data.
            if (key == null)
                return new List<TickInfo>();

            try
            {
                return QuaberixContext.QuoteAdapter.GetTick(key.ProdCode, key.MarketCode,
                    0, offset, SearchDirection.Forward, count).ToList();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "BondTick.GetTickInfo");
                return new List<TickInfo>();
            }
        }

        /// <summary>
        /// Moves the selection by one row or the window by one row or one page. It works only while
        /// the selected tick is still in tickList, and it uses the list box index for the row
        /// inside the visible window.
        /// </summary>
        private void Navigate(Key key)
        {
            if (SelectedItem == null)
            {
                return;
            }

            int nSelectedIndex = tickList.IndexOf(SelectedItem.Tick);
            int selectedIndex = tickListBox.SelectedIndex;
            if (nSelectedIndex >= 0 && nSelectedIndex < tickList.Count)
            {
                int count;
                switch (key)
                {
                    case Key.Up:
                        // At the top row, the window moves one tick older instead and keeps the
                        // selection on the same row.
                        if (selectedIndex <= 0)
                        {
                            //此时搜索会文本下一页
                            GotoWhole(moveIndex + 1, selectedIndex);
                        }
                        else
                        {
                            tickListBox.SelectedIndex = selectedIndex - 1;
                        }
                        break;
                    case Key.Down:
                        // The bottom row holding the newest tick is the end; at the bottom row of
                        // an older window, the window moves one tick newer.
                        if (selectedIndex == TickInfoSource.Count - 1 && nSelectedIndex == tickList.Count - 1)
                        {
                            break;
                        }
                        else if (selectedIndex < TickInfoSource.Count - 1)
                        {
                            tickListBox.SelectedIndex = selectedIndex + 1;
                        }
                        else if (selectedIndex == TickInfoSource.Count - 1 && moveIndex > 0)
                        {
                            //此时搜索会文本下一页
                            GotoWhole(moveIndex - 1, selectedIndex);
                        }
                        break;
                    case Key.PageUp:
                        // Moves a full page older with the first row selected; GotoWhole clamps or
                        // fetches if that goes past the oldest loaded tick.
                        GotoWhole(moveIndex + DataCount, 0);
                        break;
                    case Key.PageDown:
                        // A page newer, clamped at 0 so the window never passes the newest tick;
                        // the last row gets selected.
                        count = moveIndex - DataCount;
                        GotoWhole(count < 0 ? 0 : count, TickInfoSource.Count - 1);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The adapter keeps references to these handlers, so they are detached here; the
        /// unsubscribe call is not awaited.
        /// </summary>
        public void Dispose()
        {
            if (currentStockCodeKey != null)
            {
                QuoteUtil.UnSubscribeQuote(this, currentStockCodeKey.ProdCode, currentStockCodeKey.MarketCode);
            }
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;
            if (tickListBox != null)
            {
                tickListBox.SizeChanged -= tickListBox_SizeChanged;
                tickListBox.PreviewKeyDown -= TickListBox_PreviewKeyDown;
                tickListBox.MouseDoubleClick -= DelegateCommand;
                tickListBox.PreviewMouseWheel -= TickListBox_PreviewMouseWheel;
            }
        }

        /// <summary>
        /// Shows the window that ends offset ticks before the newest one and selects row
        /// selectedIndex in it. Older pages are fetched from the server when the window would reach
        /// the oldest loaded tick.
        /// </summary>
        private async void GotoWhole(int offset, int selectedIndex)
        {
            List<TickInfo> tickInfoList = null;
            // When all ticks fit in the grid or the offset is negative there is nothing to scroll;
            // the current row is only reselected.
            if (tickList.Count < DataCount || offset < 0)
            {
                if (selectedIndex >= 0)
                {
                    SelectedItem = TickInfoSource[selectedIndex];
                }
                return;
            }
            else
            {
                // A page-down row index can exceed a shorter window, so it is clamped to the last
                // row.
                if (selectedIndex >= TickInfoSource.Count)
                {
                    selectedIndex = TickInfoSource.Count - 1;
                }
                //向后移动
                if (tickList.Count <= DataCount + offset)
                {
                    // Reached when tickList.Count <= DataCount + offset. E.g. 600 ticks, 20 cells
                    // and offset 595: 600 <= 615, so the next 600 older ticks are requested from
                    // offset lastEndIndex.
                    tickInfoList = await Task.Run(() => GetTickInfo(currentStockCodeKey, lastEndIndex, m_dataCountPerQuote));
                    if (tickInfoList == null || tickInfoList.Count() == 0)
                    {
                        // With no older data, the window is pinned to the oldest DataCount ticks;
                        // e.g. 600 ticks and 20 cells gives offset 580. If that is already shown,
                        // nothing changes.
                        offset = tickList.Count - DataCount;
                        if (offset == moveIndex)
                        {
                            if (selectedIndex >= 0)
                            {
                                SelectedItem = TickInfoSource[selectedIndex];
                            }
                            return; //数据结束
                        }
                    }
                    else
                    {
                        //更新数据
                        lastEndIndex += tickInfoList.Count();
                        //数据排序
                        PostRequestTickList_InsertToTickList(tickInfoList);
                        ActualDataCount = tickList.Count;

                    }
                }
                // E.g. 1200 ticks, 20 cells and offset 595 skip 585 and show ticks 585 to 604.
                List<TickInfo> lastList = tickList.Skip(tickList.Count - DataCount - offset).Take(DataCount).ToList();
                TickInfoSource = new ObservableCollection<BondTickVM>(lastList.Select(a => Local_TickInfo_To_BondTickInfo(a)).ToList());
                // Stored only after the window is rebuilt, so live ticks keep counting from the
                // shown window.
                moveIndex = offset;
                if (selectedIndex >= 0)
                {
                    SelectedItem = TickInfoSource[selectedIndex];
                }
            }
        }

        /// <summary>
        /// 重新计算行列数
        /// </summary>
        private void Local_CalculateColumnAndRow()
        {
            // Columns are the whole number of 230-pixel widths that fit; e.g. a width of 700 gives
            // 3 columns. The header collection is rebuilt with one title entry per column.
            double columnCalculateValue = Math.Floor(ActualWidth / 230);
            ColumnCount = Convert.ToInt32(columnCalculateValue);
            TickTitleSource.Clear();
            for (int i = 0; i < ColumnCount; i++)
            {
                TickTitleSource.Add(new BondTickVM() { Time = "Time", Price = "Price", Amount = "Volume", Balance = "Bal" });
            }

            // Rows are the whole number of 26-pixel heights in the item panel; e.g. a height of
            // 520 gives 20 rows, so DataCount becomes 60.
            double rowCalculateValue = Math.Floor(wrapPanel.ActualHeight / 26);
            RowCount = Convert.ToInt32(rowCalculateValue);

            // DataCount changes here, so the window below is rebuilt with the new size.
            DataCount = Convert.ToInt32(columnCalculateValue * rowCalculateValue);
            ItemWidth = this.ActualWidth / columnCalculateValue;
            // Cells fill the width exactly. Their height is 0.1 below the exact share, so the rows
            // total a little under the panel height; e.g. 520 / 20 - 0.1 = 25.9.
            ItemHeight = wrapPanel.ActualHeight / rowCalculateValue - 0.1;

            // Rebuilds the visible window for the new cell count at the current moveIndex, once
            // ticks are loaded.
            if (tickList?.Count > 0)
            {
                List<TickInfo> lastList = tickList.Skip(tickList.Count - DataCount - moveIndex).Take(DataCount).ToList();
                TickInfoSource = new ObservableCollection<BondTickVM>(lastList.Select(a => Local_TickInfo_To_BondTickInfo(a)));
            }
        }


        /// <summary>
        /// Tick数据请求下来后是倒序的
        /// </summary>
        private void PostRequestTickList_InsertToTickList(List<TickInfo> items)
        {
            // Expects newest-first input and keeps only ticks strictly older than the current
            // first one. Each kept tick goes to the front, so the list stays oldest-first and
            // overlapping ticks are dropped. E.g. list [10:02, 10:03] and input [10:03, 10:01,
            // 10:00] give [10:00, 10:01, 10:02, 10:03].
            lock (SyncLock)
            {
                foreach (TickInfo item in items)
                {
                    if (tickList.Count == 0 || item.Time < tickList.FirstOrDefault().Time)
                    {
                        tickList.Insert(0, item);
                    }
                }
            }
        }
        #endregion

        #region exchange

        /// <summary>
        /// tickInfo
        /// </summary>
        private BondTickVM Local_TickInfo_To_BondTickInfo(TickInfo tickInfo)
        {
            // Builds display text for one cell: time as HH:mm:ss, price with the current
            // pricePrecision, volume divided by 10 and turnover in Chinese number units. Tick
            // keeps the source object, which Navigate looks up in tickList.
            return new BondTickVM
            {
                Time = tickInfo.DateTime.ToString("HH:mm:ss"),
                Price = QuoteUtil.ToString(tickInfo.Price, pricePrecision),
                Amount = (tickInfo.Amount / 10).ToString(),
                Balance = QuoteUtil.ConvertToChineseUnitNumber(tickInfo.Balance),
                Tick = tickInfo
            };
        }
        #endregion
    }
}
