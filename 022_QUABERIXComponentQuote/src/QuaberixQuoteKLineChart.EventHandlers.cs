/*
 * Handles input and data events for a K-line chart control. Shortcut topics change the
 * rights-adjustment mode, the number of shown windows or main-indicator visibility, and each
 * handled action is logged to the behavior manager. A set of helpers keeps two
 * individual-stock-group submenus in line with IndividualManager: an add menu of checkable group
 * entries and a remove menu of the groups that hold the current stock. A timer callback rearms its
 * own one-shot 30-second timer and on each run decides whether the latest bar needs loading or
 * refreshing. Session, market-info and quote-snapshot handlers post their work to the control's
 * Dispatcher, so UI state changes run on its thread, and most of the code reads the shared
 * currentProdCode and currentMarketCode fields.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Component.Quote.Themes;
using QUABERIX.QuoteAdapter.QuoteCommon;
using Microsoft.WindowsAPICodePack.Dialogs;
using ModulusFE;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuoteKLineChart.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixQuoteKLineChart : ComponentBase,
        IHandle<ThemeChangedMessage>,
        IHandle<QFormulaMessage>,
        IHandle<MenuChangeMessage>,
        IHandle<DeleteQFormulaMessage>,
        IHandle<ZoomLevelMessage>,
        
        ISupportPersist,
        IDisposable,
        ITradeMarkerDisplayChart
    {
        public event EventHandler<RequireMoreDataEventArgs> RequireMoreData;

        /// <summary>
        /// 行情图快捷键
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool Handle1(KeyCommandParameter e)
        {
            // Maps a shortcut topic to a chart action. Each action is recorded with the behavior
            // manager under operation type "shift+Q" with its own secondary label, tagged with the
            // product and market codes and with qCodeText, or an empty string when that is null.
            // The method returns false for every topic, and e.IsHandled is set to true only in the
            // two rights-adjustment cases.
            switch (e.Topic)
            {
                case KeysTopic.QUOTE_BACK_REPAIR:  //向后复权按键
                    // The mode is stored both in the property and in the attached
                    // StockChartProperties value before ReloadChart(false) runs, so both already
                    // hold Backward when the reload starts.
                    RightRecoveryMode = RightRecoveryMode.Backward;
                    StockChartProperties.SetRightRecoveryMode(this, RightRecoveryMode.Backward);
                    ReloadChart(false);
                    //插入action模块增加记录
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, BehaviorOperationEnum.Shortcut, new KeyValuePair<string, object>(ModuleAdaptor.OperationType, "shift+Q"), new KeyValuePair<string, object>(ModuleAdaptor.SecondaryOperationType, "向后复权"), new KeyValuePair<string, object>(ModuleAdaptor.ComponentName, currentProdCode + "," + currentMarketCode), new KeyValuePair<string, object>(ModuleAdaptor.CodeOrThemeID, qCodeText ?? ""));
                    e.IsHandled = true;
                    break;
                case KeysTopic.QUOTE_FORE_REPAIR:  //向前复权按键
                    // Follows the same order as the backward case, with Forward: both values are
                    // set first, then the chart reloads.
                    RightRecoveryMode = RightRecoveryMode.Forward;
                    StockChartProperties.SetRightRecoveryMode(this, RightRecoveryMode.Forward);
                    ReloadChart(false);
                    //插入action模块增加记录
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, BehaviorOperationEnum.Shortcut, new KeyValuePair<string, object>(ModuleAdaptor.OperationType, "shift+Q"), new KeyValuePair<string, object>(ModuleAdaptor.SecondaryOperationType, "向前复权"), new KeyValuePair<string, object>(ModuleAdaptor.ComponentName, currentProdCode + "," + currentMarketCode), new KeyValuePair<string, object>(ModuleAdaptor.CodeOrThemeID, qCodeText ?? ""));
                    e.IsHandled = true;
                    break;
                case KeysTopic.QUOTE_INDIVIDUAL:  //个股灵动按键
                    // When the stock block is disabled, or the market category is CJFX, the key
                    // does nothing and nothing is recorded. e.IsHandled is not set on either path.
                    if (!ShowStockBlock || marketCategory == MarketCategoryEnum.CJFX)
                        break;
                    StockBlockWindow.Show(new QuoteCode(currentProdCode, currentMarketCode), Window.GetWindow(this));
                    //插入action模块增加记录
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, BehaviorOperationEnum.Shortcut, new KeyValuePair<string, object>(ModuleAdaptor.OperationType, "shift+Q"), new KeyValuePair<string, object>(ModuleAdaptor.SecondaryOperationType, "个股灵动"), new KeyValuePair<string, object>(ModuleAdaptor.ComponentName, currentProdCode + "," + currentMarketCode), new KeyValuePair<string, object>(ModuleAdaptor.CodeOrThemeID, qCodeText ?? ""));
                    break;
                //键盘按键1到9对应窗口序号
                case KeysTopic.QUOTE_WINDOWS_NUM1:
                    // In the WPF Key enumeration D0 is 34, so the digit keys D1 to D9 give window
                    // numbers 1 to 9; for example, D3 (37) minus 34 is 3. This one number drives
                    // the shown window, the selected button in the indicator panel (skipped when
                    // the panel is null) and AllWindowNum.
                    int windowNum = (int)e.NewKeyGesture.Key - 34;
                    ShowWindow(windowNum);
                    IndicatorButtonsPanel?.SetSelectedWindow(windowNum);
                    AllWindowNum = windowNum;
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, BehaviorOperationEnum.Shortcut, new KeyValuePair<string, object>(ModuleAdaptor.OperationType, "shift+Q"), new KeyValuePair<string, object>(ModuleAdaptor.SecondaryOperationType, "显示窗口"), new KeyValuePair<string, object>(ModuleAdaptor.ComponentName, currentProdCode + "," + currentMarketCode), new KeyValuePair<string, object>(ModuleAdaptor.CodeOrThemeID, qCodeText ?? ""));
                    break;
                case KeysTopic.QUOTE_HIDE_MAIN_INDICATORS:
                    // The recorded label is read after the toggle, so it names the new state, "显示"
                    // when the indicator is now shown.
                    ShowMainIndicator = !ShowMainIndicator;
                    var model = ShowMainIndicator ? "显示" : "隐藏";
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, BehaviorOperationEnum.Shortcut, new KeyValuePair<string, object>(ModuleAdaptor.OperationType, "shift+Q"), new KeyValuePair<string, object>(ModuleAdaptor.SecondaryOperationType, $"{model}主图指标"), new KeyValuePair<string, object>(ModuleAdaptor.ComponentName, currentProdCode + "," + currentMarketCode), new KeyValuePair<string, object>(ModuleAdaptor.CodeOrThemeID, qCodeText ?? ""));
                    break;
            }
            return false;
        }
        
        /// <summary>
        /// Brings both individual-group menus in line with whether the current stock is in the
        /// named group. The add menu's entry gets a check mark, or loses it. The remove menu's
        /// entry is dropped when the stock has left the group, or created when the stock is in the
        /// group and has no entry. No entry is created for the group named IndividualStockName.
        /// Entries are matched by Header text, first match only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateIndividualState(string name, List<QuoteCode> MyStocks)
        {
            var isexit = UserContext.IndividualManager.ExistIndividualStock(currentProdCode, currentMarketCode, name);
            if (this.addIndividualMenuItem != null)
            {
                // Cast<MenuItem> throws if a menu holds any item that is not a MenuItem, so both
                // menus must contain only MenuItem entries.
                var i = this.addIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault((obj) => { return obj.Header.ToString() == name; });
                if (i != null)
                {
                    i.IsChecked = isexit;
                }
            }

            if (this.removeIndividualMenuItem != null)
            {
                var item = this.removeIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault((obj) => { return obj.Header.ToString() == name; });

                if (item != null && !isexit)
                {
                    this.removeIndividualMenuItem.Items.Remove(item);
                    // IsIndividualGroup is recomputed after every change to the remove menu, so it
                    // is true exactly while that menu has at least one entry.
                    IsIndividualGroup = this.removeIndividualMenuItem.Items.Count > 0;
                }

                if (item == null && isexit && name != UserContext.IndividualManager.IndividualStockName)
                {
                    var subRemoveItem = new MenuItem();
                    subRemoveItem.Header = name;
                    // The handler reads currentProdCode and currentMarketCode at click time, not
                    // when the item is built. It removes the stock the chart shows at that moment
                    // from the group name captured here.
                    subRemoveItem.Click += delegate (object sender, RoutedEventArgs e)
                    {

                        UserContext.IndividualManager.RemoveIndividualStock(currentProdCode, currentMarketCode, name);
                    };
                    this.removeIndividualMenuItem.Items.Add(subRemoveItem);
                    IsIndividualGroup = this.removeIndividualMenuItem.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// Applies the same steps as UpdateIndividualState to groupName: it sets the add entry's
        /// check mark, then drops or creates the remove entry to match membership.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshIndividualGroupState(string groupName, List<QuoteCode> stocks)
        {
            var exists = UserContext.IndividualManager.ExistIndividualStock(currentProdCode, currentMarketCode, groupName);
            if (this.addIndividualMenuItem != null)
            {
                var addedItem = this.addIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault(obj => obj.Header.ToString() == groupName);
                if (addedItem != null)
                {
                    addedItem.IsChecked = exists;
                }
            }

            if (this.removeIndividualMenuItem != null)
            {
                var removeItem = this.removeIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault(obj => obj.Header.ToString() == groupName);

                if (removeItem != null && !exists)
                {
                    this.removeIndividualMenuItem.Items.Remove(removeItem);
                    IsIndividualGroup = this.removeIndividualMenuItem.Items.Count > 0;
                }

                // For example, a stock in group "A" with no remove entry gets one here. A stock in
                // the group named IndividualStockName never gets one from this method.
                if (removeItem == null && exists && groupName != UserContext.IndividualManager.IndividualStockName)
                {
                    var subRemoveItem = new MenuItem();
                    subRemoveItem.Header = groupName;
                    subRemoveItem.Click += delegate (object sender, RoutedEventArgs e)
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(currentProdCode, currentMarketCode, groupName);
                    };
                    this.removeIndividualMenuItem.Items.Add(subRemoveItem);
                    IsIndividualGroup = this.removeIndividualMenuItem.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// Renames the first entry whose Header equals oldName in each menu. Membership is not
        /// checked, and IsIndividualGroup is left unchanged because no entry is added or removed.
        /// Click handlers already attached keep the group name they were built with.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeIndividualName(string oldName, string newName)
        {
            if (this.addIndividualMenuItem != null)
            {
                var i = this.addIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault((obj) => { return obj.Header.ToString() == oldName; });
                if (i != null)
                {
                    i.Header = newName;
                }
            }

            if (this.removeIndividualMenuItem != null)
            {
                var item = this.removeIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault((obj) => { return obj.Header.ToString() == oldName; });
                if (item != null)
                {
                    item.Header = newName;
                }
            }
        }

        /// <summary>
        /// Drops the group's entry from each menu where it exists. Only the change to the remove
        /// menu recomputes IsIndividualGroup, because that flag counts remove entries only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveIndividualGroup(string name)
        {

            if (this.addIndividualMenuItem != null)
            {
                var item = this.addIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault((obj) => { return obj.Header.ToString() == name; });

                if (item != null)
                {
                    this.addIndividualMenuItem.Items.Remove(item);
                }
            }

            if (this.removeIndividualMenuItem != null)
            {
                var item = this.removeIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault((obj) => { return obj.Header.ToString() == name; });

                if (item != null)
                {
                    this.removeIndividualMenuItem.Items.Remove(item);
                    IsIndividualGroup = this.removeIndividualMenuItem.Items.Count > 0;
                }
            }
        }
        /// <summary>
        /// Creates a checkable add entry for a group that has none, or only refreshes the check
        /// mark on an existing entry. It adds a remove entry when the current stock is already in
        /// the group and no entry exists. Unlike UpdateIndividualState, there is no
        /// IndividualStockName exception here, so that name can get a remove entry through this
        /// method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddIndividualGroup(string name)
        {
            var isExist = UserContext.IndividualManager.ExistIndividualStock(currentProdCode, currentMarketCode, name);
            if (this.addIndividualMenuItem != null)
            {
                var i = this.addIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault((obj) => { return obj.Header.ToString() == name; });
                if (i == null)
                {
                    var addItem = new MenuItem();
                    addItem.Header = name;
                    addItem.IsCheckable = true;
                    // Clicking adds the stock shown at click time to this group. The handler does
                    // not touch IsChecked, so the mark comes from WPF toggling a checkable item
                    // and from later refresh calls.
                    addItem.Click += delegate (object sender, RoutedEventArgs e)
                    {
                        UserContext.IndividualManager.AddIndividualStock(currentProdCode, currentMarketCode, name);
                    };
                    addItem.IsChecked = isExist;
                    this.addIndividualMenuItem.Items.Add(addItem);
                }
                else
                {
                    i.IsChecked = isExist;
                }
            }

            if (this.removeIndividualMenuItem != null)
            {
                var item = this.removeIndividualMenuItem.Items.Cast<MenuItem>().FirstOrDefault((obj) => { return obj.Header.ToString() == name; });
                if (item == null && isExist)
                {
                    var subRemoveItem = new MenuItem();
                    subRemoveItem.Header = name;
                    subRemoveItem.Click += delegate (object sender, RoutedEventArgs e)
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(currentProdCode, currentMarketCode, name);
                    };
                    this.removeIndividualMenuItem.Items.Add(subRemoveItem);
                    IsIndividualGroup = this.removeIndividualMenuItem.Items.Count > 0;
                }
            }
        }

        /// <summary>
        /// Timer callback that decides whether the last K-line bar needs new data. Every path
        /// except the first guard rearms the timer as a one-shot 30-second timer, since the period
        /// is Timeout.Infinite. Once the control is disposed, or the timer or Chart is null, the
        /// cycle therefore stops.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartTimer(object state)
        {
            if (klineShowEndUpdateTimer == null || isDisposed || Chart == null) return;

            // Without both a product and a market code, the callback only waits another 30
            // seconds.
            if (string.IsNullOrEmpty(currentProdCode) || string.IsNullOrEmpty(currentMarketCode))
            {
                klineShowEndUpdateTimer?.Change(30000, Timeout.Infinite);
                return;
            }

            try
            {
                // Offset in minutes applied to local time to reach market time. The base is -480
                // minutes, then marketTimeZoneMinutes is added and localTimeZoneMinutes subtracted; when daylightSavingTime
                // is 1 an extra 60 minutes is added. Example: marketTimeZoneMinutes = 0, localTimeZoneMinutes = 0,
                // daylightSavingTime = 1 gives -480 + 60 = -420 minutes.
                var coefficient = daylightSavingTime == 1 ? -480 + marketTimeZoneMinutes + 1 * 60 - localTimeZoneMinutes : -480 + marketTimeZoneMinutes - localTimeZoneMinutes;
                // Subtracting serverTimeOffsetSeconds shifts the adjusted clock by the server
                // offset. CalculateRealTime then adjusts the result for the chart type and trade
                // status.
                var date = DateTime.Now.AddMinutes(coefficient).AddSeconds(-serverTimeOffsetSeconds);
                var tradeTimeSpan = TradeSectionHelper.GetTradeTimeSpan(tradeSections, stockChartType);
                var lastTimeStamp = Chart.LastTimeStamp;
                date = CalculateRealTime(tradeTimeSpan, date, stockChartType, tradeStatus);
                // Both times are reduced to a time of day and looked up in the list of trade
                // times. A result of -1 means the time is not in that list, and the check is
                // retried after 30 seconds.
                var lastIndex = tradeTimeSpan.Item1.IndexOf(lastTimeStamp - lastTimeStamp.Date);
                var dateIndex = tradeTimeSpan.Item1.IndexOf(date - date.Date);
                if (lastIndex == -1 || dateIndex == -1)
                {
                    klineShowEndUpdateTimer?.Change(30000, Timeout.Infinite);
                    return;
                }

                // BeginInvoke does not wait, so the finally block below rearms the timer at once
                // rather than after this work ends. A return inside this lambda leaves only the
                // lambda.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Exact double equality with this pair selects the first branch. Any other
                    // pair uses the trade-time checks in the else branch.
                    if (_selectMarketClockHighestHoursMinutes == 0.06 && _selectMarketClockLowestHoursMinutes == 12.54)
                    {
                        if (StockChartProperties.GetIsRealStockChart(this))
                        {
                            if (chartContextMenu != null)
                            {
                                var item = chartContextMenu.Items.Cast<MenuItem>().FirstOrDefault(obj => obj.Header.ToString() == "更新数据");
                                if (item != null)
                                {
                                    // Futures and other markets use different boundary pairs: 270
                                    // and 1410 for futures, 390 and 930 otherwise. For each time
                                    // from TimeSpanList, if CodeIsClosed reports not closed and
                                    // its Item2 value is below a boundary that lastIndex has
                                    // already reached, the refresh is skipped. If no time matches,
                                    // the latest minute is requested.
                                    var isFutures = MarketCodeConstant.IsFutureData(currentMarketCode);
                                    var firstBoundary = isFutures ? 270 : 390;
                                    var secondBoundary = isFutures ? 1410 : 930;
                                    foreach (var time in TimeSpanList(tradeTimeSpan.Item1, isFutures))
                                    {
                                        var codeIsClosed = CodeIsClosed(time);
                                        if (!codeIsClosed.Item1 && ((codeIsClosed.Item2 < firstBoundary && lastIndex >= firstBoundary) || codeIsClosed.Item2 < secondBoundary && lastIndex >= secondBoundary))
                                        {
                                            return;
                                        }
                                    }
                                    HandlerUpdateMinuteRequestHandle(klineShowEndUpdateTimer, date);
                                }
                            }
                        }
                        else
                        {
                            // The last bar lies before the current trade time, so newer data is
                            // loaded and the chart redrawn. When both indices are equal, only the
                            // current bar is refreshed. When lastIndex is past dateIndex, nothing
                            // happens.
                            if (lastIndex < dateIndex)
                            {
                                LoadHandler(Chart, klineShowEndUpdateTimer, date, false);
                                Chart.Update();
                                return;
                            }
                            else if (lastIndex == dateIndex)
                            {
                                //在这里刷新数据；
                                HandlerUpdateMinuteRequestHandle(klineShowEndUpdateTimer, date);
                            }
                        }
                    }
                    else
                    {
                        // isUpdate starts as true but only matters inside the trading window;
                        // outside it, nothing is requested.
                        bool isUpdate = true;

                        //分两个时间段，开盘后x分钟内和开盘x分钟后
                        bool isbetween = TradeSectionHelper.IsBetweenTradeisTime(tradeSections, date, stockChartType);//是否处在交易时间内
                        if (isbetween)
                        {
                            // Inside trading hours, a refresh is requested when the time also
                            // passes the check with either clock value as the extra argument.
                            isUpdate = (TradeSectionHelper.IsBetweenTradeisTime(tradeSections, date, stockChartType, _selectMarketClockHighestHoursMinutes) || TradeSectionHelper.IsBetweenTradeisTime(tradeSections, date, stockChartType, _selectMarketClockLowestHoursMinutes));
                            if (isUpdate)
                            {
                                HandlerUpdateMinuteRequestHandle(klineShowEndUpdateTimer, date);
                            }
                        }
                    }
                }));
                return;
            }
            catch (Exception)
            {
                // Any exception is swallowed, and the finally block still rearms the timer.
                return;
            }
            finally
            {
                // Runs after every return inside the try, including the one after an index of -1.
                // That path has already called Change, and this call sets the same 30-second delay
                // again.
                klineShowEndUpdateTimer?.Change(30000, Timeout.Infinite);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSessionChanged(object sender, ServerInfo serverInfo, SessionStatus sessionStatus)
        {
            // On a disconnect, isChartInitialized is cleared on the UI thread at ApplicationIdle
            // priority. All other session states are ignored.
            if (sessionStatus == SessionStatus.Disconnected)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (isChartInitialized)
                    {
                        isChartInitialized = false;
                    }
                }), DispatcherPriority.ApplicationIdle);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void App_MarketInfoReceived(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            // Compares the market info's Mic with the part of currentMarketCode before the first
            // dot, or with an empty string when no market code is set. Only a match posts the
            // action, which calls IsOpened().
            if (marketInfo.Mic == (string.IsNullOrEmpty(currentMarketCode) ? string.Empty : currentMarketCode.Split('.')[0]))
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (IsOpened())
                    {
                    }
                }), null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCoreSessionChanged(object sender, ServerInfo serverInfo, SessionStatus sessionStatus)
        {

            // After a successful connect, the lack-of-data message is shown when the chart has no
            // records and ShowKlineDrawingMessage is set. It is removed when records exist. On any
            // other status isSelectMarketClock is cleared. Nothing changes when Chart is null.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                bool isOpened = sessionStatus == SessionStatus.Successed;
                if (isOpened)
                {
                    if (Chart != null)
                    {
                        bool isshow = Chart.RecordCount == 0;//k线数据为空时
                        if (isshow)
                        {
                            if (ShowKlineDrawingMessage)
                            {
                                // The width is the message's width plus 10, capped at the
                                // control's width. A 300-wide message in a 250-wide control gives
                                // 250, and a 200-wide message gives 210.
                                LackdataMessage.Width = (LackDataMsg.ActualWidth + 10) > this.ActualWidth ? this.ActualWidth : (LackDataMsg.ActualWidth + 10);
                                // A WPF panel throws when it is given a child it already holds,
                                // hence the Contains check before Add.
                                if (!LackdataMessage.Children.Contains(LackDataMsg))
                                {
                                    LackdataMessage.Children.Add(LackDataMsg);
                                }
                            }
                        }
                        else
                        {
                            // Once records exist, the message is removed whatever
                            // ShowKlineDrawingMessage holds.
                            if (LackdataMessage.Children.Contains(LackDataMsg))
                            {
                                LackdataMessage.Children.Remove(LackDataMsg);
                            }
                        }
                    }
                }
                else
                {
                    isSelectMarketClock = false;
                }
            }), DispatcherPriority.ApplicationIdle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void App_QuoteDataReceived(object sender, QuoteSnapshot stock)
        {
            // Snapshots are applied on the UI thread at ApplicationIdle priority.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The snapshot is dropped only when both its product code and its market code
                // differ from the chart's. A match on either one is enough to reach AddSnapShot.
                if (stock.ProdCode != this.currentProdCode && stock.MarketCode != this.currentMarketCode)
                    return;

                AddSnapShot(stock);

                // For futures, judged by the snapshot's Mic, the chart is force-redrawn after the
                // snapshot is added.
                if (MarketCodeConstant.IsFutureData(stock.Mic))
                {
                    Chart?.ApplicationForceRedraw();
                }
            }), DispatcherPriority.ApplicationIdle);
        }
    }
}
