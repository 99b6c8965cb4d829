/*
 * Code-behind for a grid that pairs A-side and H-side codes of the same product, handling its
 * context menu, double-click, sorting and resizing. FormInitialize builds the context menu once
 * from the feature flags, and Grid_ContextMenuOpening rebuilds the group submenus each time it
 * opens. Both the menu handlers and the double-click path go through UpdateCurrentQuote, which
 * uses the last mouse event to set the shared selectedCode and selectedCodes fields. The column's
 * display position decides whether the A or the H code of the clicked row is used.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteAHComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        private void FormInitialize()
        {
            // Reuses a context menu already assigned to the control if it is an HsContextMenu, so
            // any items declared elsewhere are kept. Otherwise it builds a new one.
            HsContextMenu contextMenu = ContextMenu as HsContextMenu;

            if (contextMenu == null)
            {
                contextMenu = new HsContextMenu();

                // The two-way binding keeps the menu's font size in step with the grid's, so
                // resizing the grid text also resizes the menu.
                var fonsizebind = new System.Windows.Data.Binding("FontSize");
                fonsizebind.Mode = BindingMode.TwoWay;
                fonsizebind.Source = evnoRioGrid;
                contextMenu.SetBinding(ContextMenu.FontSizeProperty, fonsizebind);

                // The style is applied only when the resource dictionary holds a Style under that
                // key; a missing key leaves the default look.
                Style cms = new ResourceDictionary
                {
                    Source = new Uri("/Theme/StyleContextMenu.xaml", UriKind.Relative)
                }["QuoteBoardContextMenu"] as Style;
                if (cms != null) contextMenu.Style = cms;
            }

            #region 添加自选
            if (IsCustomIndividual)
            {
                MenuItem hideSelfColumn = new MenuItem();
                hideSelfColumn.Click += IndividualButton_Click;
                // The item's header comes from IsExported through the converter, so the label
                // follows that property without extra code.
                var isexportbind = new System.Windows.Data.Binding("IsExported");
                isexportbind.Mode = BindingMode.TwoWay;
                isexportbind.Source = this;
                isexportbind.Converter = new QuaberixQuoteBoardIndividualConverter();
                hideSelfColumn.SetBinding(MenuItem.HeaderProperty, isexportbind);

                AddMenuItem(contextMenu, hideSelfColumn);
                // Removing the handler before adding it keeps Grid_ContextMenuOpening attached
                // once, however many of the flag blocks run.
                this.ContextMenuOpening -= Grid_ContextMenuOpening;
                this.ContextMenuOpening += Grid_ContextMenuOpening;
                this.ContextMenu = contextMenu;
            }


            //添加股票组
            if (ShowIndividualGroup)
            {
                this.addIndividualMenuItem = new MenuItem();
                this.addIndividualMenuItem.Header = "添加到自选";

                // This first list is only a starting set. Grid_ContextMenuOpening clears it and
                // rebuilds it with check marks each time the menu opens.
                foreach (var groupName in UserContext.IndividualManager.GetIndividualGroup())
                {
                    if (groupName == UserContext.IndividualManager.IndividualStockName) continue;
                    var addItem = new MenuItem() { Header = groupName };
                    addItem.Click += AddToGroupItem_Click;
                    this.addIndividualMenuItem.Items.Add(addItem);
                }


                // The default group is kept out of the loop above and held in its own field. Each
                // opening then puts it at the top of the add submenu.
                this.defaultGroupMenuItem = new MenuItem() { Header = UserContext.IndividualManager.IndividualStockName };
                defaultGroupMenuItem.Click += IndividualStockItem_Click;

                this.AddMenuItem(contextMenu, this.addIndividualMenuItem);

                #region 自选移除
                // The remove item starts with no children; Grid_ContextMenuOpening fills it and
                // hides it when the selected code is in no group.
                this.removeIndividualMenuItem = new MenuItem() { Header = "从自选中移除" };
                this.AddMenuItem(contextMenu, this.removeIndividualMenuItem);

                this.ContextMenuOpening -= Grid_ContextMenuOpening;
                this.ContextMenuOpening += Grid_ContextMenuOpening;
                this.ContextMenu = contextMenu;

                #endregion
            }
            #endregion

            //添加到组合
            if (this.ShowMultiStock)
            {
                // This item and the block-membership item below go straight into Items, without
                // the header check in AddMenuItem.
                var subItem1 = new MenuItem() { Header = "添加对应股票到组合中交易" };
                subItem1.Click += subItem1_Click;
                contextMenu.Items.Add(subItem1);
                this.ContextMenu = contextMenu;
            }

            #region 自定义导出 

            if (IsCustomExport)
            {
                var exportItem1 = new MenuItem() { Header = "保存画面为图片" };
                var exportItem2 = new MenuItem() { Header = "导出JSON格式" };
                exportItem2.Click += MenuItem_Click;
                var exportItem3 = new MenuItem() { Header = "导出Excel表格" };
                exportItem3.Click += MenuItem_Click_1;
                exportItem1.Items.Add(exportItem2);
                exportItem1.Items.Add(exportItem3);
                contextMenu.Items.Add(exportItem1);
                this.AddMenuItem(contextMenu, exportItem1);
                this.ContextMenuOpening -= Grid_ContextMenuOpening;
                this.ContextMenuOpening += Grid_ContextMenuOpening;
                this.ContextMenu = contextMenu;
            }

            #endregion

            #region 个股所属板块。
            if (ShowStockBlockBelong)
            {
                var mi = new MenuItem() { Header = "查看合约所属板块" };
                mi.Click += StockBlockBelong_Click;
                // Binding Visibility to ShowStockBlockBelong through the converter hides the item
                // again if that flag later turns false.
                var visbind = new System.Windows.Data.Binding("ShowStockBlockBelong");
                visbind.Mode = BindingMode.TwoWay;
                visbind.Source = this;
                visbind.Converter = new QUABERIX.Core.BoolToVisibilityConverter();
                mi.SetBinding(MenuItem.VisibilityProperty, visbind);


                contextMenu.Items.Add(mi);
                this.ContextMenu = contextMenu;
            }
            #endregion

            // Covers the case where the existing menu already had items but no flag block assigned
            // it.
            if (contextMenu.Items != null && contextMenu.Items.Count > 0)
                this.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Built lazily on the first call and cached in nameMap, so the Add calls run only once and
        /// cannot hit a duplicate key. Every key maps to itself.
        /// </summary>
        private Dictionary<string, string> GetHValueNameMap()
        {
            if (nameMap == null)
            {
                nameMap = new Dictionary<string, string>();
                nameMap.Add("LastPrice", "LastPrice");
                nameMap.Add("ActiveRatio", "ActiveRatio");
                nameMap.Add("AHRatio", "AHRatio");
                nameMap.Add("ABSpread", "ABSpread");
                nameMap.Add("ABProportion", "ABProportion");
                nameMap.Add("HKDGap", "HKDGap");
                nameMap.Add("BaseIndex", "BaseIndex");
                nameMap.Add("DailyIndex", "DailyIndex");
                nameMap.Add("RMBGap", "RMBGap");
                nameMap.Add("PremiumValue", "PremiumValue");
                nameMap.Add("PremiumPercent", "PremiumPercent");
                nameMap.Add("Status", "Status");
            }
            return nameMap;
        }

        /// <summary>
        /// Returns false only when there is no event or the hit test finds nothing. Otherwise it
        /// returns true, even if no row was hit. In that case selectedCode and selectedCodes keep
        /// their earlier values.
        /// </summary>
        private bool UpdateCurrentQuote(MouseButtonEventArgs e)
        {
            bool result = true;
            if (e == null)
                return false;

            Point p = e.GetPosition(rowsPresenter);
            HitTestResult hitResult = VisualTreeHelper.HitTest(rowsPresenter, p);
            if (hitResult == null)
                return false;

            // Walks up from the visual that was hit to its DataGridCell, so a click on text or a
            // border inside a cell still finds the cell.
            DataGridCell cell = TreeHelper.TryFindParent<DataGridCell>(hitResult.VisualHit);
            if (cell != null && cell.Column != null)
            {
                AHComparisonItem item = cell.DataContext as AHComparisonItem;
                if (item != null)
                {
                    // Display positions 0 to 6 count as the A side and the rest as the H side. A
                    // click in the column shown at position 3 picks AProdCode/AMarketCode, and one
                    // at position 7 picks the H pair. Moving columns changes which side a cell
                    // gives.
                    if (cell.Column.DisplayIndex <= 6)
                    {
                        selectedCode = new QuoteCode() { ProdCode = item.AProdCode, MarketCode = item.AMarketCode };
                        // selectedCodes holds the same-side code of every row in ProductDetail, in
                        // that order, so receivers get the whole list along with the chosen one.
                        selectedCodes = ProductDetail.Select(a => new QuoteCode() { ProdCode = a.AProdCode, MarketCode = a.AMarketCode }).ToList();
                    }
                    else
                    {
                        selectedCode = new QuoteCode() { ProdCode = item.HProdCode, MarketCode = item.HMarketCode };
                        selectedCodes = ProductDetail.Select(a => new QuoteCode() { ProdCode = a.HProdCode, MarketCode = a.HMarketCode }).ToList();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Passing false skips the hit test and shows the block window for whatever code was last
        /// selected.
        /// </summary>
        private void ShowStockBlock(bool isUpdateCurrent = true)
        {
            if (isUpdateCurrent)
                UpdateCurrentQuote(lastMouseButtonArgs);
            if (selectedCode == null)
                return;
            StockBlockWindow.Show(selectedCode, Window.GetWindow(this));
        }

        private void Grid_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The selection comes from the last stored mouse event, not from this event, because
            // ContextMenuEventArgs gives no cell.
            UpdateCurrentQuote(lastMouseButtonArgs);
            if (selectedCode == null)
                return;
            // HasIndividual is set before the menu-item check, so it stays current even when the
            // group menus were never built.
            HasIndividual = UserContext.IndividualManager.ExistIndividualStock(selectedCode.ProdCode, selectedCode.MarketCode, "");
            if (addIndividualMenuItem == null || removeIndividualMenuItem == null)
                return;
            // Both submenus are cleared and rebuilt on every opening, so group lists and check
            // marks reflect groups added or removed since the last opening.
            addIndividualMenuItem.Items.Clear();
            addIndividualMenuItem.Items.Add(defaultGroupMenuItem);
            removeIndividualMenuItem.Items.Clear();
            foreach (var groupName in UserContext.IndividualManager.GetIndividualGroup())
            {
                if (groupName == UserContext.IndividualManager.IndividualStockName) continue;
                var addItem = new MenuItem() { Header = groupName };
                addItem.Click += AddToGroupItem_Click;
                addItem.IsCheckable = true;
                // Each group item is ticked when the selected code is already in that group, so
                // one lookup per group decides the tick.
                addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(selectedCode.ProdCode, selectedCode.MarketCode, addItem.Header.ToString());
                addIndividualMenuItem.Items.Add(addItem);
                // A remove entry is added only for groups that contain the code. With groups G1
                // and G2 and the code in G2 alone, the remove submenu lists only G2.
                if (UserContext.IndividualManager.ExistIndividualStock(selectedCode.ProdCode, selectedCode.MarketCode, groupName))
                {
                    var subRemoveItem = new MenuItem() { Header = groupName };
                    subRemoveItem.Click += RemoveFromGroupItem_Click;
                    removeIndividualMenuItem.Items.Add(subRemoveItem);
                }
            }
            // With no group holding the code, the remove entry is collapsed rather than shown
            // empty.
            removeIndividualMenuItem.Visibility = removeIndividualMenuItem.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Does nothing when no menu is given. Each item is cast to MenuItem, so a non-MenuItem
        /// entry in the menu would throw here.
        /// </summary>
        private void AddMenuItem(HsContextMenu contextMenu, MenuItem ni)
        {
            if (contextMenu == null) return;
            bool existPin = false;
            foreach (MenuItem subItem in contextMenu.Items)
            {
                // Header is typed object, so == compares references. Identical string literals
                // match because they are interned, but equal strings built at runtime do not.
                if (subItem.Header == ni.Header)
                {
                    existPin = true;
                    break;
                }
            }
            if (!existPin)
                contextMenu.Items.Add(ni);
        }

        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            // The quote event is raised only when the double click hit a visual and a quote has
            // been chosen; the logged code is the pair chosen by UpdateCurrentQuote.
            if (!UpdateCurrentQuote(e) || selectedCode == null)
                return;
            // The event carries the chosen code, the same-side list and the routed event that
            // identifies an A/H double-click.
            QuaberixQuoteComparisonArgs ev = new QuaberixQuoteComparisonArgs(selectedCode, selectedCodes, QuoteAHDoubleClickEvent);
            OnQuoteBoardSelected(ev);
            // The logged product is the code joined to its market with an underscore, so code ABC
            // in market X is recorded as "ABC_X".
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.DoubleClick, new KeyValuePair<string, object>("ProdInfo", selectedCode.ProdCode + "_" + selectedCode.MarketCode));
        }

        private void EvnoRioGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only height changes matter, since the number of rows that fit depends on height and
            // not on width.
            if (e.HeightChanged)
                AdjustViewportSizeAsync();
        }

        private void EvnoRioGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            //自定义排序
            SortDataGrid(e.Column);
            if (e.Column != null)
            {
                // Any direction other than Ascending, including no direction at all, is logged as
                // "DESC".
                var sorttype = e.Column.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "ASC" : "DESC";
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject((DependencyObject)this, BehaviorOperationEnum.Sort, new KeyValuePair<string, object>("MenuOperate", sorttype ?? ""), new KeyValuePair<string, object>("Operator", string.Format("切换指标{0}的排序方式", e.Column.Header)));
            }
            e.Handled = true;
        }

        /// <summary>
        /// True for six of the mapped names. LastPrice, DailyIndex, RMBGap, PremiumValue,
        /// PremiumPercent and Status, like any unknown name, give false.
        /// </summary>
        private bool ShouldUpdateRows(string valueToConvert)
        {
            bool result = false;
            switch (valueToConvert)
            {
                case "ActiveRatio":
                    result = true;
                    break;
                case "AHRatio":
                    result = true;
                    break;
                case "ABSpread":
                    result = true;
                    break;
                case "ABProportion":
                    result = true;
                    break;
                case "HKDGap":
                    result = true;
                    break;
                case "BaseIndex":
                    result = true;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Maps a column name to its field identifier for the data request. Any name not listed
        /// gives an empty string, which callers must handle.
        /// </summary>
        private string GetHValueName(string valueToConvert)
        {
            string columnMapValue = string.Empty;
            switch (valueToConvert)
            {
                case "LastPrice":
                    columnMapValue = "QCD9";
                    break;
                case "ActiveRatio":
                    columnMapValue = "49";
                    break;
                case "AHRatio":
                    columnMapValue = "Q41F";
                    break;
                case "ABSpread":
                    columnMapValue = "QD330";
                    break;
                case "ABProportion":
                    columnMapValue = "Q40A";
                    break;
                case "HKDGap":
                    columnMapValue = "H946";
                    break;
                case "BaseIndex":
                    columnMapValue = "Q300044";
                    break;
                case "DailyIndex":
                    columnMapValue = "Q300045";
                    break;
                case "RMBGap":
                    columnMapValue = "Q300073";
                    break;
                case "PremiumValue":
                    columnMapValue = "Q300074";
                    break;
                case "PremiumPercent":
                    columnMapValue = "Q300078";
                    break;
                case "Status":
                    columnMapValue = "Q300077";
                    break;
            }

            return columnMapValue;
        }

        /// <summary>
        /// Clearing the selection and setting it back raises two selection changes, so the grid
        /// redraws the selected row. If nothing was selected, the index is -1 before and after.
        /// </summary>
        private void RedrawGridItems()
        {
            int selectedIndex = evnoRioGrid.SelectedIndex;
            evnoRioGrid.SelectedIndex = -1;
            evnoRioGrid.SelectedIndex = selectedIndex;
        }
    }
}
