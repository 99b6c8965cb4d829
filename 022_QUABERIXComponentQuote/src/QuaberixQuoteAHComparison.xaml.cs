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
            HsContextMenu contextMenu = ContextMenu as HsContextMenu;

            if (contextMenu == null)
            {
                contextMenu = new HsContextMenu();

                var fonsizebind = new System.Windows.Data.Binding("FontSize");
                fonsizebind.Mode = BindingMode.TwoWay;
                fonsizebind.Source = QH7PVs1Xtpj;
                contextMenu.SetBinding(ContextMenu.FontSizeProperty, fonsizebind);

                Style cms = new ResourceDictionary
                {
                    Source = new Uri("/Theme/StyleContextMenu.xaml", UriKind.Absolute)
                }["QuoteBoardContextMenu"] as Style;
                if (cms != null) contextMenu.Style = cms;
            }

            #region 添加自选
            if (IsCustomIndividual)
            {
                MenuItem hideSelfColumn = new MenuItem();
                hideSelfColumn.Click += HideSelfColumn_Click;
                var isexportbind = new System.Windows.Data.Binding("IsExported");
                isexportbind.Mode = BindingMode.TwoWay;
                isexportbind.Source = this;
                isexportbind.Converter = new QuaberixQuoteBoardIndividualConverter();
                hideSelfColumn.SetBinding(MenuItem.HeaderProperty, isexportbind);

                AddMenuItem(contextMenu, hideSelfColumn);
                // Detaching before attaching keeps the opening handler single even though several
                // feature blocks register it.
                this.ContextMenuOpening -= Grid_ContextMenuOpening;
                this.ContextMenuOpening += Grid_ContextMenuOpening;
                this.ContextMenu = contextMenu;
            }


            //添加股票组
            if (ShowIndividualGroup)
            {
                // These group items are created once here but replaced on each menu opening by the
                // rebuild in Grid_ContextMenuOpening.
                this.A3nPlbnxA9i = new MenuItem();
                this.A3nPlbnxA9i.Header = "添加到自选";

                foreach (var groupName in UserContext.IndividualManager.GetIndividualGroup())
                {
                    if (groupName == UserContext.IndividualManager.IndividualStockName) continue;
                    var addItem = new MenuItem() { Header = groupName };
                    addItem.Click += async (s, ev) =>
                    {
                        int groupIndex = UserContext.IndividualManager.GetGroupIndex(addItem.Header.ToString());

                        // On a failed add the message from the manager is shown and the local
                        // group lists are left untouched.
                        if (!await UserContext.IndividualManager.AddToIndividualStock(Dt3PlPOaV99.ProdCode, Dt3PlPOaV99.MarketCode, addItem.Header.ToString()))
                        {
                            HsMessageBox.Show("加入自选报错:" + UserContext.IndividualManager.RtMsg, "错误", MessageBoxButton.OK);
                            return;
                        }
                        // The group name is added only once so repeated adds of different stocks
                        // to the same group leave no duplicates.
                        if (DestGroupItem.IndexOf(addItem.Header.ToString()) < 0)
                            DestGroupItem.Add(addItem.Header.ToString());
                        // Adding to any named group also lists the default watchlist group and
                        // selects it in the group panel.
                        if (CurrentGroupItem.IndexOf(UserContext.IndividualManager.IndividualStockName) < 0)
                        {
                            CurrentGroupItem.Add(UserContext.IndividualManager.IndividualStockName);
                        }
                        this.ucIndividualGroup.SelectGroup(UserContext.IndividualManager.IndividualStockName);

                        NotificationTip.ShowInformationTip($"合约{_currentItem.AChineseName_WindSymbol} 已添加到 [{addItem.Header.ToString()}] ");
                    };
                    this.A3nPlbnxA9i.Items.Add(addItem);
                }


                this.DHiPlvisXxF = new MenuItem() { Header = UserContext.IndividualManager.IndividualStockName };
                DHiPlvisXxF.Click += IndividualStockItem_Click;

                this.AddMenuItem(contextMenu, this.A3nPlbnxA9i);

                #region 自选移除
                this.CyuPlxr3LV1 = new MenuItem() { Header = "从自选中移除" };
                this.AddMenuItem(contextMenu, this.CyuPlxr3LV1);

                this.ContextMenuOpening -= Grid_ContextMenuOpening;
                this.ContextMenuOpening += Grid_ContextMenuOpening;
                this.ContextMenu = contextMenu;

                #endregion
            }
            #endregion

            //添加到组合
            if (this.ShowMultiStock)
            {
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
                exportItem2.Click += ExportItem2_Click;
                var exportItem3 = new MenuItem() { Header = "导出Excel表格" };
                exportItem3.Click += ExportItem3_Click;
                exportItem1.Items.Add(exportItem2);
                exportItem1.Items.Add(exportItem3);
                // The export parent is added here directly, so the duplicate check in AddMenuItem
                // then finds it and skips the second add.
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
                var visbind = new System.Windows.Data.Binding("ShowStockBlockBelong");
                visbind.Mode = BindingMode.TwoWay;
                visbind.Source = this;
                visbind.Converter = new QUABERIX.Core.BoolToVisibilityConverter();
                mi.SetBinding(MenuItem.VisibilityProperty, visbind);


                contextMenu.Items.Add(mi);
                this.ContextMenu = contextMenu;
            }
            #endregion

            // The menu is attached only when at least one feature added an item, so a control with
            // every option off keeps no empty menu.
            if (contextMenu.Items != null && contextMenu.Items.Count > 0)
                this.ContextMenu = contextMenu;
        }

        private Dictionary<string, string> GetHValueNameMap()
        {
            // The map is built lazily on first use and then reused; keys and values are identical
            // column names.
            if (d2hPlUkXaOO == null)
            {
                d2hPlUkXaOO = new Dictionary<string, string>();
                d2hPlUkXaOO.Add("LastPrice", "LastPrice");
                d2hPlUkXaOO.Add("ActiveRatio", "ActiveRatio");
                d2hPlUkXaOO.Add("AHRatio", "AHRatio");
                d2hPlUkXaOO.Add("ABSpread", "ABSpread");
                d2hPlUkXaOO.Add("ABProportion", "ABProportion");
                d2hPlUkXaOO.Add("HKDGap", "HKDGap");
                d2hPlUkXaOO.Add("BaseIndex", "BaseIndex");
                d2hPlUkXaOO.Add("DailyIndex", "DailyIndex");
                d2hPlUkXaOO.Add("RMBGap", "RMBGap");
                d2hPlUkXaOO.Add("PremiumValue", "PremiumValue");
                d2hPlUkXaOO.Add("PremiumPercent", "PremiumPercent");
                d2hPlUkXaOO.Add("Status", "Status");
            }
            return d2hPlUkXaOO;
        }

        private bool UpdateCurrentQuote(MouseButtonEventArgs e)
        {
            // Only a missing event or a failed hit test returns false; a miss on a cell leaves the
            // earlier selection in place.
            bool result = true;
            if (e == null)
                return false;

            Point p = e.GetPosition(wdVPVAx1gZX);
            HitTestResult hitResult = VisualTreeHelper.HitTest(wdVPVAx1gZX, p);
            if (hitResult == null)
                return false;

            // Clicks on headers, scrollbars or empty space find no cell; the previous current
            // quote is kept and the method still returns true.
            DataGridCell cell = TreeHelper.TryFindParent<DataGridCell>(hitResult.VisualHit);
            if (cell != null && cell.Column != null)
            {
                AHComparisonItem item = cell.DataContext as AHComparisonItem;
                if (item != null)
                {
                    // Columns at display index 0 to 6 resolve to the first listing's codes and
                    // later columns to the second listing's, so reordering the grid columns
                    // changes which listing a click opens or menu acts on.
                    if (cell.Column.DisplayIndex <= 6)
                    {
                        Dt3PlPOaV99 = new QuoteCode() { ProdCode = item.AProdCode, MarketCode = item.AMarketCode };
                        // The navigation list is rebuilt from every row with the same side as the
                        // clicked cell, so the quote view pages through one exchange only.
                        Bs8PlEA015r = ProductDetail.Select(a => new QuoteCode() { ProdCode = a.AProdCode, MarketCode = a.AMarketCode }).ToList();
                    }
                    else
                    {
                        Dt3PlPOaV99 = new QuoteCode() { ProdCode = item.HProdCode, MarketCode = item.HMarketCode };
                        Bs8PlEA015r = ProductDetail.Select(a => new QuoteCode() { ProdCode = a.HProdCode, MarketCode = a.HMarketCode }).ToList();
                    }
                }
            }
            return result;
        }

        private void ShowStockBlock(bool isUpdateCurrent = true)
        {
            if (isUpdateCurrent)
                UpdateCurrentQuote(OhbPlWsDkCa);
            // Without any earlier hit on a cell no quote is known and no window is shown.
            if (Dt3PlPOaV99 == null)
                return;
            StockBlockWindow.Show(Dt3PlPOaV99, Window.GetWindow(this));
        }

        private void Grid_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The menu is built for the row under the last recorded mouse event, not the selected
            // row, so that event must be stored before the menu opens.
            UpdateCurrentQuote(OhbPlWsDkCa);
            if (Dt3PlPOaV99 == null)
                return;
            HasIndividual = UserContext.IndividualManager.ExistIndividualStock(Dt3PlPOaV99.ProdCode, Dt3PlPOaV99.MarketCode, "");
            // Group submenus exist only when ShowIndividualGroup was set at initialisation;
            // without them only HasIndividual is refreshed.
            if (A3nPlbnxA9i == null || CyuPlxr3LV1 == null)
                return;
            // Group items are rebuilt on every opening so newly created or deleted groups and
            // current membership show without rebuilding the whole menu.
            A3nPlbnxA9i.Items.Clear();
            A3nPlbnxA9i.Items.Add(DHiPlvisXxF);
            CyuPlxr3LV1.Items.Clear();
            foreach (var groupName in UserContext.IndividualManager.GetIndividualGroup())
            {
                // The default watchlist is skipped here because it is always added as its own
                // fixed item first.
                if (groupName == UserContext.IndividualManager.IndividualStockName) continue;
                var addItem = new MenuItem() { Header = groupName };
                addItem.Click += AddToGroupItem_Click;
                addItem.IsCheckable = true;
                addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(Dt3PlPOaV99.ProdCode, Dt3PlPOaV99.MarketCode, addItem.Header.ToString());
                A3nPlbnxA9i.Items.Add(addItem);
                if (UserContext.IndividualManager.ExistIndividualStock(Dt3PlPOaV99.ProdCode, Dt3PlPOaV99.MarketCode, groupName))
                {
                    var subRemoveItem = new MenuItem() { Header = groupName };
                    subRemoveItem.Click += RemoveFromGroupItem_Click;
                    CyuPlxr3LV1.Items.Add(subRemoveItem);
                }
            }
            // The remove submenu is hidden when the stock belongs to no named group, so an empty
            // submenu never appears.
            CyuPlxr3LV1.Visibility = CyuPlxr3LV1.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Items are matched by header reference equality, which catches the same string instance;
        /// headers set by binding start null and all compare equal to each other.
        /// </summary>
        private void AddMenuItem(HsContextMenu contextMenu, MenuItem ni)
        {
            if (contextMenu == null) return;
            bool existPin = false;
            // The foreach cast assumes every existing item is a MenuItem; a separator or other
            // element in the menu would throw.
            foreach (MenuItem subItem in contextMenu.Items)
            {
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

            // The quote event is raised only when the double click hit a visual; the logged code
            // is the pair chosen by UpdateCurrentQuote.
            if (!UpdateCurrentQuote(e))
                return;
            QuaberixQuoteComparisonArgs ev = new QuaberixQuoteComparisonArgs(Dt3PlPOaV99, Bs8PlEA015r, QuoteAHDoubleClickEvent);
            OnQuoteBoardSelected(ev);
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.QUOTE_REQUEST, new KeyValuePair<string, object>("ProdInfo", Dt3PlPOaV99.ProdCode + "_" + Dt3PlPOaV99.MarketCode));
        }

        private void EvnoRioGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Rows are recalculated only when height changes, since width does not alter how many
            // rows fit.
            if (e.HeightChanged)
                UpdateRows();
        }

        private void EvnoRioGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            //自定义排序
            SortDataGrid(e.Column);
            if (e.Column != null)
            {
                // The direction is read after SortDataGrid runs, so the log records the new
                // direction; a column with no direction is logged as DESC.
                var sorttype = e.Column.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "ASC" : "DESC";
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject((DependencyObject)this, BehaviorOperationEnum.MENU_OPERATOR, new KeyValuePair<string, object>("MenuOperate", sorttype ?? ""), new KeyValuePair<string, object>("Operator", string.Format("切换指标{0}的排序方式", e.Column.Header)));
            }
            e.Handled = true;
        }

        /// <summary>
        /// Only these six columns return true; every other name, including an empty or unknown one,
        /// returns false.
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
        /// Unknown column names map to an empty string, which callers must treat as no field.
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

        private void RedrawGridItems()
        {
            // Clearing and restoring the selected index forces the grid to re-apply selection
            // styling; index -1 stays unselected.
            int selectedIndex = QH7PVs1Xtpj.SelectedIndex;
            QH7PVs1Xtpj.SelectedIndex = -1;
            QH7PVs1Xtpj.SelectedIndex = selectedIndex;
        }
    }
}
