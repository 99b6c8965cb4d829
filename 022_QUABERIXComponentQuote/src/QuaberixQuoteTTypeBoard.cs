/*
 * Runs an option T-board made of three linked grids, a paging scrollbar and a multi-select month
 * box. The left grid is the template part "dataGridCall", the middle grid is "dataGridStock" and
 * the right grid is "dataGridPut". Once the content is initialized, the control finds each
 * template part and wires mouse, key, scroll and selection handlers. It also subscribes to the
 * quote adapter, the event aggregator, watchlist add and remove events, and shared style changes.
 * Right-button handlers store a side in _currentOptionType, and the row left-click handler reads
 * it to pick the call or put contract it raises. Paging keys, double-clicks and month changes
 * reload data through ProcessMulitYtpeData, while scrollbar drags refresh through
 * RefreshTViewportSourceAsync.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;
using NPOI.SS.UserModel;

namespace QUABERIX.Component.Quote
{
	/// <summary>
	/// 证券报价T型板控件.
	/// </summary>
	public partial class QuaberixQuoteTTypeBoard : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        #region 重要方法

        /// <summary>
        /// Wires the control once its template content exists. The order matters: subscriptions,
        /// the row collection and a placeholder provider come first, then every named part is
        /// looked up. A missing part throws before any handler is attached, so the control is never
        /// half wired. Rows, the date bar and the initial data load run last.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            UcfContext.EventAggregator.Subscribe(this);
            QuaberixContext.QuoteAdapter.OnPublished += OnUIThreadAsync;

            // GetOptionVMByProdCodeAndMic scans this collection, so watchlist events can only mark
            // contracts whose rows it currently holds.
            this.ProductDetail = new ObservableCollection<TQuotationModel>();

            // The empty provider stands in until real data arrives. _callGrid_LayoutUpdated
            // ignores layout passes while it is in place, and month changes hand their selection
            // to whichever provider is current.
            _quoteTBoardDataProvider = new EmptyQuoteTBoardDataProvider();

            // Each part is found by its template name, and a miss throws ArgumentNullException
            // with a localized message.
            _editFlahRowsPresenter = VisualTreeOper.FindFirstVisualChild<DataGridRowsPresenter>(this, "ProductsPresenter");
            if (_editFlahRowsPresenter == null)
            {
                throw new ArgumentNullException("ProductsPresenter", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundRowsPresenter"));
            }

            _hierarchyLockDataGrid = VisualTreeOper.FindFirstVisualChild<DataGrid>(this, "dataGridCall");
            if (_hierarchyLockDataGrid == null)
            {
                throw new ArgumentNullException("dataGridCall", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundCallGrid"));
            }

            _yValueLockDataGrid = VisualTreeOper.FindFirstVisualChild<DataGrid>(this, "dataGridStock");
            if (_yValueLockDataGrid == null)
            {
                throw new ArgumentNullException("dataGridStock", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundProductGrid"));
            }

            _xValueLockDataGrid = VisualTreeOper.FindFirstVisualChild<DataGrid>(this, "dataGridPut");
            if (_xValueLockDataGrid == null)
            {
                throw new ArgumentNullException("dataGridPut", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundPutGrid"));
            }

            _dataGridInstanceScrollBar = VisualTreeOper.FindFirstVisualChild<ScrollBar>(this, "ScrollBar");
            if (_dataGridInstanceScrollBar == null)
            {
                throw new ArgumentNullException("ScrollBar", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundScrollBar"));
            }

            // The scroll viewers are searched inside their own grid rather than the whole control,
            // with no name, so each grid's viewer is found from that grid's subtree.
            _hierarchyScrollViewer = VisualTreeOper.FindFirstVisualChild<ScrollViewer>(_hierarchyLockDataGrid, null);
            if (_hierarchyScrollViewer == null)
            {
                throw new ArgumentNullException(GetLocalizeString("ResKey_Error_ControlTemplateNotFoundScrollViewer"), "callScrollViewer");
            }

            _yValueScrollViewer = VisualTreeOper.FindFirstVisualChild<ScrollViewer>(_yValueLockDataGrid, null);
            if (_yValueScrollViewer == null)
            {
                throw new ArgumentNullException(GetLocalizeString("ResKey_Error_ControlTemplateNotFoundScrollViewer"), "stockScrollViewer");
            }

            _xValueScrollViewer = VisualTreeOper.FindFirstVisualChild<ScrollViewer>(_xValueLockDataGrid, null);
            if (_xValueScrollViewer == null)
            {
                throw new ArgumentNullException(GetLocalizeString("ResKey_Error_ControlTemplateNotFoundScrollViewer"), "putScrollViewer");
            }

            comboBoxExerciseMonth = VisualTreeOper.FindFirstVisualChild<QuaberixMultiComboBox>(this, "cmbOptionMonth");
            if (comboBoxExerciseMonth == null)
            {
                throw new ArgumentNullException("cmbOptionMonth", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundOptionMonthMultiComboBox"));
            }

            // Handlers are attached only after every lookup above has succeeded.
            _dataGridInstanceScrollBar.ValueChanged += scrollBar_ValueChanged;
            _dataGridInstanceScrollBar.PreviewMouseUp += _scrollBar_PreviewMouseUp;
            _editFlahRowsPresenter.SizeChanged += OnSizeChanged;
            _hierarchyLockDataGrid.SelectionChanged += dgCallOrPut_SelectionChanged;
            _yValueLockDataGrid.SelectionChanged += dgPut_SelectionChanged;
            _xValueLockDataGrid.SelectionChanged += dgCall_SelectionChanged;
            // The left-click row handler is attached only through the left and right grids, so
            // clicks on middle-grid rows raise no row-clicked event. Because rows are recycled,
            // the handler is added on each load and removed on each unload, which keeps one
            // subscription per realized row.
            _hierarchyLockDataGrid.LoadingRow += _dataGrid_LoadingRow;
            _hierarchyLockDataGrid.UnloadingRow += _dataGrid_UnloadingRow;

            _xValueLockDataGrid.LoadingRow += _dataGrid_LoadingRow;
            _xValueLockDataGrid.UnloadingRow += _dataGrid_UnloadingRow;

            // Only the two side grids react to double-clicks.
            _hierarchyLockDataGrid.PreviewMouseDoubleClick += _dataGrid_PreviewMouseDoubleClick;
            _xValueLockDataGrid.PreviewMouseDoubleClick += _dataGrid_PreviewMouseDoubleClick;

            // The left and right grids scroll sideways on Left and Right, because the put handler
            // relies on the default true. The middle grid passes false, so those keys are consumed
            // there without scrolling.
            _hierarchyLockDataGrid.PreviewKeyDown += CallGrid_PreviewKeyDown;
            _xValueLockDataGrid.PreviewKeyDown += PutGrid_PreviewKeyDown;
            _yValueLockDataGrid.PreviewKeyDown += ProductGrid_PreviewKeyDown;

            _hierarchyLockDataGrid.PreviewKeyUp += DataGrid_PreviewKeyUp;
            _xValueLockDataGrid.PreviewKeyUp += DataGrid_PreviewKeyUp;
            _yValueLockDataGrid.PreviewKeyUp += DataGrid_PreviewKeyUp;

            // These two scroll handlers are the ones ScrollHorizontalOnKeyDown detaches while a
            // page key reloads data.
            _hierarchyScrollViewer.ScrollChanged += OnCallScrollChanged;
            _xValueScrollViewer.ScrollChanged += OnPutScrollChanged;
            // This handler is a one-shot that removes itself after scrolling the left grid to its
            // right end.
            _hierarchyLockDataGrid.LayoutUpdated += _callGrid_LayoutUpdated;
            _hierarchyScrollViewer.PreviewMouseWheel += MouseWheel;
            _yValueScrollViewer.PreviewMouseWheel += MouseWheel;
            _xValueScrollViewer.PreviewMouseWheel += MouseWheel;
            comboBoxExerciseMonth.SelectionChanged += viewManager_OptionMonthComboBox_SelectionChanged;

            // A right click on a side grid records the call or put side, while a right click on
            // the middle grid clears the context menu.
            _hierarchyLockDataGrid.PreviewMouseRightButtonDown += OnPreviewMouseRightButtonDown;
            _yValueLockDataGrid.PreviewMouseRightButtonDown += _productGrid_PreviewMouseRightButtonDown;
            _xValueLockDataGrid.PreviewMouseRightButtonDown += OnPreviewMouseRightButtonDown;

            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnRemoveIndividualStock;

            SystemCommomStyle.StaticPropertyChanged += QUABERIX_Core_SystemCommomStyle_StaticPropertyChanged;

            // UpdateRows runs again whenever the shared MinimumDisplayWidth style value changes.
            this.UpdateRows();
            //显示数据日期栏
            ShowQuoteTBoardDateBar();
            // Data loads here only when the underlying code was set before the content was
            // initialized.
            if (UnderlyingStockCodeKey != null)
            {
                InitializeData(UnderlyingStockCodeKey);
            }
        }

        /// <summary>
        /// On activation the codes in _subscribedQuoteCodes are subscribed again. When
        /// EnableActiveAndDeactive is false, subscriptions are left untouched on both activation
        /// and deactivation.
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            if (!EnableActiveAndDeactive)
            {
                return;
            }

            QuoteUtil.SubscribeQuote(this, _subscribedQuoteCodes);
        }

        /// <summary>
        /// Mirrors activation: the same code list is unsubscribed, so the control stops receiving
        /// those quotes while inactive.
        /// </summary>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);

            if (!EnableActiveAndDeactive)
            {
                return;
            }

            QuoteUtil.UnSubscribeQuote(this, _subscribedQuoteCodes);
        }

        /// <summary>
        /// Attached per realized row, so the click handler receives the DataGridRow as its sender.
        /// </summary>
        private void _dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.PreviewMouseLeftButtonDown += Grid_PreviewMouseLeftButtonDown;
        }

        private void _dataGrid_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.PreviewMouseLeftButtonDown -= Grid_PreviewMouseLeftButtonDown;
        }

        #endregion

        #region Event

        /// <summary>
        /// Exits quietly when the sender is not a row, the row has no TQuotationModel, or the
        /// chosen side has no contract. Otherwise it raises QuoteBoardRowClickedEvent for that
        /// contract and then publishes the row's underlying stock.
        /// </summary>
        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var source = sender as DataGridRow;
            if (source == null)
            {
                return;
            }

            var item = source.DataContext as TQuotationModel;
            if (item == null)
            {
                return;
            }

            OptionVM vm = null;
            // _currentOptionType is set by the right-button handlers. For the strike column it is
            // ExercisePrice, so no option is resolved and the click is ignored.
            switch (_currentOptionType)
            {
                case TOptionType.Call:
                    vm = item.COptionCode;
                    break;
                case TOptionType.Put:
                    vm = item.POptionCode;
                    break;
                default:
                    break;
            }

            if (vm == null)
            {
                return;
            }

            // The event carries only the product and market codes of the resolved contract.
            QuaberixQuoteEventArgs args = new QuaberixQuoteEventArgs(new QuoteCode()
            {
                ProdCode = vm.ProdCode,
                MarketCode = vm.MarketCode,
            }, QuoteBoardRowClickedEvent);
            OnQuoteBoardRowClicked(args);

            // 发布正股事件
            this.PublishUnderlyingStockInfo(item);
        }
        /// <summary>
        /// 添加到个股事件函数
        /// </summary>
        /// <param name="individualName"></param>
        /// <param name="quoteCodes"></param>
        private void IndividualManager_OnAddIndividualStock(string individualName, List<QuoteCode> quoteCodes)
        {
            // Only events for the currently active watchlist name apply. Each code is matched
            // against the board's rows, and codes not shown on the board are skipped.
            if (individualName == UserContext.IndividualManager.IndividualStockName)
            {
                foreach (var quote in quoteCodes)
                {
                    OptionVM p = GetOptionVMByProdCodeAndMic(quote.ProdCode, quote.Mic);
                    if (p != null)
                    {
                        p.IsIndividualStock = true;
                    }
                }
            }
        }

        /// <summary>
        /// 删除个股事件函数
        /// </summary>
        /// <param name="individualName"></param>
        /// <param name="quoteCodes"></param>
        private void IndividualManager_OnRemoveIndividualStock(string individualName, List<QuoteCode> quoteCodes)
        {
            // Same matching as the add handler, but it clears the flag for each contract found.
            if (individualName == UserContext.IndividualManager.IndividualStockName)
            {
                foreach (var quote in quoteCodes)
                {
                    var p = GetOptionVMByProdCodeAndMic(quote.ProdCode, quote.Mic);
                    if (p != null)
                    {
                        p.IsIndividualStock = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only the MinimumDisplayWidth property triggers a row update; every other shared style
        /// change is ignored.
        /// </summary>
        private void QUABERIX_Core_SystemCommomStyle_StaticPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MinimumDisplayWidth")
            {
                this.UpdateRows();
            }
        }

        /// <summary>
        /// A right click on the strike grid drops the context menu and sets the side to
        /// ExercisePrice, so the next left click resolves no contract. Marking the event handled
        /// stops the press from travelling further along the route.
        /// </summary>
        private void _productGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ContextMenu = null;
            this._currentOptionType = TOptionType.ExercisePrice;
            e.Handled = true;
        }

        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // An empty board loses its context menu and skips setting the option side. When rows
            // exist, the stored menu _contextMenu is restored if it had been cleared, for example by
            // a right click on the strike column.
            if (this.ViewManager.TotalCount == 0 && this.ContextMenu != null)
            {
                this.ContextMenu = null;
                return;
            }
            else if (this.ViewManager.TotalCount > 0 && this.ContextMenu == null)
            {
                this.ContextMenu = _contextMenu;
            }

            // This line is also reached when the board is empty but the menu is already null, so
            // the side is still recorded then. The side follows the sender's identity, and any
            // other sender leaves _currentOptionType unchanged.
            if (sender == _hierarchyLockDataGrid)
            {
                this._currentOptionType = TOptionType.Call;
            }
            else if (sender == _xValueLockDataGrid)
            {
                this._currentOptionType = TOptionType.Put;
            }
        }
        /// <summary>
        /// The hit test keeps double-clicks on headers or empty grid space from subscribing and
        /// reloading.
        /// </summary>
        private void _dataGrid_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!IsPreviewMouseOnRow(sender, e))
            {
                return;
            }
            DataGrid_PreviewMouseDoubleClick(sender as DataGrid);
        }

        /// <summary>
        /// Sets the Temp label, marshalling to the UI thread when called off it, and subscribes
        /// both contracts of the selected row. Only then does it reload. A failure in this first
        /// part is logged and skips the reload; a reload failure still re-enables the buttons.
        /// </summary>
        private async void DataGrid_PreviewMouseDoubleClick(DataGrid dataGrid)
        {
            if (this.ViewManager == null)
            {
                return;
            }
            try
            {
                object selectedItem = dataGrid.SelectedItem;
                if (selectedItem is TQuotationModel)
                {
                    TQuotationModel model = (TQuotationModel)selectedItem;
                    if (!this.CheckAccess())
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            this.Temp = string.Format("{0} ({1})", this.TemplateLocalizeKey, this.ProductProblemCode);
                        }));
                    }
                    else
                    {
                        this.Temp = string.Format("{0} ({1})", this.TemplateLocalizeKey, this.ProductProblemCode);
                    }

                    //修改QuoteAdpater，异步订阅数据
                    if (model.COptionCode != null)
                    {
                        this.SubscribeQuote(model.COptionCode.ProdCode, model.COptionCode.MarketCode);
                    }

                    if (model.POptionCode != null)
                    {
                        this.SubscribeQuote(model.POptionCode.ProdCode, model.POptionCode.MarketCode);
                    }
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QuaberixQuoteTTypeBoard.DataGrid_PreviewMouseDoubleClick", HSLogLevel.Error);
                return;
            }

            try
            {
                await ProcessMulitYtpeData(true);
                SetButtionEnable(true);
            }
            catch (Exception er)
            {
                SetButtionEnable(true);
                return;
            }
        }

        /// <summary>
        /// The scrollbar value is truncated to a page index, for example 3.7 becomes page 3. An
        /// index equal to ViewManager.Maximum is not applied. The refresh starts, unawaited, only
        /// while a left-button drag holds mouse capture inside the bar, and _isScrollPaging marks
        /// that state.
        /// </summary>
        private void scrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int nSelectPageIndex = (int)_dataGridInstanceScrollBar.Value;
            if (nSelectPageIndex != this.ViewManager.Maximum)
            {
                ViewManager.Value = nSelectPageIndex;

                if (_dataGridInstanceScrollBar.IsMouseCaptureWithin && Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    this._isScrollPaging = true;

                    _ = RefreshTViewportSourceAsync();
                }
            }
        }

        /// <summary>
        /// The left grid allows horizontal scrolling with the arrow keys.
        /// </summary>
        private void CallGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.ScrollHorizontalOnKeyDown(this._hierarchyLockDataGrid, this._hierarchyScrollViewer, e, true);
        }

        /// <summary>
        /// The middle grid passes false, so Left and Right are swallowed without scrolling.
        /// </summary>
        private void ProductGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.ScrollHorizontalOnKeyDown(this._yValueLockDataGrid, this._yValueScrollViewer, e, false);
        }

        private void PutGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.ScrollHorizontalOnKeyDown(this._xValueLockDataGrid, this._xValueScrollViewer, e);
        }

        /// <summary>
        /// Waits for real data, then scrolls the left grid fully right once. After that it unhooks
        /// itself, because an offset already at ScrollableWidth means no scroll is needed and no
        /// unhook happens on that pass.
        /// </summary>
        private void _callGrid_LayoutUpdated(object sender, EventArgs e)
        {
            if (_quoteTBoardDataProvider == null || _quoteTBoardDataProvider is EmptyQuoteTBoardDataProvider)
            {
                return;
            }

            if (_hierarchyScrollViewer.HorizontalOffset != _hierarchyScrollViewer.ScrollableWidth)
            {
                _hierarchyScrollViewer.ScrollToRightEnd();
                // 横向滚动到最右侧之后取消监听，避免影响后续正常行情数据操作
                _hierarchyLockDataGrid.LayoutUpdated -= _callGrid_LayoutUpdated;
            }
        }

        /// <summary>
        /// SetData runs before the try, so only a failure in the label update or the reload reaches
        /// the catch. The catch re-enables the buttons and rethrows.
        /// </summary>
        private async void viewManager_OptionMonthComboBox_SelectionChanged(object sender, QuaberixComboBoxSelectionChangedEventArgs e)
        {
            await _quoteTBoardDataProvider.SetData(e.SelectedItems);
            try
            {
                this.Temp = string.Format("{0} ({1})", this.TemplateLocalizeKey, this.ProductProblemCode);
                await this.ProcessMulitYtpeData();

                SetButtionEnable(true);
            }
            catch
            {
                SetButtionEnable(true);
                throw;
            }
        }

        /// <summary>
        /// After a navigation key is released, including Home and End, the newly selected row's
        /// underlying stock is published. The event source must itself be a DataGrid.
        /// </summary>
        private void DataGrid_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (new Key[] { Key.Up, Key.Down, Key.PageUp, Key.PageDown, Key.Home, Key.End }.Contains(e.Key))
            {
                var dataGrid = e.Source as DataGrid;
                if (dataGrid != null && dataGrid.SelectedItem != null)
                {
                    var item = dataGrid.SelectedItem as TQuotationModel;
                    if (item != null)
                    {
                        this.PublishUnderlyingStockInfo(item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for the four paging and arrow keys; unlike the key-up list, it excludes
        /// Home and End.
        /// </summary>
        private static bool OnKeyUpDown(Key key)
        {
            return new Key[] { Key.Up, Key.Down, Key.PageUp, Key.PageDown }.Contains(key);
        }

        /// <summary>
        /// 表格按键处理：翻页时刷新数据，左右键横向滚动
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <param name="scrollViewer"></param>
        /// <param name="e"></param>
        /// <param name="isAllowHorizontalScroll">是否允许Left和Right键触发横向移动</param>
        private async void ScrollHorizontalOnKeyDown(DataGrid dataGrid, ScrollViewer scrollViewer, KeyEventArgs e,bool isAllowHorizontalScroll = true)
        {
            // Tab and LeftShift are left unhandled so normal focus navigation goes on.
            if (e.Key == Key.Tab || e.Key == Key.LeftShift)
            {
                e.Handled = false;
                return;
            }

            // Both scroll handlers are detached from this viewer while the page reloads and
            // selection moves, then added back afterwards.
            if (e.Key == Key.PageUp || e.Key == Key.PageDown)
            {
                scrollViewer.ScrollChanged -= OnCallScrollChanged;
                scrollViewer.ScrollChanged -= OnPutScrollChanged;
                if (e.Key == Key.PageUp)
                {
                    await this.ProcessMulitYtpeData();
                    if (dataGrid.Items != null && dataGrid.Items.Count > 0)
                    {
                        // After PageUp, page 0 selects the last row and any other page selects the
                        // first row; PageDown below does the reverse. Focus returns to the grid so
                        // the keys keep working.
                        if ((this.ViewManager.Value == 0))
                        {
                            dataGrid.SelectedIndex = dataGrid.Items.Count - 1;
                        }
                        else
                        {
                            dataGrid.SelectedIndex = 0;

                        }
                        dataGrid.Focus();
                    }
                }
                else if (e.Key == Key.PageDown)
                {
                    await this.ProcessMulitYtpeData();
                    if (dataGrid.Items != null && dataGrid.Items.Count > 0)
                    {
                        if ((this.ViewManager.Value == 0) == false)
                        {
                            dataGrid.SelectedIndex = 0;
                        }
                        else
                        {
                            dataGrid.SelectedIndex = dataGrid.Items.Count - 1;
                        }

                        dataGrid.Focus();
                    }
                }
                scrollViewer.ScrollChanged += OnCallScrollChanged;
                scrollViewer.ScrollChanged += OnPutScrollChanged;
            }
            else if (new Key[] { Key.Left, Key.Right }.Contains(e.Key))
            {
                if(isAllowHorizontalScroll)
                    this.ScrollProcess(scrollViewer, e.Key);
                e.Handled = true;
            }
        }

        #endregion

        /// <summary>
        /// 全景刷新
        /// </summary>
        private async void GlobalForceRefresh()
        {
            if (ProductProblemCode == ProductProblemCodes.Normal)
            {
                try
                {
                    this.Temp = string.Format("{0} ({1})", this.TemplateLocalizeKey, this.ProductProblemCode);
                    var topic = await this.ProcessMulitYtpeData();
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QuaberixQuoteTTypeBoard.GlobalForceRefresh.ProcessMulitYtpeData", HSLogLevel.Error);
                    throw;
                }
            }
            SetButtionEnable(true);
        }

        /// <summary>
        /// Waits one second, then hides the CSV process indicator; any exception is caught and
        /// dropped.
        /// </summary>
        private async void TimerStep()
        {
            try
            {
                await Task.Delay(1000);
                this.SetCSVProcssFlleInvisibility();
            }
            catch (Exception er)
            {

            }
        }

        /// <summary>
        /// 底部右击菜单事件
        /// 根据情况将移除菜单
        /// </summary>
        /// <param name="contextMenu"></param>
        /// <param name="menuItem"></param>
        /// <param name="iBool">true-去重</param>
        private void AddMenuItemSigle(HsContextMenu contextMenu, MenuItem menuItem, bool iBool = false)
        {
            if (contextMenu == null)
            {
                return;
            }
            bool isExists = false;
            MenuItem menuItemCurr = null;
            foreach (MenuItem item in contextMenu.Items)
            {
                if (item.Header == menuItem.Header)
                {
                    isExists = true;
                    menuItemCurr = item;
                    break;
                }
            }
            if (!isExists)
            {
                contextMenu.Items.Add(menuItem);
            }
            else
            {
                if (isExists && iBool)
                {
                    int index = contextMenu.Items.IndexOf(menuItemCurr);
                    contextMenu.Items.RemoveAt(index);
                    contextMenu.Items.Insert(index, menuItem);
                }
            }
        }

        /// <summary>
        /// 找合约
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="mic"></param>
        /// <returns></returns>
        private OptionVM GetOptionVMByProdCodeAndMic(string prodCode, string mic)
        {
            OptionVM p = null;
            foreach (var item in ProductDetail)
            {
                if (item.COptionCode != null && item.COptionCode.ProdCode == prodCode)
                {
                    if (item.COptionCode.MarketCode.Contains(mic) || mic == "All")
                    {
                        p = item.COptionCode;
                        break;
                    }
                }

                if (item.POptionCode != null && item.POptionCode.ProdCode == prodCode)
                {
                    if (item.POptionCode.MarketCode.Contains(mic) || mic == "All")
                    {
                        p = item.POptionCode;
                        break;
                    }
                }
            }
            return p;
        }

        /// <summary>
        /// 取正股名称，缓存中没有时请求快照
        /// </summary>
        private void LoadUnderlyingStockName()
        {
            if (string.IsNullOrEmpty(UnderlyingStockName))
            {
                UnderlyingStockName = QuaberixContext.QuoteAdapter.GetSnapshotByCache(UnderlyingStockCodeKey.ProdCode, UnderlyingStockCodeKey.MarketCode)?.Name;
                if (string.IsNullOrEmpty(UnderlyingStockName))
                {
                    try
                    {
                        UnderlyingStockName = QuaberixContext.QuoteAdapter.GetSnapshot(UnderlyingStockCodeKey.ProdCode, UnderlyingStockCodeKey.MarketCode, null, null)?.Name;
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "QuaberixQuoteTTypeBoard.LoadUnderlyingStockName", HSLogLevel.Error);
                    }
                }
            }
        }

        /// <summary>
        /// 导出excel时的列对齐设置
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, NPOI.SS.UserModel.HorizontalAlignment> GetHorizontalAlignmentSetting()
        {
            Dictionary<int, NPOI.SS.UserModel.HorizontalAlignment> horizontalAlignmentSetting = new Dictionary<int, NPOI.SS.UserModel.HorizontalAlignment>();
            horizontalAlignmentSetting.Add(1, NPOI.SS.UserModel.HorizontalAlignment.Left);

            return horizontalAlignmentSetting;
        }

        /// <summary>
        /// Walks up the visual tree from the element under the mouse. It returns true at the first
        /// DataGridRow and false if it reaches the DataGrid or the tree root first. Any exception,
        /// such as GetParent rejecting a non-visual hit element, also yields false.
        /// </summary>
        private bool IsPreviewMouseOnRow(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DataGrid dataGrid = sender as DataGrid;
                if (dataGrid == null)
                {
                    return false;
                }
                System.Windows.Point hitPoint = e.GetPosition(dataGrid);
                System.Object hitTest = dataGrid.InputHitTest(hitPoint);
                if (hitTest == null)
                {
                    return false;
                }
                DependencyObject hitobj = hitTest as DependencyObject;
                if (hitobj == null)
                {
                    return false;
                }
                bool result = false;
                while (hitobj != null)
                {
                    if (hitobj is DataGridRow)
                    {
                        result = true;
                        break;
                    }
                    else
                    {
                        if (hitobj is DataGrid)
                        {
                            result = false;
                            break;
                        }
                    }
                    hitobj = VisualTreeHelper.GetParent(hitobj);
                }

                return result;
            }
            catch
            {
                return false;
            }
        }
    }
}
