/*
 * Event handlers for the T-type quote board. They add the selected options to a named individual
 * group, switch between the index view and two price modes, reload the board when the code-side
 * combo box changes, and export call and put rows to an Excel sheet. Most handlers do their UI
 * action first. Then, if the control carries behavior info, they write a behavior-analysis record,
 * and they add a child module name only when that info has a module. The selection handler keeps a
 * shared cancellation source, so only the most recent selection change goes on past each await.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteTTypeBoard.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixQuoteTTypeBoard : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        #region event hanlder

        /// <summary>
        /// Opens the add-group dialog and, only when it reports success, adds every selected option
        /// to an individual group named by the text entered in the dialog.
        /// </summary>
        private void AddIndividualGroup(object sender, RoutedEventArgs e)
        {
            var window = new AddIndividualGroup();
            // Setting Owner ties the modal dialog to the window that hosts this board; ShowDialog
            // blocks until it closes, so IsSuccess and InputName are read only after the user has
            // finished.
            window.Owner = Window.GetWindow(this);
            window.ShowDialog();
            if (window.IsSuccess)
            {
                var options = this.SelectedOptions;
                if (options != null)
                {
                    // Each selected option is reduced to a QuoteCode carrying just its product and
                    // market codes, and the whole list goes to the manager in one call under the
                    // single input name.
                    var code = options.Select(p => new QuoteCode
                    {
                        ProdCode = p.ProdCode,
                        MarketCode = p.MarketCode
                    }).ToList();
                    UserContext.IndividualManager.AddIndividualStock(code, window.InputName);

                    {
                        // The behavior record describes only the first selected option, with its
                        // code written as ProdCode and MarketCode joined by an underscore, e.g.
                        // "A" and "B" give "A_B".
                        var behavior = BehaviorProperties.GetBehaviorInfo(this);
                        // SelectedOptions is read again here; FirstOrDefault returns null for an
                        // empty list, and then no record is written.
                        var opt = this.SelectedOptions.FirstOrDefault();
                        if (behavior != null && opt != null)
                        {
                            // HasMoudle decides whether childMoudleName is part of the record; a
                            // null module name is stored as an empty string rather than null.
                            if (behavior.HasMoudle)
                            {
                                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                                    BehaviorOperationEnum.Menu, new KeyValuePair<string, object>[]
                                    {
                                        new KeyValuePair<string, object>("function", "shareStockEvent"),
                                        new KeyValuePair<string, object>("moudleName", behavior.MoudleName ?? ""),
                                        new KeyValuePair<string, object>("childMoudleName", behavior.ChildMoudleName ?? ""),
                                        new KeyValuePair<string, object>("code", opt.ProdCode + "_" + opt.MarketCode)
                                    });
                            }
                            else
                            {
                                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                                    BehaviorOperationEnum.Menu, new KeyValuePair<string, object>[]
                                    {
                                        new KeyValuePair<string, object>("function", "shareStockEvent"),
                                        new KeyValuePair<string, object>("moudleName", behavior.MoudleName ?? ""),
                                        new KeyValuePair<string, object>("code", opt.ProdCode + "_" + opt.MarketCode)
                                    });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 点击指标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbIndex_Click(object sender, RoutedEventArgs e)
        {
            // The index view is shown before any logging, so the switch happens whether or not
            // behavior info is present.
            ShowIndexView();
            {
                var behavior = BehaviorProperties.GetBehaviorInfo(this);
                if (behavior != null)
                {
                    if (behavior.HasMoudle)
                    {
                        // If SelectedOption is null, both null-conditional parts become null and
                        // string concatenation treats them as empty, so the code value is just
                        // "_".
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                            BehaviorOperationEnum.Menu, new KeyValuePair<string, object>[]
                            {
                                new KeyValuePair<string, object>("function", "listAndNotlinkEvent"),
                                new KeyValuePair<string, object>("moudleName", behavior.MoudleName ?? ""),
                                new KeyValuePair<string, object>("childMoudleName", behavior.ChildMoudleName ?? ""),
                                new KeyValuePair<string, object>("code",
                                    SelectedOption?.ProdCode + "_" + SelectedOption?.MarketCode)
                            });
                    }
                    else
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                            BehaviorOperationEnum.Menu, new KeyValuePair<string, object>[]
                            {
                                new KeyValuePair<string, object>("function", "listAndNotlinkEvent"),
                                new KeyValuePair<string, object>("moudleName", behavior.MoudleName ?? ""),
                                new KeyValuePair<string, object>("code",
                                    SelectedOption?.ProdCode + "_" + SelectedOption?.MarketCode)
                            });
                    }
                }
            }
        }

        /// <summary>
        /// 点击交易行情
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbMarketPrice_Click(object sender, RoutedEventArgs e)
        {
            // Passing true selects the trading-price mode; the protocol-price button passes false.
            // Both buttons and the index button record the same function value, so their records
            // differ only by this control's module names and code.
            SwitchPriceMode(true);
            {
                var behavior = BehaviorProperties.GetBehaviorInfo(this);
                if (behavior != null)
                {
                    if (behavior.HasMoudle)
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                            BehaviorOperationEnum.Menu, new KeyValuePair<string, object>[]
                            {
                                new KeyValuePair<string, object>("function", "listAndNotlinkEvent"),
                                new KeyValuePair<string, object>("moudleName", behavior.MoudleName ?? ""),
                                new KeyValuePair<string, object>("childMoudleName", behavior.ChildMoudleName ?? ""),
                                new KeyValuePair<string, object>("code",
                                    SelectedOption?.ProdCode + "_" + SelectedOption?.MarketCode)
                            });
                    }
                    else
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                            BehaviorOperationEnum.Menu, new KeyValuePair<string, object>[]
                            {
                                new KeyValuePair<string, object>("function", "listAndNotlinkEvent"),
                                new KeyValuePair<string, object>("moudleName", behavior.MoudleName ?? ""),
                                new KeyValuePair<string, object>("code",
                                    SelectedOption?.ProdCode + "_" + SelectedOption?.MarketCode)
                            });
                    }
                }
            }
        }

        /// <summary>
        /// 点击协议行情
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbLinkagePrice_Click(object sender, RoutedEventArgs e)
        {
            // Passing false switches to the protocol-price mode before the usage record is
            // written.
            SwitchPriceMode(false);
            {
                var behavior = BehaviorProperties.GetBehaviorInfo(this);
                if (behavior != null)
                {
                    if (behavior.HasMoudle)
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                            BehaviorOperationEnum.Menu, new KeyValuePair<string, object>[]
                            {
                                new KeyValuePair<string, object>("function", "listAndNotlinkEvent"),
                                new KeyValuePair<string, object>("moudleName", behavior.MoudleName ?? ""),
                                new KeyValuePair<string, object>("childMoudleName", behavior.ChildMoudleName ?? ""),
                                new KeyValuePair<string, object>("code",
                                    SelectedOption?.ProdCode + "_" + SelectedOption?.MarketCode)
                            });
                    }
                    else
                    {
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                            BehaviorOperationEnum.Menu, new KeyValuePair<string, object>[]
                            {
                                new KeyValuePair<string, object>("function", "listAndNotlinkEvent"),
                                new KeyValuePair<string, object>("moudleName", behavior.MoudleName ?? ""),
                                new KeyValuePair<string, object>("code",
                                    SelectedOption?.ProdCode + "_" + SelectedOption?.MarketCode)
                            });
                    }
                }
            }
        }

        #region handle

        /// <summary>
        /// Reloads the board for the newly selected code sides. Because the handler is async void,
        /// several calls can overlap, and the shared token source makes sure only the latest one
        /// finishes the reload.
        /// </summary>
        private async void cbCodeSide_SelectionChanged(object sender, QuaberixComboBoxSelectionChangedEventArgs e)
        {
            // Cancelling the previous source makes any earlier call that is still waiting see its
            // own token as cancelled and return after its next await; the old source is disposed
            // before being replaced.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;

            await _quoteTBoardDataProvider.SetData(e.SelectedItems);
            // Checked right after the await, so a newer selection that arrived meanwhile stops
            // this call before it touches the viewport.
            if (token.IsCancellationRequested) return;

            //主动归零查看到第一位加载数据
            ViewManager.Value = 0;
            // The scroll range is rebuilt from the new record count, e.g. 50 records with a
            // viewport of 20 give a Maximum of 30; with 10 records Math.Max clamps it to 0 instead
            // of -10.
            ViewManager.TotalCount = _quoteTBoardDataProvider.TotalRecordCount;
            ViewManager.Maximum = Math.Max(0, _quoteTBoardDataProvider.TotalRecordCount -
                                              ViewManager.ViewportSize);
            // The token is passed on so a newer selection can also cut short the viewport refresh
            // itself.
            await RefreshTViewportSourceAsync(token);
            if (token.IsCancellationRequested) return;

            {
                // Setting the value to false and then back to true makes a change visible even
                // when all exercise months were already selected, so the month filter is applied
                // again to the reloaded data.
                comboBoxExerciseMonth.IsSelectedAll = false;
                comboBoxExerciseMonth.IsSelectedAll = true;
            }
            {
                var behavior = BehaviorProperties.GetBehaviorInfo(this);
                if (behavior != null)
                {
                    // The GARY constant is left out of the logged columns; the remaining items are
                    // joined with underscores, e.g. "C" and "P" give "C_P".
                    var values = e.SelectedItems?.Where(p => p != ConstString.GARY);
                    if (values != null && values.Count() > 0)
                    {
                        var showColumns = String.Join("_", values);
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                            BehaviorOperationEnum.Selection,
                            new KeyValuePair<string, object>("showColumns",
                                showColumns ?? ""));
                    }
                    else
                    {
                        // When nothing is selected or only the GARY item is selected, the record
                        // stores the fixed text "无" as the shown columns.
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this,
                            BehaviorOperationEnum.Selection,
                            new KeyValuePair<string, object>("showColumns", "无"));
                    }
                }
            }
        }
        #endregion

        #region 导出

        /// <summary>
        /// Builds the export from the grid rows rather than from the visible columns, so the call
        /// and put data is always complete whatever columns the board shows.
        /// </summary>
        private void doExport(object sender, RoutedEventArgs e)
        {
            // 始终导出用户关心的C方和P方数据，不按界面展示列导出（防止出现未展示的C方P方数据）
            //弹出对话框
            var saveFileWindow = new SaveFileDialog();
            saveFileWindow.DefaultExt = ".xlsx";
            // If the user cancels the save dialog, nothing is exported.
            if (saveFileWindow.ShowDialog() != true) return;
            string sheetName = "C方";
            string monthTitle = "Exercise Price";

            // Only grid items with a non-empty exercise price are exported; every item is cast to
            // TQuotationModel, so the grid must hold only that type.
            var data = _yValueLockDataGrid.Items
                            .Cast<TQuotationModel>()
                            .Where(m => m.StrExercisePrice != String.Empty)
                            .ToList();

            // Three tables are placed side by side on one sheet: the call rows taken from
            // COptionCode, the exercise price column in the middle, and the put rows from
            // POptionCode. The put table uses the reversed column map, so its columns mirror the
            // call side around the middle. Each table is keyed by position, and its heading is
            // taken from the dictionary with the same keys: Call, Exercise Price and Put.
            QUABERIX.Component.Quote.Common.NPOIHelper.ExportDTSToSingleSheet(
                new Dictionary<int, DataTable>()
                {
                    //表格二合一
                    { 0, QUABERIX.Component.Quote.Common.NPOIHelper.CopyToDataTable(data.Select(m => m.COptionCode),GetExportColumnMap(),false) },
                    { 1, QUABERIX.Component.Quote.Common.NPOIHelper.CopyToDataTable(data,new Dictionary<string, string>()
                    { { "StrExercisePrice", "中间行列名" } }, false) },
                    { 2, QUABERIX.Component.Quote.Common.NPOIHelper.CopyToDataTable(data.Select(m => m.POptionCode),GetExportColumnMap().Reverse().ToDictionary(m => m.Key, m => m.Value),false)}
                },
                saveFileWindow.FileName,
                sheetName,
                new Dictionary<int, string>()
                {
                    { 0, "Call" },
                    { 1, monthTitle },
                    { 2, "Put" }
                }, GetHorizontalAlignmentSetting(), new Dictionary<int, int>() { { 1, 12 } }, 0, 0);
        }

        #endregion

        #endregion
    }
}
