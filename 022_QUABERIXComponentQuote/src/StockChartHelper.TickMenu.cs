/*
 * Builds the right-click menu of a tick chart and switches a candlestick chart's period from a
 * menu click. ChartTypeMenuItem_Click maps the clicked header to a StockChartType, applies it,
 * stores it under the chart's menu group, reloads the chart, publishes a MenuChangeMessage and
 * records a behaviour entry. SetTickContextMenu replaces the StockChartX's menu with a new
 * HsContextMenu and adds each section only when the matching StockChartProperties flag on the tick
 * chart is set. Item clicks act on the tick chart's properties, commands and coordinate
 * controller. The last step hooks TickChart_ContextMenuOpening, which refreshes the watchlist
 * flags each time the menu is about to open.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Core;
using QUABERIX.Tool.QFormulaTool;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using QUABERIX.Common.Models;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;

namespace QUABERIX.Component.Quote
{
    public static partial class StockChartHelper
    {
        /// <summary>
        /// Switches a candlestick chart's period from a menu item whose Tag carries the chart. Each
        /// step returns quietly when the sender is not a MenuItem, the Tag is not a StockChartX, or
        /// no QuaberixQuoteKLineChart sits above the chart in the visual tree.
        /// </summary>
        private static void ChartTypeMenuItem_Click(object sender, RoutedEventArgs e)
        {

            MenuItem item = sender as MenuItem;
            if (item == null)
            {
                return;
            }
            ModulusFE.StockChartX chart = item.Tag as ModulusFE.StockChartX;
            if (chart == null)
            {
                return;
            }
            QuaberixQuoteKLineChart quaberixChart = VisualTreeOper.FindVisualParent<QuaberixQuoteKLineChart>(chart);
            if (quaberixChart == null)
            {
                return;
            }
            // The item is checked before the header is matched, so it ends up checked and the
            // chart still reloads even when the header matches none of the cases below.
            item.IsChecked = true;

            // The header is cast, not converted: a null header matches no case, while a non-string
            // header throws InvalidCastException here.
            switch ((string)item.Header)
            {
                // The headers are minute counts (1, 5, 15, 30, 60), then day, week, month and
                // year. For example, "15分" applies Minute15 and stores Minute15 as the
                // KlineChartType value for this chart's menu group.
                case "1分":
                    quaberixChart.UpdateChartType(StockChartType.Minute1);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(quaberixChart), MenuItemType.KlineChartType, StockChartType.Minute1);
                    break;
                case "15分":
                    quaberixChart.UpdateChartType(StockChartType.Minute15);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(quaberixChart), MenuItemType.KlineChartType, StockChartType.Minute15);
                    break;
                case "30分":
                    quaberixChart.UpdateChartType(StockChartType.Minute30);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(quaberixChart), MenuItemType.KlineChartType, StockChartType.Minute30);
                    break;
                case "60分":
                    quaberixChart.UpdateChartType(StockChartType.Minute60);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(quaberixChart), MenuItemType.KlineChartType, StockChartType.Minute60);
                    break;
                case "5分":
                    quaberixChart.UpdateChartType(StockChartType.Minute5);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(quaberixChart), MenuItemType.KlineChartType, StockChartType.Minute5);
                    break;
                case "日":
                    quaberixChart.UpdateChartType(StockChartType.Day);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(quaberixChart), MenuItemType.KlineChartType, StockChartType.Day);
                    break;
                case "周":
                    quaberixChart.UpdateChartType(StockChartType.Week);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(quaberixChart), MenuItemType.KlineChartType, StockChartType.Week);
                    break;
                case "月":
                    quaberixChart.UpdateChartType(StockChartType.Month);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(quaberixChart), MenuItemType.KlineChartType, StockChartType.Month);
                    break;
                case "年":
                    quaberixChart.UpdateChartType(StockChartType.Year);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(quaberixChart), MenuItemType.KlineChartType, StockChartType.Year);
                    break;
    
            }
            // The reload runs after the new type is set, so it uses the period just chosen.
            quaberixChart.ReloadChart(true);
            //菜单变更通知
            MenuChangeMessage menuChangeMessage = new MenuChangeMessage
            {
                MenuItemType = MenuItemType.KlineChartType
            };
            // The group name set here matches the group name the chart type was stored under
            // above.
            menuChangeMessage.GroupName = StockChartProperties.GetMenuGroupName(quaberixChart);

            // The third argument is this chart instance's hash code as text, so every publish from
            // the same chart passes the same token.
            UcfContext.EventAggregator.Publish(menuChangeMessage, false, quaberixChart.GetHashCode().ToString());
            // The entry records the action description "切换类型", the clicked header, the stock as
            // product code joined to market code with a dot, and the product name, with a null
            // name recorded as "".
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(quaberixChart, BehaviorOperationEnum.QuoteChart, new KeyValuePair<string, object>("TypeDesc", "切换类型"),
               new KeyValuePair<string, object>("OptionValue", item.Header.ToString() ?? ""), new KeyValuePair<string, object>("Stockcode", quaberixChart.currentProdCode + "." + quaberixChart.currentMarketCode), new KeyValuePair<string, object>("Stockname", quaberixChart.currentProdName ?? ""));
        }
        /// <summary>
        /// 通K线图右键菜单
        /// </summary>
        public static void SetTickContextMenu(this StockChartX chart, QuaberixQuoteTickChart tickChart, bool showStockBlock = true)
        {
            // When the menu is turned off, the method returns before the old menu is cleared, so
            // any existing menu stays on the chart.
            if (!StockChartProperties.GetShowContextMenu(tickChart))
            {
                return;
            }
            if (chart.ContextMenu != null)
            {
                chart.ContextMenu = null;
            }

            // A new GUID is made on each call and appended to the coordinate items' group name, so
            // each built menu gets its own group name.
            var groupPrefix = Guid.NewGuid().ToString();

            chart.ContextMenu = new HsContextMenu()
            {
                IsPolygonVisible = Visibility.Collapsed,
                BorderThickness = new Thickness(1, 2, 1, 2),
                CornerRadius = new CornerRadius(0)
            };
            // With the two-way binding, the menu's font size follows the chart's FontSize, and a
            // change on the menu side is written back to the chart.
            BindingOperations.SetBinding(chart.ContextMenu, Control.FontSizeProperty, new Binding("FontSize") { Mode = BindingMode.TwoWay, Source = chart });
            chart.ContextMenu.Background = (Brush)GetResource("m_dsf_string527");
            chart.ContextMenu.Foreground = (Brush)GetResource("m_dsf_string528");
            chart.ContextMenu.BorderBrush = (Brush)GetResource("m_dsf_string529");

            //restet zoom level
            if (StockChartProperties.GetShowResetZoomLevel(tickChart))
            {
                // The reset item sets ZoomLevel back to 0 and returns keyboard focus to the tick
                // chart so it can take keys again.
                MenuItem addItem = CreateMenuItem("重置视图", chart);
                addItem.IsCheckable = false;
                addItem.Click += delegate (object sender, RoutedEventArgs e)
                {
                    tickChart.ZoomLevel = 0;
                    tickChart.Focus();
                };
                chart.ContextMenu.Items.Add(addItem);
            }
            //切换丝带
            if (StockChartProperties.GetShowRaiseSwitchToTrendChart(tickChart))
            {
                // The click first increments the StockFlower board counter and then runs the
                // SwitchToTrendChart command with the parameter stored on the tick chart. Only the
                // command is skipped when none is set.
                MenuItem raiseItem = CreateMenuItem("返回摘要", chart);
                raiseItem.IsCheckable = false;
                raiseItem.Click += delegate (object sender, RoutedEventArgs e)
                {
                    RoleInfoExtension.IncreaseQuoteBoardTimes(RoleType.StockFlower);
                    if (StockChartProperties.GetSwitchToTrendChart(tickChart) != null)
                    {
                        StockChartProperties.GetSwitchToTrendChart(tickChart).Execute(tickChart.GetValue(StockChartProperties.SwitchToTrendChartParameterProperty));

                    }
                };
                chart.ContextMenu.Items.Add(raiseItem);
            }
            //自选股菜单
            if (StockChartProperties.GetShowIndividualMenu(tickChart))
            {
                // The "返回自选" text is only the starting header: the binding below replaces it with
                // IndividualGroupName passed through the converter.
                MenuItem individualItem = CreateMenuItem("返回自选", chart);
                individualItem.Click += delegate (object sender, RoutedEventArgs e)
                {
                    // The Individual counter is incremented even when no switch command is set on
                    // the tick chart.
                    RoleInfoExtension.IncreaseQuoteBoardTimes(RoleType.Individual);
                    if (tickChart.GetValue(StockChartProperties.SwitchToIndividualTrendCommandProperty) != null)
                        ((ICommand)tickChart.GetValue(StockChartProperties.SwitchToIndividualTrendCommandProperty)).Execute(
                            tickChart.GetValue(StockChartProperties.SwitchToIndividualTrendCommandParameterProperty));
                };
                Binding individualItemHeaderBinding = new Binding
                {
                    Path = new PropertyPath("IndividualGroupName"),
                    Mode = BindingMode.TwoWay,
                    Source = tickChart,
                    Converter = new QuaberixQuoteBoardIndividualConverter()
                };
                individualItem.SetBinding(HeaderedItemsControl.HeaderProperty, individualItemHeaderBinding);
                individualItem.IsCheckable = false;
                chart.ContextMenu.Items.Add(individualItem);
            }
            //添加至自选股
            if (StockChartProperties.GetShowIndividualGroupMenu(tickChart))
            {
                // The add and remove items are stored on the tick chart, so it can reach them
                // after the menu is built.
                tickChart.AddToGroupMenuItem = CreateMenuItem("添加至自选股", chart);
                MenuItem createGroupItem = new MenuItem { Header = "创建新分组" };
                createGroupItem.Click += delegate (object sender, RoutedEventArgs e)
                {
                    if (tickChart.GetValue(StockChartProperties.AddGroupCommandProperty) != null)
                        ((ICommand)tickChart.GetValue(StockChartProperties.AddGroupCommandProperty)).Execute(tickChart.GetValue(StockChartProperties.AddGroupCommandParameterProperty));
                };
                // Inserting at index 0 keeps "create new group" first, ahead of the group items
                // added in the loop.
                tickChart.AddToGroupMenuItem.Items.Insert(0, createGroupItem);

                tickChart.RemoveFromGroupMenuItem = CreateMenuItem("从自选股删除", chart);
                // Each group except the one named IndividualStockName gets an add item. A remove
                // item is added only when the current stock is already in that group.
                foreach (var groupName in UserContext.IndividualManager.GetIndividualGroup())
                {
                    if (groupName != UserContext.IndividualManager.IndividualStockName)
                    {
                        var individualAddItem = new MenuItem();
                        individualAddItem.Header = groupName;
                        individualAddItem.Click += delegate (object sender, RoutedEventArgs e)
                        {
                            // The click toggles the check mark itself and then writes a (stock
                            // code, market code, group) tuple into the add or remove parameter
                            // property. No command is executed here.
                            individualAddItem.IsChecked = !individualAddItem.IsChecked;
                            if (individualAddItem.IsChecked)
                            {
                                tickChart.SetValue(StockChartProperties.AddGroupCommandParameterProperty, Tuple.Create(tickChart.StockCode, tickChart.MarketCode, (string)individualAddItem.Header));
                            }
                            else
                            {
                                tickChart.SetValue(StockChartProperties.RemoveGroupCommandParameterProperty, Tuple.Create(tickChart.StockCode, tickChart.MarketCode, (string)individualAddItem.Header));
                            }
                        };
                        // The starting check mark shows whether the stock is already in this
                        // group.
                        individualAddItem.IsChecked = UserContext.IndividualManager.ExistIndividualStock(tickChart.StockCode, tickChart.MarketCode, individualAddItem.Header.ToString());
                        tickChart.AddToGroupMenuItem.Items.Add(individualAddItem);

                        // The header was set from groupName, so this membership test gives the
                        // same answer as the one used for the check mark above.
                        if (UserContext.IndividualManager.ExistIndividualStock(tickChart.StockCode, tickChart.MarketCode, groupName))
                        {
                            var individualRemoveItem = new MenuItem();
                            individualRemoveItem.Header = groupName;
                            // The remove item has no check mark. It stores the parameter and runs
                            // the remove command in one click.
                            individualRemoveItem.Click += delegate (object sender, RoutedEventArgs e)
                            {
                                // The remove parameter is stored for this stock and this item's
                                // group, and the remove command runs with it when one is set.
                                tickChart.SetValue(StockChartProperties.RemoveGroupCommandParameterProperty, Tuple.Create(tickChart.StockCode, tickChart.MarketCode, (string)individualRemoveItem.Header));
                                if (tickChart.GetValue(StockChartProperties.RemoveGroupCommandProperty) != null)
                                    ((ICommand)tickChart.GetValue(StockChartProperties.RemoveGroupCommandProperty)).Execute(tickChart.GetValue(StockChartProperties.RemoveGroupCommandParameterProperty));
                            };
                            tickChart.RemoveFromGroupMenuItem.Items.Add(individualRemoveItem);
                        }
                    }
                }
                // The remove menu is shown or hidden through IsIndividualGroup, which is converted
                // to a Visibility.
                Binding removeItemHeaderBinding = new Binding
                {
                    Path = new PropertyPath("IsIndividualGroup"),
                    Mode = BindingMode.TwoWay,
                    Source = tickChart,
                    Converter = new BoolToVisibilityConverter()
                };
                tickChart.RemoveFromGroupMenuItem.SetBinding(UIElement.VisibilityProperty, removeItemHeaderBinding);
                // IsIndividualGroup is true when at least one remove item exists. For example, a
                // stock held in two groups yields two remove items, so the value is true and the
                // remove menu is visible. The value is set only while the menu is built.
                tickChart.IsIndividualGroup = tickChart.RemoveFromGroupMenuItem.Items.Count > 0;
                chart.ContextMenu.Items.Add(tickChart.AddToGroupMenuItem);
                chart.ContextMenu.Items.Add(tickChart.RemoveFromGroupMenuItem);
            }
            //坐标轴菜单
            if (StockChartProperties.GetShowCoordinateMenu(tickChart))
            {
                var menuGroupName = StockChartProperties.GetMenuGroupName(tickChart);
                // A stored value that is missing or not a Tuple<bool, bool> gives null, and the
                // code falls back to enlarged coordinates. Only Item1 is read.
                var provide = UserContext.MenuManager.GetMenuItemValue(menuGroupName, MenuItemType.Coordinate) as Tuple<bool, bool>;
                if (provide != null)
                {
                    StockChartProperties.SetEnlargeCoordinateProperty(tickChart, provide.Item1);
                }
                else
                {
                    StockChartProperties.SetEnlargeCoordinateProperty(tickChart, true);//默认放大坐标轴
                }
                // The parent item takes a null second argument, unlike its two children, which get
                // the chart.
                MenuItem coordinateItem = CreateMenuItem("坐标轴设置", null);
                //放大坐标
                MenuItem enlargeCoordinateItem = CreateCheckMenuItem("放大坐标", chart);
                enlargeCoordinateItem.Click += delegate (object sender, RoutedEventArgs e)
                {
                    // The click args go straight to the coordinate controller, which handles the
                    // change.
                    tickChart.CoordinateController.ApplicationCoordinateMenu(e);
                };

                Binding enlargeCoordinateIsCheckedBinding = new Binding
                {
                    Path = new PropertyPath(StockChartProperties.EnlargeCoordinateProperty),
                    Mode = BindingMode.TwoWay,
                    Source = tickChart,
                    Converter = new QuaberixCommonConverter(() => !tickChart.CoordinateController.EnlargeCoordinate)
                };
                enlargeCoordinateItem.SetBinding(MenuItem.IsCheckedProperty, enlargeCoordinateIsCheckedBinding);
                // The starting check mark follows the stored flag: with no stored value the flag
                // is true, so "放大坐标" starts checked and "缩小坐标" unchecked.
                enlargeCoordinateItem.IsChecked = StockChartProperties.GetEnlargeCoordinateProperty(tickChart);
                coordinateItem.Items.Add(enlargeCoordinateItem);
                // Both coordinate items get the same group name, which includes this call's GUID
                // prefix.
                MenuItemExtension.SetGroupName(enlargeCoordinateItem, "bottomChartCoordinate" + groupPrefix);
                //缩小坐标
                MenuItem lessenCoordinateItem = CreateCheckMenuItem("缩小坐标", chart);
                lessenCoordinateItem.Click += delegate (object sender, RoutedEventArgs e)
                {
                    tickChart.CoordinateController.ApplicationCoordinateMenu(e);
                };
                Binding lessenCoordinateIsCheckedBinding = new Binding
                {
                    Path = new PropertyPath(StockChartProperties.EnlargeCoordinateProperty),
                    Mode = BindingMode.TwoWay,
                    Source = tickChart,
                    Converter = new QuaberixCommonConverter(() => tickChart.CoordinateController.EnlargeCoordinate)
                };
                lessenCoordinateItem.SetBinding(MenuItem.IsCheckedProperty, lessenCoordinateIsCheckedBinding);
                // The initial state is the inverse of the enlarge item's, so exactly one of the
                // pair starts checked.
                lessenCoordinateItem.IsChecked = !StockChartProperties.GetEnlargeCoordinateProperty(tickChart);
                coordinateItem.Items.Add(lessenCoordinateItem);
                MenuItemExtension.SetGroupName(lessenCoordinateItem, "bottomChartCoordinate" + groupPrefix);

                chart.ContextMenu.Items.Add(coordinateItem);
            }

            if (showStockBlock)
            {
                //查看相关板块
                MenuItem stockBlockItme = CreateMenuItem("查看所属板块", tickChart);
                stockBlockItme.Click += delegate (object sender, RoutedEventArgs e)
                {
                    tickChart.ShowStockBlocks(chart);
                };

                chart.ContextMenu.Items.Add(stockBlockItme);
            }


            // Removing the handler before adding it keeps one subscription when this method runs
            // again for the same tick chart.
            tickChart.ContextMenuOpening -= TickChart_ContextMenuOpening;
            tickChart.ContextMenuOpening += TickChart_ContextMenuOpening;
        }

        /// <summary>
        /// Runs on each menu opening, so the watchlist flags follow changes made since the menu was
        /// built.
        /// </summary>
        private static void TickChart_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (sender is QuaberixQuoteTickChart tickChart)
            {
                // Without both a stock code and a market code there is nothing to look up, so the
                // flags keep their last values.
                if (string.IsNullOrEmpty(tickChart.StockCode) || string.IsNullOrEmpty(tickChart.MarketCode))
                {
                    return;
                }
                // The membership test passes an empty string as the group name.
                tickChart.HasIndividual = UserContext.IndividualManager.ExistIndividualStock(tickChart.StockCode, tickChart.MarketCode, "");
                // HasIndividualGroup is true only when the manager returns more than one group.
                // For example, a count of 1 gives false and a count of 3 gives true.
                tickChart.HasIndividualGroup = UserContext.IndividualManager.GetIndividualGroup().Count > 1;
            }
        }
    }
}
