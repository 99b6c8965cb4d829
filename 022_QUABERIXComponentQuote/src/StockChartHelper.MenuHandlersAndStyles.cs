/*
 * Handles right-click menu actions on trend and K-line charts, applies theme brushes to charts and
 * panels, and writes indicator settings to XML. Each menu handler reads its target chart back from
 * MenuItem.Tag, where GetMenu or GetMenu2 placed it. The handlers that change a chart setting then
 * update the chart, mirror the choice into a StockChartProperties attached property, and store it
 * through UserContext.MenuManager. They next publish a MenuChangeMessage keyed by the chart's hash
 * code and record a behavior entry. The style extensions take SolidColorBrush values from
 * application resources through GetResource, so a missing key leaves the target property null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ModulusFE;
using System.Reflection;
using System.Xml.Linq;
using System.IO;
using QUABERIX.Core;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using HSUCF.WPF.Core;
using HSUCF.Log;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情图表帮助类
    /// </summary>
    public static partial class StockChartHelper
    {
        #region 趋势图 k线图 鼠标右键菜单点击事件
        /// <summary>
        /// 品种叠加
        /// </summary>
        public static void TrendChartSuperpositionHandler(QuaberixQuoteTrendChart chart)
        {
            // The hosting window is the anchor for every superposition window, and its
            // OwnedWindows is searched to reuse a window instead of opening a second one.
            Window owner = Window.GetWindow(chart);
            // The LINQ query is deferred, so Count and each FirstOrDefault below re-enumerate the
            // owner's current owned windows.
            IEnumerable<VarietySuperpositionWindow> windows = owner.OwnedWindows.OfType<VarietySuperpositionWindow>();
            if(windows!=null&&windows.Count()>0)
            {
                // Collapses the first superposition window whose Tag is a different chart, so
                // another chart's open window does not stay visible beside this chart's.
                var win = windows.FirstOrDefault(w =>  (w.Tag as QuaberixQuoteTrendChart) != chart);
                if(win!=null)
                {
                    win.Visibility = Visibility.Collapsed;
                }
                // When this chart already has a window, it is made visible and the method returns;
                // that window keeps its earlier list and its existing VarietySuperpositionChanged
                // subscription.
                var subWin = windows.FirstOrDefault(w => (w.Tag as QuaberixQuoteTrendChart) == chart);
                if (subWin != null)
                {
                    subWin.Visibility = Visibility.Visible;
                    return;
                }
            }
            VarietySuperpositionWindow win_ = new VarietySuperpositionWindow();
            win_.Owner = owner;
            win_.Tag = chart;
            // Closing the chart's window also closes this dialog, so it does not outlive its
            // owner.
            owner.Closed += (s, e) =>
            {
                win_.Close();
            };
            win_.ShowInTaskbar =  false;
            // While the dialog is open the chart's SuperposedVarieties keeps a reference to it;
            // the Closed handler below sets it back to null.
            chart.SuperposedVarieties.VarietySuperpositionWindow = win_;
            // The list is filled from the varieties superposed on the chart's current product and
            // market code, plus the chart's own variety info, before the change event is wired.
            win_.InitVarietySuperpositionList(chart.SuperposedVarieties.GetVarietyInfo(new QuoteCode(chart.ProductCode, chart.MarketCode)), chart.GetVarietyInfo());
            // Every superposition change made in the dialog is routed to the chart's
            // VarietySuperpositionChanged handler.
            win_.VarietySuperpositionChanged +=new EventHandler<VarietySuperpositionChangedEventArgs>(chart.VarietySuperpositionChanged);
            win_.Closed += (s, e) =>
            {
                chart.SuperposedVarieties.VarietySuperpositionWindow = null;
            };
            // ShowDialog blocks until the window closes, and the Closed handler then clears the
            // chart's reference.
            win_.ShowDialog();
        }

        /// <summary>
        /// Sets the K-line series style from the clicked item's header text. Each case redraws the
        /// series, stores the type in the attached property, and persists it under the chart's menu
        /// group.
        /// </summary>
        private static void OnKlineStyleMenuClick(object sender, System.Windows.RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;

            if (menu == null)
            {
                return;
            }

            QuaberixQuoteKLineChart chart = menu.Tag as QuaberixQuoteKLineChart;
            if (chart == null)
            {
                return;
            }

            // The item is checked before the switch, so a header that matches no case still ends
            // checked, and the group message and behavior record are still sent.
            menu.IsChecked = true;
            // Header must be a string or this cast throws; cases match the exact display text, so
            // renaming a menu item silently stops its case from matching.
            switch ((string)menu.Header)
            {
                case "美国线":
                    chart.UpdateKlineStyle(SeriesTypeEnum.OHLC);
                    StockChartProperties.SetKlineSeriesType(chart, KlineSeriesType.Candle);
                    //保存K线样式到配置文件
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(chart), MenuItemType.KlineSeriesType, KlineSeriesType.Candle);
                    break;
                case "棒状线":
                    chart.UpdateKlineStyle(SeriesTypeEnum.Tower);
                    StockChartProperties.SetKlineSeriesType(chart, KlineSeriesType.Tower);
                    //保存K线样式到配置文件
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(chart), MenuItemType.KlineSeriesType, KlineSeriesType.Tower);
                    break;
                case "美国线2":
                    chart.UpdateKlineStyle(SeriesTypeEnum.StockBar);
                    StockChartProperties.SetKlineSeriesType(chart, KlineSeriesType.StockBar);
                    //保存K线样式到配置文件
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(chart), MenuItemType.KlineSeriesType, KlineSeriesType.StockBar);
                    break;
                case "折线图":
                    chart.UpdateKlineStyle(SeriesTypeEnum.Line);
                    StockChartProperties.SetKlineSeriesType(chart, KlineSeriesType.Line);
                    //保存K线样式到配置文件
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(chart), MenuItemType.KlineSeriesType, KlineSeriesType.Line);
                    break;
            }
            //更新本组菜单
            MenuChangeMessage menuChangeMessage = new MenuChangeMessage() { MenuItemType = MenuItemType.KlineSeriesType };
            // The group name identifies which menus share this setting; MenuChangeMessage carries
            // only the setting type and group, not the chosen value.
            menuChangeMessage.GroupName = StockChartProperties.GetMenuGroupName(chart);
            // The chart's hash code is passed as the unique identity, which ties the publish to
            // this chart instance.
            UcfContext.EventAggregator.Publish<MenuChangeMessage>(menuChangeMessage, uniqueIdentity: chart.GetHashCode().ToString());

            // The operation item is built as product code, "@", then market code; a null qCodeText
            // is logged as an empty string.
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(chart, BehaviorOperationEnum.QuoteChart, new KeyValuePair<string, object>("operationName", "更新K线样式"), new KeyValuePair<string, object>("operationExtend", menu.Header.ToString() ?? ""), new KeyValuePair<string, object>("operationItem", chart.currentProdCode + "@" + chart.currentMarketCode), new KeyValuePair<string, object>("extendValue", chart.qCodeText ?? ""));
        }

        #endregion

        #region K线图 鼠标右键菜单点击事件
        /// <summary>
        /// Switches the K-line price adjustment mode (original, forward, backward) and reloads the
        /// chart.
        /// </summary>
        private static void OnRightRecoveryModeMenuClick(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;

            if (menu == null)
            {
                return;
            }

            // 已选中
            if (menu.IsChecked)
            {
                // Clicking the mode that is already active returns here, so it neither reloads the
                // chart nor republishes the menu message.
                return;
            }

            QuaberixQuoteKLineChart chart = menu.Tag as QuaberixQuoteKLineChart;
            // Checked before the switch, like the style handler; any unmatched header still leads
            // to the reload and publish below.
            menu.IsChecked = true;

            switch ((string)menu.Header)
            {
                case "不复权":
                    // Each case sets the chart's live RightRecoveryMode, mirrors it in the
                    // attached property so other readers see the same value, and persists it for
                    // the menu group.
                    chart.RightRecoveryMode = RightRecoveryMode.Original;

                    StockChartProperties.SetRightRecoveryMode(chart, RightRecoveryMode.Original);

                    //保存复权类型到配置文件
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(chart), MenuItemType.RightRecoveryMode, RightRecoveryMode.Original);

                    break;
                case "前复权":
                    chart.RightRecoveryMode = RightRecoveryMode.Forward;

                    StockChartProperties.SetRightRecoveryMode(chart, RightRecoveryMode.Forward);

                    //保存复权类型到配置文件
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(chart), MenuItemType.RightRecoveryMode, RightRecoveryMode.Forward);

                    break;
                case "后复权":
                    chart.RightRecoveryMode = RightRecoveryMode.Backward;

                    StockChartProperties.SetRightRecoveryMode(chart, RightRecoveryMode.Backward);

                    //保存复权类型到配置文件
                    UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(chart), MenuItemType.RightRecoveryMode, RightRecoveryMode.Backward);

                    break;
            }
            // Runs once after the switch for every header, reloading the chart after the mode has
            // been set.
            chart.ReloadChart(true);

            //更新本组菜单
            MenuChangeMessage menuChangeMessage = new MenuChangeMessage() { MenuItemType = MenuItemType.RightRecoveryMode };
            menuChangeMessage.GroupName = StockChartProperties.GetMenuGroupName(chart);
            // Menus in the same group get a RightRecoveryMode message so they can refresh their
            // checked item.
            UcfContext.EventAggregator.Publish<MenuChangeMessage>(menuChangeMessage, uniqueIdentity: chart.GetHashCode().ToString());

            // Records the action with the same operation name string the style handler uses, with
            // the header text as the extended value.
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(chart, BehaviorOperationEnum.QuoteChart, new KeyValuePair<string, object>("operationName", "更新K线样式"), new KeyValuePair<string, object>("operationExtend", menu.Header.ToString() ?? ""), new KeyValuePair<string, object>("operationItem", chart.currentProdCode + "@" + chart.currentMarketCode), new KeyValuePair<string, object>("extendValue", chart.qCodeText ?? ""));
        }
        #endregion

        #region 趋势图 鼠标右键菜单点击事件

        /// <summary>
        /// Toggles the drawing toolbar on the StockChartX held in the item's Tag; it returns when
        /// the sender or the tag is not of the expected type.
        /// </summary>
        private static void OnPaintToolbarMenuClick(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            if (menu == null)
            {
                return;
            }

            StockChartX chart = menu.Tag as StockChartX;
            if (chart == null)
            {
                return;
            }

            //暂定： 绘制工具栏 不缓存上次的选中状态 所以有的话就直接关闭
            chart.ShowPaintToolbar = !chart.ShowPaintToolbar;
            // The check mark is taken from the chart after the toggle, so the two stay in step
            // even when the toolbar was changed some other way.
            menu.IsChecked = chart.ShowPaintToolbar;

            QuaberixQuoteTrendChart chart_ = sender as QuaberixQuoteTrendChart;
            if (chart_ != null)
            {
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(chart_, BehaviorOperationEnum.QuoteChart, new KeyValuePair<string, object>("operationName", "绘制新版面"), new KeyValuePair<string, object>("operationExtend", "趋势图"), new KeyValuePair<string, object>("operationItem", chart_.ProductCode + "@" + chart_.MarketCode), new KeyValuePair<string, object>("extendValue", chart_.OperationExtendValue ?? ""));
            }
            else
            {
                QuaberixQuoteKLineChart chart_1 = sender as QuaberixQuoteKLineChart;
                if (chart_1 != null)
                {
                    QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(chart_1, BehaviorOperationEnum.QuoteChart, new KeyValuePair<string, object>("operationName", "更新K线样式"), new KeyValuePair<string, object>("operationExtend", "趋势图"), new KeyValuePair<string, object>("operationItem", chart_1.currentProdCode + "@" + chart_1.currentMarketCode), new KeyValuePair<string, object>("extendValue", chart_1.qCodeText ?? ""));
                }
            }
        }
        #endregion

        #region 画十字线
        /// <summary>
        /// Sends the price under the crosshair as a selected price. The Tag may hold a trend chart
        /// or a K-line chart, and the inner StockChartX is taken from whichever one is present.
        /// </summary>
        private static void OnCrossHairPriceMenuClick(object sender, System.Windows.RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            if (menu == null)
            {
                return;
            }
            QuaberixQuoteTrendChart chart = null;
            QuaberixQuoteKLineChart chart_ = null;
            ModulusFE.StockChartX chart2;
            if (menu.Tag is QuaberixQuoteTrendChart)
            {
                chart = menu.Tag as QuaberixQuoteTrendChart;
                chart2 = chart?.Chart;
            }
            else
            {
                chart_ = menu.Tag as QuaberixQuoteKLineChart;
                chart2 = chart_?.Chart;
            }

            if(chart2==null)
            {
                return;
            }

            // GetYPrice reads panel 0 below, so a chart with no panels is skipped.
            if(chart2.PanelsCount<=0)
            {
                return;
            }
            try
            {
                // Converts the crosshair's Y pixel position into a price on panel 0; a null result
                // or a negative price means nothing is sent.
                double? num = chart2.GetYPrice(chart2.CrossHairsPosition.Y, 0);

                if (num == null || num < 0)
                {
                    return;
                }
                // Rounds to the chart's display precision through a format string: with
                // ScalePrecision 2, 12.3456 becomes "12.35", which becomes 12.35m. Formatting and
                // parsing both use the current culture.
                decimal num2 = Convert.ToDecimal(num.Value.ToString(string.Format("f{0}", chart2.ScalePrecision)));

                // Only one of the two wrapper charts is non-null, so the price is raised once,
                // with PriceSource.Point.
                if(chart!=null)
                {
                    chart.RaisePriceSelected(num2, PriceSource.Point);
                }

                if (chart_ != null)
                {
                    chart_.RaisePriceSelected(num2, PriceSource.Point);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup, conversion or event handlers is logged at error
                // level and not rethrown, so a click cannot crash the menu.
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.StockChartHelper", HSLogLevel.Error);
            }
        }
        #endregion

        #region 菜单的创建
        /// <summary>
        /// 获取一个菜单项
        /// </summary>
        private static MenuItem GetMenu(string header, object tag = null)
        {
            // Tag normally carries the chart, which the click handlers read back with an as-cast.
            return new MenuItem
            {
                Header = header,
                Tag = tag
            };
        }

        /// <summary>
        /// 获取一个菜单项
        /// </summary>
        private static MenuItem GetMenu2(string header, object tag = null)
        {
            MenuItem menu = GetMenu(header, tag);
            // Setting the error template to null means WPF shows no validation error adorner
            // around this menu item.
            Validation.SetErrorTemplate(menu, null);

            return menu;
        }
        #endregion

        /// <summary>
        /// 设置图表背景
        /// </summary>
        public static void SetBackground(this StockChartX chart, Brush background)
        {
            // One brush is applied to the chart background, heat panel labels, calendar, indicator
            // dialog label foreground, scroller and scroller trend, so these areas always match
            // after a theme change.
            chart.Background = background;
            chart.HeatPanelLabelsBackground = background;
            chart.CalendarBackground = background;
            chart.IndicatorDialogLabelForeground = background;
            chart.ChartScrollerProperties.Background = background;
            chart.ChartScrollerProperties.TrendBackground = background;
        }

        /// <summary>
        /// 设置图层背景
        /// </summary>
        public static void SetBackground(this ChartPanel panel, Brush background)
        {
            panel.Background = background;
        }

        /// <summary>
        /// 获取图表资源
        /// </summary>
        public static SolidColorBrush GetResource(string key)
        {
            // Returns null when the key is missing or the resource is not a SolidColorBrush, and
            // callers assign that null as is.
            return Application.Current.TryFindResource(key) as SolidColorBrush;
        }

        /// <summary>
        /// 设置图层样式
        /// </summary>
        public static void SetStyle(this ChartPanel panel, object obj = null)
        {
            // obj is optional; with a trend or K-line chart the grid and frame settings come from
            // that chart's attached properties, otherwise fixed defaults are used.
            QuaberixQuoteTrendChart trendChart = obj is QuaberixQuoteTrendChart ? obj as QuaberixQuoteTrendChart : null;
            QuaberixQuoteKLineChart kLineChart = obj is QuaberixQuoteKLineChart ? obj as QuaberixQuoteKLineChart : null;

            // Panels never show close, maximize or minimize buttons, whatever chart they belong
            // to.
            panel.CloseBox = false;
            panel.MaximizeBox = false;
            panel.MinimizeBox = false;
            if (kLineChart != null)
            {
                // The high/low price label is set only for K-line charts; other panels keep their
                // current value.
                panel.ShowHighLowPriceText = StockChartProperties.GetShowHighLowPrice(kLineChart);
            }
            // Example: SetStyle(panel) with no obj gives XGridScaleLine true, YFrameLine true,
            // YGridLinePattern Dot and ShowLinesThatAreTooCloseToTheFrame true.
            if (trendChart != null)
            {
                panel.XGridScaleLine = StockChartProperties.GetShowXGridScaleLine(trendChart);
            }
            else if (kLineChart != null)
            {
                panel.XGridScaleLine = StockChartProperties.GetShowXGridScaleLine(kLineChart);
            }
            else
            {
                panel.XGridScaleLine = true;
            }
            if (trendChart != null)
            {
                panel.YFrameLine = StockChartProperties.GetShowYFrameLine(trendChart);
            }
            else if (kLineChart != null)
            {
                panel.YFrameLine = StockChartProperties.GetShowYFrameLine(kLineChart);
            }
            else
            {
                panel.YFrameLine = true;
            }
            if (trendChart != null)
            {
                panel.YGridLinePattern = StockChartProperties.GetYGridLinePattern(trendChart);
            }
            else if (kLineChart != null)
            {
                panel.YGridLinePattern = StockChartProperties.GetYGridLinePattern(kLineChart);
            }
            else
            {
                panel.YGridLinePattern = LinePattern.Dot;
            }

            if (trendChart != null)
            {
                panel.ShowLinesThatAreTooCloseToTheFrame = StockChartProperties.GetShowLinesThatAreTooCloseToTheFrame(trendChart);
            }
            else if (kLineChart != null)
            {
                panel.ShowLinesThatAreTooCloseToTheFrame = StockChartProperties.GetShowLinesThatAreTooCloseToTheFrame(kLineChart);
            }
            else
            {
                panel.ShowLinesThatAreTooCloseToTheFrame = true;
            }

            // Theme brushes are read again on every call, so calling SetStyle again after a
            // resource change restyles the panel.
            panel.YAxesBackground = GetResource(ResourceKeys.QUABERIXQuoteYAxesBackgroundBrush);
            panel.TitleBarBackground = GetResource(ResourceKeys.QUABERIXQuotePanelTitleBarBackgroundBrush);
            panel.TitleBarComboxSelectBackground = GetResource(ResourceKeys.QUABERIXQuotePanelTitleBarComboxSelectBackgroundBrush);
            panel.TitleBarButtonForeground = GetResource(ResourceKeys.QUABERIXQuotePanelTitleBarButtonForegroundBrush);
            //底栏轴线
            panel.TitleBarBorderThickness = new Thickness(0, 1, 0, 1);
            panel.TitleBarBorderBrush = GetResource(ResourceKeys.QUABERIXQuotePanelTitleBarBorderBrushBrush);
            panel.CollectBidAreaBackground = GetResource(ResourceKeys.QUABERIXQuotePanelCollectBidAreaBackgroundBrush);
            // Convert.ToInt32 turns a missing resource (null) into 0, which leaves
            // MinTitleBarHeight unchanged; a resource value that cannot convert to an integer
            // throws here.
            int height = Convert.ToInt32(Application.Current.TryFindResource(ResourceKeys.QUABERIXQuotePanelTitleBarMinHeight));
            if (height > 0)
            {
                panel.MinTitleBarHeight = height;
            }
        }

        /// <summary>
        /// 缩放部分样式
        /// </summary>
        public static void SetZoomStyle(this StockChartX chart)
        {
            //右键菜单
            chart.ContextMenuBackground = GetResource(ResourceKeys.QUABERIXQuoteContextMenuBackgroundBrush);
            // Each brush comes from GetResource, so any missing theme key sets that chart property
            // to null.
            chart.ContextMenuForeground = GetResource(ResourceKeys.QUABERIXQuoteContextMenuForegroundBrush);
            // This one uses a literal resource key rather than a ResourceKeys constant.
            chart.ContextMenuBorderBrush = GetResource("MenuBorderBrush");

            //鼠标悬浮或选中
            chart.ContextMenuMouseHoverBackground = GetResource(ResourceKeys.QUABERIXQuoteContextMenuMouseHoverBackgroundBrush);
            chart.ContextMenuMouseHoverForeground = GetResource(ResourceKeys.QUABERIXQuoteContextMenuMouseHoverForegroundBrush);
            chart.ContextMenuSelectedBackground = GetResource(ResourceKeys.QUABERIXQuoteContextMenuSelectedBackgroundBrush);
            chart.ContextMenuSelectedForeground = GetResource(ResourceKeys.QUABERIXQuoteContextMenuSelectedForegroundBrush);

            //缩放条样式
            chart.ZoomerFill = GetResource(ResourceKeys.QUABERIXQuoteZoomerFillBrush);
            chart.ZoomerStroke = GetResource(ResourceKeys.QUABERIXQuoteZoomerStrokeBrush);

            //统计面板
            chart.ChartStatisticWindowBackground = GetResource(ResourceKeys.QUABERIXQuoteChartStatisticWindowBackgroundBrush);
            chart.ChartStatisticWindowTitleBackground = GetResource(ResourceKeys.QUABERIXQuoteChartStatisticWindowTitleBackgroundBrush);
            chart.ChartStatisticWindowBorderBrush = GetResource(ResourceKeys.QUABERIXQuoteChartStatisticWindowBorderBrushBrush);
            chart.ChartStatisticDatePickerBorderBrush = GetResource(ResourceKeys.QUABERIXQuoteChartStatisticDatePickerBorderBrushBrush);
            chart.ChartStatisticDatePickerBackground = GetResource(ResourceKeys.QUABERIXQuoteChartStatisticDatePickerBackgroundBrush);
            chart.ChartStatisticDatePickerForeground = GetResource(ResourceKeys.QUABERIXQuoteChartStatisticDatePickerForegroundBrush);
            chart.ChartStatisticCloseForeground = GetResource(ResourceKeys.QUABERIXQuoteChartStatisticCloseForegroundBrush);
            chart.ChartStatisticBorderBrush = GetResource(ResourceKeys.QUABERIXQuoteChartStatisticBorderBrushBrush);
            chart.ChartStatisticPeriodBackground = GetResource(ResourceKeys.QUABERIXQuoteChartStatisticPeriodBackgroundBrush);

            //绘制工具栏
            chart.PaintToolBarBackground = GetResource(ResourceKeys.QUABERIXQuotePaintToolBarBackgroundBrush);
            chart.PaintToolBarBorderBrush = GetResource(ResourceKeys.QUABERIXQuotePaintToolBarBorderBrushBrush);
            chart.PaintToolBarButtonForeground = GetResource(ResourceKeys.QUABERIXQuotePaintToolBarButtonForegroundBrush);
            chart.PaintToolBarButtonMouseOverBrush = GetResource(ResourceKeys.QUABERIXQuotePaintToolBarButtonMouseOverBrushBrush);
            chart.PaintToolBarButtonPressBrush = GetResource(ResourceKeys.QUABERIXQuotePaintToolBarButtonPressBrushBrush);
        }

        /// <summary>
        /// 保存指标参数
        /// </summary>
        public static void SaveIndicatorFile(List<IndicatorModel> indicatorList)
        {
            // The file must already exist; this throw happens outside the try below, so the caller
            // receives it, while errors raised later are swallowed.
            if (!File.Exists(commonIndicatorPath))
            {
                throw new Exception("文件指标文件不存在");
            }

            // A new Indicator/Indicators tree is built from scratch, and saving it replaces the
            // whole file instead of merging with its contents.
            XElement rootElement = new XElement("Indicator");
            XElement elementList = new XElement("Indicators");
            XElement element = null;

            try
            {
                //把IndicatorModel里面的属性值写入配置文件
                PropertyInfo[] propertyInfos = null;

                foreach (IndicatorModel indicator in indicatorList)
                {
                    element = new XElement("Item");

                    // Public properties are reflected once from the first item's runtime type and
                    // reused for every item, so each Item element gets the same attribute names.
                    if (propertyInfos == null)
                    {
                        propertyInfos = indicator.GetType().GetProperties();
                    }

                    foreach (PropertyInfo p in propertyInfos)
                    {
                        object value = p.GetValue(indicator, null);

                        // SetAttributeValue with null would remove the attribute, so null values
                        // are written as empty strings to keep each attribute present.
                        if (value == null)
                        {
                            element.SetAttributeValue(p.Name, string.Empty);
                        }
                        else
                        {
                            // LINQ to XML turns the value into attribute text, for example a bool
                            // becomes "true".
                            element.SetAttributeValue(p.Name, value);
                        }
                    }

                    elementList.Add(element);
                }

                rootElement.Add(elementList);

                // An empty list still overwrites the file, leaving a root with an empty Indicators
                // element.
                rootElement.Save(commonIndicatorPath);
            }
            catch (Exception)
            {
            }
        }
    }
}
