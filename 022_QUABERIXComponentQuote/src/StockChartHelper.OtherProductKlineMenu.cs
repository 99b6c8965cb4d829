/*
 * Rebuilds the right-click context menu of a K-line stock chart from scratch on each call, adding
 * one section for each feature flag that the StockChartProperties attached properties report for
 * the kline chart. Most sections follow one pattern. A saved value is read from
 * UserContext.MenuManager under the chart's menu group name and pushed into the chart. Then a
 * submenu of mutually grouped items is added, each binding IsChecked to that state through a
 * QuaberixCommonConverter built from a comparison lambda. Clicks go either to the shared
 * MenuItem_Click… handlers of this partial class or to lambdas that call the kline chart, open
 * WindowFactory dialogs, or read and write UserContext.IndividualManager. Sections appear in the
 * menu in the order of the if blocks below, and the ContextMenuOpening handler is hooked only
 * after every item is in place.
 */
using System;
using ModulusFE;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;
using Microsoft.WindowsAPICodePack.Dialogs;
using QUABERIX.Component;
using System.IO;
using System.Windows.Controls;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Common.Config;
using System.Windows.Data;
using HSUCF.Log;
using QUABERIX.Common.Keys;

namespace QUABERIX.Component.Quote
{
    public static partial class StockChartHelper
    {
        /// <summary>
        /// Extension on the StockChartX that replaces its ContextMenu with a new HsContextMenu
        /// built for klineChart; indicatorName is only forwarded to the main and sub formula
        /// editors. NoInlining stops the JIT from inlining this method into its callers. Calling it
        /// again for the same chart discards the previous menu and builds a new one, so it can be
        /// used to refresh the menu after the chart's flags or state change.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetKlineContextMenu(this StockChartX chart, QuaberixQuoteKLineChart klineChart, string indicatorName)
        {
            // This check runs before the old menu is touched, so when the flag is off any menu
            // built by an earlier call stays attached unchanged.
            if (!StockChartProperties.GetShowContextMenu(klineChart))
            {
                return;
            }

            // The previous menu's items were registered under group names by an earlier call;
            // MenuItemExtension.ClearGroupName is given that menu before the reference is dropped,
            // and the new menu is built in its place.
            if (chart.ContextMenu != null)
            {
                MenuItemExtension.ClearGroupName(chart.ContextMenu);
                chart.ContextMenu = null;
            }

            string groupName;
            MenuItem item;
            MenuItem menuItem;
            // A fresh GUID per build is the suffix of every group name below, and each section
            // adds its own prefix (g_, t_, r_, s_, m_, w_). Gap items might thus be grouped as
            // "g_" plus the GUID text, so no group name of this build can match one from another
            // build or another chart.
            Guid uid = Guid.NewGuid();
            groupName = uid.ToString();

            // The polygon is collapsed and the corners are square; thickness 1,2,1,2 gives 1 on
            // left and right and 2 on top and bottom.
            chart.ContextMenu = new HsContextMenu()
            {
                IsPolygonVisible = System.Windows.Visibility.Collapsed,
                BorderThickness = new System.Windows.Thickness(1, 2, 1, 2),
                CornerRadius = new CornerRadius(0)
            };

            // The menu's FontSize is bound two-way to the chart's FontSize, so the menu text
            // follows the chart's font size instead of a fixed value.
            chart.ContextMenu.SetBinding(Control.FontSizeProperty, new Binding("FontSize") { Mode = BindingMode.TwoWay, Source = chart });

            // Brushes come from resources by key; a missing key yields null through the cast and
            // leaves that brush unset, while a resource of another type would make the cast throw.
            chart.ContextMenu.Background = (Brush)GetResource("Brush1");
            chart.ContextMenu.Foreground = (Brush)GetResource("Brush7");
            chart.ContextMenu.BorderBrush = (Brush)GetResource("Brush23");

            // Single item whose header text is produced from klineChart.IsInIndividual by the
            // converter, so the same entry shows different text as that state changes; clicking
            // calls SetToIndividualStock.
            if (StockChartProperties.GetShowIndividualMenu(klineChart))
            {
                item = GetMenuItem("HyperLink", chart);
                item.Click += (s, e) => klineChart.SetToIndividualStock();
                item.SetBinding(HeaderedItemsControl.HeaderProperty, new Binding("IsInIndividual") { Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixQuoteBoardIndividualConverter() });
                // Set after the binding so the item never shows a check mark; its state is carried
                // only by the header.
                item.IsCheckable = false;
                chart.ContextMenu.Items.Add(item);
            }

            if (StockChartProperties.GetShowIndividualGroupMenu(klineChart))
            {
                // The submenu is stored on klineChart as IndividualMenu, so the kline chart keeps
                // a reference to it after this method ends and the lambdas below work on that
                // stored instance.
                klineChart.IndividualMenu = GetMenuItem("Collect", chart);
                MenuItem newAdd = new MenuItem() { Header = "NewAdd" };
                // The add dialog is modal, so everything after ShowDialog runs only once it has
                // closed. Because newAdd itself sits in the submenu, the rest of the handler runs
                // only if the submenu was emptied while the dialog was open; then Clear and Insert
                // leave a single new entry that opens the same dialog again.
                newAdd.Click += (s, e) =>
                {
                    // The window is created from its type name with klineChart and true as
                    // arguments.
                    Window dialog = WindowFactory.CreateWindow("QUABERIX.QuoteModule.QuoteCommon.Dialog.IndividualWindow", klineChart, true);
                    dialog.ShowDialog();
                    if (klineChart.IndividualMenu.Items.Count > 0)
                    {
                        return;
                    }

                    MenuItem newAdd_ = new MenuItem() { Header = GetAccessor("NewAdd") };
                    newAdd_.Click += (s_, e_) =>
                    {
                        Window dialog_1 = WindowFactory.CreateWindow("QUABERIX.QuoteModule.QuoteCommon.Dialog.IndividualWindow", klineChart, true);
                        dialog_1.ShowDialog();
                    };
                    klineChart.IndividualMenu.Items.Clear();
                    klineChart.IndividualMenu.Items.Insert(0, newAdd_);
                };
                // Inserted at index 0 before the loop appends the group entries, so the add entry
                // stays first in the submenu.
                klineChart.IndividualMenu.Items.Insert(0, newAdd);

                // Companion "Remove" submenu, also stored on klineChart; it only gets entries for
                // groups that already hold this stock when the menu is built.
                klineChart.IndividualGroupRemoveMenu = GetMenuItem("Remove", chart);
                // One entry per individual group, except the group named by IndividualStockName.
                // Since C# 5 each foreach iteration has its own k and addItem, so every click
                // lambda below sees its own group and its own item.
                foreach (string k in UserContext.IndividualManager.GetIndividualGroup())
                {
                    if (k == UserContext.IndividualManager.IndividualStockName)
                    {
                        continue;
                    }

                    MenuItem addItem = new MenuItem();
                    addItem.Header = k;
                    // Adds the chart's stock to the clicked group. The group name is read back
                    // from addItem.Header, which was set to k just above.
                    addItem.Click += (s, e) =>
                    {
                        // A stock already present in the group (same folder, market code and
                        // group) is not added twice; the user gets an error built from localized
                        // text around the group name.
                        if (UserContext.IndividualManager.ExistIndividualStock(klineChart.FolderName, klineChart.MarketCode, addItem.Header.ToString()))
                        {
                            UserContext.MessageBox.ShowError(GetAccessor("HasBeenAdded") + addItem.Header + GetAccessor("SetIndividual"));
                            return;
                        }

                        // Only the group named IndividualPlateName goes through an extra
                        // confirmation from OppositeOperationService.Interactive, with the market
                        // code passed for both code arguments.
                        if (addItem.Header.ToString() == UserContext.IndividualPlateName)
                        {
                            string plateToUnion = GetAccessor("StatedAs") + UserContext.IndividualPlateName + GetAccessor("IndividualStockSetDirct");
                            Tuple<bool?, OppositeOperationEnum?> result = OppositeOperationService.Interactive(klineChart.MarketCode, klineChart.MarketCode, OppositeOperationInfoType.IndividualStock, plateToUnion, UnionComponentType.IndividualStock);

                            // Any non-null Item1 ends the handler, whether true or false; the add
                            // goes ahead only when Item1 is null. For example a result of (false,
                            // null) returns here, while (null, something) falls through to the
                            // add.
                            if (result.Item1 != null)
                            {
                                return;
                            }
                        }

                        // The model fixes display type Minute, period KLineSpecial, custom
                        // exchange and market types and the Stock category; only the group, codes,
                        // name and folder come from the chart and the clicked item.
                        IndividualModel individualModel = new IndividualModel();
                        individualModel.IndividualGroupName = addItem.Header.ToString();
                        individualModel.MarketCode = klineChart.MarketCode;
                        individualModel.MarketDataDisplayType = MarketDataDisplayType.Minute;
                        individualModel.Period = PeriodType.KLineSpecial;
                        individualModel.StockCode = klineChart.StockCode;
                        individualModel.StockName = klineChart.StockName;
                        individualModel.IndividualType = (int)StockExchangeType.Custom;
                        individualModel.MarketType = (int)MarketType.Custom;
                        individualModel.IndividualCategory = IndividualCategoryType.Stock;
                        individualModel.FolderName = klineChart.FolderName;

                        UserContext.IndividualManager.AddIndividualStock(individualModel);
                        // IsChecked is computed only once, when the menu is built, so after a
                        // successful add it is set here by hand to match the new state.
                        addItem.IsChecked = true;
                    };

                    // Initial check mark: checked when the stock is already in this group for the
                    // chart's folder and market code.
                    addItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(klineChart.FolderName, klineChart.MarketCode, addItem.Header.ToString());

                    klineChart.IndividualMenu.Items.Add(addItem);
                    // A remove entry is made only for groups that hold the stock at build time. A
                    // group the stock joins later through the add entry has no remove entry until
                    // the menu is built again.
                    if (UserContext.IndividualManager.ExistIndividualStock(klineChart.FolderName, klineChart.MarketCode, k))
                    {
                        MenuItem subRemoveItem = new MenuItem();
                        subRemoveItem.Header = k;
                        subRemoveItem.Click += (s, e) =>
                        {
                            // The "LowFive" group refuses removal, and this existence
                            // test uses MarketCode like the other calls.
                            if (GetAccessor("LowFive") == k && UserContext.IndividualManager.ExistIndividualStock(klineChart.FolderName, klineChart.MarketCode, k))
                            {
                                // The localized ban text is shown and the removal is skipped.
                                UserContext.MessageBox.ShowError(GetAccessor("LowFiveBan"));
                                return;
                            }

                            // Removal is keyed by folder, market code, stock code and group name;
                            // this menu is not changed afterwards, so the entry stays until the
                            // next rebuild.
                            UserContext.IndividualManager.RemoveIndividualStock(klineChart.FolderName, klineChart.MarketCode, klineChart.StockCode, k);
                        };
                        klineChart.IndividualGroupRemoveMenu.Items.Add(subRemoveItem);
                    }
                }

                // The Remove submenu's visibility follows klineChart.IsIndividualGroup through the
                // converter, two-way.
                klineChart.IndividualGroupRemoveMenu.SetBinding(UIElement.VisibilityProperty, new Binding("IsIndividualGroup") { Mode = BindingMode.TwoWay, Source = klineChart, Converter = new BoolToVisibilityConverter() });
                // Set after the loop so it reflects how many remove entries were made; for a stock
                // held in two groups Count is 2 and the flag is true, with none it is false.
                klineChart.IsIndividualGroup = klineChart.IndividualGroupRemoveMenu.Items.Count > 0;

                // Collect is added before Remove, so the two submenus sit next to each other in
                // the menu.
                chart.ContextMenu.Items.Add(klineChart.IndividualMenu);
                chart.ContextMenu.Items.Add(klineChart.IndividualGroupRemoveMenu);
            }

            // Gap options are left out for exchange indexes and option markets even when the flag
            // is set.
            if (StockChartProperties.GetShowGapTypeMenu(klineChart) && !klineChart.IsExchangeIndex && klineChart.MarketCategoryType.Type != MarketCategoryType.Option.Type)
            {
                // The saved gap type is applied only when the stored object really is a
                // KlineGapType; null or any other type leaves the current attached value as it is.
                object obj = UserContext.MenuManager.GetMenuItemValue(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.KlineGapType);
                if (obj is KlineGapType)
                {
                    KlineGapType klineGapType = ((KlineGapType)obj);
                    StockChartProperties.SetKlineGapType(klineChart, klineGapType);
                }

                // Six items, one per KlineGapType value, all using the "g_" group. Each binds
                // IsChecked to KlineGapTypeProperty, so the binding is updated whenever that
                // property changes, and its converter lambda compares the current gap type with
                // the item's own value.
                item = GetMenuItem("KlineGap", chart);
                menuItem = CreateMenuItem("GapUp", chart);
                // All six gap items share MenuItem_Click, so that handler has to tell them apart
                // from the clicked item itself.
                menuItem.Click += MenuItem_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "g_" + groupName);
                BindingOperations.SetBinding(menuItem, MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineGapTypeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineGapType(klineChart) == KlineGapType.GapUp) });

