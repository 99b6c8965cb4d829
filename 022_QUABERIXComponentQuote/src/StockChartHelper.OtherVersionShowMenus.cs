/*
 * Builds the right-click menu items for a K-line chart and a tick chart and registers each one
 * with UserContext.MenuManager under the chart's menu group name, together with a menu type and a
 * localized text. Each item keeps its chart in Tag, and each click runs one action: editing the
 * watchlist, opening a formula window, publishing an add or delete indicator message, superposing
 * varieties, flipping the Y axis or showing the block list. After the action, the handler writes a
 * behavior record through BehaviorAnalysisManager with OperateType, OperateDesc, QuoteCode as
 * "exchange.stock" and QuoteCommand. The static QFormulaToolWindow is shared by every K-line chart
 * and holds at most one open formula tool window.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using LiveCharts.Wpf;
using Microsoft.WindowsAPICodePack.Dialogs;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TextBox = System.Windows.Controls.TextBox;

namespace QUABERIX.Component.Quote
{
    public static partial class StockChartHelper
    {
        /// <summary>
        /// 生成指标菜单
        /// </summary>
        /// <param name="menuDic"></param>
        public static void KlineChartShowMenu(Dictionary<MenuItemType, object> menuDic, QuaberixQuoteKLineChart klineChart)
        {
            // The add-to-watchlist item. Its Tag holds the chart, but the click handler reads the
            // captured klineChart directly.
            var addItem = new MenuItem
            {
                Header = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_AddSelfStock"),
                Tag = klineChart,
                ToolTip = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_AddSelfStockToolTip"),
            };
            addItem.Click += delegate (object sender, RoutedEventArgs e)
            {
                // If the exchange code or the stock code is null or empty, the click does nothing
                // and nothing is logged.
                if (string.IsNullOrEmpty(klineChart.ExchangeCode) || string.IsNullOrEmpty(klineChart.StockCode))
                {
                    return;
                }
                // The codes are read when the item is clicked, not when the menu is built. So the
                // call uses whatever instrument the chart shows at that moment, and it passes the
                // item's own header text as the third argument.
                UserContext.IndividualManager.AddIndividualStock(klineChart.ExchangeCode, klineChart.StockCode, addItem.Header.ToString());
                // The description appends the item's header text, so the logged "代码" is the menu
                // caption, not the quote code. The quote code goes into the separate QuoteCode
                // entry.
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(
                    klineChart, 
                    BehaviorOperationEnum.MouseClick, 
                    new KeyValuePair<string, object>("OperateType", "ContextMenu_AddSelfStock"),
                    new KeyValuePair<string, object>("OperateDesc", "在全息图上添加自选股1。 代码：" + addItem.Header.ToString()),
                    new KeyValuePair<string, object>("QuoteCode", klineChart.ExchangeCode + "." + klineChart.StockCode),
                    new KeyValuePair<string, object>("QuoteCommand", klineChart.QuoteCommand ?? "")); 
            };
            // removeItem has no Click handler of its own. Removal happens through the submenu
            // built below, which is passed along with removeItem at registration.
            var removeItem = new MenuItem
            {
                Header = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_RemoveSelfStock"),
                Tag = klineChart,
                ToolTip = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_RemoveSelfStockToolTip"),
            };
            // The group is looked up by its localized resource name, so which group is found
            // depends on the current resource text.
            var selfStock = UserContext.IndividualManager.IndividualModel.GetGroupByName(ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_SelfStock"));
            // Each name in the group's QuoteCodeGroups becomes one submenu entry. With an empty
            // list, the submenu is registered with no items.
            var selfStockItems = selfStock.QuoteCodeGroups.Select(s => s.Name).ToList();
            var menu = new ContextMenu();
            // Each iteration creates its own subRemoveItem. The click closure therefore reads the
            // header of the entry that was actually clicked.
            selfStockItems.ForEach(delegate (string selfStockItem)
            {
                var subRemoveItem = new MenuItem
                {
                    Header = selfStockItem,
                    ToolTip = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_RemoveSelfStockToolTip"),
                };
                subRemoveItem.Click += delegate (object sender, RoutedEventArgs e)
                {
                    // Removes the chart's current codes from the group named by the clicked
                    // entry's header. The codes are read at click time, and no empty-code guard is
                    // applied here as it is for adding.
                    UserContext.IndividualManager.RemoveIndividualStock(klineChart.ExchangeCode, klineChart.StockCode,
                        subRemoveItem.Header.ToString());
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(
                    klineChart,
                    BehaviorOperationEnum.MouseClick,
                    new KeyValuePair<string, object>("OperateType", "ContextMenu_DeleteSelfStock"),
                    new KeyValuePair<string, object>("OperateDesc", "在全息图上删除自选股。 代码：" + subRemoveItem.Header.ToString()),
                    new KeyValuePair<string, object>("QuoteCode", klineChart.ExchangeCode + "." + klineChart.StockCode),
                    new KeyValuePair<string, object>("QuoteCommand", klineChart.QuoteCommand ?? ""));
                };
                menu.Items.Add(subRemoveItem);
            });
            // Both watchlist items are registered under the same group name that every later
            // registration in this method uses.
            UserContext.MenuManager.RegisterMenuItem(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.StockChartAddIndividualStockMenu, ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_AddSelfStock"), addItem);
            // The extra menu argument hands the per-group submenu to MenuManager along with the
            // parent remove item.
            UserContext.MenuManager.RegisterMenuItem(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.StockChartRemoveIndividualStockMenu, ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_RemoveSelfStock"), removeItem, menu);
            // 指标部分
            var visitIndexFirst = new MenuItem
            {
                Header = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_AddIndex_Edit"),
                Tag = klineChart,
                ToolTip = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_AddIndex_Edit_Tooltip"),
            };
            // Opens the formula tool window, or leaves an already open one as it is, and then logs
            // the click.
            visitIndexFirst.Click += delegate (object sender, RoutedEventArgs e)
            {
                var actMenu = sender as MenuItem; 
                // Reads the chart from the menu's Tag; if it is not a QuaberixQuoteKLineChart,
                // nothing opens and nothing is logged.
                var actChart = actMenu.Tag as QuaberixQuoteKLineChart;
                if (actChart != null)
                {
                    // The owner window is taken from the captured klineChart, not from actChart.
                    // They are the same object only while the Tag is unchanged.
                    Window parentWindow = Window.GetWindow(klineChart);
                    // If a tool window is already open, no new window is created. The existing one
                    // is not re-shown and is not pointed at the current indicator, but the click
                    // is still logged.
                    if (QFormulaToolWindow == null)
                    {
                        // The window is created with the shared QFormulaEngine and with the
                        // indicator name current at creation time. Later indicator changes do not
                        // reach an already open window.
                        QFormulaToolWindow = new FormulaTool(QFormulaEngine, klineChart.CurrentIndicatorName);
                        QFormulaToolWindow.Owner = parentWindow;
                        // Clearing the static reference on Closed lets the next click create a
                        // fresh window. Without it, a closed window would stay referenced and no
                        // new one would ever open.
                        QFormulaToolWindow.Closed += delegate (object o, EventArgs arg)
                        {
                            QFormulaToolWindow = null;
                        };
                        QFormulaToolWindow.Show();
                    }

                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(
                    actChart,
                    BehaviorOperationEnum.MouseClick,
                    new KeyValuePair<string, object>("OperateType", "ContextMenu_ShowFormulaToolWindow"),
                    new KeyValuePair<string, object>("OperateDesc", "线图显示指标筛选器。 当前指标：" + klineChart.CurrentIndicatorName),
                    new KeyValuePair<string, object>("QuoteCode", actChart.ExchangeCode + "." + actChart.StockCode),
                    new KeyValuePair<string, object>("QuoteCommand", actChart.QuoteCommand ?? ""));
                }
            };
            var indexAddWnd = new MenuItem
            {
                Header = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_AddIndex"),
                Tag = klineChart,
                ToolTip = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_AddIndex_Tooltip"),
            };
            indexAddWnd.Click += delegate (object sender, RoutedEventArgs e)
           {
               // The same Tag check as the formula tool item: a missing or non-K-line Tag skips
               // both the window and the log.
               var actMenu = sender as MenuItem;
               var actChart = actMenu.Tag as QuaberixQuoteKLineChart;
               if ( actChart != null)
               {
                   Window parentWindow = Window.GetWindow(klineChart);
                   // The add-formula dialog receives the chart's CurrentPanelLocation, presumably
                   // so the new formula targets the panel the user is on.
                   AddFormulaWindow addFormulaWindow = new AddFormulaWindow(QFormulaEngine, actChart.CurrentPanelLocation);
                   addFormulaWindow.Owner = parentWindow;
                   // ShowDialog blocks until the window closes. Only an explicit true result
                   // publishes, and false or null just falls through to logging.
                   bool? windowDialogResult = addFormulaWindow.ShowDialog();
                   if (windowDialogResult == true)
                   {
                       // The chosen formula travels as an Add message. GroupName scopes it to this
                       // chart's menu group, so it is meant for the subscribers of that group.
                       QFormulaMessage message = new QFormulaMessage(QFormulaMessageType.Add, addFormulaWindow.CurrentFormula);
                       message.GroupName = StockChartProperties.GetMenuGroupName(klineChart);
                       UcfContext.EventAggregator.Publish(message);;
                   }

                   // The log entry is written whether the dialog was accepted or cancelled.
                   QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(
                    klineChart,
                    BehaviorOperationEnum.MouseClick,
                    new KeyValuePair<string, object>("OperateType", "ContextMenu_ShowAddIndicatorWindow"),
                    new KeyValuePair<string, object>("OperateDesc", "线图显示加载指标窗口"),
                    new KeyValuePair<string, object>("QuoteCode", actChart.ExchangeCode + "." + actChart.StockCode),
                    new KeyValuePair<string, object>("QuoteCommand", actChart.QuoteCommand ?? ""));
               }
           };
            var indexRemove = new MenuItem
            {
                Header = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_RemoveIndex"),
                Tag = klineChart,
                ToolTip = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_RemoveIndex_Tooltip"),
            };
            indexRemove.Click += delegate (object sender, RoutedEventArgs e)
             {
                 // No confirmation is asked. The indicator named CurrentIndicatorName at click
                 // time is sent as a Delete message scoped to this chart's group.
                 QFormulaMessage message = new QFormulaMessage(QFormulaMessageType.Delete, klineChart.CurrentIndicatorName);
             message.GroupName = StockChartProperties.GetMenuGroupName(klineChart);
                 UcfContext.EventAggregator.Publish(message);
                     // The message above is published in every case, but the log entry is written
                     // only when the sender is a MenuItem.
                     if (sender is MenuItem)
                     {
                     QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(
                    klineChart,
                    BehaviorOperationEnum.MouseClick,
                    new KeyValuePair<string, object>("OperateType", "ContextMenu_RemoveIndicator"),
                    new KeyValuePair<string, object>("OperateDesc", "线图显示删除指标。 删除的指标名称：" + klineChart.CurrentIndicatorName),
                    new KeyValuePair<string, object>("QuoteCode", klineChart.ExchangeCode + "." + klineChart.StockCode),
                    new KeyValuePair<string, object>("QuoteCommand", klineChart.QuoteCommand ?? ""));
                }
            };
            var indexSuperpostion = new MenuItem
            {
                Header = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_SuperPositonVariety"),
                Tag = klineChart,
                ToolTip = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_SuperPositonVariety_ToolTip"),
            };
            indexSuperpostion.Click += delegate (object sender, RoutedEventArgs e)
            {
                var actMenu = sender as MenuItem;
                var actChart = actMenu.Tag as QuaberixQuoteKLineChart;
                // The superposition dialog is handled by KlineChartSuperpositionHandler with the
                // captured chart. The log below reads codes from the Tag chart instead.
                KlineChartSuperpositionHandler(klineChart);

                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(
                    klineChart,
                    BehaviorOperationEnum.MouseClick,
                    new KeyValuePair<string, object>("OperateType", "ContextMenu_Superposition"),
                    new KeyValuePair<string, object>("OperateDesc", "线图显示叠加品种对话框"),
                    new KeyValuePair<string, object>("QuoteCode", actChart.ExchangeCode + "." + actChart.StockCode),
                    new KeyValuePair<string, object>("QuoteCommand", actChart.QuoteCommand ?? ""));
            };
            var indexUnSuperpostion = new MenuItem
            {
                Header = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_UnSuperPositonVariety"),
                Tag = klineChart,
                ToolTip = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_UnSuperPositonVariety_ToolTip"),
            };
            indexUnSuperpostion.Click += delegate (object sender, RoutedEventArgs e)
            {
                // All three values must be non-null, otherwise nothing happens and nothing is
                // logged. Unlike the add item, empty strings pass this check.
                if ((klineChart.PreferencesSuperClient != null) && (klineChart.ExchangeCode != null) &&
                    (klineChart.StockCode != null))
                {
                    QuoteCode quoteCode = new QuoteCode(klineChart.ExchangeCode, klineChart.StockCode);
                    var unifyVarietyInfos = klineChart.PreferencesSuperClient.GetVarietyInfo(quoteCode);
                    // Walking from the last index down keeps the remaining indices valid if
                    // UnSuperpositionVariety shrinks the same list. With three varieties it visits
                    // 2, 1, then 0.
                    for (var index = unifyVarietyInfos.Count - 1; index >= 0; index--)
                    {
                        var unifyVarietyInfo = unifyVarietyInfos[index];
                        klineChart.PreferencesSuperClient.UnSuperpositionVariety(quoteCode, unifyVarietyInfos[index], true);
                    }
                    // An empty list clears the superposition entries from the chart's context menu
                    // after all varieties have been removed.
                    klineChart.RefreshSuperpositionContextMenu(new List<VarietyInfo>());

                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(
                    klineChart,
                    BehaviorOperationEnum.MouseClick,
                    new KeyValuePair<string, object>("OperateType", "ContextMenu_UnSuperposition"),
                    new KeyValuePair<string, object>("OperateDesc", "线图显示去除叠加品种"),
                    new KeyValuePair<string, object>("QuoteCode", klineChart.ExchangeCode + "." + klineChart.StockCode),
                    new KeyValuePair<string, object>("QuoteCommand", klineChart.QuoteCommand ?? ""));
                };
            };
            // The check mark starts from the stored ReverseYCoordinate property of the chart, so a
            // reopened menu shows the saved state.
            var indexReverseYCoordinate = new MenuItem
            {
                Header = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_ReverseYCoordinate"),
                Tag = klineChart,
                IsChecked = StockChartProperties.GetReverseYCoordinate(klineChart),
                ToolTip = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_ReverseYCoordinate_ToolTip"),
                IsCheckable = false,
            };
            indexReverseYCoordinate.Click += delegate (object sender, RoutedEventArgs e)
            {
                var actMenu = sender as MenuItem;
                // Here the Tag is read as a StockChartX, not as a QuaberixQuoteKLineChart, because
                // only the panel API is needed at this step.
                var actchart = actMenu.Tag as StockChartX;
                // Only panel 0 is looked at and flipped. If there is no such panel, nothing
                // changes and nothing is logged.
                var actPanel = actchart.GetPanelByIndex(0);
                if (actPanel != null)
                {
                    // IsCheckable is false on this item, so the check state is toggled only here;
                    // this line and the next work from whatever IsChecked holds after
                    // this flip.
                    actMenu.IsChecked = !actMenu.IsChecked;
                    // The panel's reversal follows the new check state, for example true after the
                    // first click on an unchecked item.
                    actPanel.ReverseYCoordinate = actMenu.IsChecked;

                    // The menu Tag holds the chart, but the saved setting and the change message
                    // use the nearest QuaberixQuoteKLineChart found above it in the visual tree.
                    var actLineChart = VisualTreeOper.FindVisualParent<QuaberixQuoteKLineChart>(actchart);
                    // Saves the state on the K-line chart found in the visual tree, so
                    // GetReverseYCoordinate returns it the next time the item is built.
                    StockChartProperties.SetReverseYCoordinate(actLineChart, actMenu.IsChecked);
                    // Also records the value in MenuManager under klineChart's group name, next to
                    // the registration of the same menu type below.
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.StockChartReverseYCoordinateMenu, actMenu.IsChecked);
                    // Tells listeners that this menu type changed for actLineChart's group. The
                    // call passes false and actLineChart's hash code as a string as its extra
                    // arguments.
                    UcfContext.EventAggregator.Publish(new MenuChangeMessage { MenuItemType = MenuItemType.StockChartReverseYCoordinateMenu, GroupName = StockChartProperties.GetMenuGroupName(actLineChart) }, false, actLineChart.GetHashCode().ToString());

                    // The description text depends on the new state: checked logs the reverse text
                    // and unchecked logs the cancel text.
                    var valueStr = actMenu.IsChecked ? "反转Y轴坐标" : "取消反转Y轴坐标";
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(
                    klineChart,
                    BehaviorOperationEnum.MouseClick,
                    new KeyValuePair<string, object>("OperateType", "ContextMenu_显示方式"),
                    new KeyValuePair<string, object>("OperateDesc", valueStr ?? ""),
                    new KeyValuePair<string, object>("QuoteCode", klineChart.ExchangeCode + "." + klineChart.StockCode),
                    new KeyValuePair<string, object>("QuoteCommand", klineChart.QuoteCommand ?? ""));
                }
            };
            var indexBlockListShow = new MenuItem
            {
                Header = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_BlockList"),
                Tag = klineChart,
                ToolTip = ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_BlockList_ToolTip"),
            };
            // Shows the sector (block) list for the chart's current quote code, owned by the
            // chart's window. A Tag that is not a K-line chart skips both the window and the log.
            indexBlockListShow.Click += delegate (object sender, RoutedEventArgs e)
            {
                var actMenu = sender as MenuItem;
                var actchart = actMenu.Tag as QuaberixQuoteKLineChart;
                if (actchart != null)
                {
                    StockBlockWindow.Show(new QuoteCode(actchart.ExchangeCode, actchart.StockCode), Window.GetWindow(actchart));
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(
                    klineChart,
                    BehaviorOperationEnum.MouseClick,
                    new KeyValuePair<string, object>("OperateType", "ContextMenu_StockBlockList"),
                    new KeyValuePair<string, object>("OperateDesc", "线图显示右键菜单股票相关板块信息"),
                    new KeyValuePair<string, object>("QuoteCode", klineChart.ExchangeCode + "." + klineChart.StockCode),
                    new KeyValuePair<string, object>("QuoteCommand", klineChart.QuoteCommand ?? ""));
                }
            };

            // Registers the seven indicator and display items in a fixed order under this chart's
            // group, each with its own menu type and resource text.
            UserContext.MenuManager.RegisterMenuItem(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.StockChartVisitIndexFirstMenu, ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_AddIndex_Edit"), visitIndexFirst);
            UserContext.MenuManager.RegisterMenuItem(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.StockChartAddIndexMenu, ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_AddIndex"), indexAddWnd);
            UserContext.MenuManager.RegisterMenuItem(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.StockChartRemoveIndexMenu, ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_RemoveIndex"), indexRemove);
            UserContext.MenuManager.RegisterMenuItem(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.StockChartSuperPositionMenu, ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_SuperPositonVariety"), indexSuperpostion);
            UserContext.MenuManager.RegisterMenuItem(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.StockChartUnSuperPositionMenu, ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_UnSuperPositonVariety"), indexUnSuperpostion);
            UserContext.MenuManager.RegisterMenuItem(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.StockChartReverseYCoordinateMenu, ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_ReverseYCoordinate"), indexReverseYCoordinate);
            UserContext.MenuManager.RegisterMenuItem(StockChartProperties.GetMenuGroupName(klineChart), MenuItemType.StockChartBlockListMenu, ResourcesUtil.GetMenuResourceByKey("StockChartHelper_Menu_BlockList"), indexBlockListShow);
        }

        /// <summary>
        /// Builds the two tick-chart menu items, reset zoom and switch to trend chart, and
        /// registers them under the tick chart's group. Neither item has a ToolTip.
        /// </summary>
        public static void TickChartShowMenu(Dictionary<MenuItemType, object> menuDic, QuaberixQuoteTickChart tickChart)
        {
            var stockChartReset = new MenuItem
            {
                Header = ResourcesUtil.GetMenuResourceByKey("TickChartHelper_Menu_ChartReset"),
                Tag = tickChart,
            };
            stockChartReset.Click += delegate (object a, RoutedEventArgs b)
            {
                // Restores the zoom level before logging, so the record follows a completed reset.
                tickChart.ResetZoomLevel();
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(
                    tickChart,
                    BehaviorOperationEnum.MouseClick,
                    new KeyValuePair<string, object>("OperateType", "TickChart_ContextMenu_ResetPageSize"),
                    new KeyValuePair<string, object>("OperateDesc", "分时图右键菜单恢复为缩小前显示K线条数"),
                    new KeyValuePair<string, object>("QuoteCode", tickChart.ExchangeCode + "." + tickChart.StockCode),
                    new KeyValuePair<string, object>("QuoteCommand", tickChart.QuoteCommand ?? ""));
            };
            var stockChartChange = new MenuItem
            {
                Header = ResourcesUtil.GetMenuResourceByKey("TickChartHelper_Menu_ChartSwitch"),
                Tag = tickChart,
            };
            stockChartChange.Click += delegate (object a, RoutedEventArgs b)
            {
                // Raises the chart's own switch event. Whoever handles that event performs the
                // actual switch to the trend chart.
                tickChart.RaiseSwitchToTrendChart();
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(
                    tickChart,
                    BehaviorOperationEnum.MouseClick,
                    new KeyValuePair<string, object>("OperateType", "TickChart_ContextMenu_swtichToTrendChart"),
                    new KeyValuePair<string, object>("OperateDesc", "分时图右键菜单切换为十日分时图"),
                    new KeyValuePair<string, object>("QuoteCode", tickChart.ExchangeCode + "." + tickChart.StockCode),
                    new KeyValuePair<string, object>("QuoteCommand", tickChart.QuoteCommand ?? ""));
            };
            // Registration uses the tick chart's group name, so these items are kept apart from
            // any K-line chart's items.
            UserContext.MenuManager.RegisterMenuItem(StockChartProperties.GetMenuGroupName(tickChart), MenuItemType.TickChartResetPageSizeMenu, ResourcesUtil.GetMenuResourceByKey("TickChartHelper_Menu_ChartReset"), stockChartReset);
            UserContext.MenuManager.RegisterMenuItem(StockChartProperties.GetMenuGroupName(tickChart), MenuItemType.TickChartSwitchToTrendChartMenu, ResourcesUtil.GetMenuResourceByKey("TickChartHelper_Menu_ChartSwitch"), stockChartChange);
        }
    }
}
