/*
 * Builds the option T-board's right-click menu and keeps it current, mirrors horizontal scrolling
 * between the call and put panels, and keeps only one grid row selected at a time.
 * AddContextMenuItem assembles the menu from feature flags and subscribes OnContextMenuOpening.
 * Each time the menu opens, OnContextMenuOpening rebuilds the watchlist group submenus from
 * UserContext.IndividualManager. The two scroll handlers share _isScrollAtStart and detach
 * _callGrid_LayoutUpdated from the hierarchy grid. The selection handlers store a TOptionType in
 * _currentOptionType, which the "所有期权" menu item reads later. Quote snapshots go to
 * OnSnapshotPublished through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Component.Quote.Common.DAL.OptionCalc;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 期权T型报价板
    /// </summary>
    public partial class QuaberixQuoteTTypeBoard : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        /// <summary>
        /// Builds the alias map on the first call, caches it in _columnAliasNames and returns that
        /// same instance afterwards. Dictionary.Add throws on a repeated key, so every key added
        /// here must be distinct.
        /// </summary>
        private Dictionary<string, string> GetColumnAliasNames()
        {
            if (_columnAliasNames == null)
            {
                _columnAliasNames = new Dictionary<string, string>();

                _columnAliasNames.Add("基础月", "合约月");
                _columnAliasNames.Add("基础月份", "合约月份");
                _columnAliasNames.Add("基础合约", "合约");
                // Entries that map to themselves leave the name unchanged. Keys match exactly, so
                // the spaces and dash in this key are significant.
                _columnAliasNames.Add("基础合约价   -", "基础合约价   -");
                _columnAliasNames.Add("基准合约", "合约");
                _columnAliasNames.Add("基准月份", "合约月份");
                _columnAliasNames.Add("基准月", "合约月");
                _columnAliasNames.Add("持仓比例", "持仓比例");
                _columnAliasNames.Add("标记价格", "标记价格");
            }
            return _columnAliasNames;
        }

        /// <summary>
        /// 自定义菜单
        /// </summary>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Without a selected contract that has both a product code and a market code, there is
            // nothing to add or remove, so the menu is dropped.
            if (SelectedOption == null || string.IsNullOrEmpty(SelectedOption.ProdCode) || string.IsNullOrEmpty(SelectedOption.MarketCode))
            {
                ContextMenu = null;
                return;
            }

            // HasIndividual drives the visibility of the add submenu through the binding set up in
            // AddContextMenuItem.
            HasIndividual = UserContext.IndividualManager.ExistIndividualStock(SelectedOption.ProdCode, SelectedOption.MarketCode, "");
            HasIndividualGroup = UserContext.IndividualManager.GetIndividualGroup().Count > 0;

            // The add submenu is rebuilt on every opening, keeping only the fixed "所有期权" item at
            // its head, so groups created or deleted since the last opening show up.
            if (_individualMenuItem != null)
            {
                _individualMenuItem.Items.Clear();
                _individualMenuItem.Items.Add(_allOptionMenuItem);
            }

            if (_removeOptionMenuItem != null)
            {
                _removeOptionMenuItem.Items.Clear();

                List<string> individualGroup = UserContext.IndividualManager.GetIndividualGroup();

                // Each group except the one named IndividualStockName gets a checkable add item,
                // checked when the contract is already in it. Only groups that already hold the
                // contract also get a remove item.
                for (int i = 0; i < individualGroup.Count; i++)
                {
                    var item = individualGroup[i];

                    if (item == UserContext.IndividualManager.IndividualStockName)
                    {
                        continue;
                    }

                    var addItem = new MenuItem();
                    addItem.Header = item;
                    addItem.Click += (s, args) =>
                    {
                        var cbx = s as MenuItem;
                        if(null==cbx)
                            return;

                        var stockName = cbx.Header.ToString();
                        // Clicking a group adds the selected contract to that group.
                        UserContext.IndividualManager.AddIndividualStock(SelectedOption.ProdCode, SelectedOption.MarketCode, stockName);
                    };

                    // WPF toggles the check mark on click, but the next opening recomputes
                    // IsChecked from actual membership.
                    addItem.IsCheckable = true;
                    addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(SelectedOption.ProdCode, SelectedOption.MarketCode, addItem.Header.ToString());
                    _individualMenuItem.Items.Add(addItem);

                    if (!UserContext.IndividualManager.ExistIndividualStock(SelectedOption.ProdCode,
                        SelectedOption.MarketCode, item))
                    {
                        continue;
                    }

                    var subRemoveItem = new MenuItem();
                    subRemoveItem.Header = item;
                    // After the removal, calling OnContextMenuOpening with null arguments rebuilds
                    // both submenus, so the group leaves the remove list and its add item is
                    // unchecked. The method never reads its arguments.
                    subRemoveItem.Click += (s, args) =>
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(
                            SelectedOption.ProdCode,
                            SelectedOption.MarketCode, addItem.Header.ToString());
                        OnContextMenuOpening(null, null);
                    };
                       
                    _removeOptionMenuItem.Items.Add(subRemoveItem);
                }

                // The remove submenu collapses when the contract is in no listed group.
                _removeOptionMenuItem.Visibility = _removeOptionMenuItem.Items.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }


        /// <summary>
        /// 添加右键
        /// </summary>
        private void AddContextMenuItem()
        {
            // create ContextMenu
            var contextMenu = this.ContextMenu as HsContextMenu;
            // An HsContextMenu already assigned to ContextMenu is reused. Otherwise a new one is
            // created and given "HsContextMenuStyle" from the controls library's Generic.xaml. If
            // that entry is not a Style, the default style stays.
            if (contextMenu == null)
            {
                contextMenu = new HsContextMenu();

                contextMenu.SetBinding(FontSizeProperty, new Binding("SelectedIndex") { Source = _hierarchyLockDataGrid, Mode = BindingMode.TwoWay });

                var style = new ResourceDictionary { Source = new Uri("pack://application:,,,/HSUCF.WPF.Controls;component/Themes/Generic.xaml", UriKind.Absolute) }["HsContextMenuStyle"] as Style;
                if (style != null)
                {
                    contextMenu.Style = style;
                }
            }

            // 自定义标的物
            if (IsCustomIndividual)
            {
                // The header follows SelectedOption through QuaberixQuoteBoardIndividualConverter,
                // so it always names the current selection. Clicking it runs DoubleClick.
                var miCustom = new MenuItem();
                miCustom.Click += DoubleClick;

                miCustom.SetBinding(HeaderedItemsControl.HeaderProperty,
                    new Binding("SelectedOption")
                    {
                        Source = this,
                        Mode = BindingMode.TwoWay,
                        Converter = new QuaberixQuoteBoardIndividualConverter()
                    });

                AddMenuItemSigle(contextMenu, miCustom, false);
                // Unsubscribing before subscribing keeps OnContextMenuOpening attached once, even
                // when several flags are set or this method runs again.
                ContextMenuOpening -= OnContextMenuOpening;
                ContextMenuOpening += OnContextMenuOpening;

                ContextMenu = contextMenu;
            }

            // 自定义自选组
            if (ShowIndividualGroup)
            {
                // OnContextMenuOpening fills these submenu fields and skips them while they are
                // null, which is the case whenever ShowIndividualGroup is off.
                _individualMenuItem = new MenuItem();
                _individualMenuItem.Header = "添加期权合约";

                _allOptionMenuItem = new MenuItem();
                _allOptionMenuItem.Header = "所有期权";

                _allOptionMenuItem.Click += new RoutedEventHandler((sender, e) =>
                {
                    // Call maps to CALL. Any other value, including Put and ExercisePrice from the
                    // selection handlers, maps to PUT.
                    OptionType optionType = _currentOptionType == TOptionType.Call ? OptionType.CALL : OptionType.PUT;
                    TQuotationModel optionModel = UserContext.QuotationManager.GetOptionModelFromAns(SelectedOption.ProdCode, SelectedOption.MarketCode, optionType, SelectedOption.ExercisePrice, SelectedOption.Year, SelectedOption.Month);

                    // If AddAllOption returns false the menu is left as is. On success the menu is
                    // rebuilt to show the new membership.
                    if (!UserContext.IndividualManager.AddAllOption(optionModel))
                    {
                        return;
                    }

                    OnContextMenuOpening(null, null);
                });
                _individualMenuItem.Items.Add(_allOptionMenuItem);

                _removeOptionMenuItem = new MenuItem();
                _removeOptionMenuItem.Header = "从自选组删除期权合约";
                // The add submenu is visible only while HasIndividual is true, which is recomputed
                // on each opening.
                _individualMenuItem.SetBinding(Control.VisibilityProperty, new Binding("HasIndividual") { Source = this, Mode = BindingMode.TwoWay, Converter = new BoolToVisibilityConverter() });
                AddMenuItemSigle(contextMenu, this._individualMenuItem, false);
                AddMenuItemSigle(contextMenu, this._removeOptionMenuItem, false);
                ContextMenuOpening -= OnContextMenuOpening;
                ContextMenuOpening += OnContextMenuOpening;
                ContextMenu = contextMenu;
            }

            //自定义多合约（竖状）
            if (ShowMultiStock)
            {
                // Unlike the other blocks, this item is added straight to Items and does not
                // subscribe OnContextMenuOpening.
                var miMulti = new MenuItem();
                miMulti.Header = "竖状多合约";

                miMulti.Click += (s, e) => MultiStockBtnClicked();
                contextMenu.Items.Add(miMulti);
                ContextMenu = contextMenu;
            }

            if (IsCustomExport)
            {
                var miExport = new MenuItem();
                miExport.Header = "自选导出";
                var miExportAll = new MenuItem();
                miExportAll.Header = "导出所有合约";
                // Per the headers, true exports every contract and false only the current month's.
                miExportAll.Click += (s, e) => Download(true);

                var miExportMonth = new MenuItem();
                miExportMonth.Header = "导出当前月合约";
                miExportMonth.Click += (s, e) => Download(false);

                miExport.Items.Add(miExportAll);
                miExport.Items.Add(miExportMonth);

                AddMenuItemSigle(contextMenu, miExport, false);

                ContextMenuOpening -= OnContextMenuOpening;
                ContextMenuOpening += OnContextMenuOpening;
                ContextMenu = contextMenu;
            }

            // The final assignment happens only when at least one item exists. _contextMenu keeps
            // a reference to the assigned menu.
            if (contextMenu.Items != null && contextMenu.Items.Count > 0)
            {
                ContextMenu = contextMenu;
                _contextMenu = ContextMenu;
            }
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Rows depend only on height, so resizes that change only the width skip UpdateRows.
            if (e.HeightChanged)
            {
                UpdateRows();
            }
        }

        private void OnPutScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Events with no horizontal change, such as vertical-only scrolling, are ignored.
            if (e.ViewportWidthChange == 0 && e.HorizontalChange == 0 && e.ExtentWidthChange == 0)
            {
                return;
            }
            // With no scrollable width on the call panel there is nothing to mirror onto, and
            // with none on the put panel the ratio would divide by zero.
            if (_hierarchyScrollViewer.ScrollableWidth == 0 || _xValueScrollViewer.ScrollableWidth == 0)
            {
                return;
            }
            // Once scrolling is driven from here, _callGrid_LayoutUpdated is detached so it no
            // longer runs on later layout passes.
            _hierarchyLockDataGrid.LayoutUpdated -= _callGrid_LayoutUpdated;
            // The call offset mirrors the put offset. Example: put scrollable width 200 at offset
            // 50 gives a ratio of 0.25, so a call scrollable width of 400 gives 400 × 0.75 = 300.
            // A put panel at its left start puts the call panel at its right end.
            double offset = _hierarchyScrollViewer.ScrollableWidth * (1 - _xValueScrollViewer.HorizontalOffset / _xValueScrollViewer.ScrollableWidth);
            _hierarchyScrollViewer.ScrollToHorizontalOffset(offset);
            // OnCallScrollChanged uses this flag on the next resize to decide whether to reset
            // both panels.
            _isScrollAtStart = _xValueScrollViewer.HorizontalOffset == 0;
        }

        private void OnCallScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // On a width or extent change with the put panel at its start, both panels return to
            // their mirrored start positions instead of being recomputed. Other size changes fall
            // through to the re-mirroring below.
            if (e.ViewportWidthChange != 0 || e.ExtentWidthChange != 0)
            {
                if (_isScrollAtStart)
                {
                    _hierarchyScrollViewer.ScrollToRightEnd();
                    _xValueScrollViewer.ScrollToLeftEnd();
                    return;
                }
            }
            else if (e.HorizontalChange == 0)
            {
                return;
            }
            // A zero call scrollable width would divide by zero in the ratio below.
            if (_hierarchyScrollViewer.ScrollableWidth == 0)
            {
                return;
            }
            _hierarchyLockDataGrid.LayoutUpdated -= _callGrid_LayoutUpdated;
            // This is the inverse mapping. Example: call scrollable width 400 at offset 100 gives
            // 0.75, so a put scrollable width of 200 gives 150.
            double offset = _xValueScrollViewer.ScrollableWidth * (1 - _hierarchyScrollViewer.HorizontalOffset / _hierarchyScrollViewer.ScrollableWidth);
            _xValueScrollViewer.ScrollToHorizontalOffset(offset);
            // The flag is true when the computed put offset lands at its left start.
            _isScrollAtStart = offset == 0;
        }

        private void dgCall_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Setting another grid's SelectedIndex to -1 raises that grid's SelectionChanged with
            // no added items. Returning here keeps the handlers from re-entering each other.
            if (e.AddedItems == null || e.AddedItems.Count == 0)
            {
                return;
            }

            var grid = sender as DataGrid;
            if (grid == null)
            {
                return;
            }
            if (_yValueLockDataGrid != null)
            {
                _yValueLockDataGrid.SelectedIndex = -1;
            }
            if (_hierarchyLockDataGrid != null)
            {
                _hierarchyLockDataGrid.SelectedIndex = -1;
            }
            // This handler stores Put, which "所有期权" maps to PUT.
            _currentOptionType = TOptionType.Put;

            // The as cast passes null when the selected item is not a TQuotationModel.
            AddQuotationCodeHis(grid.SelectedItem as TQuotationModel);
        }

        private void dgPut_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null || e.AddedItems.Count == 0)
            {
                return;
            }

            var grid = sender as DataGrid;
            if (grid == null)
            {
                return;
            }
            if (_hierarchyLockDataGrid != null)
            {
                _hierarchyLockDataGrid.SelectedIndex = -1;
            }
            if (_xValueLockDataGrid != null)
            {
                _xValueLockDataGrid.SelectedIndex = -1;
            }
            // This handler stores ExercisePrice, which "所有期权" also maps to PUT.
            _currentOptionType = TOptionType.ExercisePrice;

            AddQuotationCodeHis(grid.SelectedItem as TQuotationModel);
        }

        private void dgCallOrPut_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems == null || e.AddedItems.Count == 0)
            {
                return;
            }

            var grid = sender as DataGrid;
            if (grid == null)
            {
                return;
            }
            if (_yValueLockDataGrid != null)
            {
                _yValueLockDataGrid.SelectedIndex = -1;
            }
            if (_xValueLockDataGrid != null)
            {
                _xValueLockDataGrid.SelectedIndex = -1;
            }
            // Only this handler stores Call, the one value "所有期权" maps to CALL.
            _currentOptionType = TOptionType.Call;

            AddQuotationCodeHis(grid.SelectedItem as TQuotationModel);
        }

        /// <summary>
        /// Snapshots arriving while _isScrollPaging is set are dropped rather than queued.
        /// </summary>
        void OnUIThreadAsync(object sender, QUABERIX.Common.Models.QuoteSnapshot snapshot)
        {
            //检查合法性
            if (_isScrollPaging)
            {
                return;
            }

            //刷新数据
            base.Dispatcher.BeginInvoke(new Action(() =>
            {
                // ProductDetail is read when the queued action runs at DataBind priority, not when
                // the snapshot arrived.
                this.OnSnapshotPublished(snapshot, this.ProductDetail);
            }), System.Windows.Threading.DispatcherPriority.DataBind);
        }
    }
}
