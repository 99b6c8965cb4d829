/*
 * Handles clicks on a trend chart's context menu and reports whether each menu option is checked,
 * with small closure classes that carry a captured menu item or chart into the handlers for
 * individual stocks, the average price line and the K-line overlay window. A coordinate click
 * works on panel 0 of the StockChartX stored in the menu item's Tag. It sets the panel's mode,
 * copies it into the attached properties on the trend chart, stores it in UserContext.MenuManager
 * under the chart's menu group and publishes a MenuChangeMessage. Every click handler that gets
 * past its guards then records a behavior entry built from the chart's name key, an operation key,
 * a "variety-market" target and the chart's TreeUUID. The Is...Checked methods read these attached
 * properties or chart flags back, so menu check marks follow the chart's state.
 */
namespace QUABERIX.Component.Quote
{
    using HSUCF.Log;
    using HSUCF.WPF.Core;
    using HSUCF.WPF.WebBrowser;
    using QUABERIX.Adapter.Information;
    using QUABERIX.Adapter.Quote;
    using QUABERIX.Common.Config;
    using QUABERIX.Common.Keys;
    using QUABERIX.Common.Models;
    using QUABERIX.Core;
    using QUABERIX.Engine.QFormula;
    using QUABERIX.QuoteAdapter.QuoteCommon;
    using QUABERIX.Tool.QFormulaTool;
    using Microsoft.WindowsAPICodePack.Dialogs;
    using ModulusFE;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using NPOI.HSSF.Util;
    using NPOI.SS.UserModel;
    using NPOI.SS.Util;
    using NPOI.XSSF.UserModel;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;

