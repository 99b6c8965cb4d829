/*
 * Handles the K-line chart's context menu: it builds menu items and responds to clicks and to the
 * menu opening. Each click handler gets the chart from the MenuItem's Tag, walking up the visual
 * tree when the Tag holds the inner StockChartX. It applies the chosen setting and stores it
 * through UserContext.MenuManager under the chart's menu group name. It then publishes a
 * MenuChangeMessage keyed by the chart's hash code, and three of the handlers also record a
 * behavior entry. CreateMenuItem builds items whose header and visibility are bound to a property
 * on the menu's placement target, and OnContextMenuOpening refreshes the individual-stock flags
 * just before the menu shows.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Information;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using ModulusFE;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Shapes;
using Point = System.Windows.Point;
using QUABERIX.Common.Controls;
using System.Windows.Controls;
namespace QUABERIX.Component.Quote
{
    public static partial class StockChartHelper
    {
        /// <summary>
        /// Saves whatever ShowMainIndicator holds at click time as the persisted menu value, then
        /// announces the change; the handler reads the flag and never sets it.
        /// </summary>
        private static void bt_Click(object sender, RoutedEventArgs e)
        {
            var mi = sender as MenuItem;
            if (null == mi) return;

            // Here the Tag carries the outer K-line chart; a menu item tagged with anything else
            // is ignored.
            var chart = mi.Tag as QuaberixQuoteKLineChart;
            if (null == chart) return;

            UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(chart), MenuItemType.ShowMainIndicator, chart.ShowMainIndicator);
            // The message carries the same group name used for saving, and the chart's hash code
            // is passed as a string, giving each chart its own key for the publication.
            UserContext.EventAggregator.Publish(new MenuChangeMessage
            {
                MenuItemType = MenuItemType.ShowMainIndicator,
                GroupName = StockChartProperties.GetMenuGroupName(chart)
            }, false, chart.GetHashCode().ToString());
        }

        /// <summary>
        /// Maps the clicked item's header text to a main indicator type and applies it to the
        /// chart; for example, header "BOLL" calls AddMainIndicator(StockIndicatorType.BOLL), while
        /// "无" passes StockIndicatorType.None.
        /// </summary>
        private static void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var mi = sender as MenuItem;
            if (null == mi) return;

            var chart = mi.Tag as QuaberixQuoteKLineChart;
            if (null == chart) return;

            // The item is marked checked before its header is matched, so an item whose header
            // matches no case still ends up checked and still triggers the message and behavior
            // record below.
            mi.IsChecked = true;
            // The cast needs Header to be a string; a header of any other object type throws
            // InvalidCastException here.
            switch ((string)mi.Header)
            {
                case "无":
                    chart.AddMainIndicator(StockIndicatorType.None);
                    break;
                case "MA":
                    chart.AddMainIndicator(StockIndicatorType.MA);
                    break;
                case "BOLL":
                    chart.AddMainIndicator(StockIndicatorType.BOLL);
                    break;
                case "ATR":
                    chart.AddMainIndicator(StockIndicatorType.ATR);
                    break;
                case "VWAP":
                    chart.AddMainIndicator(StockIndicatorType.VWAP);
                    break;
                case "SAR":
                    chart.AddMainIndicator(StockIndicatorType.SAR);
                    break;
            }

            var message = new MenuChangeMessage
            {
                MenuItemType = MenuItemType.MainIndicator,
                GroupName = StockChartProperties.GetMenuGroupName(chart)
            };

            UserContext.EventAggregator.Publish(message, false, chart.GetHashCode().ToString());

            // Records the choice for behavior analysis with the header text, the instrument as
            // InstrumentID and MarketCode joined by a dot, and the account, using an empty string
            // when AccountID is null.
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(chart, BehaviorOperationEnum.KLineOperation, new KeyValuePair<string, object>("Op", "MainIndicatorTypeChange"), new KeyValuePair<string, object>("Value", mi.Header.ToString() ?? ""), new KeyValuePair<string, object>("Instrument", chart.InstrumentID + "." + chart.MarketCode), new KeyValuePair<string, object>("Account", chart.AccountID ?? ""));
        }

        /// <summary>
        /// Here the Tag holds the inner StockChartX, so the owning QuaberixQuoteKLineChart is found
        /// by walking up the visual tree; if the chart has no such parent, nothing happens.
        /// </summary>
        private static void ButtonBase_WindowChangeOnClick(object sender, RoutedEventArgs e)
        {
            var mi = sender as MenuItem;
            if (null == mi) return;

            var chart = mi.Tag as StockChartX;
            if (null == chart) return;

            var kChart = VisualTreeOper.FindVisualParent<QuaberixQuoteKLineChart>(chart);
            if (null == kChart) return;

            mi.IsChecked = true;
            // Headers "1分钟" through "9分钟" select window index 1 through 9. Each case writes the
            // same number to WindowSecondIndex, to the indicator buttons panel (skipped when that
            // panel is null) and to the saved CombineWindowMenu value, so all three stay in step;
            // with "4分钟", all three receive 4.
            switch ((string)mi.Header)
            {
                case "1分钟":
                    kChart.WindowSecondIndex = 1;
                    kChart.IndicatorButtonsPanel?.SetSelectedWindow(1);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.CombineWindowMenu, 1);
                    break;
                case "2分钟":
                    kChart.WindowSecondIndex = 2;
                    kChart.IndicatorButtonsPanel?.SetSelectedWindow(2);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.CombineWindowMenu, 2);
                    break;
                case "3分钟":
                    kChart.WindowSecondIndex = 3;
                    kChart.IndicatorButtonsPanel?.SetSelectedWindow(3);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.CombineWindowMenu, 3);
                    break;
                case "4分钟":
                    kChart.WindowSecondIndex = 4;
                    kChart.IndicatorButtonsPanel?.SetSelectedWindow(4);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.CombineWindowMenu, 4);
                    break;
                case "5分钟":
                    kChart.WindowSecondIndex = 5;
                    kChart.IndicatorButtonsPanel?.SetSelectedWindow(5);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.CombineWindowMenu, 5);
                    break;
                case "6分钟":
                    kChart.WindowSecondIndex = 6;
                    kChart.IndicatorButtonsPanel?.SetSelectedWindow(6);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.CombineWindowMenu, 6);
                    break;
                case "7分钟":
                    kChart.WindowSecondIndex = 7;
                    kChart.IndicatorButtonsPanel?.SetSelectedWindow(7);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.CombineWindowMenu, 7);
                    break;
                case "8分钟":
                    kChart.WindowSecondIndex = 8;
                    kChart.IndicatorButtonsPanel?.SetSelectedWindow(8);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.CombineWindowMenu, 8);
                    break;
                case "9分钟":
                    kChart.WindowSecondIndex = 9;
                    kChart.IndicatorButtonsPanel?.SetSelectedWindow(9);
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.CombineWindowMenu, 9);
                    break;
            }

            var message = new MenuChangeMessage
            {
                MenuItemType = MenuItemType.CombineWindowMenu,
                GroupName = StockChartProperties.GetMenuGroupName(kChart)
            };

            // The message is keyed by kChart, not by the inner chart from the Tag, in the same way
            // the other handlers key by the outer K-line chart.
            UserContext.EventAggregator.Publish(message, false, kChart.GetHashCode().ToString());

            // The behavior record uses the same "MainIndicatorTypeChange" op label as the
            // indicator handler, with the window header text as its value.
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(kChart, BehaviorOperationEnum.KLineOperation, new KeyValuePair<string, object>("Op", "MainIndicatorTypeChange"), new KeyValuePair<string, object>("Value", mi.Header.ToString() ?? ""), new KeyValuePair<string, object>("Instrument", kChart.InstrumentID + "." + kChart.MarketCode), new KeyValuePair<string, object>("Account", kChart.AccountID ?? ""));
        }

        /// <summary>
        /// Publishes a ModifyKlineDisplay formula message with no chart or group attached, using
        /// the overload without the extra arguments that the menu handlers pass.
        /// </summary>
        private static void AutoKeySubscribe_OnClick(object sender, EventArgs e)
        {
            var message = new QFormulaMessage(QFormulaMessageType.ModifyKlineDisplay);
            UserContext.EventAggregator.Publish(message);
        }

        /// <summary>
        /// Builds a menu item whose header and visibility come from bindings, not fixed values. The
        /// header is bound to the property named by menuName and shown through headerStringFormat,
        /// and visibility runs the same property through QuaberixQuoteKLineMenuItemConverter. The
        /// optional tag becomes the item's Tag, which the click handlers read to find their chart.
        /// </summary>
        private static MenuItem CreateMenuItem(StockChartX chart, string headerStringFormat, object path, string menuName, object tag = null)
        {
            MenuItem item = new MenuItem() {Tag = tag};
            // Binds the chart's own Tag to path as the binding Source; calling this again for
            // another item replaces that binding, so the path from the last call wins.
            BindingOperations.SetBinding(chart, FrameworkElement.TagProperty, new Binding() { Source = path });
            // The menu's DataContext follows its PlacementTarget, so once the item sits in this
            // menu, its menuName paths resolve against the element the menu opened on.
            // chart.ContextMenu must already be assigned, or SetBinding throws on the null target.
            BindingOperations.SetBinding(chart.ContextMenu, FrameworkElement.DataContextProperty, new Binding { Path = new PropertyPath("PlacementTarget"), RelativeSource = new RelativeSource(RelativeSourceMode.Self) });
            BindingOperations.SetBinding(item, HeaderedItemsControl.HeaderProperty, new Binding { Path = new PropertyPath(menuName) });
            BindingOperations.SetBinding(item, UIElement.VisibilityProperty, new Binding { Path = new PropertyPath(menuName), Converter = new QuaberixQuoteKLineMenuItemConverter() });
            item.HeaderStringFormat = headerStringFormat;
            return item;
        }

        /// <summary>
        /// Refreshes two flags on the K-line chart just before its context menu shows, so anything
        /// bound to them sees current values; other senders are ignored.
        /// </summary>
        private static void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var kChart = sender as QuaberixQuoteKLineChart;
            if (kChart != null)
            {
                // Without both an instrument ID and a market code there is nothing to look up, and
                // the flags keep their previous values.
                if (String.IsNullOrEmpty(kChart.InstrumentID) || String.IsNullOrEmpty(kChart.MarketCode)) return;
                kChart.HasIndividual = UserContext.IndividualManager.ExistIndividualStock(kChart.InstrumentID, kChart.MarketCode, "");
                // True only when at least two individual groups exist; with a single group, this
                // is false.
                kChart.HasIndividualGroup = UserContext.IndividualManager.GetIndividualGroup().Count > 1;
            }
        }

       #region OK
        /// <summary>
        /// Maps the header to a gap depth on the inner chart: "隐藏" turns gaps off and leaves
        /// MaxGaps unchanged, while "1" to "5" set MaxGaps to that number before turning ShowGap
        /// on. Each case stores the matching KlineGapType both as the saved menu value and as the
        /// attached property on the outer K-line chart.
        /// </summary>
        private static void ButtonGap_OnClick(object sender, RoutedEventArgs e)
        {
            var mi = sender as MenuItem;
            if (null == mi) return;

            var chart = mi.Tag as StockChartX;
            if (null == chart) return;

            var kChart = VisualTreeOper.FindVisualParent<QuaberixQuoteKLineChart>(chart);
            if (null == kChart) return;

            mi.IsChecked = true;
            switch ((string)mi.Header)
            {
                case "隐藏":
                    chart.ShowGap = false;
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.KlineGapType, KlineGapType.Hidden);
                    StockChartProperties.SetKlineGapType(kChart, KlineGapType.Hidden);
                    break;
                case "1":
                    chart.MaxGaps = 1;
                    chart.ShowGap = true;
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.KlineGapType, KlineGapType.One);
                    StockChartProperties.SetKlineGapType(kChart, KlineGapType.One);
                    break;
                case "2":
                    chart.MaxGaps = 2;
                    chart.ShowGap = true;
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.KlineGapType, KlineGapType.Two);
                    StockChartProperties.SetKlineGapType(kChart, KlineGapType.Two);
                    break;
                case "3":
                    chart.MaxGaps = 3;
                    chart.ShowGap = true;
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.KlineGapType, KlineGapType.Three);
                    StockChartProperties.SetKlineGapType(kChart, KlineGapType.Three);
                    break;
                case "4":
                    chart.MaxGaps = 4;
                    chart.ShowGap = true;
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.KlineGapType, KlineGapType.Four);
                    StockChartProperties.SetKlineGapType(kChart, KlineGapType.Four);
                    break;
                case "5":
                    chart.MaxGaps = 5;
                    chart.ShowGap = true;
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(kChart), MenuItemType.KlineGapType, KlineGapType.Five);
                    StockChartProperties.SetKlineGapType(kChart, KlineGapType.Five);
                    break;
            }

            var message = new MenuChangeMessage
            {
                MenuItemType = MenuItemType.KlineGapType,
                GroupName = StockChartProperties.GetMenuGroupName(kChart)
            };

            UserContext.EventAggregator.Publish(message, false, kChart.GetHashCode().ToString());

            // The logged value depends on ShowGap after the switch; with header "3", the format
            // string receives a MaxGaps of 3. An unmatched header leaves ShowGap as it was, so the
            // record then reflects the earlier state.
            if (chart.ShowGap == true)
            {
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(kChart, BehaviorOperationEnum.KLineOperation, new KeyValuePair<string, object>("Op", "MainIndicatorTypeChange"), new KeyValuePair<string, object>("Value", string.Format("开启周期缺口，最大深度为{0}", chart.MaxGaps)), new KeyValuePair<string, object>("Instrument", kChart.InstrumentID + "." + kChart.MarketCode), new KeyValuePair<string, object>("Account", kChart.AccountID ?? ""));
            }
            else
            {
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(kChart, BehaviorOperationEnum.KLineOperation, new KeyValuePair<string, object>("Op", "MainIndicatorTypeChange"), new KeyValuePair<string, object>("Value", "隐藏"), new KeyValuePair<string, object>("Instrument", kChart.InstrumentID + "." + kChart.MarketCode), new KeyValuePair<string, object>("Account", kChart.AccountID ?? ""));
            }
        }
        #endregion
    }
}
