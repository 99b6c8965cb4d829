/*
 * Shows the sectors that one quote code belongs to, each with its percentage change, and keeps
 * those changes live from pushed snapshots. Show opens the window once, and ShowAsync does the
 * loading. ShowAsync cancels any earlier load, unsubscribes the previous sectors, looks up the
 * market category and snapshot for the title, fetches the sector list off the UI thread, filters
 * it by display settings, fills the grid's bound collection and subscribes to the listed sectors.
 * Pushed snapshots, theme changes and row double-clicks then update or act on those rows, and
 * closing clears everything through ShowAsync(null).
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteStockBlockDialog.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixQuoteStockBlockDialog : HsWindow, IHandle<ThemeChangedMessage>
    {
        /// <summary>
        /// Raised on a row double-click with the clicked sector and the stock whose sectors are
        /// listed; handlers receive the grid as sender.
        /// </summary>
        public event StockBlockWindowDoubleClickEventHandler DoubleClickEvent;

        /// <summary>
        /// Stock whose sectors are listed; ShowAsync sets it, clears it when given null, and
        /// compares against it to detect a repeat of the same code.
        /// </summary>
        private QuoteCode stockCode;

        /// <summary>
        /// 是否打开过窗口
        /// </summary>
        internal bool IsOpened = false;

        /// <summary>
        /// Bound to dataGrid in the constructor; OnQuotePublished edits rows only inside a
        /// dispatcher callback.
        /// </summary>
        private ObservableCollection<BlockItem> blockInfos = new ObservableCollection<BlockItem>();

        /// <summary>
        /// 正在订阅的板块
        /// </summary>
        private List<QuoteCode> subscribingBlock = new List<QuoteCode>();

        /// <summary>
        /// Replaced on each ShowAsync call; the newest call's token is checked after each await so
        /// an older, slower call stops before touching the list.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();

        /// <summary>
        /// Wires theme messages, double-click, quote pushes and visibility once per instance; the
        /// push handler ignores snapshots while the window is closed or no stock is set.
        /// </summary>
        internal QuaberixQuoteStockBlockDialog()
        {
            InitializeComponent();

            UcfContext.EventAggregator.Subscribe(this);
            dataGrid.MouseDoubleClick += DataGrid_MouseDoubleClick;

            QuaberixContext.QuoteAdapter.OnPublished += OnQuotePublished;
            dataGrid.ItemsSource = blockInfos;


            IsVisibleChanged += QuaberixQuoteStockBlockDialog_IsVisibleChanged;
        }


        /// <summary>
        /// 快照推送回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="snapshot"></param>
        private void OnQuotePublished(object sender, QuoteSnapshot snapshot)
        {
            // Cheap check made before anything is queued on the dispatcher.
            if (!IsOpened || stockCode == null) return;

            var uiAction = new Action(() =>
            {
                if (this.blockInfos.Count <= 0) return;

                // Only the first row matching both sector code and market is updated; snapshots
                // for unrelated codes fall through here.
                var blockStock = this.blockInfos.FirstOrDefault(f => f.BlockCode == snapshot.ProdCode && f.MarketCode == snapshot.MarketCode);

                if (blockStock == null) return;



                // Example: ChangePct 1.234 gives "+1.23%" with the up brush, -0.5 gives "-0.50%"
                // (the sign comes from formatting) with the down brush, and 0 gives "-".
                var dec = snapshot.ChangePct;
                if (dec > 0)
                {
                    blockStock.Gains = "+" + snapshot.ChangePct.ToString("0.00") + "%";
                    blockStock.GainsForeground = SystemCommomStyle.TextUpBrush;
                }
                else if (dec < 0)
                {
                    blockStock.Gains = snapshot.ChangePct.ToString("0.00") + "%";
                    blockStock.GainsForeground = SystemCommomStyle.TextDownBrush;
                }
                else
                {
                    blockStock.Gains = "-";
                    blockStock.GainsForeground = SystemCommomStyle.TextNormalBrush;
                }
            });

            // Queued asynchronously at ContextIdle, below input and render priority, so bursts of
            // pushes yield to UI work.
            Dispatcher.BeginInvoke(uiAction, System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Requires a selected row that has a generated container and is a BlockItem; otherwise
            // the double-click does nothing.
            if (dataGrid.SelectedItem == null)
            {
                return;
            }
            var row = dataGrid.ItemContainerGenerator.ContainerFromItem(dataGrid.SelectedItem);
            if (row == null) return;


            if (!(row is FrameworkElement fe)) return;

            if (!(dataGrid.SelectedItem is BlockItem vm))
            {
                return;
            }

            // HqTypeCode is filled from the row's MarketCode, the reverse of the mapping in
            // BlockInfoToBlockItem.
            var blockInfo = new BlockInfo() { BlockCode = vm.BlockCode, BlockName = vm.BlockName, HqTypeCode = vm.MarketCode };
            // UserContext holds the chosen sector and the stock code to scroll to before
            // DoubleClickEvent fires.
            UserContext.BlockInfo = blockInfo;
            //设置目标股票代码
            UserContext.ScrollTarget = stockCode.ProdCode;

            DoubleClickEvent?.Invoke(sender, blockInfo, stockCode);
        }

        /// <summary>
        /// Abbreviation lookup is keyed by the sector's market code, falls back to the
        /// MarketANewThird entry, then to an empty string.
        /// </summary>
        private BlockItem BlockInfoToBlockItem(BlockInfo block)
        {
            BlockItem blockItem = new BlockItem();
            blockItem.BlockCode = block.BlockCode;
            blockItem.BlockName = block.BlockName;
            blockItem.MarketCode = block.HqTypeCode;


            if (BlockDisplayContext.DisplaySettings.BlockAbbrs.ContainsKey(block.HqTypeCode))
            {
                blockItem.Abbr = BlockDisplayContext.DisplaySettings.BlockAbbrs[block.HqTypeCode];
            }
            else if (BlockDisplayContext.DisplaySettings.BlockAbbrs.ContainsKey(HsMarketCode.MarketANewThird))
            {
                blockItem.Abbr = BlockDisplayContext.DisplaySettings.BlockAbbrs[HsMarketCode.MarketANewThird];
            }
            else
            {
                blockItem.Abbr = "";
            }


            var blockStock = QuaberixContext.QuoteAdapter.GetSnapshotByCache(block.BlockCode, block.HqTypeCode);
            // The sign is decided by Change while the text shows ChangePct; no cached snapshot
            // also yields "-". TryFindResource returns null for a missing key, so the brush may be
            // null.
            if (blockStock == null || blockStock.Change == 0)
            {
                blockItem.Gains = "-";
                blockItem.GainsForeground = Application.Current.TryFindResource("UpTextForeground") as SolidColorBrush;
            }
            else if (blockStock.Change > 0)
            {
                blockItem.Gains = "+" + blockStock.ChangePct.ToString("0.00") + "%"; ;
                blockItem.GainsForeground = Application.Current.TryFindResource("DownTextForeground") as SolidColorBrush;
            }
            else if (blockStock.Change < 0)
            {
                blockItem.Gains = blockStock.ChangePct.ToString("0.00") + "%";
                blockItem.GainsForeground = Application.Current.TryFindResource("SystemSubForeground") as SolidColorBrush;
            }

            return blockItem;
        }

        /// <summary>
        /// Recomputed on every load from the market category; only the title format depends on it.
        /// </summary>
        private bool IsBond = false;
        /// <summary>
        /// Steps run in a fixed order: cancel the old load, unsubscribe, then handle the null and
        /// same-code cases before any lookups.
        /// </summary>
        internal async Task ShowAsync(QuoteCode code)
        {
            // 取消之前的任务
            cts?.Cancel();
            cts?.Dispose();
            // 创建新的 CancellationTokenSource
            cts = new CancellationTokenSource();
            var token = cts.Token;

            // 退订之前的品种
            await QuoteUtil.UnSubscribeQuoteAsync(this, subscribingBlock.ToList());
            subscribingBlock.Clear();

            // 如果任务已经被取消，直接返回
            if (token.IsCancellationRequested) return;

            // The null path is what OnClosing uses to drop the rows and the current stock.
            if (code == null)
            {
                blockInfos.Clear();
                stockCode = null;
                return;
            }

            // Showing the same code again keeps the current list and subscriptions. The unsubscribe
            // above has already run, so the shown sectors are subscribed again here.
            if (stockCode != null && stockCode.ProdCode == code.ProdCode && stockCode.MarketCode == code.MarketCode)
            {
                subscribingBlock.AddRange(blockInfos.Select(b => new QuoteCode(b.BlockCode, b.MarketCode)));
                QuoteUtil.SubscribeQuote(this, subscribingBlock);
                return;
            }

            // The category also decides below whether the sector filter applies.
            var marType = await ComponentFieldsConfigOper.Instance.GetMarketCategory(code.ProdCode, code.MarketCode);
            if (token.IsCancellationRequested) return;
            if (marType == MarketCategoryType.Bond)
            {
                IsBond = true;
            }
            else
            {
                IsBond = false;

            }
            // Must be set before GetBlock runs, since GetBlock reads this field rather than taking
            // a parameter.
            stockCode = new QuoteCode() { ProdCode = code.ProdCode, MarketCode = code.MarketCode };

            var prodModel = await QueryModel(code.ProdCode, code.MarketCode);
            if (token.IsCancellationRequested) return;

            if (IsBond)
            {
                // Bond titles show ProdCode up to its first '.', e.g. "ABC.XY" gives "ABC";
                // without a snapshot the name falls back to ProdCode.
                Title = String.Format("{0}({1})-所属板块", prodModel?.Name ?? code.ProdCode, code.ProdCode.Split('.')[0]);
            }
            else
            {
                Title = String.Format("{0}({1})-所属板块", prodModel?.Name ?? code.ProdCode, prodModel?.DisplayProdCode ?? code.ProdCode);

            }


            try
            {
                // Runs the sector query on the thread pool; any exception from it or the filling
                // below is logged and the method ends.
                var block = await Task.Run(GetBlock);
                if (token.IsCancellationRequested) return;

                // Cleared only after the new query returns, so the old rows stay visible while it
                // runs.
                this.blockInfos.Clear();

                if (block == null || block.Count <= 0)
                {
                    return;
                }

                // A null filter shows every sector. A filter whose category list is empty or
                // contains this stock's category keeps only sectors whose HqTypeCode is in
                // BlockCodes. A filter for other categories also shows every sector.
                if (BlockDisplayContext.DisplaySettings.BlockFilter != null)
                {
                    if (BlockDisplayContext.DisplaySettings.BlockFilter.MarketCategoryList.Count == 0 || BlockDisplayContext.DisplaySettings.BlockFilter.MarketCategoryList.Contains(marType.Type))
                    {

                        foreach (var item in block)
                        {
                            if (BlockDisplayContext.DisplaySettings.BlockFilter.BlockCodes.Contains(item.HqTypeCode))
                            {
                                this.blockInfos.Add(BlockInfoToBlockItem(item));
                                subscribingBlock.Add(new QuoteCode(item.BlockCode, item.HqTypeCode));
                            }
                        }

                    }
                    else
                    {
                        foreach (var item in block)
                        {

                            this.blockInfos.Add(BlockInfoToBlockItem(item));
                            subscribingBlock.Add(new QuoteCode(item.BlockCode, item.HqTypeCode));
                        }
                    }
                }
                else
                {
                    foreach (var item in block)
                    {

                        this.blockInfos.Add(BlockInfoToBlockItem(item));
                        subscribingBlock.Add(new QuoteCode(item.BlockCode, item.HqTypeCode));
                    }
                }



                // Subscribes once, after the rows are built, so subscribingBlock matches the
                // listed rows exactly.
                QuoteUtil.SubscribeQuote(this, subscribingBlock);
            }
            catch (Exception e)
            {
                QuoteLogger.Logger.LogException(e, "StockInfoButtonBase GetBlock");
            }
        }

        /// <summary>
        /// Reads the shared stockCode field from a worker thread.
        /// </summary>
        private IList<BlockInfo> GetBlock()
        {
            return QuaberixContext.QuoteAdapter.GetStockBlock(stockCode);
        }

        /// <summary>
        /// Tries the snapshot cache first, then a direct query. A failure is logged and null is
        /// returned, and the caller then falls back to the raw code. There is no await, so the
        /// method completes synchronously.
        /// </summary>
        private async Task<QuoteSnapshot> QueryModel(string prodCode, string marketCode)
        {
            var model = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketCode);

            if (model == null)
            {
                try
                {
                    model = QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketCode, null, null);
                }
                catch (Exception e)
                {
                    QuoteLogger.Logger.LogException(e, "通过代码查找股票" + prodCode + " " + marketCode);
                }


            }
            return model;
        }

        /// <summary>
        /// Acts only while closed; calling it on an open window neither reloads nor shows it. The
        /// window appears only after the first load finishes.
        /// </summary>
        public async void Show(QuoteCode code, System.Windows.Window owner)
        {
            if (!IsOpened)
            {
                UcfContext.EventAggregator.Subscribe(this);
                //最初创建是，让父窗口作自父窗口
                this.Owner = owner;

                IsOpened = true;

                await ShowAsync(code);
                this.Show();
            }
        }

        private void QuaberixQuoteStockBlockDialog_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Each time the window becomes visible, focus is handed back to the owner.
            if ((bool)e.NewValue)
            {

                Owner?.Activate();

            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // ShowAsync(null) is started without awaiting it. Setting IsOpened to false right
            // after makes pending pushes return early.
            UcfContext.EventAggregator.Unsubscribe(this);

            ShowAsync(null);

            IsOpened = false;

            //回到父窗口
            Owner?.Activate();
        }




        /// <summary>
        /// On a theme change, gains are recomputed from the cache with the same rules as
        /// BlockInfoToBlockItem, so the brushes are fetched again from the current resources.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            //重绘涨跌
            foreach (var item in blockInfos)
            {
                var blockStock = QuaberixContext.QuoteAdapter.GetSnapshotByCache(item.BlockCode, item.MarketCode);

                if (blockStock == null || blockStock.Change == 0)
                {
                    item.Gains = "-";
                    item.GainsForeground = Application.Current.TryFindResource("UpTextForeground") as SolidColorBrush;
                }
                else if (blockStock.Change > 0)
                {
                    item.Gains = "+" + blockStock.ChangePct.ToString("0.00") + "%"; ;
                    item.GainsForeground = Application.Current.TryFindResource("DownTextForeground") as SolidColorBrush;
                }
                else if (blockStock.Change < 0)
                {
                    item.Gains = blockStock.ChangePct.ToString("0.00") + "%";
                    item.GainsForeground = Application.Current.TryFindResource("SystemSubForeground") as SolidColorBrush;
                }
            }
        }



    }
}