    public static partial class StockChartHelper
    {
        private sealed partial class TrendChartMenuClosure
        {
            /// <summary>
            /// Makes the limit-up coordinate mode the active one. Clicking always selects the mode
            /// rather than toggling it, and it turns the enlarge mode off on both the attached
            /// property and the panel so the two modes never stay on together. Nothing happens when
            /// the Tag chart has no panels or panel 0 is null.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnLimitUpCoordinateClick(object s, RoutedEventArgs e)
            {
                MenuItem item = s as MenuItem;
                // The Tag of this menu item must hold the StockChartX. The casts are not checked,
                // so a missing Tag or sender stops the handler with an exception before any state
                // changes.
                StockChartX tag = item.Tag as StockChartX;
                if (tag.PanelsCount > 0)
                {
                    ChartPanel panelByIndex = tag.GetPanelByIndex(0);
                    if (panelByIndex != null)
                    {
                        item.IsChecked = true;
                        panelByIndex.LimitUpCoordinate = item.IsChecked;
                        if (item.IsChecked)
                        {
                            if (StockChartProperties.GetEnlargeCoordinateProperty(this.trendChart))
                            {
                                StockChartProperties.SetEnlargeCoordinateProperty(this.trendChart, false);
                            }
                            // The panel flag is cleared even when the attached property was
                            // already false, so the panel and the property end up agreeing.
                            panelByIndex.EnlargeCoordinate = false;
                        }
                        // The property is set on the nearest QuaberixQuoteTrendChart above the
                        // StockChartX, found by walking the visual tree. It can be a different
                        // object from this.trendChart, which is the one cleared and read
                        // elsewhere.
                        StockChartProperties.SetLimitUpCoordinateProperty(VisualTreeOper.FindVisualParent<QuaberixQuoteTrendChart>(tag, null), true);
                        // The stored value is a pair of flags in a fixed order: enlarge first,
                        // limit-up second. OnEnlargeCoordinateClick stores the same order, so
                        // whatever reads this menu value can tell the two modes apart.
                        UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(this.trendChart), MenuItemType.Coordinate, new Tuple<bool, bool>(panelByIndex.EnlargeCoordinate, item.IsChecked));
                        MenuChangeMessage message = new MenuChangeMessage
                        {
                            MenuItemType = MenuItemType.Coordinate,
                            GroupName = StockChartProperties.GetMenuGroupName(this.trendChart)
                        };
                        // Both the group name and the chart hash code come from this.trendChart,
                        // so the message carries the same group that was just written to the menu
                        // store.
                        UcfContext.EventAggregator.Publish<MenuChangeMessage>(message, false, this.trendChart.GetHashCode().ToString(), new string[0]);
                        // The target is VarietyCode and MarketCode joined by a dash. For example,
                        // variety 600000 and market SH give "600000-SH". A null code becomes an
                        // empty string in the join, and a null TreeUUID is recorded as an empty
                        // string.
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this.trendChart, BehaviorOperationEnum.Quote, new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(CommonKeys.Name, QuoteKeys.TrendChart), new KeyValuePair<string, object>(CommonKeys.Operation, QuoteKeys.CTShowLimitUpCoordinate), new KeyValuePair<string, object>(CommonKeys.Target, this.trendChart.VarietyCode + "-" + this.trendChart.MarketCode), new KeyValuePair<string, object>(CommonKeys.Property, this.trendChart.TreeUUID ?? "") });
                    }
                }
            }

            /// <summary>
            /// The check mark needs both the closure's enableUpCoordinate flag and the chart's
            /// limit-up attached property. If either is false, the item shows as unchecked.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsLimitUpCoordinateChecked()
            {
                return (this.enableUpCoordinate && StockChartProperties.GetLimitUpCoordinateProperty(this.trendChart));
            }

            /// <summary>
            /// Mirrors OnLimitUpCoordinateClick with the roles swapped. Enlarge mode is always
            /// selected, and the limit-up mode is switched off on the trend chart's attached
            /// property and on panel 0 before the new state is stored and published.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnEnlargeCoordinateClick(object s, RoutedEventArgs e)
            {
                MenuItem item = s as MenuItem;
                StockChartX tag = item.Tag as StockChartX;
                if (tag.PanelsCount > 0)
                {
                    ChartPanel panelByIndex = tag.GetPanelByIndex(0);
                    if (panelByIndex != null)
                    {
                        item.IsChecked = true;
                        panelByIndex.EnlargeCoordinate = item.IsChecked;
                        if (item.IsChecked)
                        {
                            // The limit-up property is cleared directly, without first reading it
                            // the way the limit-up handler reads the enlarge property. The end
                            // state is the same either way.
                            StockChartProperties.SetLimitUpCoordinateProperty(this.trendChart, false);
                            panelByIndex.LimitUpCoordinate = false;
                        }
                        StockChartProperties.SetEnlargeCoordinateProperty(VisualTreeOper.FindVisualParent<QuaberixQuoteTrendChart>(tag, null), true);
                        // This pair holds (true, false) after this handler runs, and (false, true)
                        // is what the limit-up handler stores in its place.
                        UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(this.trendChart), MenuItemType.Coordinate, new Tuple<bool, bool>(item.IsChecked, panelByIndex.LimitUpCoordinate));
                        MenuChangeMessage message = new MenuChangeMessage
                        {
                            MenuItemType = MenuItemType.Coordinate,
                            GroupName = StockChartProperties.GetMenuGroupName(this.trendChart)
                        };
                        UcfContext.EventAggregator.Publish<MenuChangeMessage>(message, false, this.trendChart.GetHashCode().ToString(), new string[0]);
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this.trendChart, BehaviorOperationEnum.Quote, new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(CommonKeys.Name, QuoteKeys.TrendChart), new KeyValuePair<string, object>(CommonKeys.Operation, QuoteKeys.CTEnlargeCoordinate), new KeyValuePair<string, object>(CommonKeys.Target, this.trendChart.VarietyCode + "-" + this.trendChart.MarketCode), new KeyValuePair<string, object>(CommonKeys.Property, this.trendChart.TreeUUID ?? "") });
                    }
                }
            }

            /// <summary>
            /// Reads only the attached property. Unlike the limit-up query, no closure flag gates
            /// it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsEnlargeCoordinateChecked()
            {
                return StockChartProperties.GetEnlargeCoordinateProperty(this.trendChart);
            }

            /// <summary>
            /// Unlike the two coordinate modes, reversing the Y axis is a true toggle. Each click
            /// flips the item's check state and sends the new value to panel 0, the attached
            /// property, the menu store and subscribers. It is stored as a single bool, not a pair.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnReverseYCoordinateClick(object s, RoutedEventArgs e)
            {
                MenuItem item = s as MenuItem;
                StockChartX tag = item.Tag as StockChartX;
                if (tag.PanelsCount > 0)
                {
                    ChartPanel panelByIndex = tag.GetPanelByIndex(0);
                    if (panelByIndex != null)
                    {
                        // Flipping IsChecked here means the handler itself decides the new state,
                        // and every later step reads it back from the item.
                        item.IsChecked = !item.IsChecked;
                        panelByIndex.ReverseYCoordinate = item.IsChecked;
                        StockChartProperties.SetReverseYCoordinate(VisualTreeOper.FindVisualParent<QuaberixQuoteTrendChart>(tag, null), item.IsChecked);
                        UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(this.trendChart), MenuItemType.ReverseYCoordinate, item.IsChecked);
                        MenuChangeMessage message = new MenuChangeMessage
                        {
                            MenuItemType = MenuItemType.ReverseYCoordinate,
                            GroupName = StockChartProperties.GetMenuGroupName(this.trendChart)
                        };
                        UcfContext.EventAggregator.Publish<MenuChangeMessage>(message, false, this.trendChart.GetHashCode().ToString(), new string[0]);
                        // The recorded operation follows the new state. A click that turns
                        // reversal on logs CTReverseCoordinate, and a click that turns it off logs
                        // CTCancelReverseCoordinate.
                        string operation = item.IsChecked ? QuoteKeys.CTReverseCoordinate : QuoteKeys.CTCancelReverseCoordinate;
                        QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this.trendChart, BehaviorOperationEnum.Quote, new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(CommonKeys.Name, QuoteKeys.TrendChart), new KeyValuePair<string, object>(CommonKeys.Operation, operation ?? ""), new KeyValuePair<string, object>(CommonKeys.Target, this.trendChart.VarietyCode + "-" + this.trendChart.MarketCode), new KeyValuePair<string, object>(CommonKeys.Property, this.trendChart.TreeUUID ?? "") });
                    }
                }
            }

            /// <summary>
            /// Reads the attached property on this.trendChart. This matches the menu state only
            /// when that chart is the visual parent the click handler wrote to.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsReverseYCoordinateChecked()
            {
                return StockChartProperties.GetReverseYCoordinate(this.trendChart);
            }

            /// <summary>
            /// The overlay work itself is handed to TrendChartSuperpositionHandler. The behavior
            /// entry is recorded whatever that call does, unless it throws.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnVarietySuperpositionClick(object s, RoutedEventArgs e)
            {
                // The overlay handler gets the menu item's Tag, which is expected to be a
                // QuaberixQuoteTrendChart. The analytics call below still uses this.trendChart.
                StockChartHelper.TrendChartSuperpositionHandler((s as MenuItem).Tag as QuaberixQuoteTrendChart);
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this.trendChart, BehaviorOperationEnum.Quote, new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(CommonKeys.Name, QuoteKeys.TrendChart), new KeyValuePair<string, object>(CommonKeys.Operation, QuoteKeys.CTVarietySuperposition), new KeyValuePair<string, object>(CommonKeys.Target, this.trendChart.VarietyCode + "-" + this.trendChart.MarketCode), new KeyValuePair<string, object>(CommonKeys.Property, this.trendChart.TreeUUID ?? "") });
            }

            /// <summary>
            /// Removes every overlaid variety from the chart's composite series for the chart's own
            /// variety and market.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnDeleteSuperpositionClick(object s, RoutedEventArgs e)
            {
                // The method does nothing, and records nothing, until the composite series exists
                // and both codes are non-null. Empty strings still pass this check.
                if ((((this.trendChart.varietyCompositeSeries != null) && (this.trendChart.VarietyCode != null)) && (this.trendChart.MarketCode != null)))
                {
                    QuoteCode varietyCode = new QuoteCode(this.trendChart.VarietyCode, this.trendChart.MarketCode);
                    // One QuoteCode is built once and used both to look up the overlay list and to
                    // remove each entry.
                    List<VarietyInfo> varietyInfo = this.trendChart.varietyCompositeSeries.GetVarietyInfo(varietyCode);
                    // The loop walks from the last entry to the first. An empty list skips the
                    // loop, and the behavior entry is still recorded.
                    for (int i = varietyInfo.Count - 1; i >= 0; i--)
                    {
                        this.trendChart.varietyCompositeSeries.UnSuperpositionVariety(varietyCode, varietyInfo[i], false);
                    }
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this.trendChart, BehaviorOperationEnum.Quote, new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(CommonKeys.Name, QuoteKeys.TrendChart), new KeyValuePair<string, object>(CommonKeys.Operation, QuoteKeys.CTVarietyDeleteSuperposition), new KeyValuePair<string, object>(CommonKeys.Target, this.trendChart.VarietyCode + "-" + this.trendChart.MarketCode), new KeyValuePair<string, object>(CommonKeys.Property, this.trendChart.TreeUUID ?? "") });
                }
            }

            /// <summary>
            /// The check mark follows the chart's ShowWavgSeries flag, which
            /// AveragePriceLineMenuClosure sets on each click.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsAveragePriceLineChecked()
            {
                return this.trendChart.ShowWavgSeries;
            }

            /// <summary>
            /// Turns the cost price line on or off from the menu item's own check state. A sender
            /// that is not a MenuItem is ignored.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnCostPriceLineClick(object a, RoutedEventArgs b)
            {
                MenuItem item = a as MenuItem;
                if (item != null)
                {
                    // The flag is set before ToggleCostPriceLine runs, so the toggle sees the
                    // state the item already shows. The item must have updated IsChecked before
                    // Click fires.
                    this.trendChart.ShowCostPriceLine = item.IsChecked;
                    this.trendChart.ToggleCostPriceLine();
                    // The operation key is chosen from the same check state, so turning the line
                    // off logs CTCancelAverageCostLine.
                    string operation = item.IsChecked ? QuoteKeys.CTAverageCostLine : QuoteKeys.CTCancelAverageCostLine;
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this.trendChart, BehaviorOperationEnum.Quote, new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(CommonKeys.Name, QuoteKeys.TrendChart), new KeyValuePair<string, object>(CommonKeys.Operation, operation ?? ""), new KeyValuePair<string, object>(CommonKeys.Target, this.trendChart.VarietyCode + "-" + this.trendChart.MarketCode), new KeyValuePair<string, object>(CommonKeys.Property, this.trendChart.TreeUUID ?? "") });
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsCostPriceLineChecked()
            {
                return this.trendChart.ShowCostPriceLine;
            }

            /// <summary>
            /// The handler does not read the menu item at all. It asks the chart to toggle the
            /// red-green columns and then reads ShowRedGreen.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnRedGreenColumnClick(object a, RoutedEventArgs b)
            {
                this.trendChart.ToggleColSeriesVisibility();
                // ShowRedGreen is read after the toggle, so the recorded operation describes the
                // state the toggle left behind.
                string operation = this.trendChart.ShowRedGreen ? QuoteKeys.CTRedGreenColumn : QuoteKeys.CTCancelRedGreenColumn;
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this.trendChart, BehaviorOperationEnum.Quote, new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(CommonKeys.Name, QuoteKeys.TrendChart), new KeyValuePair<string, object>(CommonKeys.Operation, operation ?? ""), new KeyValuePair<string, object>(CommonKeys.Target, this.trendChart.VarietyCode + "-" + this.trendChart.MarketCode), new KeyValuePair<string, object>(CommonKeys.Property, this.trendChart.TreeUUID ?? "") });
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsRedGreenColumnChecked()
            {
                return this.trendChart.ShowRedGreen;
            }

            /// <summary>
            /// Opens the block window for the chart stored in the menu item's Tag, owned by the
            /// window that contains that chart. If the Tag is not a QuaberixQuoteTrendChart,
            /// nothing is shown or recorded.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnViewBlockClick(object s, RoutedEventArgs e)
            {
                QuaberixQuoteTrendChart tag = (s as MenuItem).Tag as QuaberixQuoteTrendChart;
                if (tag != null)
                {
                    // The QuoteCode comes from the Tag chart, while the behavior entry below uses
                    // this.trendChart's codes.
                    StockBlockWindow.Show(new QuoteCode(tag.VarietyCode, tag.MarketCode), Window.GetWindow(tag));
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this.trendChart, BehaviorOperationEnum.Quote, new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(CommonKeys.Name, QuoteKeys.TrendChart), new KeyValuePair<string, object>(CommonKeys.Operation, QuoteKeys.CTViewQuote), new KeyValuePair<string, object>(CommonKeys.Target, this.trendChart.VarietyCode + "-" + this.trendChart.MarketCode), new KeyValuePair<string, object>(CommonKeys.Property, this.trendChart.TreeUUID ?? "") });
                }
            }
        }

        /// <summary>
        /// Holds the data for one "add to individual group" menu item. The item's Header names the
        /// group, and trendMenu leads to the chart whose variety is added.
        /// </summary>
        [CompilerGenerated]
        private sealed class AddIndividualMenuClosure
        {
            /// <summary>
            /// The menu item whose Header text is used both as the group argument and as the suffix
            /// of the recorded operation.
            /// </summary>
            public MenuItem addItem;
            public StockChartHelper.TrendChartMenuClosure trendMenu;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnAddIndividualClick(object sender, RoutedEventArgs e)
            {
                // The stock is added only when both codes are non-empty. The behavior entry below
                // is recorded even when this check fails.
                if ((!string.IsNullOrEmpty(this.trendMenu.trendChart.VarietyCode) && !string.IsNullOrEmpty(this.trendMenu.trendChart.MarketCode)))
                {
                    UserContext.IndividualManager.AddIndividualStock(this.trendMenu.trendChart.VarietyCode, this.trendMenu.trendChart.MarketCode, this.addItem.Header.ToString());
                }
                // The operation is BehaviorOperationKeys.Add followed by the header text, so each
                // group records its own operation string.
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this.trendMenu.trendChart, BehaviorOperationEnum.Quote, new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(CommonKeys.Name, QuoteKeys.TrendChart), new KeyValuePair<string, object>(CommonKeys.Operation, BehaviorOperationKeys.Add + this.addItem.Header), new KeyValuePair<string, object>(CommonKeys.Target, this.trendMenu.trendChart.VarietyCode + "-" + this.trendMenu.trendChart.MarketCode), new KeyValuePair<string, object>(CommonKeys.Property, this.trendMenu.trendChart.TreeUUID ?? "") });
            }
        }

        /// <summary>
        /// Holds the data for one "remove from individual group" item. It reaches the chart through
        /// the add closure's trendMenu, so that closure must be set first.
        /// </summary>
        [CompilerGenerated]
        private sealed class RemoveIndividualMenuClosure
        {
            /// <summary>
            /// The menu item whose Header names the group the stock is removed from.
            /// </summary>
            public MenuItem subRemoveItem;
            public StockChartHelper.AddIndividualMenuClosure addMenu;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnRemoveIndividualClick(object sender, RoutedEventArgs e)
            {
                // Unlike the add handler, this call has no empty-code check, so the codes are
                // passed as they are.
                UserContext.IndividualManager.RemoveIndividualStock(this.addMenu.trendMenu.trendChart.VarietyCode, this.addMenu.trendMenu.trendChart.MarketCode, this.subRemoveItem.Header.ToString());
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this.addMenu.trendMenu.trendChart, BehaviorOperationEnum.Quote, new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(CommonKeys.Name, QuoteKeys.TrendChart), new KeyValuePair<string, object>(CommonKeys.Operation, BehaviorOperationKeys.Remove + this.subRemoveItem.Header), new KeyValuePair<string, object>(CommonKeys.Target, this.addMenu.trendMenu.trendChart.VarietyCode + "-" + this.addMenu.trendMenu.trendChart.MarketCode), new KeyValuePair<string, object>(CommonKeys.Property, this.addMenu.trendMenu.trendChart.TreeUUID ?? "") });
            }
        }

        /// <summary>
        /// Holds the display name of the average price line menu item. That name becomes the
        /// recorded operation, with a close prefix when the line is switched off.
        /// </summary>
        [CompilerGenerated]
        private sealed class AveragePriceLineMenuClosure
        {
            /// <summary>
            /// Recorded as is when the line is turned on. A null name is recorded as an empty
            /// string.
            /// </summary>
            public string menuName;
            public StockChartHelper.TrendChartMenuClosure trendMenu;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnAveragePriceLineClick(object a, RoutedEventArgs b)
            {
                MenuItem item = a as MenuItem;
                if (item != null)
                {
                    // The flag is set before ToggleWavgSeriesVisibility runs, and
                    // IsAveragePriceLineChecked reads the same flag back for the check mark.
                    this.trendMenu.trendChart.ShowWavgSeries = item.IsChecked;
                    this.trendMenu.trendChart.ToggleWavgSeriesVisibility();
                    string menuText;
                    if (!item.IsChecked)
                    {
                        // Turning the line off records BehaviorBaseOperationKeys.Close followed by
                        // the name. A null menuName adds nothing to the prefix.
                        menuText = BehaviorBaseOperationKeys.Close + this.menuName;
                    }
                    else
                    {
                        menuText = this.menuName ?? "";
                    }
                    string operation = menuText;
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this.trendMenu.trendChart, BehaviorOperationEnum.Quote, new KeyValuePair<string, object>[] { new KeyValuePair<string, object>(CommonKeys.Name, QuoteKeys.TrendChart), new KeyValuePair<string, object>(CommonKeys.Operation, operation ?? ""), new KeyValuePair<string, object>(CommonKeys.Target, this.trendMenu.trendChart.VarietyCode + "-" + this.trendMenu.trendChart.MarketCode), new KeyValuePair<string, object>(CommonKeys.Property, this.trendMenu.trendChart.TreeUUID ?? "") });
                }
            }
        }

        [CompilerGenerated]
        private sealed partial class KLineSuperpositionClosure
        {
            /// <summary>
            /// The K-line chart that the overlay-window predicates compare against and whose
            /// overlay window is closed with its host.
            /// </summary>
            public QuaberixQuoteKLineChart chart;

            /// <summary>
            /// True for a window that belongs to some other chart or to no chart: a null Tag or a
            /// Tag not equal to this chart. For every window this returns the opposite of
            /// IsChartWindow.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsOtherChartWindow(VarietySuperpositionWindow a)
            {
                return ((a.Tag == null) || !a.Tag.Equals(this.chart));
            }

            /// <summary>
            /// True only when the window's Tag is non-null and equals this chart.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsChartWindow(VarietySuperpositionWindow a)
            {
                return ((a.Tag != null) && a.Tag.Equals(this.chart));
            }

            /// <summary>
            /// Closes this chart's overlay window when its host closes, so the window does not
            /// outlive the chart.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void OnHostClosed(object a, EventArgs b)
            {
                // Both the chart and its helper's window must be non-null. The helper itself is
                // dereferenced without a check.
                if (((this.chart != null) && (this.chart.VarietySuperpositionHelper.VarietySuperpositionWindow != null)))
                {
                    this.chart.VarietySuperpositionHelper.VarietySuperpositionWindow.Close();
                }
            }
        }
    }
}
