/*
 * Builds context-menu items for quote tick and trend charts: watchlist add, remove and group
 * entries, a collect-bid toggle, coordinate-mode choices and a stock-block window entry. Each
 * extension method creates one MenuItem and sets its header from a resource string. It takes the
 * item's check state from StockChartProperties attached values, wires a Click lambda and appends
 * the item to the chart's existing ContextMenu. Click handlers change shared state in
 * UserContext.IndividualManager or UserContext.MenuManager, and coordinate and collect-bid clicks
 * also publish a MenuChangeMessage through UcfContext.EventAggregator. Most handlers then write a
 * behavior record. The lambdas capture the chart, so they read TickerCode and MarketCode when
 * clicked, not when the menu is built.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    public static partial class StockChartHelper
    {
        /// <summary>
        /// 自选股菜单加入
        /// </summary>
        /// <param name="tickChart"></param>
        public static void AddOrRemoveIndividual(this QuaberixQuoteTickChart tickChart)
        {
            // Without both codes there is no stock to act on, so the method returns before
            // creating or appending any menu item.
            if (string.IsNullOrEmpty(tickChart.TickerCode) || string.IsNullOrEmpty(tickChart.MarketCode))
            {
                return;
            }

            // One item serves both states; its header and handler are chosen by HasIndividual as
            // read now, at menu-build time.
            MenuItem item = new MenuItem();

            // A stock not yet in the watchlist gets a plain add item; a stock already held gets
            // the group-selection dialog item instead of a removal entry.
            if (tickChart.HasIndividual == false)
            {
                item.Header = tickChart.GetResourceString("Quote_Chart_AddIndividualText");
                item.Tag = tickChart;
                item.Click += (a, b) =>
                {
                    // The lambda captures the chart, so the codes are checked again at click time,
                    // because they may have changed since the menu was built.
                    if (string.IsNullOrEmpty(tickChart.TickerCode) || string.IsNullOrEmpty(tickChart.MarketCode))
                    {
                        return;
                    }

                    // HasIndividual is rechecked when clicked, so if the stock was added elsewhere
                    // after the menu was built, this click takes the remove branch.
                    if (tickChart.HasIndividual == false)
                    {
                        // An empty group name is passed for the plain add; the grouped add below
                        // passes the dialog's InputName instead.
                        UserContext.IndividualManager.AddIndividualStock(tickChart.TickerCode, tickChart.MarketCode, "");
                        // The Operator field joins the codes with a pipe, e.g. ticker A1 on market
                        // M1 gives "A1|M1", and a null QuoteExtName is logged as an empty Scene.
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(tickChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "增加自选股"), new KeyValuePair<string, object>("Operator", tickChart.TickerCode + '|' + tickChart.MarketCode), new KeyValuePair<string, object>("Scene", tickChart.QuoteExtName ?? ""));
                    }
                    else
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(tickChart.TickerCode, tickChart.MarketCode, "");
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(tickChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "取消自选股"), new KeyValuePair<string, object>("Operator", tickChart.TickerCode + '|' + tickChart.MarketCode), new KeyValuePair<string, object>("Scene", tickChart.QuoteExtName ?? ""));
                    }
                };
            }
            else
            {
                // The stock is already held, so the header switches to the group-selection text.
                item.Header = tickChart.GetResourceString("Quote_Chart_SelectIndividualGroupText");
                item.Tag = tickChart;
                item.Click += (sender, e) =>
                {
                    // ShowDialog blocks until the dialog closes; Owner is the window that hosts
                    // the chart.
                    AddIndividualGroup win = new AddIndividualGroup();
                    win.Owner = Window.GetWindow(tickChart);
                    win.ShowDialog();
                    // The stock is added under the typed group only when the dialog reports
                    // success and both codes are still non-empty at that moment.
                    if (win.IsSuccess)
                    {
                        if (!string.IsNullOrEmpty(tickChart.TickerCode) && !string.IsNullOrEmpty(tickChart.MarketCode))
                        {
                            UserContext.IndividualManager.AddIndividualStock(tickChart.TickerCode, tickChart.MarketCode, win.InputName);
                        }
                    }
                    // This record is written after the dialog closes, whether or not it succeeded.
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(tickChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "分类自选股"), new KeyValuePair<string, object>("Operator", tickChart.TickerCode + '|' + tickChart.MarketCode), new KeyValuePair<string, object>("Scene", tickChart.QuoteExtName ?? ""));
                };               
            }

            // ContextMenu must already be set on the chart, because its Items collection is used
            // directly.
            tickChart.ContextMenu.Items.Add(item);
        }


        /// <summary>
        /// Trend-chart counterpart of the tick-chart method above, with the same build-time guard,
        /// click-time recheck and dialog path.
        /// </summary>
        private static void AddOrRemoveIndividual(this QuaberixQuoteTrendChart trendChart)
        {
            if (string.IsNullOrEmpty(trendChart.TickerCode) || string.IsNullOrEmpty(trendChart.MarketCode))
            {
                return;
            }

            MenuItem item = new MenuItem();
            
            // As in the tick variant, the branch is fixed by HasIndividual when the menu is built.
            if (trendChart.HasIndividual == false)
            {
                item.Header = trendChart.GetResourceString("Quote_Chart_AddIndividualText");
                item.Tag = trendChart;
                item.Click += (a, b) =>
                {
                    if (string.IsNullOrEmpty(trendChart.TickerCode) || string.IsNullOrEmpty(trendChart.MarketCode))
                    {
                        return;
                    }

                    // A stock added to the watchlist after the menu was built is removed by this
                    // click, not added again.
                    if (trendChart.HasIndividual == false)
                    {
                        UserContext.IndividualManager.AddIndividualStock(trendChart.TickerCode, trendChart.MarketCode, "");
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(trendChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "增加自选股"), new KeyValuePair<string, object>("Operator", trendChart.TickerCode + '|' + trendChart.MarketCode), new KeyValuePair<string, object>("Scene", trendChart.QuoteExtName ?? ""));
                    }
                    else
                    {
                        UserContext.IndividualManager.RemoveIndividualStock(trendChart.TickerCode, trendChart.MarketCode, "");
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(trendChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "取消自选股"), new KeyValuePair<string, object>("Operator", trendChart.TickerCode + '|' + trendChart.MarketCode), new KeyValuePair<string, object>("Scene", trendChart.QuoteExtName ?? ""));
                    }
                };              
            }
            else
            {
                item.Header = trendChart.GetResourceString("Quote_Chart_SelectIndividualGroupText");
                item.Tag = trendChart;
                item.Click += (sender, e) =>
                {
                    // The group dialog is modal and owned by the window that contains the trend
                    // chart.
                    AddIndividualGroup win = new AddIndividualGroup();
                    win.Owner = Window.GetWindow(trendChart);
                    win.ShowDialog();
                    if (win.IsSuccess)
                    {
                        if (!string.IsNullOrEmpty(trendChart.TickerCode) && !string.IsNullOrEmpty(trendChart.MarketCode))
                        {
                            UserContext.IndividualManager.AddIndividualStock(trendChart.TickerCode, trendChart.MarketCode, win.InputName);
                        }
                    }
                    // The record is written after the dialog closes, whether or not the add
                    // happened.
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(trendChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "分类自选股"), new KeyValuePair<string, object>("Operator", trendChart.TickerCode + '|' + trendChart.MarketCode), new KeyValuePair<string, object>("Scene", trendChart.QuoteExtName ?? ""));
                };
            }

            trendChart.ContextMenu.Items.Add(item);
        }

        /// <summary>
        /// Adds the current stock to the named group, and does nothing when either code is empty.
        /// </summary>
        private static void AddIndividual(this QuaberixQuoteTrendChart trendChart, string group)
        {
            if (!string.IsNullOrEmpty(trendChart.TickerCode) && !string.IsNullOrEmpty(trendChart.MarketCode))
            {
                UserContext.IndividualManager.AddIndividualStock(trendChart.TickerCode, trendChart.MarketCode, group);
            }
        }

        /// <summary>
        /// Removes the current stock from the named group, under the same empty-code guard as the
        /// add helper.
        /// </summary>
        private static void RemoveInviduals(this QuaberixQuoteTrendChart trendChart, string group)
        {
            if (!string.IsNullOrEmpty(trendChart.TickerCode) && !string.IsNullOrEmpty(trendChart.MarketCode))
            {
                UserContext.IndividualManager.RemoveIndividualStock(trendChart.TickerCode, trendChart.MarketCode, group);
            }
        }
            
        /// <summary>
        /// Builds one parent item whose children are the existing group names; clicking a child
        /// adds the stock to that group.
        /// </summary>
        private static void AddIndividualGroup(this QuaberixQuoteTrendChart trendChart)
        {
            MenuItem item = new MenuItem();
            item.Header = trendChart.GetResourceString("Quote_Chart_IndividualGroupText");
            // Group names are fetched once, at build time, so a group created later does not
            // appear in this item.
            var individualGroupNames = UserContext.IndividualManager.GetIndividualGroupNames();
            // When the result is null, or when it is empty, the parent item is still appended with
            // no children.
            if (individualGroupNames != null)
            {
                foreach (var individualName in individualGroupNames)
                {
                    MenuItem addItem = new MenuItem();
                    // The header holds the group name, and the click reads it back with
                    // Header.ToString() as the group argument.
                    addItem.Header = individualName;
                    addItem.Click += (sender, e) =>
                    {
                        // Codes are checked when clicked; with either empty, nothing is added and
                        // nothing is logged.
                        if (!string.IsNullOrEmpty(trendChart.TickerCode) && !string.IsNullOrEmpty(trendChart.MarketCode))
                        {
                            UserContext.IndividualManager.AddIndividualStock(trendChart.TickerCode, trendChart.MarketCode, addItem.Header.ToString());
                            // The Desc text ends with the group name, so records for different
                            // groups can be told apart.
                            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(trendChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "增加自选股分组" + addItem.Header.ToString()), new KeyValuePair<string, object>("Operator", trendChart.TickerCode + '|' + trendChart.MarketCode), new KeyValuePair<string, object>("Scene", trendChart.QuoteExtName ?? ""));
                        }
                    };

                    item.Items.Add(addItem);
                }
            }
            trendChart.ContextMenu.Items.Add(item);
        }

        /// <summary>
        /// Builds the matching removal submenu from the same group list, under the same header
        /// resource as the add submenu.
        /// </summary>
        private static void RemoveIndividualGroup(this QuaberixQuoteTrendChart trendChart)
        {
            MenuItem item = new MenuItem();
            item.Header = trendChart.GetResourceString("Quote_Chart_IndividualGroupText");
            var individualGroupNames = UserContext.IndividualManager.GetIndividualGroupNames();
            if (individualGroupNames != null)
            {
                foreach (var individualName in individualGroupNames)
                {
                    MenuItem subRemoveItem = new MenuItem();
                    subRemoveItem.Header = individualName;
                    subRemoveItem.Click += (sender, e) =>
                    {
                        // Codes are passed as read at click time, and the group comes from this
                        // child's header.
                        UserContext.IndividualManager.RemoveIndividualStock(trendChart.TickerCode, trendChart.MarketCode, subRemoveItem.Header.ToString());
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(trendChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "移除自选股分组" + subRemoveItem.Header.ToString()), new KeyValuePair<string, object>("Operator", trendChart.TickerCode + '|' + trendChart.MarketCode), new KeyValuePair<string, object>("Scene", trendChart.QuoteExtName ?? ""));
                    };

                    item.Items.Add(subRemoveItem);
                }
            }

            trendChart.ContextMenu.Items.Add(item);
        }

        /// <summary>
        /// Tick-chart version of the group add submenu: one child per group name, each adding the
        /// stock to that group when clicked.
        /// </summary>
        private static void AddIndividualGroup(this QuaberixQuoteTickChart tickChart)
        {
            MenuItem item = new MenuItem();
            item.Header = tickChart.GetResourceString("Quote_Chart_IndividualGroupText");
            var individualGroupNames = UserContext.IndividualManager.GetIndividualGroupNames();
            if (individualGroupNames != null)
            {
                foreach (var individualName in individualGroupNames)
                {
                    MenuItem addItem = new MenuItem();
                    addItem.Header = individualName;
                    addItem.Click += (sender, e) =>
                    {
                        // Both codes are read again at click time, so an empty code skips both the
                        // add and the log.
                        if (!string.IsNullOrEmpty(tickChart.TickerCode) && !string.IsNullOrEmpty(tickChart.MarketCode))
                        {
                            UserContext.IndividualManager.AddIndividualStock(tickChart.TickerCode, tickChart.MarketCode, addItem.Header.ToString());
                            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(tickChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "增加自选股分组" + addItem.Header.ToString()), new KeyValuePair<string, object>("Operator", tickChart.TickerCode + '|' + tickChart.MarketCode), new KeyValuePair<string, object>("Scene", tickChart.QuoteExtName ?? ""));
                        }
                    };

                    item.Items.Add(addItem);
                }
            }
            tickChart.ContextMenu.Items.Add(item);
        }

        /// <summary>
        /// Tick-chart version of the group removal submenu, built from the same group list.
        /// </summary>
        private static void RemoveIndividualGroup(this QuaberixQuoteTickChart tickChart)
        {
            MenuItem item = new MenuItem();
            item.Header = tickChart.GetResourceString("Quote_Chart_IndividualGroupText");
            var individualGroupNames = UserContext.IndividualManager.GetIndividualGroupNames();
            if (individualGroupNames != null)
            {
                foreach (var individualName in individualGroupNames)
                {
                    MenuItem subRemoveItem = new MenuItem();
                    subRemoveItem.Header = individualName;
                    subRemoveItem.Click += (sender, e) =>
                    {
                        // Removal uses the codes the chart holds at click time and the group from
                        // this child's header.
                        UserContext.IndividualManager.RemoveIndividualStock(tickChart.TickerCode, tickChart.MarketCode, subRemoveItem.Header.ToString());
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(tickChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "移除自选股分组" + subRemoveItem.Header.ToString()), new KeyValuePair<string, object>("Operator", tickChart.TickerCode + '|' + tickChart.MarketCode), new KeyValuePair<string, object>("Scene", tickChart.QuoteExtName ?? ""));
                    };

                    item.Items.Add(subRemoveItem);
                }
            }

            tickChart.ContextMenu.Items.Add(item);
        }

        /// <summary>
        /// 量比菜单加入
        /// </summary>
        /// <param name="trendChart"></param>
        public static void AddCollectBidInfo(this QuaberixQuoteTrendChart trendChart)
        {          
            // The resource text becomes the header of a checkable toggle item.
            var item = trendChart.GetResourceString("Quote_Chart_CollectBidButtonPanel");
            MenuItem collectBid = new MenuItem();
            collectBid.Header = item;
            collectBid.Tag = trendChart;
            // The initial check mark mirrors the DisplayCollectBid attached value on the chart.
            if (StockChartProperties.GetDisplayCollectBid(trendChart))
            {
                collectBid.IsChecked = true;
            }
            else
            {
                collectBid.IsChecked = false;
            }
            collectBid.Click += (s, e) =>
            {
             
                // Tag holds the same chart the lambda captures, so the cast yields trendChart; a
                // null cast result skips the whole handler.
                MenuItem showMenuItem = s as MenuItem;
                QuaberixQuoteTrendChart quaberix = showMenuItem.Tag as QuaberixQuoteTrendChart;
                if (quaberix != null)
                {
                    // The check mark is flipped and the new value is stored before ReloadChart, so
                    // any read of DisplayCollectBid during the reload sees the updated state.
                    showMenuItem.IsChecked = !showMenuItem.IsChecked;
                    StockChartProperties.SetDisplayCollectBid(trendChart, showMenuItem.IsChecked);
                    quaberix.ReloadChart();

                   

                    // Persists the toggle under the chart's menu group name, keyed by
                    // MenuItemType.TrendCollectBid.
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(trendChart), MenuItemType.TrendCollectBid, showMenuItem.IsChecked);

                    // The message carries only the item type and the group name, and is published
                    // with this chart's hash-code string as the last argument.
                    MenuChangeMessage msgc = new MenuChangeMessage { MenuItemType = MenuItemType.TrendCollectBid };                
                    msgc.GroupName = StockChartProperties.GetMenuGroupName(trendChart);
                    UcfContext.EventAggregator.Publish(msgc, false, trendChart.GetHashCode().ToString());
                    // Logged with the same AddSelfSelect enum value as the watchlist items,
                    // differing only in Desc.
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(trendChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "量比开关"), new KeyValuePair<string, object>("Operator", trendChart.TickerCode + '|' + trendChart.MarketCode), new KeyValuePair<string, object>("Scene", trendChart.QuoteExtName ?? ""));
                }
            };
            trendChart.ContextMenu.Items.Add(collectBid);
        }

        /// <summary>
        /// 放大的菜单加入
        /// </summary>
        /// <param name="tickChart"></param>
        public static void PutOrderMenu(this StockChartX sti,QuaberixQuoteTickChart tickChart)
        {
            // The header comes from the amplification resource key, which PutUpOrderMenu also uses
            // for the trend chart.
            var item = tickChart.GetResourceString("Quote_Chart_AmplificationPanel");
            MenuItem enlargeCoordinate = new MenuItem();
            enlargeCoordinate.Header = item;
            // Tag holds the inner StockChartX, which the click handler casts back to reach its
            // first panel.
            enlargeCoordinate.Tag = tickChart.Chart;
            // Checked when the EnlargeCoordinate attached value is true; PutStandardOrderMenu uses
            // the opposite test, so of these two tick items exactly one starts checked.
            if (StockChartProperties.GetEnlargeCoordinateProperty(tickChart) == true)
            {
                enlargeCoordinate.IsChecked = true;
            }
            else
            {
                enlargeCoordinate.IsChecked = false;
            }
          
            enlargeCoordinate.Click += (s, e) =>
            {
                MenuItem us = s as MenuItem;
                StockChartX chart = us.Tag as StockChartX;
                // Only the panel at index 0 is changed; a chart with no panels, or a null first
                // panel, leaves everything as it was.
                if (chart.PanelsCount > 0)
                {
                    ChartPanel p = chart.GetPanelByIndex(0);
                    if (p != null)
                    {
                        // The item is set checked, not toggled, so a second click keeps enlarged
                        // mode on.
                        us.IsChecked = true;
                        p.EnlargeCoordinate = us.IsChecked;
                        // The attached value is written on the QuaberixQuoteTickChart found by
                        // walking up the visual tree from the inner chart.
                        var _chart = VisualTreeOper.FindVisualParent<QuaberixQuoteTickChart>(chart);
                        StockChartProperties.SetEnlargeCoordinateProperty(_chart, true);
                        // For MenuItemType.Coordinate the tuple holds enlarged first and limit-up
                        // second, as the calls in this file use it, so this stores (true, false).
                        UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(_chart), MenuItemType.Coordinate, new Tuple<bool, bool>(us.IsChecked, false));

                        MenuChangeMessage msg = new MenuChangeMessage { MenuItemType = MenuItemType.Coordinate };
                        // The message names the captured tickChart's menu group, and its hash-code
                        // string goes with the publish call.
                        msg.GroupName = StockChartProperties.GetMenuGroupName(tickChart);
                        UcfContext.EventAggregator.Publish(msg, false, tickChart.GetHashCode().ToString());
                    }
                }
            };
            tickChart.ContextMenu.Items.Add(enlargeCoordinate);
        }

        /// <summary>
        /// 普通的菜单加入
        /// </summary>
        /// <param name="tickChart"></param>
        public static void PutStandardOrderMenu(this QuaberixQuoteTickChart tickChart)
        {
            // Standard-mode item for the tick chart, the counterpart of the enlarged item built by
            // the PutOrderMenu overload above.
            var item = tickChart.GetResourceString("Quote_Chart_StandardAmplificationPanel");
            MenuItem standardCoordinate = new MenuItem();
            standardCoordinate.Header = item;
            standardCoordinate.Tag = tickChart.Chart;
            // Checked exactly when enlarged mode is off.
            if (StockChartProperties.GetEnlargeCoordinateProperty(tickChart) == false)
            {
                standardCoordinate.IsChecked = true;
            }
            else
            {
                standardCoordinate.IsChecked = false;
            }

            standardCoordinate.Click += (s, e) =>
            {
                MenuItem us = s as MenuItem;
                StockChartX chart = us.Tag as StockChartX;
                if (chart.PanelsCount > 0)
                {
                    ChartPanel p = chart.GetPanelByIndex(0);
                    if (p != null)
                    {
                        // Choosing standard mode clears enlargement on both the attached value and
                        // panel 0, then stores (false, false).
                        us.IsChecked = true;
                        StockChartProperties.SetEnlargeCoordinateProperty(tickChart, false);
                        p.EnlargeCoordinate = false;
                        UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(tickChart), MenuItemType.Coordinate, new Tuple<bool, bool>(false, false));

                        MenuChangeMessage msg = new MenuChangeMessage { MenuItemType = MenuItemType.Coordinate };
                        msg.GroupName = StockChartProperties.GetMenuGroupName(tickChart);
                        UcfContext.EventAggregator.Publish(msg, false, tickChart.GetHashCode().ToString());
                    }
                }
            };
            tickChart.ContextMenu.Items.Add(standardCoordinate);
        }

        /// <summary>
        /// 放大普通的菜单加入
        /// </summary>
        /// <param name="trendChart"></param>
        public static void PutOrderMenu(this QuaberixQuoteTrendChart trendChart)
        {
            // The trend chart's standard item uses the standard-amplification header and resets
            // both enlarged and limit-up modes.
            var item = trendChart.GetResourceString("Quote_Chart_StandardAmplificationPanel");
            MenuItem enlargeCoordinate = new MenuItem();
            enlargeCoordinate.Header = item;
            enlargeCoordinate.Tag = trendChart.Chart;
            // It starts checked only when both the enlarged and the limit-up attached values are
            // false; if either is true it starts unchecked.
            if (StockChartProperties.GetEnlargeCoordinateProperty(trendChart) == false && StockChartProperties.GetLimitUpCoordinateProperty(trendChart) == false)
            {
                enlargeCoordinate.IsChecked = true;
            }
            else
            {
                enlargeCoordinate.IsChecked = false;
            }
          
            enlargeCoordinate.Click += (s, e) =>
            {
                MenuItem us = s as MenuItem;
                StockChartX chart = us.Tag as StockChartX;
                if (chart.PanelsCount > 0)
                {
                    ChartPanel p = chart.GetPanelByIndex(0);
                    if (p != null)
                    {
                        us.IsChecked = true;

                        // Both attached flags and both panel flags are cleared, so neither
                        // alternative mode survives on the chart or on its first panel.
                        StockChartProperties.SetEnlargeCoordinateProperty(trendChart, false);
                        StockChartProperties.SetLimitUpCoordinateProperty(trendChart, false);

                        p.LimitUpCoordinate = false;
                        p.EnlargeCoordinate = false;

                        // Stores (false, false), the same tuple the tick chart's standard item
                        // writes.
                        UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(trendChart), MenuItemType.Coordinate, new Tuple<bool, bool>(false, false));

                        MenuChangeMessage msg = new MenuChangeMessage { MenuItemType = MenuItemType.Coordinate };
                        msg.GroupName = StockChartProperties.GetMenuGroupName(trendChart);
                        UcfContext.EventAggregator.Publish(msg, false, trendChart.GetHashCode().ToString());
                        // Both trend coordinate items log the same Desc text.
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(trendChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "浮动坐标"), new KeyValuePair<string, object>("Operator", trendChart.TickerCode + '|' + trendChart.MarketCode), new KeyValuePair<string, object>("Scene", trendChart.QuoteExtName ?? ""));

                    }
                }
            };

            trendChart.ContextMenu.Items.Add(enlargeCoordinate);
        }

        /// <summary>
        /// 放大的菜单加入
        /// </summary>
        /// <param name="trendChart"></param>
        public static void PutUpOrderMenu(this QuaberixQuoteTrendChart trendChart)
        {
            // Although it uses the amplification header, this item controls limit-up mode on the
            // trend chart, not enlarged mode.
            var item = trendChart.GetResourceString("Quote_Chart_AmplificationPanel");
            MenuItem enlargeCoordinate = new MenuItem();
            enlargeCoordinate.Header = item;
          
            enlargeCoordinate.Tag = trendChart.Chart;
            // The initial check mark mirrors only the LimitUpCoordinate attached value.
            if (StockChartProperties.GetLimitUpCoordinateProperty(trendChart) == true)
            {
                enlargeCoordinate.IsChecked = true;
            }
            else
            {
                enlargeCoordinate.IsChecked = false;
            }

            // In TrendPlotPriceModel.MiddleLocation the item is still built and wired but is not
            // added to the menu; the mode is read once, at build time.
            bool enableUpCoordinate = true;
            if(trendChart.TrendPlotPriceModel == TrendPlotPriceModel.MiddleLocation)
            {
                enableUpCoordinate = false;
            }
          
            enlargeCoordinate.Click += (s, e) =>
            {
                MenuItem us = s as MenuItem;
                StockChartX chart = us.Tag as StockChartX;
                if (chart.PanelsCount > 0)
                {
                    ChartPanel p = chart.GetPanelByIndex(0);
                    if (p != null)
                    {
                        us.IsChecked = true;
                        // Limit-up is switched on and enlarged mode off, so the stored tuple
                        // further down becomes (false, true).
                        p.LimitUpCoordinate = us.IsChecked;
                        StockChartProperties.SetLimitUpCoordinateProperty(trendChart, us.IsChecked);
                        StockChartProperties.SetEnlargeCoordinateProperty(trendChart, false);
                        // ReloadChart runs under a loading mask on panel 0, and the using block
                        // disposes the mask whether the reload returns or throws.
                        using (HSUCF.WPF.Controls.LoadingControl.LoadMask(p))
                        {
                            trendChart.ReloadChart();
                        }
                        // The second tuple item carries the limit-up state, which is always true
                        // at this point because the item was just checked.
                        UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(trendChart), MenuItemType.Coordinate, new Tuple<bool, bool>(false, us.IsChecked));
                        MenuChangeMessage msg = new MenuChangeMessage { MenuItemType = MenuItemType.Coordinate };
                        msg.GroupName = StockChartProperties.GetMenuGroupName(trendChart);
                        UcfContext.EventAggregator.Publish(msg, false, trendChart.GetHashCode().ToString());

                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(trendChart, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "浮动坐标"), new KeyValuePair<string, object>("Operator", trendChart.TickerCode + '|' + trendChart.MarketCode), new KeyValuePair<string, object>("Scene", trendChart.QuoteExtName ?? ""));

                    }
                }
            };
            // Gate set above from the price mode.
            if (enableUpCoordinate)
            {
                trendChart.ContextMenu.Items.Add(enlargeCoordinate);
            }
        }  

    
        /// <summary>
        /// Adds an item that opens the stock-block window for the chart's current stock.
        /// </summary>
        public static void ShowStockBlockWindow(this QuaberixQuoteTickChart tickWindow)
        {
            MenuItem openWindowMenu = new MenuItem();

            // The resource key is built from the runtime type name. For QuaberixQuoteTickChart it is
            // "QuaberixQuoteTickChart_HoldStockCode_Stock".
            var resKey = tickWindow.GetType().Name + "_HoldStockCode";
            // Fallback header name, used when the chart has no stock codes.
            var resource = tickWindow.GetResourceString(resKey + "_Stock");

            // When both codes are set, the fallback is replaced by the name QuoteUtil.GetName
            // returns for this ticker, market and QuoteExtName.
            if (!string.IsNullOrEmpty(tickWindow.TickerCode) && !string.IsNullOrEmpty(tickWindow.MarketCode))
            {
                resource = QuoteUtil.GetName(tickWindow.TickerCode, tickWindow.MarketCode, tickWindow.QuoteExtName);
            }

            // The header is the import text followed by the name in square brackets, e.g. with
            // name N it reads "<import text>[N]".
            openWindowMenu.Header = string.Format("{0}[{1}]", tickWindow.GetResourceString("Quote_Chart_ImportQuoteText"), resource);
            openWindowMenu.Tag = tickWindow;
            openWindowMenu.Click += (s, e) =>
            {
                MenuItem myItem = s as MenuItem;

                // Tag is the same tick chart captured by the lambda; a null cast skips both the
                // window and the log.
                var quaberix = myItem.Tag as QuaberixQuoteTickChart;
                if (quaberix != null)
                {                    
                    // The window gets a new QuoteCode built from the codes read at click time, and
                    // the window that hosts the chart.
                    StockBlockWindow.Show(new QuoteCode(quaberix.TickerCode, quaberix.MarketCode), Window.GetWindow(quaberix));

                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(tickWindow, BehaviorOperationEnum.AddSelfSelect, new KeyValuePair<string, object>("OperatorName", "SetSelfSelect"), new KeyValuePair<string, object>("Desc", "个股板块"), new KeyValuePair<string, object>("Operator", tickWindow.TickerCode + '|' + tickWindow.MarketCode), new KeyValuePair<string, object>("Scene", tickWindow.QuoteExtName ?? ""));
                }
            };
            // The item is appended even when the chart has no codes, with the fallback name in its
            // header.
            tickWindow.ContextMenu.Items.Add(openWindowMenu);
        }
    }
}
