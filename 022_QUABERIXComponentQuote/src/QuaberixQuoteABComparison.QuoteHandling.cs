/*
 * Drives the quote side of an A/B comparison grid, in which each ABComparisonItem row pairs an A
 * product with a B product. Snapshots published by the quote adapter are moved onto the UI thread
 * and matched to a row by market code. They are then written as formatted strings and rise/fall
 * states into either the A columns or the B columns, or blanked when trading has stopped. The same
 * partial class also turns grid selection and double-clicks into component events, and subscribes
 * or unsubscribes quotes on activation. It handles scroll-to-bottom and context-menu actions, and
 * Dispose detaches every handler the component wired up.
 */
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using HSUCF.Log;
using HSUCF.WPF.Core;
using System.Diagnostics;
using System.Windows.Controls.Primitives;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading.Tasks;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情A/B对比
    /// </summary>
    public partial class QuaberixQuoteABComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// Ignores events that only removed items, then builds the A and B quote codes of the newly
        /// selected row and raises QuoteABSelectedEvent through OnQuoteBoardSelected.
        /// </summary>
        private void _dg_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null || e.AddedItems.Count == 0)
            {
                return;
            }

            ABComparisonItem item = dg.SelectedItem as ABComparisonItem;
            if (item == null)
            {
                return;
            }

            QuoteCode qc1 = new QuoteCode() { ProdCode = item.AProdCode, MarketCode = item.AMarketCode };
            QuoteCode qc2 = new QuoteCode() { ProdCode = item.BProdCode, MarketCode = item.BMarketCode };
            QuaberixQuoteABArgs args = new QuaberixQuoteABArgs(qc1, qc2, QuoteABSelectedEvent);
            OnQuoteBoardSelected(args);

            // Only the A code is passed to the stock block window, which is refreshed against the
            // hosting window.
            StockBlockWindow.RefreshData(qc1, Window.GetWindow(this));
        }

        /// <summary>
        /// 准确判断滚动到底部
        /// </summary>
        private async void ScrollViewer_ScrollChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // 判断是否滚动到底部
            if (Math.Abs(scrollObj.Maximum - e.NewValue) <= 0.1)
            {
                // A bottom hit counts only within 0.1 of the maximum, so rounding in scroll
                // offsets still triggers it.
                if (EnableActiveAndDeactive) //激活状态下才加载后面的数据
                {
                    await LoadMoreData();
                }
            }
        }
        /// <summary>
        /// Covers the case where the user releases the mouse already at the bottom, when no value
        /// change fires to reach ScrollViewer_ScrollChanged.
        /// </summary>
        private async void _scroller1_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // 判断是否滚动到底部
            if (Math.Abs(scrollObj.Maximum - scrollObj.Value) <= 0.1)
            {
                if (EnableActiveAndDeactive) //激活状态下才加载后面的数据
                {
                    await LoadMoreData();
                }
            }
        }

        /// <summary>
        /// 滚动到指定行情
        /// </summary>
        public async void ScrollTo(QuoteCode quoteCode)
        {
            // Matches only on the A side; if nothing matches, the previous selection is kept and
            // that row is scrolled into view instead.
            ABComparisonItem find = ProductDetail.Where(p => p.AProdCode == quoteCode.ProdCode && p.AMarketCode == quoteCode.MarketCode).FirstOrDefault();
            // Setting SelectedItem raises SelectionChanged, so a successful match also fires the
            // selected event and refreshes the stock block window.
            if (find != null) dg.SelectedItem = find;
            if (dg.SelectedItem == null) return;
            // Scrolling is deferred through the dispatcher so the grid has processed the selection
            // change before ScrollIntoView runs.
            await Dispatcher.InvokeAsync(new Action(() => {
                dg.ScrollIntoView(dg.SelectedItem);
            }));
        }

        /// <summary>
        /// 加载更多数据
        /// </summary>
        private async Task LoadMoreData()
        {
            return;
        }
        /// <summary>
        /// Fills the A columns of a row from a snapshot; the A side uses the component-wide
        /// PricePrecision for both balance and price.
        /// </summary>
        internal void InitOverseaTreeItem(ABComparisonItem detail,QuoteSnapshot snapshot)
        {
            detail.ProdName = snapshot.Name;
            detail.ABalance = FormatBalence(snapshot.TotalBalance, PricePrecision);

            // Only the state differs between branches; the text is always two decimals plus a
            // percent sign, e.g. -1.234 becomes "-1.23%" with state Down and 0 becomes "0.00%"
            // with state Normal.
            if (snapshot.ChangePct > 0)
            {
                detail.AChangePct = $"{snapshot.ChangePct.ToString("0.00")}%";
                detail.AState = RiseDirection.Up;
            }
            else
            {
                if (snapshot.ChangePct < 0)
                {
                    detail.AState = RiseDirection.Down;
                }
                else //等于0
                {
                    detail.AState = RiseDirection.Normal;
                }
                detail.AChangePct = $"{snapshot.ChangePct.ToString("0.00")}%";
            }

            // Volume ratio is judged against 1: e.g. 1.5 is Up, 0.8 is Down and exactly 1 is
            // Normal.
            if (snapshot.VolRatio > 1)
            {
                detail.AVolRatioState = RiseDirection.Up;
            }
            else if (snapshot.VolRatio < 1)
            {
                detail.AVolRatioState = RiseDirection.Down;
            }
            else
            {
                detail.AVolRatioState = RiseDirection.Normal;
            }
            detail.AVolRatio = QuoteUtil.PriceToStr(snapshot.VolRatio, 2);
            detail.APrice = QuoteUtil.PriceToStr(snapshot.LastPrice,this.PricePrecision);
        }
        /// <summary>
        /// Fills the B columns; the price uses the market's own precision when MarketInfo is
        /// present, falling back to PricePrecision otherwise.
        /// </summary>
        internal void InitDomesticTreeItem(ABComparisonItem detail, QuoteSnapshot snapshot)
        {
            int precision = PricePrecision;

            if (null != snapshot.MarketInfo)
                precision = snapshot.MarketInfo.PricePrecision;

            // The balance is formatted with PricePrecision, not the market-specific precision
            // computed above.
            detail.BBalance = FormatBalence(snapshot.TotalBalance, PricePrecision);

            if (snapshot.ChangePct > 0)
            {
                detail.BChangePct = $"{snapshot.ChangePct.ToString("0.00")}%";
                detail.BState = RiseDirection.Up;
            }
            else
            {
                if (snapshot.ChangePct < 0)
                {
                    detail.BState = RiseDirection.Down;
                }
                else //等于0
                {
                    detail.BState = RiseDirection.Normal;
                }
                detail.BChangePct = $"{snapshot.ChangePct.ToString("0.00")}%";
            }

            if (snapshot.VolRatio > 1)
            {
                detail.BVolRatioState = RiseDirection.Up;
            }
            else if (snapshot.VolRatio < 1)
            {
                detail.BVolRatioState = RiseDirection.Down;
            }
            else
            {
                detail.BVolRatioState = RiseDirection.Normal;
            }
            detail.BVolRatio = QuoteUtil.PriceToStr(snapshot.VolRatio, 2);
            detail.BPrice = QuoteUtil.PriceToStr(snapshot.LastPrice, precision);
        }

        /// <summary>
        /// 金额格式化
        /// </summary>
        /// <param name="balance"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        private string FormatBalence(decimal balance, int precision)
        {
            // Thresholds are strict, so a value exactly on a boundary drops to the next branch:
            // 1,000,000,000,000 becomes "10000亿" and 10,000 becomes "10000" followed by the fixed
            // decimals.
            if (balance > 1000000000000)
            {
                return $"{balance / 100000000 / 10000}万亿";
            }
            else if (balance > 100000000)
            {
                // Decimal division keeps the exact quotient, e.g. 250,000,000 gives "2.5亿" and
                // 12,345 gives "1.2345万", with no rounding applied.
                return $"{balance / 100000000}亿";
            }
            else if (balance > 10000)
            {
                return $"{balance / 10000}万";
            }

            // Values of 10,000 or less, including negatives, are shown with fixed decimals, e.g.
            // 9999.5 at precision 2 gives "9999.50".
            string preciseBalance = "0";
            preciseBalance = balance.ToString("f" + precision);
            return preciseBalance;
        }

        /// <summary>
        /// Returns null for empty codes or when no row matches; inter-bank codes are searched on
        /// the B side and all others on the A side, returning the first matching row.
        /// </summary>
        private ABComparisonItem GetABComparisonItem(string prodCode, string marketCode, bool isInterBank)
        {
            if (string.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(marketCode)) return null;

            if (!isInterBank)
            {
                return ProductDetail.FirstOrDefault((detail) => { return detail.AProdCode == prodCode && detail.AMarketCode == marketCode; });
            }
            else
            {
                return ProductDetail.FirstOrDefault((detail) => { return detail.BProdCode == prodCode && detail.BMarketCode == marketCode; });
            }
        }

        #region 行情处理
        /// <summary>
        /// These two market codes are the only ones routed to the B columns; every other market is
        /// treated as the A side.
        /// </summary>
        private bool IsInterBankByMarket(string marketCode)
        {
            return marketCode == "BPEX" || marketCode == "BXAU";
        }

        /// <summary>
        /// Thin wrapper that writes a debug trace before delegating to GetSnapshotAsync.
        /// </summary>
        private async Task<QuoteSnapshot> GetSnapshot(string prodCode, string marketCode)
        {
            Debug.WriteLine($"api call getdomesticquote2 ({prodCode}：{marketCode})");
            return await GetSnapshotAsync(prodCode, marketCode);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // Only height changes alter how many rows fit, so width-only resizes skip UpdateRows.
            if (!sizeInfo.HeightChanged) return;
            UpdateRows();
        }

        /// <summary>
        /// Called from the adapter's publishing context; when the balance flag is set, incoming
        /// snapshots are dropped without touching the grid.
        /// </summary>
        private void QuoteAdapter_Published(object sender, QuoteSnapshot snapshot)
        {
            if (balance)
            {
                return;
            }

            // Grid items are bound to the UI, so the update is queued onto the dispatcher rather
            // than run on the publishing thread.
            this.Dispatcher.BeginInvoke(new Action(()=> {
                InternalRefreshData(snapshot);
            }));
        }

        internal void ReloadData()
        {
            Initialize();
        }

        /// <summary>
        /// Routes one snapshot to a row: null snapshots and snapshots with no matching row are
        /// ignored.
        /// </summary>
        internal void InternalRefreshData(QuoteSnapshot snapshot)
        {
            if (snapshot == null)
            {
                return;
            }

            bool isInterBank = IsInterBankByMarket(snapshot.MarketCode);
            ABComparisonItem detail = GetABComparisonItem(snapshot.ProdCode, snapshot.MarketCode, isInterBank);


            if (null == detail)
            {
                return;
            }

            // For ended, suspended or broken trading the whole row is blanked, both A and B sides
            // and the premium rate, not just the side this snapshot belongs to.
            if (snapshot.TradeStatus == TradeStatus.EndTrade ||
                snapshot.TradeStatus == TradeStatus.Suspend ||
                snapshot.TradeStatus == TradeStatus.Break)
            {
                // Only A-side snapshots carry the product name shown for the row.
                if (!isInterBank)
                {
                    detail.ProdName = snapshot.Name;
                }
                this._resetItem(detail, NullDisplayString);
                return;
            }

            //外盘
            if (!isInterBank)
            {
                // A-side snapshots stop here, so InitDomesticTreeItem only ever receives
                // inter-bank snapshots.
                InitOverseaTreeItem(detail, snapshot);
                return;
            }

            //内盘
            InitDomesticTreeItem(detail, snapshot);
        }

        #endregion

        /// <summary>
        /// Runs only when _checkValid accepts the event; it then raises the double-click event with
        /// the current code and mergeList, and records a behaviour entry keyed as
        /// ProdCode#MarketCode.
        /// </summary>
        private void _dg_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {          
            if (!_checkValid(e)) return;

            QuaberixQuoteComparisonArgs args = new QuaberixQuoteComparisonArgs(this.currentCode, this.mergeList, QUABERIX.Component.Quote.QuaberixQuoteABComparison.QuoteABDoubleClickEvent);
            OnQuoteBoardSelected(args);

            // 记录行为分析数据
            QUABERIX.Core.QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, QUABERIX.Common.Models.BehaviorOperationEnum.DoubleClick, new KeyValuePair<string, object>(HSUCF.BehaviorAnalysis.NameConstant.PluginKeyName, this.currentCode.ProdCode + "#" + this.currentCode.MarketCode));
        }

        #region 释放资源区域
        /// <summary>
        /// Detaches every handler wired by the component so the shared quote adapter, user context
        /// and child controls stop calling into it, then releases the search box and quote
        /// subscriptions.
        /// </summary>
        public void Dispose()
        {
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_Published;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;

            if (null != dg)
            {
                dg.SelectionChanged -= _dg_SelectionChanged;
                dg.PreviewKeyDown -= _dg_PreviewKeyDown;
                dg.PreviewKeyUp -= _dg_PreviewKeyUp; 
                dg.PreviewMouseWheel -= _dg_PreviewMouseWheel;
                dg.PreviewMouseDoubleClick -= _dg_PreviewMouseDoubleClick;
                dg.Sorting -= _mainGrid_Sorting;
            }

            if (null != rowsPresenter)
            {
                rowsPresenter.SizeChanged -= Grid_SizeChanged;
                rowsPresenter.PreviewMouseDown -= RowPresenter_PreviewMouseDown;
            }

            if (null != scrollObj)
            {
                scrollObj.ValueChanged -= this.ScrollViewer_ScrollChanged;
                scrollObj.PreviewMouseUp -= _scroller1_PreviewMouseUp;
            }

            if (null != m_scanStock)
            {
                m_scanStock.SelectionChanged -= onSearchSelectionChanged;
                m_scanStock.LostFocus -= _autoSearch_LostFocus;
                m_scanStock.Dispose();
            }

            // Both subscription lists are released unconditionally here, whereas deactivation only
            // releases non-empty lists.
            QuoteUtil.UnSubscribeQuote(this, startQuoteList);
            QuoteUtil.UnSubscribeQuote(this, startIndiQoteList);

            // Removing through a new delegate instance works because delegate equality compares
            // target and method.
            UserContext.IndividualManager.OnAddIndividualStock -= new IndividualStockChangedEventHandler(IndividualManager_OnAddIndividualStock);
            UserContext.IndividualManager.OnRemoveIndividualStock -= new IndividualStockChangedEventHandler(IndividualManager_OnRemoveIndividualStock);

            HotKeyManager.UnRegisterHotKey(this);
        }
        #endregion

        /// <summary>
        /// Reacts to theme change messages by reapplying the theme.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            UpdataTheme();
        }
        #region 基本业务区域

        /// <summary>
        /// Re-subscribes the saved quote lists on activation; paired with OnComponentDeactived, and
        /// both do nothing unless EnableActiveAndDeactive is set.
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            if (!EnableActiveAndDeactive) return;
            if (startQuoteList.Count > 0) QuoteUtil.SubscribeQuote(this, startQuoteList);
            if (startIndiQoteList.Count > 0) QuoteUtil.SubscribeQuote(this, startIndiQoteList);
        }

        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            if (!EnableActiveAndDeactive) return;
            if (startQuoteList.Count > 0) QuoteUtil.UnSubscribeQuote(this, startQuoteList);
            if (startIndiQoteList.Count > 0) QuoteUtil.UnSubscribeQuote(this, startIndiQoteList);
        }

        /// <summary>
        /// Shows the search box and tries to focus its text field at once.
        /// </summary>
        private void ShowAutoSearch()
        {
            if (null == m_scanStock) return;

            m_scanStock.Visibility = Visibility.Visible;

            // If the immediate Focus call fails, it is retried once at Background priority, after
            // the layout caused by making the box visible has run.
            if (null==m_scanStock.searchText || m_scanStock.searchText.Focus()) return;

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(()=> {
                m_scanStock.searchText.Focus();
            }));
        }

        #endregion

        /// <summary>
        /// Reloads by rerunning the full Initialize, the same path as ReloadData.
        /// </summary>
        private void OnReloadData()
        {
            Initialize();
        }

        /// <summary>
        /// 加入或取消自选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnApplyFreeGift(object sender, RoutedEventArgs e)
        {
            // Toggles the current code in the watch list: HasIndividual decides between add and
            // remove, and codes with an empty product or market are ignored.
            if (null != this.currentCode)
            {
                if (string.IsNullOrEmpty(currentCode.ProdCode) || string.IsNullOrEmpty(currentCode.MarketCode)) return;

                if (!this.HasIndividual)
                {
                    UserContext.IndividualManager.AddIndividualStock(this.currentCode.ProdCode, this.currentCode.MarketCode, "");
                    QUABERIX.Core.QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                        BehaviorOperationEnum.Menu, new KeyValuePair<string, object>(HSUCF.BehaviorAnalysis.NameConstant.ElementClickKey, "个股菜单-加入自选"), 
                        new KeyValuePair<string, object>(HSUCF.BehaviorAnalysis.NameConstant.PluginKeyName, this.currentCode?.ProdCode + "#" + this.currentCode?.MarketCode));
                }
                else
                {
                    UserContext.IndividualManager.RemoveIndividualStock(this.currentCode.ProdCode, this.currentCode.MarketCode, "");
                    QUABERIX.Core.QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                        BehaviorOperationEnum.Menu, new KeyValuePair<string, object>(HSUCF.BehaviorAnalysis.NameConstant.ElementClickKey, "个股菜单-取消自选"),
                        new KeyValuePair<string, object>(HSUCF.BehaviorAnalysis.NameConstant.PluginKeyName, this.currentCode?.ProdCode + "#" + this.currentCode?.MarketCode));
                }
            }

        }

        /// <summary>
        /// Shows a modal group dialog and adds the current code under the entered group name only
        /// if the dialog reports success.
        /// </summary>
        private void OnAddToGroup(object sender, RoutedEventArgs e)
        {
            AddIndividualGroup win = new AddIndividualGroup();
            win.Owner = Window.GetWindow(this);

            // ShowDialog blocks until the dialog closes, so IsSuccess and InputName are read after
            // the user has finished.
            win.ShowDialog();

            if (win.IsSuccess)
            {
                if (null != this.currentCode)
                {
                    UserContext.IndividualManager.AddIndividualStock(this.currentCode.ProdCode, this.currentCode.MarketCode, win.InputName);
                }
            }

            // The behaviour entry is recorded whether or not the dialog succeeded.
            QUABERIX.Core.QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                      BehaviorOperationEnum.Menu, new KeyValuePair<string, object>(HSUCF.BehaviorAnalysis.NameConstant.ElementClickKey, "个股菜单-加入分组"),
                      new KeyValuePair<string, object>(HSUCF.BehaviorAnalysis.NameConstant.PluginKeyName, this.currentCode?.ProdCode + "#" + this.currentCode?.MarketCode));
        }

        /// <summary>
        /// Records the export menu click, then shows a wait cursor for the duration of the try
        /// block and restores it in finally.
        /// </summary>
        private async void OnExportIndividual(object sender, RoutedEventArgs e)
        {
            // 记录行为分析数据
            QUABERIX.Core.QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.Menu, new KeyValuePair<string, object>(HSUCF.BehaviorAnalysis.NameConstant.ElementClickKey, "个股菜单-导出个股"
                
                ));
            this.Cursor = Cursors.Wait;
            try
            {
            }
            catch (Exception ex)
            {
                QUABERIX.Component.Quote.Common.QuoteLogger.Logger.LogException(ex);
            }
            finally
            {
                // Setting Cursor to null returns to the inherited cursor rather than forcing a
                // specific one.
                this.Cursor = null;
            }
        }

        /// <summary>
        /// 重置详情
        /// </summary>
        private void _resetItem(ABComparisonItem viQd, string def = null)
        {
            // Blanks every A and B text column plus the premium rate with the given placeholder,
            // NullDisplayString by default, and sets all four direction states to Normal so no
            // rise or fall colouring remains.
            if (null == def) def = NullDisplayString;
            viQd.ABalance = def;
            viQd.AChangePct = def;
            viQd.APrice = def;
            viQd.AVolRatio = def;
            viQd.BBalance = def;
            viQd.BChangePct = def;
            viQd.BPrice = def;
            viQd.BVolRatio = def;
            viQd.PremiumRate = def;
            viQd.AState = RiseDirection.Normal;
            viQd.BState = RiseDirection.Normal;
            viQd.AVolRatioState = RiseDirection.Normal;
            viQd.BVolRatioState = RiseDirection.Normal;
        }
    }
}
