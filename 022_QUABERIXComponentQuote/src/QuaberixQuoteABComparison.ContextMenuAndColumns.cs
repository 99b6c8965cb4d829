/*
 * Builds the right-click menu for the A/B comparison quote grid and holds the column helpers that
 * go with it. AddRightMouseMenu assembles a single HsContextMenu from feature flags and hooks
 * QuaberixQuoteIndividual_ContextMenuOpening. That handler, AddIndividualItem_Click and the menu
 * clicks all depend on RefreshLocationInfo. RefreshLocationInfo turns the stored mouse-down event
 * into currentCode and mergeList by picking the A or B side of the row that was clicked. The
 * shared fields firstMenuItem, secondMenuItem, thirdMenuItem, currentCode and ExistsStockBlock
 * carry state between menu construction, menu opening and item clicks. The sorting handler saves
 * the column's sort choice, records the action and stops the grid's own sort.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;

using QUABERIX.Adapter.Quote;

using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using HSUCF.Log;

using System.Windows.Data;
namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 组件模板
    /// </summary>
    public partial class QuaberixQuoteABComparison : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
    {
        #region internal methods

        /// <summary>
        /// 添加右键菜单
        /// </summary>
        private void AddRightMouseMenu()
        {
            // Reuses a menu already attached to the control, so calling this again adds to that
            // menu instead of replacing it.
            HsContextMenu ContextMenu = this.ContextMenu as HsContextMenu;
            if (ContextMenu == null)
            {
                ContextMenu = new HsContextMenu();
                // Two-way binding to dg keeps the menu's font size in step with the grid's.
                ContextMenu.SetBinding(Control.FontSizeProperty, new Binding("FontSize") { Mode = BindingMode.TwoWay, Source = dg });
                // The style comes from a relative pack URI into another assembly and is applied
                // only when the key resolves to a Style.
                var resourceDict = new ResourceDictionary { Source = new Uri("/QUABERIX.HqTM;component/Resources/Themes/ContextMenu_Blue.xaml", UriKind.Relative) };
                var style = resourceDict["HsContextMenu"] as Style;
                if (style != null)
                {
                    ContextMenu.Style = style;
                }
            }
            if (IsCustomIndividual)
            {
                HsContextMenu ContextMenu2 = ContextMenu;
                MenuItem _individualItem_remove = new MenuItem();
                _individualItem_remove.Click += new RoutedEventHandler(OnApplyFreeGift);
                // The header text is produced by a converter from this control's
                // IsCustomIndividual value, so it changes when that property changes.
                Binding _bindingHeader = new Binding("IsCustomIndividual");
                _bindingHeader.Mode = BindingMode.TwoWay;
                _bindingHeader.Source = this;
                _bindingHeader.Converter = new QuaberixQuoteBoardIndividualConverter();
                _individualItem_remove.SetBinding(HeaderedItemsControl.HeaderProperty, _bindingHeader);
                this.AddMenuItem(ContextMenu2, _individualItem_remove);
                // Removing the handler before adding it keeps exactly one subscription, even
                // though several flag branches and repeated calls hook the same handler.
                this.ContextMenuOpening -= new ContextMenuEventHandler(QuaberixQuoteIndividual_ContextMenuOpening);
                this.ContextMenuOpening += new ContextMenuEventHandler(QuaberixQuoteIndividual_ContextMenuOpening);
                this.ContextMenu = ContextMenu2;
            }
            //分组菜单
            if (ShowIndividualGroup)
            {
                firstMenuItem = new MenuItem();
                firstMenuItem.Header = "添加到个股组";
                // These group items are only the first set; the opening handler clears and
                // rebuilds firstMenuItem's children whenever currentCode resolves.
                foreach (string group in UserContext.IndividualManager.GetIndividualGroup())
                {
                    // The default individual-stock list is left out, so only user groups appear as
                    // targets.
                    if (group != UserContext.IndividualManager.IndividualStockName)
                    {
                        MenuItem addItem = new MenuItem();
                        addItem.Header = group;
                        addItem.Click += (s, e) =>
                        {
                            if (currentCode == null)
                                return;
                            ///判断是否已经在该节点中
                            UserContext.IndividualManager.AddIndividualStock(currentCode.ProdCode, currentCode.MarketCode, addItem.Header.ToString());
                            if (UserContext.IndividualManager.ExistIndividualStock(currentCode.ProdCode, currentCode.MarketCode, addItem.Header.ToString()))
                            {
                            }
                            else
                            {
                                QuaberixMessageBox.Show(Window.GetWindow(this), "移除个股组 " + addItem.Header.ToString() + " 失败，请检查网络连接状态！", Visibility.Collapsed);
                            }
                        };

                        firstMenuItem.Items.Add(addItem);
                    }
                }
                // secondMenuItem is not placed in the menu here; the opening handler inserts it as
                // the first child of firstMenuItem.
                secondMenuItem = new MenuItem();
                secondMenuItem.Header = "添加到新个股组";
                secondMenuItem.Click += new RoutedEventHandler(this.OnAddToGroup);
                thirdMenuItem = new MenuItem();
                thirdMenuItem.Header = "从当前个股组删除";
                // AddMenuItem skips an item whose header object is already in the menu, so
                // repeated calls do not duplicate these entries.
                this.AddMenuItem(ContextMenu, firstMenuItem);

                this.AddMenuItem(ContextMenu, thirdMenuItem);
                this.ContextMenuOpening -= new ContextMenuEventHandler(QuaberixQuoteIndividual_ContextMenuOpening);
                this.ContextMenuOpening += new ContextMenuEventHandler(QuaberixQuoteIndividual_ContextMenuOpening);
                this.ContextMenu = ContextMenu;
            }
            //添加多股同列 菜单
            if (ShowMultiStock)
            {
                var multiStockItem = new MenuItem();
                multiStockItem.Header = "多股走势";
                multiStockItem.Click += new RoutedEventHandler(MultiStock_Click);
                ContextMenu.Items.Add(multiStockItem);

                this.ContextMenu = ContextMenu;
            }

            // 导出报价列表 菜单
            if (IsCustomExport)
            {
                var settingItem = new MenuItem();
                settingItem.Header = "导出报价列表";

                MenuItem allCurrentItem = new MenuItem();
                allCurrentItem.Header = "导出当前列表全部股票";
                allCurrentItem.Click += (s, e) =>
                {
                    this.performExportQuote(true);
                };
                MenuItem currentItem = new MenuItem();
                currentItem.Header = "导出当前列表选中股票";
                currentItem.Click += (s, e) =>
                {
                    this.performExportQuote(false);
                };
                settingItem.Items.Add(allCurrentItem);
                settingItem.Items.Add(currentItem);

                // The item is added directly here, so the following AddMenuItem call finds the
                // same Header reference and adds nothing.
                ContextMenu.Items.Add(settingItem);
                this.AddMenuItem(ContextMenu, settingItem);
                this.ContextMenuOpening -= new ContextMenuEventHandler(QuaberixQuoteIndividual_ContextMenuOpening);
                this.ContextMenuOpening += new ContextMenuEventHandler(QuaberixQuoteIndividual_ContextMenuOpening);
                this.ContextMenu = ContextMenu;
            }

            if (ShowStockBlockBelong)
            {
                var blockBelongItem = new MenuItem();
                blockBelongItem.Header = "删除板块股票";
                blockBelongItem.Click += new RoutedEventHandler(BlockBelongDelete_Click);
                // Visibility follows ExistsStockBlock, which RefreshLocationInfo updates for the
                // clicked code, so the delete entry only shows for codes that belong to a block.
                blockBelongItem.SetBinding(UIElement.VisibilityProperty, new Binding("ExistsStockBlock") { Mode = BindingMode.TwoWay, Source = this, Converter = new BoolToVisibilityConverter() });
                ContextMenu.Items.Add(blockBelongItem);
                this.ContextMenu = ContextMenu;
            }

            // A newly created menu that received no items is never attached, so no empty popup
            // appears.
            if (ContextMenu.Items != null && ContextMenu.Items.Count > 0)
            {
                this.ContextMenu = ContextMenu;
            }
        }
        /// <summary>
        /// Lazily builds the column-to-field map once and caches it in keyValueMap, so the Add
        /// calls, which would throw on a repeated key, run only on the first call. Several columns
        /// share the same field value, so the map cannot be inverted uniquely.
        /// </summary>
        private Dictionary<string, string> GetName2AliasNameDict()
        {
            if (keyValueMap == null)
            {
                keyValueMap = new Dictionary<string, string>();
                keyValueMap.Add("AProdName",
                "AProdName");
                keyValueMap.Add("AClose",
                "S_INFO_NEW");
                keyValueMap.Add("AChangeRate",
                "HIDE1");
                keyValueMap.Add("BProdName",
                "BProdName");
                keyValueMap.Add("BClose",
                "S_INFO_NEW");
                keyValueMap.Add("BChangeRate",
                "HIDE1");
                keyValueMap.Add("ChangeValue",
                "HIDE1");
                keyValueMap.Add("ChangePoint",
                "HIDE1");
                keyValueMap.Add("ChangePercent",
                "HIDE1");

                keyValueMap.Add("YesterdayClose",
                "HIDE1");
                keyValueMap.Add("YesterdayOpenInterest",
                "OPI_QTY");
            }
            return keyValueMap;
        }
        /// <summary>
        /// 获取指定名称列字段别名 数据权限授权
        /// </summary>
        /// <param name="pColumnName"></param>
        /// <returns></returns>
        private string GetColumnAliasName(string pColumnName)
        {
            string _field = string.Empty;
            if (pColumnName == "AClose" || pColumnName == "AChangeRate" || pColumnName == "BClose" || pColumnName == "BChangeRate" || pColumnName == "ChangeValue" || pColumnName == "ChangePoint" || pColumnName == "ChangePercent" || pColumnName == "YesterdayClose" || pColumnName == "YesterdayOpenInterest")
            {
                _field = "";
            }
            return _field;
        }

        #endregion

        #region 处理右键菜单事件

        /// <summary>
        /// 重新定义右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuaberixQuoteIndividual_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Location comes from the stored mouse-down event rather than this event's position,
            // so the target is the row under the last click.
            this.RefreshLocationInfo(firstMosueDown);

            //自定义个股菜单项权限
            if (currentCode == null)
            {
                // With no resolved code, the group submenus are not rebuilt and keep whatever
                // items they held before.
                return;
            }

            this.HasIndividual = UserContext.IndividualManager.ExistIndividualStock(currentCode.ProdCode, currentCode.MarketCode, "");

            //菜单分组
            if (ShowIndividualGroup)
            {
                // Clearing and re-adding secondMenuItem on every opening keeps "add to new group"
                // as the first entry and drops items from earlier openings.
                firstMenuItem.Items.Clear();
                firstMenuItem.Items.Add(secondMenuItem);
                thirdMenuItem.Items.Clear();

                foreach (string groups in UserContext.IndividualManager.GetIndividualGroup())
                {
                    if (groups != UserContext.IndividualManager.IndividualStockName)
                    {
                        MenuItem addItem = new MenuItem();
                        addItem.Header = groups;
                        // Clicking toggles membership: if the code is already in the group it is
                        // removed, otherwise it is added.
                        addItem.Click += (s, ex) =>
                        {
                            if (currentCode == null)
                                return;

                            if (UserContext.IndividualManager.ExistIndividualStock(currentCode.ProdCode, currentCode.MarketCode, addItem.Header.ToString()))
                            {
                                RemoveIndividualItemFromGroup(addItem.Header.ToString());
                            }
                            else
                            {
                                AddIndividualItemToGroup(addItem.Header.ToString());
                            }
                        };
                        // The check mark shows membership at the time the menu opened and is not
                        // re-read after the click.
                        addItem.IsCheckable = true;
                        addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(currentCode.ProdCode, currentCode.MarketCode, addItem.Header.ToString());
                        ///添加到二级菜单
                        firstMenuItem.Items.Add(addItem);


                        // The delete submenu lists only the groups that currently contain the
                        // code.
                        if (UserContext.IndividualManager.ExistIndividualStock(currentCode.ProdCode, currentCode.MarketCode, groups))
                        {
                            var subRemoveItem = new MenuItem();
                            subRemoveItem.Header = groups;
                            subRemoveItem.Click += (s, ex) =>
                            {
                                // addItem.Header holds the same group name as groups, so this
                                // removes the code from the group this entry represents.
                                UserContext.IndividualManager.RemoveIndividualStock(currentCode.ProdCode, currentCode.MarketCode, addItem.Header.ToString());
                            };
                            thirdMenuItem.Items.Add(subRemoveItem);
                        }
                    }
                }
                // Hides the delete entry when the code is in no user group. Example: membership in
                // none of three groups leaves Count 0, so the entry is Collapsed.
                thirdMenuItem.Visibility = thirdMenuItem.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 添加右键菜单
        /// 1 判断是否已经存在
        /// 2 按顺序添加
        /// </summary>
        /// <param name="ContextMenu"></param>
        /// <param name="targetItem"></param>
        private void AddMenuItem(HsContextMenu ContextMenu, MenuItem targetItem)
        {
            if (ContextMenu == null) return;
            var isExisted = false;
            // Each entry is cast to MenuItem as it is enumerated.
            foreach (MenuItem menu in ContextMenu.Items)
            {
                // Header is typed object, so == compares references, not text.
                if (menu.Header == targetItem.Header)
                { isExisted = true; break; }
            }
            if (!isExisted)
            {
                ContextMenu.Items.Add(targetItem);
            }

        }

        #endregion

        #region 添加到板块
        /// <summary>
        /// 鼠标位置发生变化的事件检测
        /// </summary>
        /// <returns></returns>
        private bool RefreshLocationInfo(MouseButtonEventArgs e)
        {
            // isRefresh is never set to false afterwards, so any hit returns true, even one that
            // resolves no cell and leaves currentCode unchanged.
            bool isRefresh = true;
            if (e == null)
                return false;

            // Hit testing is done inside rowsPresenter using the stored mouse event, so the target
            // is the row under the last click, not the selected row.
            System.Windows.Point pt_ParentScene = e.GetPosition(rowsPresenter);
            // The hit test runs inside rowsPresenter, so clicks outside the rows area give a null
            // hit.
            HitTestResult hit = System.Windows.Media.VisualTreeHelper.HitTest(rowsPresenter, pt_ParentScene);

            if (hit == null)
                return false;

            // Walks up from the hit visual to its enclosing cell, so clicks on text or borders
            // inside a cell still resolve.
            DataGridCell _cell = TreeHelper.TryFindParent<DataGridCell>(hit.VisualHit);
            if (_cell != null && _cell.Column != null)
            {
                ABComparisonItem rowItem = _cell.DataContext as ABComparisonItem;
                if (rowItem != null)
                {
                    // Columns at display index 0 to 6 count as the A side and later ones as the B
                    // side. Example: a click in display index 7 takes BProdCode and BMarketCode.
                    // Because DisplayIndex follows the on-screen order, reordering columns changes
                    // which side a column maps to.
                    if (_cell.Column.DisplayIndex <= 6)
                    {
                        currentCode = new QuoteCode() { ProdCode = rowItem.AProdCode, MarketCode = rowItem.AMarketCode };
                        // mergeList collects the same side for every row in ProductDetail, not
                        // just the clicked row.
                        mergeList = ProductDetail.Select(p => new QuoteCode() { ProdCode = p.AProdCode, MarketCode = p.AMarketCode }).ToList();
                    }
                    else
                    {
                        currentCode = new QuoteCode() { ProdCode = rowItem.BProdCode, MarketCode = rowItem.BMarketCode };
                        mergeList = ProductDetail.Select(p => new QuoteCode() { ProdCode = p.BProdCode, MarketCode = p.BMarketCode }).ToList();
                    }

                    // Refreshes the flag bound to the block-delete item's visibility.
                    ExistsStockBlock = ComponentFieldsConfigOper.Instance.ExistsBlock(currentCode);
                }
            }
            return isRefresh;
        }

        /// <summary>
        /// 添加到个股
        /// </summary>
        private void AddIndividualItem_Click(bool refresh = true)
        {
            // Passing false skips the re-resolve and uses whatever currentCode was set by an
            // earlier refresh.
            if (refresh==true)
            {
                RefreshLocationInfo(firstMosueDown);
            }

            if (this.currentCode == null)
                return;
            StockBlockWindow.Show(this.currentCode, Window.GetWindow(this));
        }

        /// <summary>
        /// 板块股票添加完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="blockInfo"></param>
        /// <param name="quoteCode"></param>
        private void StockBlockAdded(object sender, BlockInfo blockInfo, QuoteCode quoteCode)
        {
        }

        /// <summary>
        /// 高度变化时更新行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only height changes rebuild rows; a width-only resize does nothing here.
            if (e.HeightChanged)
            {
                UpdateRows();
            }
        }

        #endregion


        /// <summary>
        /// DataGrid 排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _mainGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // ProcessColumn's task is not awaited, so saving the sort setting continues after this
            // handler returns.
            ProcessColumn(e.Column);
            //历史纪录
            if (e.Column != null)
            {
                // A null SortDirection falls into the "DESC" branch, so an unsorted column is
                // recorded as descending.
                string type = e.Column.SortDirection == ListSortDirection.Ascending ? "ASC" : "DESC";
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObject(this, BehaviorOperationEnum.Sort, new KeyValuePair<string, object>("Type", string.IsNullOrEmpty(type) ? "" : type),
                       new KeyValuePair<string, object>("Title", string.Format("点击报价表 {0}排序", e.Column.Header)));
            }
            // Marking the event handled stops DataGrid from running its default sort, so the
            // column's SortDirection is not changed here.
            e.Handled = true;
        }
        async Task ProcessColumn(DataGridColumn column)
        {
            if (column != null)
            {
                // Settings are saved only when XMLHelper.AppName is set and the DataContext
                // implements IComponentData; otherwise nothing is stored.
                if (!string.IsNullOrEmpty(XMLHelper.AppName))//如果当前是最外层
                {
                    IComponentData tempData = this.DataContext as IComponentData;
                    if (tempData != null)
                    {
                        //根据不同数据进行排序
                        await tempData.SaveUserSetColumnOfSort(UserContext.Account.AccountName, XMLHelper.AppName, this.ParentGuid, new GridSort()
                        {
                            ColumnName = column.SortMemberPath,
                            Direction = column.SortDirection == ListSortDirection.Ascending ? (int)ListSortDirection.Ascending : (int)ListSortDirection.Descending
                        });
                    }
                }
            }
        }

        /// <summary>
        /// 处理字段授权
        /// </summary>
        /// <param name="pFieldName"></param>
        /// <returns></returns>
        private bool CheckColumnIsAuthorize(string pFieldName)
        {
            // Only the six listed names return true. Example: "AClose" gives true, while
            // "YesterdayClose" and "ChangePercent" give false.
            bool result = false;
            if (pFieldName == "AClose" || pFieldName == "AChangeRate" || pFieldName == "BClose" || pFieldName == "BChangeRate" || pFieldName == "ChangeValue" || pFieldName == "ChangePoint")
                result = true;
            return result;
        }

        /// <summary>
        /// 重新选中当前行
        /// </summary>
        private void ReselectCurrentRow()
        {
            // Setting -1 and then the old index makes selection change twice, so selection
            // handlers run again for the same row. Example: index 3 goes to -1 and back to 3. When
            // nothing is selected both sets are -1 and nothing changes.
            int selectedIndex = dg.SelectedIndex;
            dg.SelectedIndex = -1;
            dg.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// 是否为上下翻行、翻页键
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool IsNavigationKey(Key key)
        {
            // Only Up, Down, PageUp and PageDown count; Home, End and the left and right arrows
            // return false.
            switch (key)
            {
                case Key.Up:
                case Key.Down:
                case Key.PageUp:
                case Key.PageDown:
                    return true;
                default:
                    return false;
            }
        }
    }
}