                menuItem = CreateMenuItem("GapDown", chart);
                menuItem.Click += MenuItem_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "g_" + groupName);
                BindingOperations.SetBinding(menuItem, MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineGapTypeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineGapType(klineChart) == KlineGapType.GapDown) });

                menuItem = CreateMenuItem("GapHalfUp", chart);
                menuItem.Click += MenuItem_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "g_" + groupName);
                BindingOperations.SetBinding(menuItem, MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineGapTypeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineGapType(klineChart) == KlineGapType.GapHalfUp) });

                menuItem = CreateMenuItem("GapHalfDown", chart);
                menuItem.Click += MenuItem_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "g_" + groupName);
                BindingOperations.SetBinding(menuItem, MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineGapTypeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineGapType(klineChart) == KlineGapType.GapHalfDown) });

                menuItem = CreateMenuItem("GapAdaptation", chart);
                menuItem.Click += MenuItem_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "g_" + groupName);
                BindingOperations.SetBinding(menuItem, MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineGapTypeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineGapType(klineChart) == KlineGapType.GapAdaptation) });

                menuItem = CreateMenuItem("GapNoGap", chart);
                menuItem.Click += MenuItem_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "g_" + groupName);
                BindingOperations.SetBinding(menuItem, MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineGapTypeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineGapType(klineChart) == KlineGapType.GapNoGap) });
                chart.ContextMenu.Items.Add(item);
            }

            //Kline阶段右键菜单
            if (StockChartProperties.GetShowKlineChartType(klineChart))
            {
                StockChartProperties.GetKlineChartType(klineChart);
                // A saved StockChartType is written both to the attached KlineChartType property
                // and to klineChart.ChartType, so the attached value used by the check marks and
                // the chart's own property agree.
                object obj = UserContext.MenuManager.GetMenuItemValue(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.KlineChartType);
                if (obj is StockChartType)
                {
                    StockChartType chartType = (StockChartType)obj;
                    StockChartProperties.SetKlineChartType(klineChart, chartType);
                    klineChart.ChartType = chartType;
                }

                // One submenu and one "t_" group hold two kinds of entries: the Fs…TwoDayOneLine
                // items, which compare KlineSeriesType, and the candle, bar and mountain items,
                // which compare KlineChartType. All of them use MenuItem_Click1.
                item = GetMenuItem("K-chartType", chart);
                // The five series entries are added only when their own flag is set and the
                // instrument is not an exchange index, one of the three named futures or bond
                // kinds, or an option.
                if (StockChartProperties.GetShowKlineMiniteChartType(klineChart) && !klineChart.IsExchangeIndex && !klineChart.IsCCCCIFutures && !klineChart.IsNEEQConvertibleBond && !klineChart.IsCITICBondFutures && klineChart.MarketCategoryType.Type != MarketCategoryType.Option.Type)
                {
                    menuItem = CreateMenuItem("Fs", chart);
                    menuItem.Click += MenuItem_Click1;
                    item.Items.Add(menuItem);
                    MenuItemExtension.SetGroupName(menuItem, "t_" + groupName);
                    MenuItem menuItem1 = menuItem;
                    // The binding path is ChartType while the lambda reads KlineSeriesType, so
                    // this check mark is re-evaluated when ChartType changes.
                    menuItem1.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("ChartType"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(klineChart) == KlineSeriesType.Fs) });

                    menuItem = CreateMenuItem("Fst", chart);
                    menuItem.Click += MenuItem_Click1;
                    item.Items.Add(menuItem);
                    MenuItemExtension.SetGroupName(menuItem, "t_" + groupName);
                    MenuItem menuItem2 = menuItem;
                    menuItem2.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("ChartType"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(klineChart) == KlineSeriesType.Fst) });

                    menuItem = CreateMenuItem("Ft100", chart);
                    menuItem.Click += MenuItem_Click1;
                    item.Items.Add(menuItem);
                    MenuItemExtension.SetGroupName(menuItem, "t_" + groupName);
                    MenuItem menuItem3 = menuItem;
                    menuItem3.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("ChartType"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(klineChart) == KlineSeriesType.Ft100) });

                    menuItem = CreateMenuItem("Fks", chart);
                    menuItem.Click += MenuItem_Click1;
                    item.Items.Add(menuItem);
                    MenuItemExtension.SetGroupName(menuItem, "t_" + groupName);
                    MenuItem menuItem4 = menuItem;
                    menuItem4.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("ChartType"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(klineChart) == KlineSeriesType.Fks) });

                    menuItem = CreateMenuItem("TwoDayOneLine", chart);
                    menuItem.Click += MenuItem_Click1;
                    item.Items.Add(menuItem);
                    MenuItemExtension.SetGroupName(menuItem, "t_" + groupName);
                    MenuItem menuItem5 = menuItem;
                    menuItem5.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("ChartType"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(klineChart) == KlineSeriesType.TwoDayOneLine) });
                }

                // These four entries are added whenever the section is shown; each is checked when
                // GetKlineChartType equals its own StockChartType.
                menuItem = CreateMenuItem("CandleStick", chart);
                menuItem.Click += MenuItem_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "t_" + groupName);
                MenuItem menuItem6 = menuItem;
                menuItem6.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("ChartType"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineChartType(klineChart) == StockChartType.CandleStick) });
                //Candle
                menuItem = CreateMenuItem("HollowCandle", chart);
                menuItem.Click += MenuItem_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "t_" + groupName);
                MenuItem menuItem7 = menuItem;
                menuItem7.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("ChartType"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineChartType(klineChart) == StockChartType.HollowCandle) });
                //bar
                menuItem = CreateMenuItem("Bar", chart);
                menuItem.Click += MenuItem_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "t_" + groupName);
                MenuItem menuItem8 = menuItem;
                menuItem8.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("ChartType"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineChartType(klineChart) == StockChartType.Bar) });

                //折线
                menuItem = CreateMenuItem("Mountain", chart);
                menuItem.Click += MenuItem_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "t_" + groupName);
                MenuItem menuItem9 = menuItem;
                menuItem9.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("ChartType"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineChartType(klineChart) == StockChartType.Mountain) });
                chart.ContextMenu.Items.Add(item);
            }

            //复权类型切换菜单
            if (StockChartProperties.GetEnableRestorationOfPowerMenu(klineChart) && !klineChart.IsExchangeIndex && !MarketCodeConstant.IsUSAMarket(klineChart.MarketCode) && klineChart.MarketCategoryType.Type != MarketCategoryType.Option.Type)
            {
                // Rights restoration is left out for exchange indexes, US market codes and
                // options; a saved RightRecoveryMode is written both to the attached property and
                // to klineChart.RightRecoveryMode.
                object obj = UserContext.MenuManager.GetMenuItemValue(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.RightRecoveryMode);
                if (obj is RightRecoveryMode)
                {
                    RightRecoveryMode rightRecovery = (RightRecoveryMode)obj;
                    StockChartProperties.SetRightRecoveryMode(klineChart, rightRecovery);
                    klineChart.RightRecoveryMode = rightRecovery;
                }

                // Three items in the "r_" group, one per RightRecoveryMode value, handled by
                // MenuItem_Click2 and bound to RightRecoveryModeProperty.
                item = GetMenuItem("ExRightsAndInterests", null);
                menuItem = CreateMenuItem("PreRecovery", klineChart);
                menuItem.Click += MenuItem_Click2;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "r_" + groupName);
                MenuItem menuItem24 = menuItem;
                menuItem24.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.RightRecoveryModeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetRightRecoveryMode(klineChart) == RightRecoveryMode.PreRecovery) });

                menuItem = CreateMenuItem("PostRecovery", klineChart);
                menuItem.Click += MenuItem_Click2;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "r_" + groupName);
                MenuItem menuItem25 = menuItem;
                menuItem25.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.RightRecoveryModeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetRightRecoveryMode(klineChart) == RightRecoveryMode.PostRecovery) });

                menuItem = CreateMenuItem("NoRecovery", klineChart);
                menuItem.Click += MenuItem_Click2;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "r_" + groupName);
                MenuItem menuItem26 = menuItem;
                menuItem26.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.RightRecoveryModeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetRightRecoveryMode(klineChart) == RightRecoveryMode.NoRecovery) });
                chart.ContextMenu.Items.Add(item);
            }
            //显示成本线
            if (StockChartProperties.GetShowCostPriceLineMenu(klineChart))
            {
                // Single checkable item with no group: checked from klineChart.ShowCostPriceLine
                // and only visible while IsDoneEntrustInquire is true. MenuItemCost_Click handles
                // the click.
                item = CreateMenuItem("CostLine", chart);
                item.Click += MenuItemCost_Click;
                item.IsCheckable = true;
                MenuItem menuItem27 = item;
                menuItem27.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("ShowCostPriceLine"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => klineChart.ShowCostPriceLine) });
                item.SetBinding(UIElement.VisibilityProperty, new Binding() { Path = new PropertyPath("IsDoneEntrustInquire"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new BoolToVisibilityConverter() });
                chart.ContextMenu.Items.Add(item);
            }

            //图形类型 如：折线面积，美国线 等等
            if (StockChartProperties.GetShowSeriesTypeMenu(klineChart) && !klineChart.IsExchangeIndex && !klineChart.IsCITICBondFutures && !klineChart.IsNEEQConvertibleBond && !klineChart.IsCCCCIFutures)
            {
                // Series-type section, left out for exchange indexes and the three named futures
                // and bond kinds; a saved KlineSeriesType overrides the attached value before the
                // items are bound.
                var sereisType = StockChartProperties.GetKlineSeriesType(klineChart);
                object obj = UserContext.MenuManager.GetMenuItemValue(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.KlineSeriesType);
                if (obj is KlineSeriesType)
                {
                    KlineSeriesType type = (KlineSeriesType)obj;
                    StockChartProperties.SetKlineSeriesType(klineChart, type);
                }

                // Four items in the "s_" group handled by MenuItem_Click3. Each is bound to
                // KlineSeriesTypeProperty, so at most one matches the current series type.
                item = GetMenuItem("DiagramType", null);
                menuItem = CreateMenuItem("Line", klineChart);
                menuItem.Click += MenuItem_Click3;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "s_" + groupName);
                // The "Line" entry is the one checked for KlineSeriesType.Nomal.
                menuItem.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineSeriesTypeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(klineChart) == KlineSeriesType.Nomal) });

                menuItem = CreateMenuItem("Area", klineChart);
                menuItem.Click += MenuItem_Click3;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "s_" + groupName);
                MenuItem menuItem28 = menuItem;
                menuItem28.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineSeriesTypeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(klineChart) == KlineSeriesType.Area) });

                menuItem = CreateMenuItem("Ohlc", klineChart);
                menuItem.Click += MenuItem_Click3;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "s_" + groupName);
                MenuItem menuItem29 = menuItem;
                menuItem29.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineSeriesTypeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(klineChart) == KlineSeriesType.Ohlc) });

                menuItem = CreateMenuItem("None", klineChart);
                menuItem.Click += MenuItem_Click3;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "s_" + groupName);
                MenuItem menuItem30 = menuItem;
                menuItem30.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.KlineSeriesTypeProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetKlineSeriesType(klineChart) == KlineSeriesType.None) });
                chart.ContextMenu.Items.Add(item);
            }

            //主图指标类型菜单
            if (StockChartProperties.GetShowMainIndicatorMenu(klineChart) && !klineChart.IsExchangeIndex && !klineChart.IsCITICBondFutures && !klineChart.IsNEEQConvertibleBond && !klineChart.IsCITICBondFutures)
            {
                // Main-chart indicator submenu; its items share the "m_" group and
                // MenuItemTop_Click, and each binding path is CurrentTopIndicatorName so all check
                // marks are updated when the top indicator changes.
                item = GetMenuItem("Nomalchart", null);
                menuItem = CreateMenuItem("Conventional", klineChart);
                menuItem.Click += MenuItemTop_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "m_" + groupName);
                MenuItem menuItem10 = menuItem;
                // Unlike its siblings, "Conventional" is checked by !IsCalculateIndicatorSection,
                // not by comparing indicator names.
                menuItem10.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("CurrentTopIndicatorName"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => !klineChart.IsCalculateIndicatorSection) });

                menuItem = CreateMenuItem("Average", klineChart);
                menuItem.IsChecked = klineChart.CurrentTopIndicatorName == IndicatorNames.AVGLINE;
                menuItem.Click += MenuItemTop_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "m_" + groupName);
                MenuItem menuItem11 = menuItem;
                // Both sides are formatted as strings before comparing, so the check works on the
                // text of CurrentTopIndicatorName and of the IndicatorNames value rather than on
                // reference or type equality.
                menuItem11.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("CurrentTopIndicatorName"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => $"{klineChart.CurrentTopIndicatorName}" == $"{IndicatorNames.AVGLINE}") });

                menuItem = CreateMenuItem("IndicatorLine", klineChart);
                menuItem.IsChecked = klineChart.CurrentTopIndicatorName == IndicatorNames.CALCVALUELINE;
                menuItem.Click += MenuItemTop_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "m_" + groupName);
                MenuItem menuItem12 = menuItem;
                menuItem12.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("CurrentTopIndicatorName"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => $"{klineChart.CurrentTopIndicatorName}" == $"{IndicatorNames.CALCVALUELINE}") });

                menuItem = CreateMenuItem("Bardiagram", klineChart);
                menuItem.IsChecked = klineChart.CurrentTopIndicatorName == IndicatorNames.BARGRAPH;
                menuItem.Click += MenuItemTop_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "m_" + groupName);
                MenuItem menuItem13 = menuItem;
                menuItem13.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("CurrentTopIndicatorName"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => $"{klineChart.CurrentTopIndicatorName}" == $"{IndicatorNames.BARGRAPH}") });

                menuItem = CreateMenuItem("RightLine", klineChart);
                menuItem.IsChecked = klineChart.CurrentTopIndicatorName == IndicatorNames.RIGHTLINE;
                menuItem.Click += MenuItemTop_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "m_" + groupName);
                MenuItem menuItem14 = menuItem;
                menuItem14.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("CurrentTopIndicatorName"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => $"{klineChart.CurrentTopIndicatorName}" == $"{IndicatorNames.RIGHTLINE}") });

                menuItem = CreateMenuItem("Background", klineChart);
                menuItem.IsChecked = klineChart.CurrentTopIndicatorName == IndicatorNames.BACKGROUND;
                menuItem.Click += MenuItemTop_Click;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "m_" + groupName);
                MenuItem menuItem15 = menuItem;
                menuItem15.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("CurrentTopIndicatorName"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => $"{klineChart.CurrentTopIndicatorName}" == $"{IndicatorNames.BACKGROUND}") });

                // TryFindResource returns null when the key is missing, so the separator then
                // keeps its default style instead of throwing.
                Separator separator = new System.Windows.Controls.Separator();
                Style style = klineChart.TryFindResource("DropDownSeparatorStyle") as Style;
                if (style != null)
                {
                    separator.Style = style;
                }

                item.Items.Add(separator);

                menuItem = CreateMenuItem("HypothesisCurve", klineChart);
                // Bound straight to ShowHypothesisCurve with no converter and no group, so it
                // toggles on its own beside the grouped items; MenuItemConverse_Click handles the
                // click.
                menuItem.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("ShowHypothesisCurve"), Mode = BindingMode.TwoWay, Source = klineChart });
                menuItem.Click += MenuItemConverse_Click;
                menuItem.IsCheckable = true;
                item.Items.Add(menuItem);

                chart.ContextMenu.Items.Add(item);
            }

            //合并分时窗口
            if (StockChartProperties.GetShowCombineWindowMenu(klineChart))
            {
                // A saved window count is applied through ModifySubwindowStyle first and then
                // stored in AllWindowNum; only an int is accepted, any other stored object leaves
                // the layout unchanged.
                object obj1 = UserContext.MenuManager.GetMenuItemValue(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.CombineWindowMenu);
                if (obj1 is int)
                {
                    int num1 = (int)obj1;
                    klineChart.ModifySubwindowStyle(num1);
                    klineChart.AllWindowNum = num1;
                }

                // Nine items in the "w_" group handled by MenuItemAllWindow_Click1. Each binds to
                // AllWindowNum and is checked by its own IsAllWindow… flag, so the check marks are
                // updated whenever AllWindowNum changes.
                item = GetMenuItem("TimeChart", chart);
                menuItem = CreateMenuItem("AverageSplitCycle", chart);
                menuItem.Click += MenuItemAllWindow_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "w_" + groupName);
                MenuItem menuItem35 = menuItem;
                menuItem35.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("AllWindowNum"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => klineChart.IsAllWindowOne) });

                menuItem = CreateMenuItem("Double", chart);
                menuItem.Click += MenuItemAllWindow_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "w_" + groupName);
                MenuItem menuItem19 = menuItem;
                menuItem19.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("AllWindowNum"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => klineChart.IsAllWindowTwo) });

                menuItem = CreateMenuItem("Three", chart);
                menuItem.Click += MenuItemAllWindow_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "w_" + groupName);
                MenuItem menuItem36 = menuItem;
                menuItem36.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("AllWindowNum"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => klineChart.IsAllWindowThree) });

                menuItem = CreateMenuItem("Eight", chart);
                menuItem.Click += MenuItemAllWindow_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "w_" + groupName);
                MenuItem menuItem37 = menuItem;
                menuItem37.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("AllWindowNum"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => klineChart.IsAllWindowEight) });

                menuItem = CreateMenuItem("Twelve", chart);
                menuItem.Click += MenuItemAllWindow_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "w_" + groupName);
                MenuItem menuItem38 = menuItem;
                menuItem38.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("AllWindowNum"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => klineChart.IsAllWindowTwelve) });

                menuItem = CreateMenuItem("Fifteen", chart);
                menuItem.Click += MenuItemAllWindow_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "w_" + groupName);
                MenuItem menuItem39 = menuItem;
                menuItem39.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("AllWindowNum"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => klineChart.IsAllWindowFifteen) });

                menuItem = CreateMenuItem("SixteenSixTmes", chart);
                menuItem.Click += MenuItemAllWindow_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "w_" + groupName);
                MenuItem menuItem40 = menuItem;
                menuItem40.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("AllWindowNum"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => klineChart.IsAllWindowSixteenSixTmes) });

                menuItem = CreateMenuItem("Nineteen", chart);
                menuItem.Click += MenuItemAllWindow_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "w_" + groupName);
                MenuItem menuItem41 = menuItem;
                menuItem41.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("AllWindowNum"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => klineChart.IsAllWindowNineteen) });

                menuItem = CreateMenuItem("TwentyFour", chart);
                menuItem.Click += MenuItemAllWindow_Click1;
                item.Items.Add(menuItem);
                MenuItemExtension.SetGroupName(menuItem, "w_" + groupName);
                MenuItem menuItem42 = menuItem;
                menuItem42.SetBinding(MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath("AllWindowNum"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => klineChart.IsAllWindowTwentyFour) });

                chart.ContextMenu.Items.Add(item);
            }
            //展示公式编辑菜单
            if (StockChartProperties.GetShowFormulaEidtMenu(klineChart)
                && StockChartProperties.UseQFormulaEngine
                && !klineChart.IsExchangeIndex
                && !klineChart.IsCITICBondFutures
                && !klineChart.IsNEEQConvertibleBond
                && !klineChart.IsCITICBondFutures
                && klineChart.MarketCategoryType.Type != MarketCategoryType.Option.Type)
            {
                //编辑主图公式
                item = CreateStyleMenuItem(chart, "EditMainFormula", klineChart, "MainChart", klineChart);
                // PrepareFormulaEdit runs before the editor window is created, so the chart is set
                // up for the top chart and indicatorName before the window receives the same
                // arguments.
                item.Click += (s, e) =>
                {
                    klineChart.PrepareFormulaEdit(IndicatorTypes.TopChart, indicatorName);

                    WindowFactory.CreateAndShowWindow("QUABERIX.QuoteModule.QuoteCommon.Dialog.FormulaEditWindow", new object[]
                        {
                                    klineChart,indicatorName,IndicatorTypes.TopChart
                        });
                };
                chart.ContextMenu.Items.Add(item);
                //编辑副图公式
                item = CreateStyleMenuItem(chart, "EditSubFormula", klineChart, "MainChart", klineChart);
                // Same steps as the main formula entry, but for IndicatorTypes.BottomChart.
                item.Click += (s, e) =>
                {
                    klineChart.PrepareFormulaEdit(IndicatorTypes.BottomChart, indicatorName);
                    WindowFactory.CreateAndShowWindow("QUABERIX.QuoteModule.QuoteCommon.Dialog.FormulaEditWindow", new object[]
                        {
                            klineChart,indicatorName,IndicatorTypes.BottomChart
                        });
                };
                chart.ContextMenu.Items.Add(item);
                //编辑独立图公式
                item = CreateStyleMenuItem(chart, "EditTacticsFormula", klineChart, "MainChart", klineChart);
                // PrepareFormulaEdit gets indicatorName, while the window itself is opened with
                // IndicatorNames.F_1 for the independent chart.
                item.Click += (s, e) =>
                {
                    klineChart.PrepareFormulaEdit(IndicatorTypes.IndependentChart, indicatorName);

                    WindowFactory.CreateAndShowWindow("QUABERIX.QuoteModule.QuoteCommon.Dialog.FormulaEditWindow", new object[]
                        {
                            klineChart,IndicatorNames.F_1,IndicatorTypes.IndependentChart
                        });
                };
                chart.ContextMenu.Items.Add(item);

                //创建公式测试界面
                item = GetMenuItem("CreateTestWindow", klineChart);
                // The test entry opens the formula window through OpenWindow with only the chart
                // as argument and calls no PrepareFormulaEdit first.
                item.Click += (s, e) =>
                {
                    WindowFactory.OpenWindow("QUABERIX.QuoteModule.QuoteCommon.Dialog.FormulaEditWindow", new object[]
                            {
                        klineChart
                            });
                };
                chart.ContextMenu.Items.Add(item);
            }
            //品种叠加右键菜单
            if (StockChartProperties.GetShowVarietySuperposition(klineChart))
            {
                // Two plain actions with no check state: a new superposition through
                // NewStockSuperposition and SynchroPeriod for the second entry.
                item = GetMenuItem("variety", klineChart);
                menuItem = GetMenuItem("NewSuperposition", klineChart);
                menuItem.Click += (s, e) => klineChart.NewStockSuperposition();
                item.Items.Add(menuItem);

                menuItem = GetMenuItem("AnalogSuperposition", klineChart);
                menuItem.Click += (s, e) => klineChart.SynchroPeriod();
                item.Items.Add(menuItem);
                chart.ContextMenu.Items.Add(item);
            }
            //反转Y坐标菜单
            if (StockChartProperties.GetShowReverseYCoordinateMenu(klineChart))
            {
                item = GetMenuItem("flipYAxis", chart);
                //从本地配置读取反转Y轴的值
                object obj = UserContext.MenuManager.GetMenuItemValue(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.ReverseYCoordinate);
                // Only a stored bool is applied; any other object keeps the chart's current
                // ReverseYCoordinate value.
                if (obj is bool)
                {
                    bool bol = (bool)obj;
                    StockChartProperties.SetReverseYCoordinate(klineChart, bol);
                }

                item.Click += MenuItem_Click4;
                // Checked state follows ReverseYCoordinateProperty on klineChart, so the check
                // mark tracks the attached value both after the saved value is applied above and
                // after later changes.
                BindingOperations.SetBinding(item, MenuItem.IsCheckedProperty, new Binding() { Path = new PropertyPath(StockChartProperties.ReverseYCoordinateProperty), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new QuaberixCommonConverter(() => StockChartProperties.GetReverseYCoordinate(klineChart)) });

                chart.ContextMenu.Items.Add(item);
            }
            //全屏键菜单
            if (StockChartProperties.GetShowStockBlock(klineChart) && klineChart.MarketCategoryType.Type != MarketCategoryType.Option.Type)
            {
                // Also left out for option markets; the item is only visible while
                // klineChart.IsDoneBoard is true, and Item_Click handles the click.
                item = GetMenuItem("FS", klineChart);
                item.Click += Item_Click;
                MenuItem menuItem43 = item;
                menuItem43.SetBinding(UIElement.VisibilityProperty, new Binding() { Path = new PropertyPath("IsDoneBoard"), Mode = BindingMode.TwoWay, Source = klineChart, Converter = new BoolToVisibilityConverter() });
                chart.ContextMenu.Items.Add(item);
            }
            //图片标注菜单
            if (StockChartProperties.GetShowPaintToolMenu(klineChart))
            {
                // The check mark is copied once from chart.ShowPaintToolbar and not bound, so it
                // shows the state at build time and is otherwise changed only by the click itself
                // or Item_Click1.
                item = GetMenuItem("PictureTag", chart);
                item.Click += Item_Click1;
                item.IsCheckable = true;
                item.IsChecked = chart.ShowPaintToolbar;
                chart.ContextMenu.Items.Add(item);
            }
            //委托选项菜单
            if (StockChartProperties.GetShowCreateOrderMenu(klineChart))
            {
                // The header key comes from GetCreateOrderMenuText, so the text of this entry can
                // be set per chart.
                item = GetMenuItem(StockChartProperties.GetCreateOrderMenuText(klineChart), klineChart);
                item.Click += MenuItemCreateOrder_Click;
                chart.ContextMenu.Items.Add(item);
            }

            // Removing before adding keeps exactly one subscription however often the menu is
            // rebuilt; removing a handler that was never attached does nothing.
            klineChart.ContextMenuOpening -= KlineChart_ContextMenuOpening;
            klineChart.ContextMenuOpening += KlineChart_ContextMenuOpening;

            // Called last with the finished menu, once every section's items have been added.
            klineChart.SelectTransLateinIfNotOpenPopup(chart.ContextMenu);
        }
    }
}
