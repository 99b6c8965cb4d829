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

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            UcfContext.EventAggregator.Subscribe(this);
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;

            this.ProductDetail = new ObservableCollection<TQuotationModel>();

            // The empty provider stands in until real data arrives. The call-grid layout handler
            // checks for it.
            KvQQTC9IEv = new EmptyQuoteTBoardDataProvider();

            // Every named template part is required. A missing part makes initialization fail at
            // once, before any handler is attached, so the handlers below can assume non-null
            // fields.
            KinQ7X668x = VisualTreeOper.FindFirstVisualChild<DataGridRowsPresenter>(this, "ProductsPresenter");
            if (KinQ7X668x == null)
            {
                throw new ArgumentNullException("ProductsPresenter", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundRowsPresenter"));
            }

            avVQAyvZW9 = VisualTreeOper.FindFirstVisualChild<DataGrid>(this, "dataGridCall");
            if (avVQAyvZW9 == null)
            {
                throw new ArgumentNullException("dataGridCall", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundCallGrid"));
            }

            R4AQBYIgBK = VisualTreeOper.FindFirstVisualChild<DataGrid>(this, "dataGridStock");
            if (R4AQBYIgBK == null)
            {
                throw new ArgumentNullException("dataGridStock", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundProductGrid"));
            }

            HyYQz1vJjQ = VisualTreeOper.FindFirstVisualChild<DataGrid>(this, "dataGridPut");
            if (HyYQz1vJjQ == null)
            {
                throw new ArgumentNullException("dataGridPut", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundPutGrid"));
            }

            BG5pWWbtfU = VisualTreeOper.FindFirstVisualChild<ScrollBar>(this, "ScrollBar");
            if (BG5pWWbtfU == null)
            {
                throw new ArgumentNullException("ScrollBar", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundScrollBar"));
            }

            eyJpPERTt5 = VisualTreeOper.FindFirstVisualChild<ScrollViewer>(avVQAyvZW9);
            if (eyJpPERTt5 == null)
            {
                throw new ArgumentNullException(GetLocalizeString("ResKey_Error_ControlTemplateNotFoundScrollViewer"), "callScrollViewer");
            }

            gw9pEtx1HL = VisualTreeOper.FindFirstVisualChild<ScrollViewer>(R4AQBYIgBK);
            if (gw9pEtx1HL == null)
            {
                throw new ArgumentNullException(GetLocalizeString("ResKey_Error_ControlTemplateNotFoundScrollViewer"), "stockScrollViewer");
            }

            nHKpbDFTXS = VisualTreeOper.FindFirstVisualChild<ScrollViewer>(HyYQz1vJjQ);
            if (nHKpbDFTXS == null)
            {
                throw new ArgumentNullException(GetLocalizeString("ResKey_Error_ControlTemplateNotFoundScrollViewer"), "putScrollViewer");
            }

            owlpvUHyIZ = VisualTreeOper.FindFirstVisualChild<QuaberixMultiComboBox>(this, "cmbOptionMonth");
            if (owlpvUHyIZ == null)
            {
                throw new ArgumentNullException("cmbOptionMonth", GetLocalizeString("ResKey_Error_ControlTemplateNotFoundOptionMonthMultiComboBox"));
            }

            BG5pWWbtfU.ValueChanged += scrollBar_ValueChanged;
            BG5pWWbtfU.PreviewMouseUp += _scrollBar_PreviewMouseUp;
            KinQ7X668x.SizeChanged += presenter_SizeChanged;
            avVQAyvZW9.SelectionChanged += callGrid_SelectionChanged;
            R4AQBYIgBK.SelectionChanged += productGrid_SelectionChanged;
            HyYQz1vJjQ.SelectionChanged += putGrid_SelectionChanged;
            avVQAyvZW9.LoadingRow += _dataGrid_LoadingRow;
            avVQAyvZW9.UnloadingRow += _dataGrid_UnloadingRow;

            HyYQz1vJjQ.LoadingRow += _dataGrid_LoadingRow;
            HyYQz1vJjQ.UnloadingRow += _dataGrid_UnloadingRow;

            avVQAyvZW9.PreviewMouseDoubleClick += _dataGrid_PreviewMouseDoubleClick;
            HyYQz1vJjQ.PreviewMouseDoubleClick += _dataGrid_PreviewMouseDoubleClick;

            avVQAyvZW9.PreviewKeyDown += CallGrid_PreviewKeyDown;
            HyYQz1vJjQ.PreviewKeyDown += PutGrid_PreviewKeyDown;
            R4AQBYIgBK.PreviewKeyDown += ProductGrid_PreviewKeyDown;

            avVQAyvZW9.PreviewKeyUp += DataGrid_PreviewKeyUp;
            HyYQz1vJjQ.PreviewKeyUp += DataGrid_PreviewKeyUp;
            R4AQBYIgBK.PreviewKeyUp += DataGrid_PreviewKeyUp;

            eyJpPERTt5.ScrollChanged += _callScrollViewer_ScrollChanged;
            nHKpbDFTXS.ScrollChanged += _putScrollViewer_ScrollChanged;
            avVQAyvZW9.LayoutUpdated += _callGrid_LayoutUpdated;
            eyJpPERTt5.PreviewMouseWheel += Control_PreviewMouseWheel;
            gw9pEtx1HL.PreviewMouseWheel += Control_PreviewMouseWheel;
            nHKpbDFTXS.PreviewMouseWheel += Control_PreviewMouseWheel;
            owlpvUHyIZ.SelectionChanged += viewManager_OptionMonthComboBox_SelectionChanged;

            avVQAyvZW9.PreviewMouseRightButtonDown += OnPreviewMouseRightButtonDown;
            R4AQBYIgBK.PreviewMouseRightButtonDown += _productGrid_PreviewMouseRightButtonDown;
            HyYQz1vJjQ.PreviewMouseRightButtonDown += OnPreviewMouseRightButtonDown;

            UserContext.IndividualManager.OnAddIndividualStock += IndividualManager_OnAddIndividualStock;
            UserContext.IndividualManager.OnRemoveIndividualStock += IndividualManager_OnRemoveIndividualStock;

            SystemCommomStyle.StaticPropertyChanged += QUABERIX_Core_SystemCommomStyle_StaticPropertyChanged;

            // Rows are sized before the date bar is shown. An underlying code set before the
            // template loaded is then applied now, because the change handler could not use the
            // grids earlier.
            this.UpdateRows();
            //显示数据日期栏
            ShowQuoteTBoardDateBar();
            if (UnderlyingStockCodeKey != null)
            {
                Base_UnderlyingStockCodeKeyChanged(UnderlyingStockCodeKey);
            }
        }

        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            // When EnableActiveAndDeactive is false, activation and deactivation leave quote
            // subscriptions unchanged.
            if (!EnableActiveAndDeactive)
            {
                return;
            }

            QuoteUtil.SubscribeQuote(this, cyyQdQZQKc);
        }

        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);

            if (!EnableActiveAndDeactive)
            {
                return;
            }

            QuoteUtil.UnSubscribeQuote(this, cyyQdQZQKc);
        }

        private void _dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row handlers are attached as rows load and removed as they unload. Virtualized rows
            // are reused, so without the removal a reused row would raise the click more than
            // once.
            e.Row.PreviewMouseLeftButtonDown += Grid_PreviewMouseLeftButtonDown;
        }

        private void _dataGrid_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.PreviewMouseLeftButtonDown -= Grid_PreviewMouseLeftButtonDown;
        }

        #endregion

        #region Event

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
            // Qhap3Zb16l is set by the right-button handlers. For the strike column it is
            // ExercisePrice, so no option is resolved and the click is ignored.
            switch (Qhap3Zb16l)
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
            // Only changes to the watchlist this board follows are applied. Codes not found on the
            // current board are skipped.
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

        private void QUABERIX_Core_SystemCommomStyle_StaticPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MinimumDisplayWidth")
            {
                this.UpdateRows();
            }
        }

        private void _productGrid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A right click on the strike column shows no menu, and marking it handled keeps the
            // grid from changing its selection.
            this.ContextMenu = null;
            this.Qhap3Zb16l = TOptionType.ExercisePrice;
            e.Handled = true;
        }

        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // An empty board loses its context menu and skips setting the option side. When rows
            // exist, the stored menu c1Sp67T1ey is restored if it had been cleared, for example by
            // a right click on the strike column.
            if (this.ViewManager.TotalCount == 0 && this.ContextMenu != null)
            {
                this.ContextMenu = null;
                return;
            }
            else if (this.ViewManager.TotalCount > 0 && this.ContextMenu == null)
            {
                this.ContextMenu = c1Sp67T1ey;
            }

            if (sender == avVQAyvZW9)
            {
                this.Qhap3Zb16l = TOptionType.Call;
            }
            else if (sender == HyYQz1vJjQ)
            {
                this.Qhap3Zb16l = TOptionType.Put;
            }
        }
        private void _dataGrid_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click counts only when it lands inside a row. Clicks on headers, scroll
            // bars or empty space are ignored.
            if (!IsPreviewMouseOnRow(sender, e))
            {
                return;
            }
            DataGrid_PreviewMouseDoubleClick(sender as DataGrid);
        }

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
                    // Temp is set on the UI thread. When called from another thread, the
                    // assignment is marshalled through the dispatcher.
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
                        QuaberixContext.QuoteAdapter.SubscribeQuote(model.COptionCode.ProdCode, model.COptionCode.MarketCode);
                    }

                    if (model.POptionCode != null)
                    {
                        QuaberixContext.QuoteAdapter.SubscribeQuote(model.POptionCode.ProdCode, model.POptionCode.MarketCode);
                    }
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QuaberixQuoteTTypeBoard.DataGrid_PreviewMouseDoubleClick", HSLogLevel.Error);
                return;
            }

            // The buttons are enabled again whether the reload succeeds or fails. A failure is
            // swallowed here, so it never reaches the caller of this async void handler.
            try
            {
                await ViewManager.ProcessMulitYtpeData(true);
                SetButtionEnable(true);
            }
            catch (Exception er)
            {
                SetButtionEnable(true);
                return;
            }
        }

        private void scrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int nSelectPageIndex = (int)BG5pWWbtfU.Value;
            // When the value equals the view manager's Maximum, nothing is written back, so
            // ViewManager.Value stays below that bound.
            if (nSelectPageIndex != this.ViewManager.Maximum)
            {
                ViewManager.Value = nSelectPageIndex;

                // Data is only paged while the user drags the thumb with the left button held.
                // Value changes made from code, such as syncing ViewManager, don't trigger a load
                // here.
                if (BG5pWWbtfU.IsMouseCaptureWithin && Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    this.rFmpxEBGwJ = true;

                    PageQuoteDataAsync();
                }
            }
        }

        private void CallGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.ScrollHorizontalOnKeyDown(this.avVQAyvZW9, this.eyJpPERTt5, e, true);
        }

        private void ProductGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.ScrollHorizontalOnKeyDown(this.R4AQBYIgBK, this.gw9pEtx1HL, e, false);
        }

        private void PutGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            this.ScrollHorizontalOnKeyDown(this.HyYQz1vJjQ, this.nHKpbDFTXS, e);
        }

        private void _callGrid_LayoutUpdated(object sender, EventArgs e)
        {
            // While the data provider is null or still the empty placeholder set at
            // initialization, the call grid has no real columns, so scrolling now would be lost.
            // The handler stays attached and tries again on the next layout pass.
            if (KvQQTC9IEv == null || KvQQTC9IEv is EmptyQuoteTBoardDataProvider)
            {
                return;
            }

            if (eyJpPERTt5.HorizontalOffset != eyJpPERTt5.ScrollableWidth)
            {
                // Scrolling the call grid to its right end keeps its columns nearest the strike
                // column in view. The handler then unhooks itself, so this happens once after real
                // data arrives and later layout passes leave the user's scroll position alone.
                eyJpPERTt5.ScrollToRightEnd();
                // 横向滚动到最右侧之后取消监听，避免影响后续正常行情数据操作
                avVQAyvZW9.LayoutUpdated -= _callGrid_LayoutUpdated;
            }
        }

        private async void viewManager_OptionMonthComboBox_SelectionChanged(object sender, QuaberixComboBoxSelectionChangedEventArgs e)
        {
            this.ViewManager.OptionMonth = (OptionMonth)e.Datum;
            try
            {
                this.Temp = string.Format("{0} ({1})", this.TemplateLocalizeKey, this.ProductProblemCode);
                await this.ViewManager.ProcessMulitYtpeData();

                SetButtionEnable(true);
            }
            catch
            {
                SetButtionEnable(true);
                throw;
            }
        }

        private void DataGrid_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Home and End count here as well as the paging keys, so any keyboard move of the
            // selection publishes the underlying security of the newly selected strike row.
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
            // Tab and Left Shift are left unhandled so keyboard focus navigation between the grids
            // keeps working.
            if (e.Key == Key.Tab || e.Key == Key.LeftShift)
            {
                e.Handled = false;
                return;
            }

            if (e.Key == Key.PageUp || e.Key == Key.PageDown)
            {
                // The ScrollChanged handlers are detached while a page loads, so the scroll
                // offsets that change as rows are replaced don't feed back into grid syncing. They
                // are attached again after both awaits, and the same pair is always removed and
                // re-added, so the count of attached handlers stays balanced.
                scrollViewer.ScrollChanged -= _callScrollViewer_ScrollChanged;
                scrollViewer.ScrollChanged -= _putScrollViewer_ScrollChanged;
                if (e.Key == Key.PageUp)
                {
                    await this.ViewManager.ProcessMulitYtpeData();
                    if (dataGrid.Items != null && dataGrid.Items.Count > 0)
                    {
                        // After PageUp the selection goes to the last row when the view manager
                        // reports the top row, otherwise to the first. PageDown below does the
                        // reverse, so the caret lands at the edge nearest where the user came
                        // from.
                        if (this.ViewManager.IsTopRow)
                        {
                            dataGrid.SelectedIndex = dataGrid.Items.Count - 1;
                        }
                        else
                        {
                            dataGrid.SelectedIndex = 0;

                        }
                        // Focus returns to the grid so the next key press keeps paging this grid
                        // instead of going to whatever got focus while the data loaded.
                        dataGrid.Focus();
                    }
                }
                else if (e.Key == Key.PageDown)
                {
                    await this.ViewManager.ProcessMulitYtpeData();
                    if (dataGrid.Items != null && dataGrid.Items.Count > 0)
                    {
                        if (this.ViewManager.IsTopRow == false)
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
                scrollViewer.ScrollChanged += _callScrollViewer_ScrollChanged;
                scrollViewer.ScrollChanged += _putScrollViewer_ScrollChanged;
            }
            else if (new Key[] { Key.Left, Key.Right }.Contains(e.Key))
            {
                // The key is marked handled even when horizontal scrolling is not allowed (the
                // strike grid), so Left and Right never move the cell focus sideways in any of the
                // three grids.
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
            // Data is reloaded only when the product problem code is Normal. Buttons are enabled
            // again in every case except a rethrown failure.
            if (ProductProblemCode == ProductProblemCodes.Normal)
            {
                try
                {
                    this.Temp = string.Format("{0} ({1})", this.TemplateLocalizeKey, this.ProductProblemCode);
                    var topic = await this.ViewManager.ProcessMulitYtpeData();
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QuaberixQuoteTTypeBoard.GlobalForceRefresh.ProcessMulitYtpeData", HSLogLevel.Error);
                    throw;
                }
            }
            SetButtionEnable(true);
        }

        private async void TimerStep()
        {
            try
            {
                // After a one-second delay the CSV progress indicator is hidden. Any failure is
                // ignored.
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
            // Headers are compared by reference. With iBool true, an existing item is replaced at
            // the same index so the menu order stays the same. Otherwise the existing item is kept
            // and the new one is dropped.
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
                    // Matches when the market code contains mic as a substring, or when mic is
                    // "All". The call side is checked before the put side, and the first match in
                    // row order is returned. Null means the code is not on the board.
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
            // A cached snapshot is tried before a live snapshot request. A name that is already
            // set is kept. A failed request is logged and leaves the name empty, so a later call
            // tries again.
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
            // Column 1 of the Excel export is left-aligned. Columns not listed use the exporter's
            // default alignment.
            Dictionary<int, NPOI.SS.UserModel.HorizontalAlignment> horizontalAlignmentSetting = new Dictionary<int, NPOI.SS.UserModel.HorizontalAlignment>();
            horizontalAlignmentSetting.Add(1, NPOI.SS.UserModel.HorizontalAlignment.Left);

            return horizontalAlignmentSetting;
        }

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
                // Walks up the visual tree from the hit element. Reaching a DataGridRow means the
                // click was on a row. Reaching the DataGrid first means it was on some other part
                // of the grid, so the walk stops there without looking at outer grids.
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
