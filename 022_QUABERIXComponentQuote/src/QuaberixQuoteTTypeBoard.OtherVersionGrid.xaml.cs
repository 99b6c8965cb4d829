/*
 * Keeps a T-type option quote board in step with market data and user input. RefreshData blanks
 * every call and put row, then refills the rows from one batched snapshot request. LoadData
 * fetches the board's rows off the UI thread into a data provider. The key handler moves the grid
 * selection and the paging window (ViewManager) together, then reloads the visible rows and
 * reselects the quotation; on auto-repeated presses it sets _isDown and leaves the reload to
 * StartDelayedRefresh. The context menu is rebuilt from the selected row each time it opens, and
 * Dispose detaches the quote subscriptions and page events.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using NPOI.HSSF.Model;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.Properties;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using UserContext = QUABERIX.Core.UserContext;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTTypeBoard : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        /// <summary>
        /// 界面数据刷新
        /// </summary>
        private void RefreshData()
        {
            // The placeholder is read once, so every row is blanked with the same text in this
            // pass.
            var fillString = this.NullDisplayString;


            // Each row adds four codes: call, put, and each of them again with the RealTimeCode
            // suffix appended to its product code, kept in that option's own market. With 10 rows
            // the single snapshot request carries 40 codes.
            List<QuoteCode> codes = new List<QuoteCode>();
            foreach (var item in this.data)
            {
                codes.Add(new QuoteCode(item.COptionCode.ProdCode, item.COptionCode.MarketCode));
                codes.Add(new QuoteCode(item.POptionCode.ProdCode, item.POptionCode.MarketCode));
                codes.Add(new QuoteCode($"{item.COptionCode.ProdCode}{AppConfig.AssetIndicatorBackTestOption.RealTimeCode}",
                    item.COptionCode.MarketCode));
                codes.Add(new QuoteCode($"{item.POptionCode.ProdCode}{AppConfig.AssetIndicatorBackTestOption.RealTimeCode}",
                    item.POptionCode.MarketCode));
                // Rows are blanked before the request, so a failed or partial snapshot leaves the
                // placeholder rather than earlier prices.
                item.COptionCode.UpdateToEmpty(fillString);
                item.POptionCode.UpdateToEmpty(fillString);

                // The exercise price is formatted here, so it follows the current DecimalPlaces
                // even for rows that receive no snapshot.
                item.StrExercisePrice = QuoteUtil.ToString(item.ExercisePrice, DecimalPlaces);
            }
            try
            {
                // All rows share one request; ApplySnapshot is given the whole data list for each
                // returned snapshot.
                foreach (var snapshot in QuaberixContext.QuoteAdapter.GetSnapshot(codes))
                {
                    ApplySnapshot(snapshot, this.data, false);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the rows keep the placeholder text set
                // above.
                QUABERIX.Component.Quote.Common.QuoteLogger.Logger.LogException(ex);
            }

        }
        public void Handle(ThemeChangedMessage message)
        {
            // Only solid-colour brushes change the header; any other brush type leaves
            // HeaderForeground unchanged. A new brush is built from the colour instead of reusing
            // the message's brush instance.
            if (message.Value is SolidColorBrush)
                HeaderForeground = new SolidColorBrush(((SolidColorBrush)message.Value).Color);
        }

        private string _strShowExpireDate = string.Empty;
        public string StrShowExpireDate
        {
            get { return _strShowExpireDate; }
            set
            {
                // Listeners are notified only when the text actually changes.
                if (_strShowExpireDate != value)
                {
                    _strShowExpireDate = value;
                    this.OnProctpryPropertyChanged(nameof(StrShowExpireDate));
                }
            }
        }

        private string _underlyingStockName = string.Empty;
        public string UnderlyingStockName
        {
            get { return _underlyingStockName; }
            set
            {
                if (_underlyingStockName != value)
                {
                    _underlyingStockName = value;
                    // ProductDetail is updated before the notification, so handlers of the change
                    // already see the new stock name there.
                    this.ProductDetail.StockName = _underlyingStockName;
                    this.OnProctpryPropertyChanged(nameof(UnderlyingStockName));
                }
            }
        }


        /// <summary>
        /// 快照key值
        /// </summary>
        private QuoteCode UnderlyingStockCodeKey { get; set; }

        public string StrShowName { get; set; }


        /// <summary>
        /// The single filter is wrapped in a list for the adapter call, which runs on the thread
        /// pool so the UI thread is not blocked. Because of ConfigureAwait(false), the return after
        /// SetData may run off the UI thread; a caller's own await still resumes on its captured
        /// context.
        /// </summary>
        private async Task<FixedQuoteTBoardDataProvider> LoadData()
        {

            var param = new List<TTypeQuotationFilterParam>();
            param.Add(TTypeQuotationFilterParam);
            var result = await Task.Run(() => QuaberixContext.QuoteAdapter.GetTTypeQuotation(param));

            var provider = new FixedQuoteTBoardDataProvider(result);
            await provider.SetData().ConfigureAwait(false);
            return provider;
        }
        /// <summary>
        /// Set when a navigation key auto-repeats; while it is true the handler hands the reload to
        /// StartDelayedRefresh instead of reloading on every press. This handler only sets it and
        /// never clears it.
        /// </summary>
        private bool _isDown = false;
        private async void QuaberixQuoteTTypeBoard_OnIframeKeyDown(object sender, KeyEventArgs e)
        {
            // Any exception is caught and dropped; an exception escaping this async void handler
            // would otherwise be raised on the dispatcher.
            try
            {
                var dataGrid = vTable.dataGridControlQuote;
                var isAllowHorizontalScroll = true;
                // The grid's first visual child is taken as its ScrollViewer; with any other
                // template the cast gives null and horizontal scrolling is skipped.
                var scrollViewer = VisualTreeHelper.GetChild(dataGrid, 0) as ScrollViewer;
                // When the content is wider than the view, Left and Right scroll by 50 units and
                // are consumed here, so they never reach the row navigation below.
                if (isAllowHorizontalScroll && scrollViewer != null && scrollViewer.ScrollableWidth > 0)
                {
                    if (scrollViewer.HorizontalOffset >= 0 && scrollViewer.HorizontalOffset < scrollViewer.ExtentWidth)
                    {
                        if (e.Key == Key.Right)
                        {
                            scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + 50);
                            e.Handled = true;
                            return;
                        }
                        else if (e.Key == Key.Left)
                        {
                            scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - 50);
                            e.Handled = true;
                            return;
                        }
                    }
                }

                // ViewManager.Value is the offset of the window into the full list, while
                // SelectedIndex is the row inside the visible window.
                if (e.Key == Key.Up)
                {
                    if (e.IsRepeat)
                        _isDown = true;

                    //当列表条数不满一页，光标在首行，点击向上按钮
                    if (ViewManager.TotalCount <= ViewManager.ViewportSize && dataGrid.SelectedIndex == 0)
                    {
                        ViewManager.Value = 0;
                        dataGrid.SelectedIndex = ViewManager.TotalCount - 1;
                        e.Handled = true;
                        return;
                    }
                    //最上面一行，且可滑动，则滑动
                    if (dataGrid.SelectedIndex == 0 && ViewManager.Value == 0)
                    {
                        ViewManager.Value = ViewManager.Maximum;
                        dataGrid.SelectedIndex = ViewManager.ViewportSize - 1;
                    }
                    else if (dataGrid.SelectedIndex > 0)
                    {
                        //光标在表格内上移
                        dataGrid.SelectedIndex--;
                        e.Handled = true;
                        return;
                    }
                    else
                        ViewManager.Value = Math.Max(0, ViewManager.Value - 1);

                    e.Handled = true;
                    // On auto-repeat the reload is deferred, so fast scrolling does not query data
                    // on every step.
                    if (_isDown)
                    {
                        StartDelayedRefresh();
                        return;
                    }
                    await RefreshVisibleDataAsync();
                    // SelectedItem is read after the await, so it reflects the grid after the
                    // visible rows were reloaded.
                    SelectQuotation(dataGrid.SelectedItem as TQuotationModel);
                }
                else if (e.Key == Key.Down)
                {
                    if (e.IsRepeat)
                        _isDown = true;

                    //当列表条数不满一页，光标在末行，点击向下按钮
                    if (ViewManager.TotalCount <= ViewManager.ViewportSize && dataGrid.SelectedIndex == ViewManager.TotalCount - 1)
                    {
                        ViewManager.Value = 0;
                        dataGrid.SelectedIndex = 0;
                        e.Handled = true;
                        return;
                    }
                    //最下一行，且可滑动，则滑动
                    if (dataGrid.SelectedIndex == ViewManager.ViewportSize - 1 && (ViewManager.Value + ViewManager.ViewportSize) > (ViewManager.TotalCount - 1))
                    {
                        ViewManager.Value = 0;
                        dataGrid.SelectedIndex = 0;
                    }
                    else if (dataGrid.SelectedIndex < ViewManager.ViewportSize - 1)
                    {
                        //光标在表格内下移
                        dataGrid.SelectedIndex++;
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        // Reached only when the selection lies past the last viewport row; at the
                        // end of the list the key is consumed without moving.
                        if (ViewManager.Value + ViewManager.ViewportSize > ViewManager.TotalCount - 1)
                        {
                            e.Handled = true;
                            return;
                        }
                        else
                            ViewManager.Value = ViewManager.Value + 1;
                    }
                    e.Handled = true;
                    if (_isDown)
                    {
                        StartDelayedRefresh();
                        return;
                    }

                    await RefreshVisibleDataAsync();
                    SelectQuotation(dataGrid.SelectedItem as TQuotationModel);
                }
                else if (e.Key == Key.PageUp)
                {
                    // PageUp at the top wraps to the end, with Maximum clamped so Value never goes
                    // below 0.
                    if (ViewManager.Value <= 0)
                    {
                        ViewManager.Value = Math.Max(0, ViewManager.Maximum);
                        dataGrid.SelectedIndex = 0;
                        e.Handled = true;
                    }
                    else
                    {
                        // Example: ViewportSize 20, Value 30 becomes 10, and Value 15 becomes 0.
                        // Only this branch defers on auto-repeat; the wrap branch always reloads
                        // at once.
                        ViewManager.Value = Math.Max(0, ViewManager.Value - ViewManager.ViewportSize);
                        e.Handled = true;
                        if (e.IsRepeat)
                        {
                            _isDown = true;
                            StartDelayedRefresh();
                            return;
                        }
                    }

                    await RefreshVisibleDataAsync();
                    SelectQuotation(dataGrid.SelectedItem as TQuotationModel);
                }
                else if (e.Key == Key.PageDown)
                {
                    // Same end-of-list test as for Down: if the last row is already visible,
                    // PageDown wraps to the top.
                    if (ViewManager.Value + ViewManager.ViewportSize > ViewManager.TotalCount - 1)
                    {
                        ViewManager.Value = 0;
                        dataGrid.SelectedIndex = 0;
                        e.Handled = true;
                    }
                    else
                    {
                        // Clamped to Maximum; the auto-repeat check below applies to both
                        // branches.
                        ViewManager.Value = Math.Min(ViewManager.Maximum, ViewManager.Value + ViewManager.ViewportSize);
                        e.Handled = true;
                    }
                    if (e.IsRepeat)
                    {
                        _isDown = true;
                        StartDelayedRefresh();
                        return;
                    }
                    await RefreshVisibleDataAsync();
                    SelectQuotation(dataGrid.SelectedItem as TQuotationModel);
                }
                else if ((e.KeyboardDevice.Modifiers == ModifierKeys.Control) && (e.Key == Key.M))
                {
                    OnShortcutCtrlM();
                }
                else if (e.Key == Key.Return)
                {
                    // Return is consumed so the grid does not act on it.
                    e.Handled = true;
                    return;
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            // Session subscriptions are released first, then the adapter's notify registration if
            // one exists.
            BusinessLine.Current.Session.Publish(new UnsubscribeHandleEvent(QuoteNotify));
            BusinessLine.Current.Session.UnsubscribeAll(this);

            if (this._quoteNotify != null)
            {
                QuaberixContext.QuoteAdapter.CancelQuoteNotify(BoardType.TBoard, this._quoteNotify);
            }

            // Detaching the page events stops the page from calling into this board and from
            // keeping it referenced.
            _Page.QuoteNotify -= QuoteNotify;
            _Page.PriceChange -= Page_PriceChange;
        }

        /// <summary>
        /// 加入自选和移除自选快捷菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridQuote_ShowGridMenu(object sender, ContextMenuEventArgs e)
        {
            // The menu is built only when a row is selected; otherwise the grid keeps whatever
            // menu it had before.
            TQuotationModel selectRowData = vTable.dataGridControlQuote.SelectedItem as TQuotationModel;
            if (selectRowData != null)
            {
                var menu = new ContextMenu();
                // Only the call option's code is used. If its quote is encrypted, the menu shows a
                // single placeholder item and no add or remove action.
                if (selectRowData.COptionCode.IsEncrypt == false)
                {
                    // The header text is also passed as the entry name to AddIndividualStock and
                    // written into the behaviour log.
                    var addItem = new System.Windows.Controls.MenuItem() { Header = "C" + selectRowData.StrExercisePrice };
                    // The lambda captures selectRowData, so a click acts on the row that was
                    // selected when the menu was built.
                    addItem.Click += (obj, arg) =>
                    {
                        UserContext.IndividualManager.AddIndividualStock(selectRowData.COptionCode.ProdCode, selectRowData.COptionCode.MarketCode, addItem.Header.ToString());

                        // A behaviour record is written only when behaviour info exists. Without a
                        // module it carries the module name; with one it also carries the child
                        // module name. Null names are recorded as empty strings.
                        BehaviorInfo boi = BehaviorProperties.GetBehaviorInfo(this);
                        if (boi != null)
                        {
                            if (!boi.HasMoudle)
                            {
                                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.ClickAction, new KeyValuePair<string, object>("期权式行情-快捷菜单", "加入自选：C" + addItem.Header.ToString()),
                                                                                         new KeyValuePair<string, object>("所属模块代码", boi.MoudleName ?? ""),
                                                                                         new KeyValuePair<string, object>("当前标的", $"{SelectedOption?.ProdCode}{SelectedOption?.MarketCode}")
                                                                                        );
                            }
                            else
                            {
                                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.ClickAction, new KeyValuePair<string, object>("期权式行情-快捷菜单", "加入自选：C" + addItem.Header.ToString()),
                                                                                            new KeyValuePair<string, object>("所属模块代码", boi.MoudleName ?? ""),
                                                                                            new KeyValuePair<string, object>("所属子模块代码", boi.ChildMoudleName ?? ""),
                                                                                            new KeyValuePair<string, object>("当前标的", $"{SelectedOption?.ProdCode}{SelectedOption?.MarketCode}")
                                                                                           );
                            }
                        }
                    };

                    // A call that is already in the list gets a disabled label plus a remove item;
                    // any other call gets a label plus an add item.
                    if (UserContext.IndividualManager.IsExistsedIndividualStock(selectRowData.COptionCode.ProdCode, selectRowData.COptionCode.MarketCode))
                    {
                        var subRemoveItem = new System.Windows.Controls.MenuItem() { Header = "C" + selectRowData.StrExercisePrice };
                        subRemoveItem.Click += (obj, arg) =>
                        {
                            UserContext.IndividualManager.RemoveIndividualStock(selectRowData.COptionCode.ProdCode, selectRowData.COptionCode.MarketCode, subRemoveItem.Header.ToString());

                            BehaviorInfo boi = BehaviorProperties.GetBehaviorInfo(this);
                            if (boi != null)
                            {
                                if (!boi.HasMoudle)
                                {
                                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.ClickAction, new KeyValuePair<string, object>("期权式行情-快捷菜单", "移除自选：C" + subRemoveItem.Header.ToString()),
                                                                                         new KeyValuePair<string, object>("所属模块代码", boi.MoudleName ?? ""),
                                                                                         new KeyValuePair<string, object>("当前标的", $"{SelectedOption?.ProdCode}{SelectedOption?.MarketCode}")
                                                                                        );
                                }
                                else
                                {
                                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.ClickAction, new KeyValuePair<string, object>("期权式行情-快捷菜单", "移除自选：C" + subRemoveItem.Header.ToString()),
                                                                                            new KeyValuePair<string, object>("所属模块代码", boi.MoudleName ?? ""),
                                                                                            new KeyValuePair<string, object>("所属子模块代码", boi.ChildMoudleName ?? ""),
                                                                                            new KeyValuePair<string, object>("当前标的", $"{SelectedOption?.ProdCode}{SelectedOption?.MarketCode}")
                                                                                           );
                                }
                            }
                        };
                        menu.Items.Add(new System.Windows.Controls.MenuItem() { Header = "已存在自选中", IsEnabled = false });
                        menu.Items.Add(subRemoveItem);
                    }
                    else
                    {
                        // This item has no click handler, so it acts only as a heading above the
                        // add item.
                        menu.Items.Add(new System.Windows.Controls.MenuItem() { Header = "加入自选" });
                        menu.Items.Add(addItem);
                    }
                }
                else
                {
                    menu.Items.Add(new System.Windows.Controls.MenuItem() { Header = "未购买查看权限" });
                }



                // Restoring hidden columns is offered only for options on the HKEXO market and
                // needs OK in a confirmation box.
                if (this.SelectedOption.MarketCode == HSConstants.Exchange.HKEXO)
                {
                    var unHideColItem = new System.Windows.Controls.MenuItem() { Header = "取消隐藏列" };
                    unHideColItem.Click += (obj, arg) =>
                    {
                        if (System.Windows.MessageBox.Show("是否决定恢复到初始行情设置？", "取消隐藏列", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {
                            // Setting the flag is the only action here; the actual restore is left
                            // to code that reads IsRestore.
                            SelectedOptionQuoteConfiguration.FixedQuoteTBoardConfig.IsRestore = true;
                        }
                    };

                    menu.Items.Add(new Separator());
                    menu.Items.Add(unHideColItem);
                }

                // Replacing the grid's menu each time keeps its items in line with the current row
                // and its list status.
                vTable.dataGridControlQuote.ContextMenu = menu;
            }
        }
    }
}
