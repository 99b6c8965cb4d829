/*
 * Handles chart events and chart-facing methods for the quote trend chart. The info panel handler
 * reshapes the hover readout by splitting date and time, filtering series rows by market category,
 * and formatting numbers and signs, then raises InfoPanelUpdated. The load handler styles the
 * chart once and queues InitIndicatorPanel. The toggle methods change series visibility, save the
 * choice through the menu manager and publish a MenuChangeMessage. The indicator field is shared
 * by InitIndicatorPanel, the bottom panel's close, settings and double-click handlers, and
 * RestoreIndicator, which compares it with the configured selection to decide whether to publish a
 * restore message.
 */
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using ModulusFE;
using static ModulusFE.StockChartX;
using ModulusFE.Indicators;
using ModulusFE.LineStudies;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTrendChart : ComponentBase, IHandle<ThemeChangedMessage>, IHandle<MenuChangeMessage>, IHandle<QFormulaMessage>, IDisposable, ITradeMarkerDisplayChart
    {
        #region 事件

        void ChartControl_InfoPanelUpdated(object sender, InfoPanelUpdatedEventArgs e)
        {
            // The calendar item, if present, is replaced by separate date and time items at
            // positions 0 and 1, so they can be found later by the captions 日期 and 时间.
            CalendarInfoPanelItem calendarInfoPanelItem = e.Items.FirstOrDefault(o => o is CalendarInfoPanelItem) as CalendarInfoPanelItem;
            if (calendarInfoPanelItem != null)
            {
                e.Items.Insert(0, new DateTimeUserInfoPanelItem() { Value = calendarInfoPanelItem.DateTime.ToString("yyyy-MM-dd"), Caption = "日期" });
                e.Items.Insert(1, new DateTimeUserInfoPanelItem() { Value = calendarInfoPanelItem.DateTime.ToString("HH:mm:ss"), Caption = "时间" });
                // Inserting at 0 and 1 shifts the calendar item down by two places, so it is
                // removed by reference rather than by index.
                e.Items.Remove(calendarInfoPanelItem);
            }

            string[] keys;
            // Index markets use their own whitelist of captions. Only SeriesInfoPanelItem entries
            // are filtered by it, and other item types pass through unchanged.
            if (CategoryEnum == MarketCategoryEnum.Index)
            {
                keys = infoPanelItemIndexKeys;
            }
            else
            {
                keys = infoPanelItemCommonKeys;
            }
            for (int i = 0; i < e.Items.Count; i++)
            {
                var item = e.Items[i];

                if (item is SeriesInfoPanelItem)
                {
                    if (!keys.Contains(item.Caption))
                    {
                        // RemoveAt followed by i-- makes the loop revisit index i, which now holds
                        // the next item; without it that item would be skipped.
                        e.Items.RemoveAt(i);
                        i--;
                        continue;
                    }
                }

                // Removed series rows have already continued, so this is the same item as item.
                var singleItem = e.Items[i];
                // Amount, volume and open-interest values that parse as decimal are rewritten with
                // ConvertToChineseUnitNumber. Values that do not parse are left as they are.
                if (singleItem.Caption == "成交額" || singleItem.Caption == "成交量" || singleItem.Caption == "持仓量")
                {
                    if (decimal.TryParse(singleItem.Value, out decimal d))
                        singleItem.Value = d.ConvertToChineseUnitNumber();
                }
                else if (singleItem.Caption == "漲跌幅")
                {
                    // A plus sign is added only for strictly positive values, and a percent suffix
                    // for every parsed value. For example, "1.25" becomes "+1.25%", "0" becomes
                    // "0%", and "-0.5" becomes "-0.5%" because it already carries its own minus.
                    if (decimal.TryParse(singleItem.Value, out decimal d))
                    {
                        if (d > 0)
                            singleItem.Value = $"+{singleItem.Value}%";
                        else
                            singleItem.Value = $"{singleItem.Value}%";
                    }
                }
                else if (singleItem.Caption == "漲跌值")
                {
                    // Same sign rule as above but without a suffix. Zero and negative values keep
                    // their text unchanged.
                    if (decimal.TryParse(singleItem.Value, out decimal d))
                    {
                        if (d > 0)
                            singleItem.Value = $"+{singleItem.Value}";
                        else
                            singleItem.Value = $"{singleItem.Value}";
                    }
                }

                // This check applies to any item type, not only series rows. A row removed by the
                // whitelist above never reaches it because of the continue.
                if (singleItem.Caption == "加权" && CategoryEnum == MarketCategoryEnum.Index && HasWavgSeries == false)
                {
                    //不展示指數中的加權
                    e.Items.RemoveAt(i);
                    // Same index adjustment as above, so the item that slides into position i is
                    // still examined.
                    i--;
                }
            }

            // Subscribers get the date, time and high items by caption. Any of them is null when
            // absent, for example when no calendar item was present.
            InfoPanelUpdated?.Invoke(
                e.Items?.FirstOrDefault(o => o.Caption == "日期"),
                e.Items?.FirstOrDefault(o => o.Caption == "时间"),
                e.Items?.FirstOrDefault(o => o.Caption == "高"));
        }

        private void StockChart_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        private void StockChart_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The chart takes focus on mouse down only while crosshairs are shown.
            if (ShowCrossHairs)
                Chart.Focus();
        }

        private void Chart_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void StockChartX_OnLoaded(object sender, EventArgs e)
        {
            // IsChartLoaded limits styling and indicator setup to the first Loaded event.
            // InitIndicatorPanel is queued at Background priority, and only when Symbol is set, so
            // it runs after pending higher-priority dispatcher work.
            if (!IsChartLoaded)
            {
                IsChartLoaded = true;

                StockChartHelper.SetStyle(Chart, this);

                StockChartHelper.SetBackground(Chart, Background);

                //初始化指標模塊
                if (!string.IsNullOrEmpty(Symbol))
                    this.Dispatcher.BeginInvoke(new Action(InitIndicatorPanel), System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        private void StockChart_SuperpositionDeleteClicked(object sender, SuperpositionDeletedEventArgs e)
        {
            // Without a variety object there is nothing to remove or refresh.
            if (_varietyObject == null)
                return;
            if (e.VarietyInfo != null)
            {
                QuoteCode product = new QuoteCode(this.Symbol, this.MarketCode);
                // The list is read before UnSuperpositionVariety is called and is later passed to
                // the window to rebuild its list.
                var vlist = _varietyObject.GetVarietyInfo(product);
                _varietyObject.UnSuperpositionVariety(product, e.VarietyInfo, true);

                // The superposition window is refreshed only when it exists and is visible.
                if (_varietyObject.VarietySuperpositionWindow != null && _varietyObject.VarietySuperpositionWindow.Visibility == Visibility.Visible)
                {
                    _varietyObject.VarietySuperpositionWindow.InitVarietySuperpositionList(vlist, GetSuperpositionAction());
                }
            }
        }
        #endregion

        #region 方法
        #region 設置該走勢圖指標上方的Title間距
        /// <summary>
        /// 設置該走勢圖指標上方的Title間距
        /// </summary>
        /// <param name="panelIndex"></param>
        /// <param name="margin"></param>
        public void SetPanelTitleMargin(int panelIndex, Thickness margin)
        {
            // Indexes at or beyond the panel count are ignored. For example, with 2 panels an
            // index of 2 returns without change.
            if (Chart == null || Chart.PanelsCollection.Count() <= panelIndex)
                return;

            Chart.GetPanelByIndex(panelIndex).TitleMargin = margin;
        }

        #endregion 設置該走勢圖指標上方的Title間距

        /// <summary>
        /// 顯示或隱藏委買均價
        /// </summary>
        public void ToggleWavgSeriesVisibility()
        {
            // Unlike ToggleColSeriesVisibility, this does not flip a flag; it applies whatever
            // ShowWavgSeries currently holds.
            if (wavgStandard == null
                || Chart == null)
                return;

            wavgStandard.Visible = ShowWavgSeries;
            Chart.Update();

            // Index and non-index charts save under different menu item types, so each keeps its
            // own setting.
            var menuItemType = CategoryEnum == MarketCategoryEnum.Index ? MenuItemType.IndexWavgSeries : MenuItemType.WavgSeries;
            UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(this), menuItemType, ShowWavgSeries);

            MenuChangeMessage menuChangeMsg = new MenuChangeMessage() { MenuItemType = menuItemType };
            menuChangeMsg.GroupName = StockChartProperties.GetMenuGroupName(this);
            // Other listeners learn of the change through the message, which carries this chart's
            // menu group name.
            UcfContext.EventAggregator.Publish(menuChangeMsg, false, this.GetHashCode().ToString());
        }

        public void ToggleCostPriceLine()
        {
            // The line is shown when currently hidden and hidden when currently visible. Nothing
            // happens if it has not been created.
            if (costPriceLineStudy != null)
                costPriceLineStudy.ShowInternal(costPriceLineStudy.LineVisibility == Visibility.Visible ? false : true);
        }

        /// <summary>
        /// 顯示或隱藏紅綠柱
        /// </summary>
        public void ToggleColSeriesVisibility()
        {
            if (ColSeries == null || Chart == null)
                return;
            // The flag is flipped first, then applied to the series and saved, so each call
            // reverses the previous state.
            ShowRedGreen = !ShowRedGreen;
            ColSeries.Visible = ShowRedGreen;
            Chart.Update();

            //添加配置
            UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(this), MenuItemType.ShowRedGreen, ShowRedGreen);
            MenuChangeMessage menuChangeMsg = new MenuChangeMessage() { MenuItemType = MenuItemType.ShowRedGreen };
            menuChangeMsg.GroupName = StockChartProperties.GetMenuGroupName(this);
            UcfContext.EventAggregator.Publish(menuChangeMsg, false, this.GetHashCode().ToString());
        }

        private void InitIndicatorPanel()
        {
            // Any existing indicator and xLine series are removed and cleared before the bottom
            // panel is set up.
            if (indicator != null)
            {
                Chart.RemoveSeries(indicator);
                indicator = null;
            }
            if (xLine != null)
            {
                Chart.RemoveSeries(xLine);
                xLine = null;
            }
            if (IsIndicatorsVisible == true) //第二ChartPanel需要展示
            {
                // A panel that is still in the chart is reused; otherwise a new bottom panel is
                // added.
                if (rightClickPanel == null || !Chart.PanelsCollection.Contains(rightClickPanel))
                    rightClickPanel = Chart.AddChartPanel(ChartPanel.PositionType.Bottom);

                if (rightClickPanel == null) return;
                rightClickPanel.IncludeLineStudiesInSeriesMinMax = true;
                StockChartHelper.SetStyle(rightClickPanel, this);
                //一級窗口中的指标线要带回弹功能
                rightClickPanel.CloseBox = true;
                rightClickPanel.SetButton = true;
                // Unsubscribing before subscribing keeps a reused panel from firing each handler
                // twice when this method runs again.
                rightClickPanel.OnCloseClick -= RightClickPanel1_OnCloseClick;
                rightClickPanel.OnCloseClick += RightClickPanel1_OnCloseClick;
                rightClickPanel.OnSetClick -= RightClickPanel1_OnSetClick;
                rightClickPanel.OnSetClick += RightClickPanel1_OnSetClick;
                rightClickPanel.OnTitleBarDoubleClicked -= RightClickPanel1_OnTitleBarDoubleClicked;
                rightClickPanel.OnTitleBarDoubleClicked += RightClickPanel1_OnTitleBarDoubleClicked;
                // The total height of the non-header panels is split 60/20/20 among panels 0, 1
                // and 2. For example, a total of 500 gives 300, 100 and 100.
                var totalpanSum = Chart.PanelsCollection.Where(p => !p.IsHeader).Sum(p => p.Height);
                Chart.SetPanelHeight(0, totalpanSum * 0.6);
                Chart.SetPanelHeight(1, totalpanSum * 0.2);
                Chart.SetPanelHeight(2, totalpanSum * 0.2);
            }
        }



        private void RightClickPanel1_OnTitleBarDoubleClicked(object sender, EventArgs e)
        {
            var cp = sender as ChartPanel;
            // A double-click on a panel with no indicators does nothing.
            if (cp == null || cp.IndicatorsCollection == null || cp.IndicatorsCollection.Count() == 0)
                return;

            // The panel's first indicator becomes the shared indicator field, which later
            // parameter changes and closing act on.
            indicator = cp.IndicatorsCollection.FirstOrDefault();

            if (indicator == null)
                return;

            ModifyDisplayWindow(indicator.Name);
        }

        private void RightClickPanel1_OnSetClick(object sender, EventArgs e)
        {
            ChartPanel cp = sender as ChartPanel;
            if (cp == null || cp.IndicatorsCollection == null)
                return;

            indicator = cp.IndicatorsCollection.FirstOrDefault();
            if (indicator == null)
                return;

            // The dialog is modal, so the behavior record below is written only after it closes.
            ModifyDisplayWindow(indicator.Name);

            //埋點   
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, BehaviorOperationEnum.QuoteChart, new KeyValuePair<string, object>(BehaviorSpanKey.ClassName, BehaviorClassString.Quote_TrendChart), new KeyValuePair<string, object>(BehaviorSpanKey.MethodName, BehaviorMethodString.Indicator_SetIndicator), new KeyValuePair<string, object>(BehaviorSpanKey.Args, $"{this.Symbol}_{this.MarketCode}"), new KeyValuePair<string, object>(BehaviorSpanKey.Args2, this.ProdName ?? ""));
        }

        private void ModifyDisplayWindow(string indicatorName)
        {
            Window mWindow = Window.GetWindow(this);
            // A new dialog is created on each call and owned by the window hosting this control.
            // ShowDialog blocks until it is closed.
            var indicatorConfigWindow = new ModifyDisplayWindow(StockChartHelper.QFormulaEngine, indicatorName, false) { Owner = mWindow };
            indicatorConfigWindow.IndicatorParamChanged += IndicatorConfigWindow_IndicatorParamChanged;
            indicatorConfigWindow.ShowDialog();
        }

        private void IndicatorConfigWindow_IndicatorParamChanged(string indicatorName, List<IndicatorParam> paramList)
        {
            if (indicator != null)
            {
                // New parameters go to the current indicator when there is one. The
                // ModifyTrendDisplay message is published in either case.
                indicator.SetConfigParameters(paramList);
            }
            QFormulaMessage message = new QFormulaMessage(QFormulaMessageType.ModifyTrendDisplay);
            UcfContext.EventAggregator.Publish(message);
        }
        private void RightClickPanel1_OnCloseClick(object sender, EventArgs e)
        {
            if (indicator != null)
            {
                //移除指标
                Chart.RemoveSeries(indicator);

                //埋点   
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, BehaviorOperationEnum.QuoteChart, new KeyValuePair<string, object>(BehaviorSpanKey.ClassName, BehaviorClassString.Quote_TrendChart), new KeyValuePair<string, object>(BehaviorSpanKey.MethodName, BehaviorMethodString.Indicator_RemoveIndicator), new KeyValuePair<string, object>(BehaviorSpanKey.Args, $"{this.Symbol}_{this.MarketCode}"), new KeyValuePair<string, object>(BehaviorSpanKey.Args2, this.ProdName ?? ""));
            }
            // After closing, the non-header height is split 80/20 between panels 0 and 1. For
            // example, 500 gives 400 and 100.
            var totalpanSum = Chart.PanelsCollection.Where(p => !p.IsHeader).Sum(p => p.Height);
            Chart.SetPanelHeight(0, totalpanSum * 0.8);
            Chart.SetPanelHeight(1, totalpanSum * 0.2);
            //remove后重置顯示指標名称
            chartPanel2Symbol = string.Empty;
            // This reads indicator only when one is set, since the close button can be clicked
            // while no indicator is current.
            if (indicator != null)
                indicatorPropertyManger.DelSelectedIndicators(indicator.IndicatorRawName, true);
        }

        /// <summary>
        /// 设置当前Symbol画线工具对应的绝对路径
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="marketCode"></param>
        public async void SetMarketCode(string prodCode, string marketCode)
        {
            // Because the method is async void, callers cannot await it. Control returns to them
            // at the first await that does not complete at once.
            await SetSymbolAsyncForDrawingObjectManager(prodCode, marketCode);
        }

        public void SetProdName(string prodName)
        {
            this.ProdName = prodName;
        }

        /// <summary>
        /// 获取K线图自上向下第二窗口中需要展示的指标名称，从配置中读取
        /// </summary>
        /// <returns></returns>     
        private async Task RestoreIndicator()
        {
            //1. 读取配置
            await Task.Run(async () =>
            {
                // The configuration is read on a thread-pool thread. This method resumes only
                // after the read completes, so the comparison below sees the updated selection.
                await indicatorPropertyManger.UpdateSelectedIndicatorCollectionAsync();
            });

            //2. 判断是否需要重新加载第二窗口
            if (indicator == null || indicator.IndicatorRawName != indicatorPropertyManger.SelectedIndicatorCollection.FirstOrDefault() || StaticDataCache.Instance.OfflineModeFlag)
            {
                // A restore is published when there is no current indicator, when its raw name
                // differs from the first configured selection, or when offline mode is on.
                QFormulaMessage msg = new QFormulaMessage(QFormulaMessageType.RestoreIndicator, indicatorPropertyManger.GetSelectedIndicatorInfo());
                UcfContext.EventAggregator.Publish(msg, false);
            }
        }

        /// <summary>
        /// 根據價格區間取得步長
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        private double GetPriceStep(decimal price)
        {
            // Prices below 100 give a step of 0.01, prices from 100 to under 1000 give 0.1, and
            // all others give 1. For example, 56.3 gives 0.01, 250 gives 0.1 and 1500 gives 1.
            double step = 1d;
            if (price < 100)
            {
                step = 0.01;
            }
            else if (price >= 100 && price < 1000)
            {
                step = 0.1;
            }
            return step;
        }
        #endregion
    }
}
