/*
 * Handles the lifetime, input and live-quote side of a grid whose rows each pair an A share with
 * its H share. Quote snapshots arrive through QuoteCallBack and are dropped while the grid is
 * scrolling. Otherwise they are marshalled to the dispatcher and matched to a row by product and
 * market code for the snapshot's market type. The row's A or H columns are then either cleared
 * (suspended, stopped or break status) or formatted with that side's price precision, which
 * HandlePrecesion reads from a snapshot only while its NeedGet flag is set. Subscriptions for
 * subscribedCodes and visibleCodes follow activation and deactivation, and Dispose detaches the
 * handlers and unsubscribes both lists.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 港股通AH股对比
    /// </summary>
    public partial class QuaberixQuoteAHComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region 生命周期
        /// <summary>
        /// 析构
        /// </summary>
        public void Dispose()
        {
            //行情回调
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteCallBack;
            // The adapter is reached through QuaberixContext, so without these removals its event
            // delegates would keep this control reachable and keep invoking its handlers after
            // disposal.
            QuaberixContext.QuoteAdapter.OnConnected -= OnServerConnected;

            // The grid and its template parts can be null here, so each group of unhooks is
            // guarded on its own reference.
            if (evnoRioGrid != null)
            {
                //重点品种滚动表格选择变化
                evnoRioGrid.SelectionChanged -= DataGrid_SelectionChanged;

                //重点品种滚动表格按下
                evnoRioGrid.PreviewKeyDown -= OnDataGridKeyDown;

                //重点品种键盘抬起
                evnoRioGrid.PreviewKeyUp -= OnDataGridKeyUp;

                //重点品种滚动表格鼠标滚轮
                evnoRioGrid.PreviewMouseWheel -= DataGrid_PreviewMouseWheel;

                //重点品种滚动表格排序
                evnoRioGrid.Sorting -= EvnoRioGrid_Sorting;

            }

            // rowsPresenter and verticalScrollBar are unhooked separately from the grid because
            // each reference is checked independently.
            if (rowsPresenter != null)
            {
                rowsPresenter.SizeChanged -= EvnoRioGrid_SizeChanged;
                rowsPresenter.PreviewMouseDown -= RowsPresenter_PreviewMouseDown;
            }

            if (verticalScrollBar != null)
            {
                verticalScrollBar.ValueChanged -= ScrollBar_ValueChanged;
                verticalScrollBar.PreviewMouseUp -= ScrollBar_PreviewMouseUp;
            }

            // autoSearch is both unhooked and disposed, so nothing may use it after Dispose.
            if (autoSearch != null)
            {
                autoSearch.SelectionChanged -= SearchBar_SelectionChanged;
                autoSearch.LostFocus -= SearchBar_LostFocus;
                autoSearch.Dispose();
            }

            //取消订阅行情
            QuoteUtil.UnSubscribeQuote(this, subscribedCodes);
            // Both code lists are unsubscribed without the Count checks that the activation
            // handlers apply.
            QuoteUtil.UnSubscribeQuote(this, visibleCodes);

            //重点品种增删改
            UserContext.IndividualManager.OnAddIndividualStock -= OnAddIndividualStock;
            // Stops reacting to individual-stock additions and removals made through the user
            // context.
            UserContext.IndividualManager.OnRemoveIndividualStock -= OnRemoveIndividualStock;
            //注销快捷键

            HotKeyManager.UnRegisterHotKey(this);
        }
        #endregion

        #region AH股的上下键翻页

        /// <summary>
        /// 是否是上下键
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool IsUpDown(Key key)
        {
            // Only arrow and page keys count; Home, End and other navigation keys return false.
            return key == Key.Up ||
                   key == Key.Down ||
                   key == Key.PageUp ||
                   key == Key.PageDown;
        }

        /// <summary>
        /// 行被选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A pure deselection carries no added items, so it raises no selection event and
            // leaves linked views as they were.
            if (e.AddedItems == null || e.AddedItems.Count == 0)
            {
                return;
            }

            // SelectedItem is read instead of AddedItems, so when several rows are added at once
            // the grid's current selection decides the pair.
            AHComparisonItem comparisonItem = evnoRioGrid.SelectedItem as AHComparisonItem;
            if (comparisonItem == null)
            {
                return;
            }

            // The row holds both sides, and each side becomes its own QuoteCode built from the
            // matching product and market code.
            QuoteCode quoteAH = new QuoteCode { ProdCode = comparisonItem.AProdCode, MarketCode = comparisonItem.AMarketCode };
            QuoteCode quoteH = new QuoteCode { ProdCode = comparisonItem.HProdCode, MarketCode = comparisonItem.HMarketCode };

            // Raised with the A code, the H code and QuoteAHSelectedEvent; the stock block window
            // below is refreshed for the A code only, within this control's window.
            QuaberixQuoteAHArgs arg = new QuaberixQuoteAHArgs(quoteAH, quoteH, QuoteAHSelectedEvent);
            OnQuoteBoardSelected(arg);
            StockBlockWindow.RefreshData(quoteAH, Window.GetWindow(this));
        }

        /// <summary>
        /// 滚动轴发生变化
        /// </summary>
        /// <returns></returns>
        private async void ScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The 100 ms wait lets the scroll settle before the viewport is recomputed; every
            // value change schedules its own delayed recompute, so a fast drag triggers several.
            await Task.Delay(100);
            AdjustViewportSizeAsync();
        }

        /// <summary>
        /// 滚动轴透起
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ScrollBar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the mouse also schedules a recompute, so the final resting position is
            // covered even if value changes stopped earlier.
            await Task.Delay(100);
            AdjustViewportSizeAsync();
        }

        /// <summary>
        /// 滚动到行
        /// </summary>
        /// <param name="quoteCode"></param>
        /// <returns></returns>
        public async void ScrollTo(QuoteCode quoteCode)
        {
            // Nothing happens without a grid or with a null code; the actual locating is handed to
            // LocateSelectedStockDelay.
            if (evnoRioGrid == null)
            {
                return;
            }
            if (quoteCode != null)
            {
                LocateSelectedStockDelay(quoteCode);
            }
        }
        #endregion

        #region 信资讯编辑绑定
        /// <summary>
        /// Every theme change message triggers a redraw of the grid items, whatever srcHandleID is.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            RedrawGridItems();
        }
        #endregion

        #region 控件事件

        /// <summary>
        /// 尺寸变化时刷新行
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // Only height changes recompute the viewport; resizes that change width alone return
            // early.
            if (!sizeInfo.HeightChanged)
            {
                return;
            }
            AdjustViewportSizeAsync();
        }

        /// <summary>
        /// 组件被激活
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            // When EnableActiveAndDeactive is false, activation leaves subscriptions untouched.
            if (!EnableActiveAndDeactive)
            {
                return;
            }

            //订阅行情
            if (subscribedCodes.Count > 0)
            {
                // Empty lists are skipped, so only codes actually gathered are resubscribed.
                QuoteUtil.SubscribeQuote(this, subscribedCodes);
            }
            if (visibleCodes.Count > 0)
            {
                QuoteUtil.SubscribeQuote(this, visibleCodes);
            }
        }

        /// <summary>
        /// 组件被反激活
        /// </summary>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            // Mirrors activation: with the flag off, deactivation keeps the subscriptions running.
            if (!EnableActiveAndDeactive)
            {
                return;
            }

            //取消订阅行情
            if (subscribedCodes.Count > 0)
            {
                QuoteUtil.UnSubscribeQuote(this, subscribedCodes);
            }
            if (visibleCodes.Count > 0)
            {
                QuoteUtil.UnSubscribeQuote(this, visibleCodes);
            }
        }

        /// <summary>
        /// 快捷键激活
        /// </summary>
        private void ActivateOnce()
        {
            if (autoSearch == null)
            {
                return;
            }

            autoSearch.Visibility = Visibility.Visible;
            // UIElement.Focus returns false when the element cannot take focus yet, for example
            // right after it became visible; the retry at Background priority runs after pending
            // layout and render work.
            if (autoSearch.searchText != null && !autoSearch.searchText.Focus())
            {
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                    new Action(() =>
                    {
                        autoSearch.searchText.Focus();
                    }));
            }
        }

        /// <summary>
        /// 重新加载品种
        /// </summary>
        internal void Reload()
        {
            // Reloading rebuilds the products through InitializeDataAsync, which is called here
            // without awaiting.
            InitializeDataAsync();
        }

        /// <summary>
        /// 刷新品种
        /// </summary>
        private void RefreshProducts()
        {
            // Refreshing follows the same path as Reload.
            InitializeDataAsync();
        }

        /// <summary>
        /// 加入或移出自选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IndividualButton_Click(object sender, RoutedEventArgs e)
        {
            if (selectedCode != null)
            {
                // A selected code lacking either its product or market code is ignored.
                if (string.IsNullOrEmpty(selectedCode.ProdCode) || string.IsNullOrEmpty(selectedCode.MarketCode))
                {
                    return;
                }

                // HasIndividual picks the direction: if the code is not held it is added,
                // otherwise removed; each branch records a CRUD behaviour entry whose second value
                // is the product code joined to the market code.
                if (!HasIndividual)
                {
                    UserContext.IndividualManager.AddIndividualStock(selectedCode.ProdCode, selectedCode.MarketCode, "");
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.CRUD, new KeyValuePair<string, object>[]
                    {
                        new KeyValuePair<string, object>("", ""),
                        new KeyValuePair<string, object>("", selectedCode?.ProdCode + "" + selectedCode?.MarketCode)
                    });
                    return;
                }

                UserContext.IndividualManager.RemoveIndividualStock(selectedCode.ProdCode, selectedCode.MarketCode, "");
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.CRUD, new KeyValuePair<string, object>[]
                {
                    new KeyValuePair<string, object>("", ""),
                    new KeyValuePair<string, object>("", selectedCode?.ProdCode + "" + selectedCode?.MarketCode)
                });
            }
        }
        #endregion

        #region 行情处理
        //行情回调
        private void QuoteCallBack(object sender, QuoteSnapshot snapshot)
        {
            // Snapshots arriving while isScrolling is set are discarded, not queued, so affected
            // rows keep old values until the next snapshot for that code.
            if (isScrolling)
            {
                return;
            }

            // Row properties are only touched inside the dispatcher callback, never on the thread
            // that raised the adapter event.
            _ = Dispatcher.BeginInvoke((Action)(() =>
            {
                QuoteCallBackAfter(snapshot);
            }));
        }


        /// <summary>
        /// 行情回调【重构】
        /// </summary>
        internal void QuoteCallBackAfter(QuoteSnapshot snapshot)
        {
            if (snapshot == null)
            {
                return;
            }

            // The market type decides which code pair of the rows is matched; snapshots from other
            // markets find no row and end here.
            AHComparisonItem item = GetItemByCodes(snapshot.ProdCode, snapshot.MarketCode, QuoteUtil.GetMarketType(snapshot));
            if (item == null)
            {
                return;
            }
            // Suspend, STOPT and Break all blank that side with NullDisplayString instead of
            // showing stale prices.
            if (snapshot.TradeStatus == TradeStatus.Suspend || snapshot.TradeStatus == TradeStatus.STOPT || snapshot.TradeStatus == TradeStatus.Break)
            {
                //清空数据
                if (QuoteUtil.GetMarketType(snapshot) == MarketType.HS)
                {
                    AHComparisonItem itemA = item as AHComparisonItem;
                    // The A side also refreshes the row name, since A_Clear does not set it and
                    // the name otherwise comes only from A_UpdateData.
                    itemA.ProdName = snapshot.Name;
                    // A-side clearing also blanks PremiumRate; H-side clearing leaves it.
                    A_Clear(itemA, NullDisplayString);
                }
                else if (QuoteUtil.GetMarketType(snapshot) == MarketType.HK)
                {
                    H_Clear(item, NullDisplayString);
                }
            }
            else
            {
                if (QuoteUtil.GetMarketType(snapshot) == MarketType.HS)
                {
                    // Precision is settled before formatting so A_UpdateData already uses it for
                    // the price and balance.
                    HandlePrecesion(quoteH: null, quoteA: snapshot);
                    A_UpdateData(item, snapshot);
                }
                else if (QuoteUtil.GetMarketType(snapshot) == MarketType.HK)
                {
                    // Same order for the H side, using HPricePrecision.
                    HandlePrecesion(quoteH: snapshot, quoteA: null);
                    H_UpdateData(item, snapshot);
                }
            }

        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void AH_Clear(AHComparisonItem item, string value = null)
        {
            // A null value falls back to NullDisplayString; both sides and the premium are blanked
            // and all four states reset to Normal.
            if (value == null)
            {
                value = this.NullDisplayString;
            }
            item.ABalance = value;
            item.AChangePct = value;
            item.APrice = value;
            item.AVolRatio = value;

            item.HBalance = value;
            item.HChangePct = value;
            item.HPrice = value;
            item.HVolRatio = value;

            item.PremiumRate = value;

            item.AState = RiseDirection.Normal;
            item.HState = RiseDirection.Normal;
            item.AVolRatioState = RiseDirection.Normal;
            item.HVolRatioState = RiseDirection.Normal;
        }
        /// <summary>
        /// 清空A股数据
        /// </summary>
        private void A_Clear(AHComparisonItem item, string value = null)
        {
            // Passing null gives the same placeholder the callback passes explicitly.
            if (value == null)
            {
                value = this.NullDisplayString;
            }

            //成交金额
            item.ABalance = value;

            //涨跌幅
            item.AChangePct = value;

            //最新价
            item.APrice = value;

            //量比
            item.AVolRatio = value;

            item.PremiumRate = value;

            item.AState = RiseDirection.Normal;
            item.AVolRatioState = RiseDirection.Normal;
        }

        /// <summary>
        /// 清空H股数据
        /// </summary>
        private void H_Clear(AHComparisonItem item, string value = null)
        {
            // Unlike A_Clear, PremiumRate is left as it was.
            if (value == null)
            {
                value = this.NullDisplayString;
            }

            // 成交金额
            item.HBalance = value;

            //涨跌幅
            item.HChangePct = value;

            //最新价
            item.HPrice = value;

            //量比
            item.HVolRatio = value;

            item.HState = RiseDirection.Normal;
            item.HVolRatioState = RiseDirection.Normal;
        }


        /// <summary>
        /// 更新A股行情
        /// </summary>
        /// <param name="item"></param>
        /// <param name="snapShot"></param>
        internal void A_UpdateData(AHComparisonItem item, QuoteSnapshot snapShot)
        {
            // Only A-side updates set the row name; H updates never change it.
            item.ProdName = snapShot.Name;

            // The balance is shortened with units; the price precision only affects amounts of
            // 10000 or less.
            item.ABalance = NumberToSimpleUnit(snapShot.TotalBalance, APricePrecision);

            // Only positive changes get a plus sign: 1.234 gives "+1.23%", -0.5 gives "-0.50%" and
            // zero gives "0.00%" with state Normal.
            if (snapShot.ChangePct > 0)
            {

                item.AChangePct = string.Format("+{0}%", snapShot.ChangePct.ToString("0.00"));
                item.AState = RiseDirection.Up;
            }
            else if (snapShot.ChangePct < 0)
            {
                item.AState = RiseDirection.Down;
                item.AChangePct = string.Format("{0}%", snapShot.ChangePct.ToString("0.00"));
            }
            else
            {
                item.AState = RiseDirection.Normal;
                item.AChangePct = string.Format("{0}%", snapShot.ChangePct.ToString("0.00"));
            }

            // The volume ratio is compared to 1: 1.35 is Up, 0.8 is Down and exactly 1 is Normal.
            if (snapShot.VolRatio > 1)
            {
                item.AVolRatioState = RiseDirection.Up;
            }
            else if (snapShot.VolRatio < 1)
            {
                item.AVolRatioState = RiseDirection.Down;
            }
            else
            {
                item.AVolRatioState = RiseDirection.Normal;
            }


            item.AVolRatio = QuoteUtil.PriceToStr(snapShot.VolRatio, 2);

            // A zero last price shows the placeholder instead of a formatted 0.
            item.APrice = snapShot.LastPrice == 0 ? this.NullDisplayString : QuoteUtil.PriceToStr(snapShot.LastPrice, APricePrecision);
        }

        /// <summary>
        /// 更新H股行情
        /// </summary>
        /// <param name="item"></param>
        /// <param name="snapShot"></param>
        internal void H_UpdateData(AHComparisonItem item, QuoteSnapshot snapShot)
        {
            // Mirrors A_UpdateData with HPricePrecision and the H fields, leaving the row name
            // alone.
            item.HBalance = NumberToSimpleUnit(snapShot.TotalBalance, HPricePrecision);

            if (snapShot.ChangePct > 0)
            {
                item.HChangePct = string.Format("+{0}%", snapShot.ChangePct.ToString("0.00"));
                item.HState = RiseDirection.Up;
            }
            else if (snapShot.ChangePct < 0)
            {
                item.HState = RiseDirection.Down;
                item.HChangePct = string.Format("{0}%", snapShot.ChangePct.ToString("0.00"));
            }
            else
            {
                item.HState = RiseDirection.Normal;
                item.HChangePct = string.Format("{0}%", snapShot.ChangePct.ToString("0.00"));
            }

            // Same threshold of 1 as the A side for the H volume-ratio state.
            if (snapShot.VolRatio > 1)
            {
                item.HVolRatioState = RiseDirection.Up;
            }
            else if (snapShot.VolRatio < 1)
            {
                item.HVolRatioState = RiseDirection.Down;
            }
            else
            {
                item.HVolRatioState = RiseDirection.Normal;
            }


            item.HVolRatio = QuoteUtil.PriceToStr(snapShot.VolRatio, 2);

            // A zero H last price also shows the placeholder.
            item.HPrice = snapShot.LastPrice == 0 ? this.NullDisplayString : QuoteUtil.PriceToStr(snapShot.LastPrice, HPricePrecision);
        }


        /// <summary>
        /// 处理精度
        /// </summary>
        /// <param name="quoteH"></param>
        /// <param name="quoteA"></param>
        private void HandlePrecesion(QuoteSnapshot quoteH, QuoteSnapshot quoteA)
        {

            // A snapshot without MarketInfo leaves the flag set, so the next one retries;
            // QuoteDataPrecision takes the market's PricePrecision and None stores -1, which
            // NumberToSimpleUnit treats as no fixed decimals.
            if (quoteA != null && NeedGetAPricePrecision && quoteA.MarketInfo != null)
            {
                switch (PrecisionMode)
                {
                    case PrecisionMode.QuoteDataPrecision:
                        APricePrecision = quoteA.MarketInfo.PricePrecision;
                        break;
                    case PrecisionMode.None:
                        APricePrecision = -1;
                        break;
                }

                // The flag is cleared whichever mode applied, so under any other mode the existing
                // APricePrecision stays.
                NeedGetAPricePrecision = false;
            }

            // Same one-time lookup for the H side, driven by NeedGetHPricePrecision.
            if (quoteH != null && NeedGetHPricePrecision && quoteH.MarketInfo != null)
            {
                switch (PrecisionMode)
                {
                    case PrecisionMode.QuoteDataPrecision:

                        if (quoteH.MarketInfo != null)
                        {
                            HPricePrecision = quoteH.MarketInfo.PricePrecision;
                        }
                        break;
                    case PrecisionMode.None:
                        HPricePrecision = -1;
                        break;
                }

                // Once cleared, later H snapshots reuse the stored precision until the flag is set
                // again.
                NeedGetHPricePrecision = false;
            }

        }
        #endregion

        #region 工具方法刷新Item信息
        /// <summary>
        /// 转换金融行情大数值展现格式-万
        /// </summary>
        /// <param name="_totalNumber"></param>
        /// <param name="_pricePrecision"></param>
        private string NumberToSimpleUnit(decimal _totalNumber, int _pricePrecision)
        {
            // Thresholds are strict and quotients are not rounded: 2500000000 gives "25亿",
            // 123456789 gives "1.23456789亿", and exactly 100000000 falls through to "10000万".
            if (_totalNumber > 1000000000000m)
            {
                // Dividing by 100000000 and then 10000 scales by one trillion before the 万亿
                // suffix.
                return String.Format("{0}{1}", _totalNumber / 100000000 / 10000, "万亿");
            }
            else if (_totalNumber > 100000000m)
            {
                return String.Format("{0}{1}", _totalNumber / 100000000, "亿");
            }
            else if (_totalNumber > 10000m)
            {
                // 50000 gives "5万"; the precision argument plays no part in the unit branches.
                return String.Format("{0}{1}", _totalNumber / 10000, "万");
            }
            else
            {
                // Amounts of 10000 or less, including zero and negatives, are printed as
                // fixed-point with the price precision, or as-is when the precision is negative.
                // For example, 1234.5 at precision 2 gives "1234.50".
                return _totalNumber.ToString(_pricePrecision < 0 ? "" : "F" + _pricePrecision);
            }
        }

        #endregion

        #region 工具方法获取Item
        /// <summary>
        /// Empty codes return null; HS matches on the A codes, HK on the H codes, the first
        /// matching row wins, and any other market type yields null.
        /// </summary>
        private AHComparisonItem GetItemByCodes(string prodCode, string marketCode, MarketType marketType)
        {
            if (string.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(marketCode))
            {
                return null;
            }
            if (marketType == MarketType.HS)
            {
                return ProductDetail.FirstOrDefault(x => x.AProdCode == prodCode && x.AMarketCode == marketCode);
            }
            else if (marketType == MarketType.HK)
            {
                return ProductDetail.FirstOrDefault(x => x.HProdCode == prodCode && x.HMarketCode == marketCode);
            }
            return null;
        }
        #endregion
    }
}
