/*
 * Handles user input on a T-shaped option quote board: resetting and reloading data, keyboard and
 * mouse-wheel paging, selection and double-click notifications, the multi-stock button, and
 * exporting rows to a spreadsheet file. Paging moves ViewManager.Value by one ViewportSize window,
 * calls RefreshTViewportSourceAsync, and then re-sends the selected row through StockClick.
 * StockClick sends nothing while _isKeyPressed is true, so the key handler and ProductSetter clear
 * that flag before they refresh. Churn shares _cancellationTokenSource with later calls, so each
 * new reload cancels the previous one.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTTypeBoard : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        #region tick
        /// <summary>
        /// Resets the board to an empty state and reloads it. When no token is given, any earlier
        /// load is cancelled and a fresh token source is created; a caller-supplied token leaves
        /// the shared source untouched.
        /// </summary>
        private async void Churn(CancellationToken? token)
        {

            if (token == null)
            {
                // The old source is cancelled before it is disposed, so a load still awaiting it
                // stops instead of filling the board with rows for the previous contract.
                if (_cancellationTokenSource != null)
                {
                    //如果下载过程中 切换到其他合约 则
                    //取消正在下载的数据
                    _cancellationTokenSource.Cancel();
                    //销毁
                    _cancellationTokenSource.Dispose();
                }
                //重新设置取消令牌
                _cancellationTokenSource = new CancellationTokenSource();
                token = _cancellationTokenSource.Token;
            }

            // The provider is replaced and both the scroll position and its maximum are set to 0
            // before the refresh, so the reload starts from the first row with no expiry months
            // listed.
            _quoteTBoardDataProvider = new FixedQuoteTBoardDataProvider(null);
            ViewManager.Value = 0;
            ViewManager.Maximum = 0;
            ExerciseMonth = new List<string>();
            await RefreshTViewportSourceAsync(token);

        }
        #endregion

        #region KeyDown MouseWhell KeyUp
        //键盘事件
        private async void KeyBoard_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only on keys accepted by OnKeyUpDown, and only while _isKeyPressed is set; the
            // flag is cleared first, otherwise the StockClick call below would return without
            // sending.
            if (OnKeyUpDown(e.Key))
            {
                if (_isKeyPressed)
                {
                    _isKeyPressed = false;
                    // Refreshes only when there is more than one page: with 30 rows and a viewport
                    // of 20 it reloads, but with 15 rows it does not.
                    if (ViewManager.TotalCount > ViewManager.ViewportSize)
                    {
                        await this.RefreshTViewportSourceAsync(null);
                    }
                    // If the sender is not a DataGrid, nothing is sent for the selection.
                    var dataGrid = sender as DataGrid;
                    if (dataGrid == null)
                    {
                        return;
                    }
                    StockClick(dataGrid.SelectedItem as TQuotationModel);
                }
            }
        }

        //滚动事件
        private async void MouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer == null)
            {
                return;
            }
            //水平滚动
            if ((Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt)) && scrollViewer.ScrollableWidth != 0)
            {
                if (e.Delta < 0)
                {
                    // Scrolling further right at the right edge wraps back to offset 0; scrolling
                    // left at offset 0 does nothing.
                    if (scrollViewer.HorizontalOffset == scrollViewer.ScrollableWidth)
                    {
                        scrollViewer.ScrollToHorizontalOffset(0);
                    }
                    else
                    {
                        scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + 10);
                    }
                }
                else
                {
                    if (scrollViewer.HorizontalOffset > 0)
                    {
                        scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - 10);
                    }
                }
                e.Handled = true;
            }
            //垂直滚动
            else
            {
                // Wheel down is treated as PageDown and wheel up as PageUp, so the default branch
                // is never reached.
                var key = (e.Delta < 0 ? Key.PageDown : Key.PageUp);
                switch (key)
                {
                    case Key.PageUp:
                        // At the top, PageUp wraps to Maximum; otherwise it moves back one
                        // viewport, clamped at 0, so Value 5 with a viewport of 20 becomes 0.
                        if (ViewManager.Value <= 0)
                        {
                            ViewManager.Value = ViewManager.Maximum;
                        }
                        else
                        {
                            ViewManager.Value = Math.Max(0, ViewManager.Value - ViewManager.ViewportSize);
                        }
                        e.Handled = true;
                        await RefreshTViewportSourceAsync(null);
                        // After the new page loads, the row at the stored selected index is sent
                        // again so listeners follow the page change.
                        StockClick(ProductDetail.ElementAt(_stockSelectedIndex));
                        break;
                    case Key.PageDown:
                        // Wraps to the first page once the next window would pass the last row:
                        // with TotalCount 50 and a viewport of 20, Value 30 gives 50 > 49 and
                        // resets to 0, while Value 20 gives 40 and moves to Min(Maximum, 40).
                        if (ViewManager.Value + ViewManager.ViewportSize > ViewManager.TotalCount - 1)
                        {
                            ViewManager.Value = 0;
                        }
                        else
                        {
                            ViewManager.Value = Math.Min(ViewManager.Maximum, ViewManager.Value + ViewManager.ViewportSize);
                        }
                        e.Handled = true;
                        await RefreshTViewportSourceAsync(null);
                        StockClick(ProductDetail.ElementAt(_stockSelectedIndex));
                        break;
                    default:
                        break;
                }
            }

        }

        #endregion

        #region EventFunc

        //选中发送消息
        private async void StockClick(TQuotationModel vm)
        {
            // Rows with an empty StrExercisePrice are never sent; the export below drops the same
            // rows.
            if (vm == null || _isKeyPressed || vm.StrExercisePrice == string.Empty)
            {
                return;
            }

            // One event carries both the call and the put code of the row, together with the
            // current option type.
            var args = new QuaberixQuoteTBoardEventArgs(new QuoteCode(vm.COptionCode.ProdCode, vm.COptionCode.MarketCode),
                new QuoteCode(vm.POptionCode.ProdCode, vm.POptionCode.MarketCode),
                _currentOptionType, StockClickedEvent);

            OnStockClicked(args);
        }


        /// <summary>
        /// 双击事件
        /// </summary>
        private async void OnStockDoubleClicked(DataGrid dataGrid)
        {
            if (dataGrid.SelectedItem != null)
            {
                // Proceeds only when the selected row has a generated container that is a
                // FrameworkElement.
                var dependencyObject = dataGrid.ItemContainerGenerator.ContainerFromItem(dataGrid.SelectedItem);
                if (dependencyObject == null || !(dependencyObject is FrameworkElement))
                    return;

                var model = dataGrid.SelectedItem as TQuotationModel;
                if (model == null)
                    return;

                // A double-click in _hierarchyLockDataGrid picks the call side of the row; a click
                // in any other grid picks the put side.
                var optionModel = (dataGrid == _hierarchyLockDataGrid) ? model.COptionCode : model.POptionCode;

                if (string.IsNullOrEmpty(optionModel.ProdCode))
                    return;

                // DisableState is called before the double-click event is raised.
                DisableState();
                var e = new QuaberixQuoteEventArgs(new QuoteCode()
                {
                    ProdCode = optionModel.ProdCode,
                    MarketCode = optionModel.MarketCode
                }, StockDoubleClickedEvent);
                OnStockDoubleClicked(e);

                // Records the double-click for behavior analysis. ChildMoudleName is added only
                // when HasMoudle is true, and ChooseValue is "ProdCode.MarketCode", so codes X and
                // Y give "X.Y".
                BehaviorInfo behavior = BehaviorProperties.GetBehaviorInfo(this);
                if (behavior != null)
                {
                    if (behavior.HasMoudle == false)
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                            BehaviorOperationEnum.DoubleClick,
                            new KeyValuePair<string, object>("MoudleName", behavior.MoudleName ?? ""),
                            new KeyValuePair<string, object>("ChooseValue", optionModel.ProdCode + "." + optionModel.MarketCode));
                    }
                    else
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                            BehaviorOperationEnum.DoubleClick,
                            new KeyValuePair<string, object>("MoudleName", behavior.MoudleName ?? ""),
                            new KeyValuePair<string, object>("ChildMoudleName", behavior.ChildMoudleName ?? ""),
                            new KeyValuePair<string, object>("ChooseValue", optionModel.ProdCode + "." + optionModel.MarketCode));
                    }
                }




            }
        }

        /// <summary>
        /// Raises the multi-stock event for SelectedOption, but only when ShowMultiStock is true.
        /// </summary>
        private async void MultiStockBtnClicked()
        {
            if (ShowMultiStock == false)
            {
                return;
            }

            DisableState();

            var args = new QuaberixQuoteMultiStockEventArgs(0, new QuoteCode(SelectedOption.ProdCode, SelectedOption.MarketCode), QuaberixQuoteMultiStockEvent);
            OnQuaberixQuoteMultiStock(args);
        }

        /// <summary>
        /// Clears the key flag before refreshing so that the selection of _hierarchyLockDataGrid is
        /// sent afterwards.
        /// </summary>
        private async void ProductSetter()
        {
            _isKeyPressed = false;
            await RefreshTViewportSourceAsync(null);
            StockClick(_hierarchyLockDataGrid.SelectedItem as TQuotationModel);
        }
        #endregion

        #region MyRegion
        /// <summary>
        /// Exports quote rows to a file chosen in a save dialog, then reports success or failure in
        /// a message box. Cancelling the dialog exports nothing.
        /// </summary>
        private async void Download(bool isAll)
        {
            SaveFileDialog saveFileWindow = new SaveFileDialog()
            {
                Filter = AppConstant.DialogDes.XlsFilter,
                AddExtension = false,
                FilterIndex = 2,
                FileName = AppConstant.DialogDes.DefaultFileName,
                Title = AppConstant.DialogDes.SaveFileDialogTitle
            };
            if (saveFileWindow.ShowDialog(Window.GetWindow(this)) == true)
            {
                List<TQuotationModel> data = null;
                // Fetches every record from the provider only when isAll is set and the records do
                // not fit in one viewport; otherwise the rows already shown are used, without the
                // empty exercise-price rows.
                if (isAll && _quoteTBoardDataProvider.TotalRecordCount > ViewManager.ViewportSize)
                {
                    data = await this._quoteTBoardDataProvider.GetData(0, this._quoteTBoardDataProvider.TotalRecordCount);
                }
                else
                {
                    data = this.ProductDetail.Where(x => x.StrExercisePrice != string.Empty).ToList();
                }

                // When the month box shows "全部", the heading lists all expiry months joined by
                // commas; otherwise it uses the month shown.
                string monthTitle = this.comboBoxExerciseMonth.DisplayText == "全部" ? string.Join(",", this._quoteTBoardDataProvider.GetExpireMonth()) : this.comboBoxExerciseMonth.DisplayText;
                // Loads the underlying name first so that UnderlyingStockName is current when the
                // heading is built.
                LoadUnderlyingStockName();
                var titleText = UnderlyingStockName + " " + monthTitle + AppConstant.DialogDes.RecordText;
                try
                {
                    // The rows and then the heading are written to the file chosen in the dialog.
                    // Any failure here is reported to the user through the message box instead of
                    // being thrown. The display string is copied to a local first, so the
                    // background task reads a plain value instead of touching this control.
                    var fillString = NullDisplayString;
                    await Task.Run(() =>
                    {
                        NPOIExcelHelper.CreateQuoteExcel<TQuotationModel>(data, saveFileWindow.FileName, fillString);
                    });
                    await Task.Run(() =>
                    {
                        NPOIExcelHelper.WriteHead(saveFileWindow.FileName, "Sheet1", titleText);
                    });

                    QuaberixMessageBox.Show(Window.GetWindow(this), AppConstant.DialogDes.ExportDataSuccessfulText, AppConstant.DialogDes.TipsText, AppConstant.DialogDes.CloseText, System.Windows.Visibility.Collapsed);

                }
                catch (Exception ex)
                {
                    QuaberixMessageBox.Show(Window.GetWindow(this), AppConstant.DialogDes.ExportDataFailedText + ex.Message, AppConstant.DialogDes.TipsText, AppConstant.DialogDes.CloseText, System.Windows.Visibility.Collapsed);
                }
            }
        }
        #endregion
    }
}
