/*
 * Builds and updates a stock chart's bottom column panel, its main-chart indicator and its stacked
 * sub-indicator panels, and keeps these in step with formula and menu messages. Formula messages
 * add, replace or delete indicators: main-chart formulas replace `currentIndicator` on
 * `mainPanel`, and other formulas fill or take over entries in `indicatorChartPanels`, bounded by
 * `currentWindowNum` minus `defaultPanes`. Menu messages carry only an item type, so the value is
 * read back from `UserContext.MenuManager`. Messages whose source id equals this instance's hash
 * code are skipped, which is how the volume-indicator selector avoids re-handling its own
 * publication. Modify messages that arrive while the component is inactive set
 * `needRecalcOnActived`, and `OnComponentActived` later consumes that flag.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using Microsoft.Win32;
using ModulusFE;
using ModulusFE.Indicators;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Media;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteKLineChart : ComponentBase, IHandle<ThemeChangedMessage>, IHandle<QFormulaMessage>, IHandle<MenuChangeMessage>, IHandle<DeleteQFormulaMessage>, IHandle<ZoomLevelMessage>, ISupportPersist, IDisposable, ITradeMarkerDisplayChart
    {
        #region 分时图

        /// <summary>
        /// Creates the bottom panel at most once, styles it, adds a column series on it and plots
        /// the `Position` field of each loaded bar. It then updates the chart and passes the panel
        /// to `HandleVolumeBitmap`. When `Chart` is null, nothing happens at all.
        /// </summary>
        void CreateVolumePanel()
        {
            if (Chart == null)
                return;

            // The existing `positionPanel` is reused, so repeated calls do not add more bottom
            // panels.
            if (positionPanel == null)
            {
                positionPanel = Chart.AddChartPanel(ChartPanel.PositionType.Bottom);
            }

            StockChartHelper.SetStyle(positionPanel, this);
            StockChartHelper.SetBackground(positionPanel, Background);

            // The settings button, close box, indicator combo box and high/low price text are all
            // turned off on this panel.
            positionPanel.SetButton = false;
            positionPanel.CloseBox = false;
            positionPanel.ShowIndicatorCombox = false;
            positionPanel.ShowHighLowPriceText = false;

            positionSeries = Chart.AddColumnSeries(Chart.Symbol, positionPanel.Index, true);
            // The alias, title and panel indicator name are cleared, so no indicator label is set
            // for this panel.
            positionSeries.Alias = "";
            positionSeries.Title = string.Empty;
            positionPanel.IndicatorName = null;
            // The stroke colour is only replaced when the `ZeroLineBrush` resource is found;
            // otherwise the series keeps its default colour.
            var res = StockChartHelper.GetResource("ZeroLineBrush");
            if (res != null)
                positionSeries.StrokeColor = res.Color;

            if (kLineInfos != null)
            {
                // Values are appended under `Chart.Symbol`, the same symbol the column series was
                // created with, one point per bar at the bar's `DateTime`.
                foreach (var item in kLineInfos)
                {
                    Chart.AppendValue(Chart.Symbol, item.DateTime, item.Position);
                }
                // `SetMoneyFlowReading` runs only when bar data exists; with `kLineInfos` null,
                // the chart is just updated empty.
                SetMoneyFlowReading();
            }
            Chart.Update();
            HandleVolumeBitmap(positionPanel);
        }

        #endregion

        #region K线

        #region 消息处理

        /// <summary>
        /// Every call returns a new empty list, so callers always get no bands.
        /// </summary>
        List<string> GetVolIndicatorBands()
        {
            return new List<string>();
        }

        /// <summary>
        /// Dispatches on `MessageType`. Add and Delete act only when the message's group equals
        /// this chart's menu group, while Modify and ModifyKlineDisplay act for any group. Any
        /// exception is logged and not rethrown.
        /// </summary>
        public void MsgHandle(QFormulaMessage value, string srcHandleID = null)
        {
            #region add qformula
            try
            {
                if (value.MessageType == QFormulaMessageType.Add)
                {
                    if (StockChartProperties.GetMenuGroupName(this) == value.GroupName)
                    {
                        // A null `formulaIndicators` means the indicator list is not loaded, so an
                        // Add message is ignored.
                        if (formulaIndicators != null)
                        {

                            // The indicator is applied before the selection is saved, panel
                            // heights are reset and its button is marked selected, so each later
                            // step sees the new indicator.
                            ApplyQFormulaIndicator(value.CurrentFormula.Name);
                            SaveSelectedIndicators();
                            ResetPanelHeight();
                            IndicatorButtonsPanel.SetIndicatorSelectedStaus(value.CurrentFormula.Name);
                        }

                    }
                }
                #endregion

                #region delete qformula
                else if (QFormulaMessageType.Delete == value.MessageType)
                {
                    if (StockChartProperties.GetMenuGroupName(this) == value.GroupName)
                    {
                        // When the deleted formula is the main-chart indicator, its series is
                        // removed and the main panel's combo box and settings button are hidden.
                        if (currentIndicator != null && value.FormulaName == currentIndicator.Name)
                        {
                            var mainIndicatorName = currentIndicator.Name;
                            Chart.RemoveSeries(currentIndicator);
                            // The removed main indicator's name is kept in lastMainIndicatorName after the
                            // series itself is dropped.
                            lastMainIndicatorName = mainIndicatorName;
                            currentIndicator = null;
                            mainPanel.ShowIndicatorCombox = false;
                            mainPanel.SetButton = false;
                        }
                        var p =
                               indicatorChartPanels.FirstOrDefault(o => o.Panel.IndicatorName == value.FormulaName);
                        if (p != null)
                        {
                            Chart.RemoveSeries(p.IndicatorInfo);
                            var isSelected = p.Panel.IsSelected;
                            // The position is taken before removal, so the selection can pass to
                            // the panel that moves into the same slot.
                            var originIndex = indicatorChartPanels.IndexOf(p);
                            indicatorChartPanels.Remove(p);
                            // Removing a sub panel frees one window, and the reduced count is
                            // persisted further down.
                            currentWindowNum--;
                            if (IndicatorButtonsPanel != null)
                            {
                                IndicatorButtonsPanel.SetSelectedWindow(currentWindowNum);
                                if (isSelected)
                                {
                                    if (indicatorChartPanels.Count > 0)
                                    {
                                        // Picks the panel now at the old index, or the last one
                                        // when the removed panel was last. For example, removing
                                        // index 2 of 3 gives Min(1, 2) = 1, and removing index 0
                                        // of 3 gives Min(1, 0) = 0.
                                        var chartP = indicatorChartPanels[Math.Min(indicatorChartPanels.Count - 1, originIndex)];
                                        chartP.Panel.ShowSelectedBorder = true;
                                        chartP.Panel.IsSelected = true;
                                        IndicatorButtonsPanel.SetIndicatorSelectedStaus(chartP.IndicatorInfo.Name);
                                    }
                                    else
                                    {
                                        // With no sub panels left, the button panel is told that
                                        // nothing is selected.
                                        IndicatorButtonsPanel.SetIndicatorSelectedStaus(null);
                                    }
                                }
                            }
                        }
                        if (Chart != null)
                        {
                            // The selection is saved first, then the formula is dropped from
                            // `selectedIndicators` and the indicator file is written again.
                            SaveSelectedIndicators();
                            DeleteSelectedIndicator(value.FormulaName);
                            if (IndicatorButtonsPanel != null)
                            {
                                IndicatorButtonsPanel.DelSelectedIndicators(value.FormulaName, true);
                            }
                        }
                        // The reduced window count goes to the property, the page model, the
                        // configuration store and the menu item, so all four hold the same value.
                        AllWindowNum = currentWindowNum;
                        klinePageNumModel.WindowNum = currentWindowNum;
                        QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig(KlineWindowNumKey, klinePageNumModel);
                        UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(this), MenuItemType.CombineWindowMenu, currentWindowNum);
                    }

                }
                #endregion

                else if (QFormulaMessageType.Modify == value.MessageType)
                {
                    // While inactive, the recalculation is deferred to `OnComponentActived`
                    // instead of redrawing a hidden chart.
                    if (IsActived == false)
                    {
                        needRecalcOnActived = true;
                    }
                    else
                    {
                        if (Chart != null)
                        {
                            // `ReCalc` is set before `Update`, so that update recalculates the
                            // indicators.
                            Chart.ReCalc = true;
                            Chart.Update();
                        }
                    }

                }
                else if (QFormulaMessageType.ModifyKlineDisplay == value.MessageType)
                {
                    // Handled exactly like Modify: the recalculation is deferred while inactive,
                    // and otherwise the chart recalculates and redraws.
                    if (IsActived == false)
                    {
                        needRecalcOnActived = true;
                    }
                    else
                    {
                        if (Chart != null)
                        {
                            Chart.ReCalc = true;
                            Chart.Update();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failed message does not propagate to the
                // aggregator.
                QuoteLogger.Logger.LogException(ex, "QuaberixQuoteKLineChart.MsgHandle,QFormulaMessage,Error:");
            }
        }

        /// <summary>
        /// Consumes the flag set by Modify messages received while inactive. It reloads with
        /// `false` and clears the flag, so later activations do not reload again.
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            if (needRecalcOnActived && Chart != null)
            {
                Chart.ReCalc = true;
                ReloadChart(false);
                needRecalcOnActived = false;
            }
        }

        /// <summary>
        /// Builds a label of the form "Name(p1,p2,...)" from each parameter's `Default` value. For
        /// example, MACD with defaults 12, 26, 9 gives "MACD(12,26,9)", no parameters gives
        /// "MACD()", and a null item gives an empty string.
        /// </summary>
        string GetIndicatorDisplayName(IndexItem i)
        {
            string indicatorSelectValueStr = string.Empty;

            if (null != i)
            {
                string indexParams = string.Empty;
                // A comma is appended after every parameter except the last.
                for (int paramsCount = i.Params.Count, index = 0; index < paramsCount; index++)
                {
                    indexParams += i.Params[index].Default.ToString();
                    if (index != paramsCount - 1)
                    {
                        indexParams += ",";
                    }
                }
                indicatorSelectValueStr = i.Name + "(" + indexParams + ")";
            }
            return indicatorSelectValueStr;
        }

        void DeleteSelectedIndicator(string indicatorName)
        {
            // Only the first entry with a matching name is removed, and the file is saved only
            // when something was removed.
            if (selectedIndicators != null && selectedIndicators.Exists(o => o.Name == indicatorName))
            {
                var index = selectedIndicators.FindIndex(o => o.Name == indicatorName);
                if (-1 != index)
                {
                    selectedIndicators.RemoveAt(index);
                    StockChartHelper.SaveSelectedIndicatorFile(selectedIndicators);
                }
            }

        }

        /// <summary>
        /// Main-chart formulas replace the current indicator on the main panel, other formulas
        /// known to the index go to `AddSubIndicator`, and unknown names are ignored.
        /// </summary>
        void ApplyQFormulaIndicator(string indicatorName)
        {
            // When the main indicator is hidden, or the instrument is one of the excluded kinds,
            // the main panel's controls are disabled and nothing is added.
            if (!ShowMainIndicator || IsExchangeIndex || IsCITICBondFutures || IsCCCCIFutures)
            {
                if (mainPanel != null)
                {
                    mainPanel.SetButton = false;
                    mainPanel.ShowIndicatorCombox = false;
                }
                return;
            }
            if (!StockChartProperties.UseQFormulaEngine)
            {
                return;
            }
            // `GetFormulaIndexRoot` is called before `FormulaIndexRoot` is read below.
            StockChartHelper.GetFormulaIndexRoot();
            if (formulaIndicators != null)
            {
                IndexItem indexItem = StockChartHelper.FormulaIndexRoot.Index.Items.Find(o => o.Name == indicatorName);
                if (StockChartHelper.FormulaIndexRoot.Index.Items.Exists(o => o.Name == indicatorName && o.IsMainChart))
                {
                    // `needSaveBeforeUnLoad` is set for any non-empty name.
                    if ("" != indicatorName)
                    {
                        needSaveBeforeUnLoad = true;
                    }
                    // The old main indicator is always removed from the chart. It leaves
                    // `selectedIndicators` only when a different name replaces it, so reapplying
                    // the same indicator keeps its saved entry.
                    if (currentIndicator != null)
                    {
                        Chart.RemoveSeries(currentIndicator);
                        var oldIndicatorName = currentIndicator.Name;
                        currentIndicator = null;
                        if (indicatorName != oldIndicatorName)
                        {
                            DeleteSelectedIndicator(oldIndicatorName);
                        }
                    }
                    if (mainPanel != null)
                    {
                        // The indicator uses its saved parameters when there are any; otherwise it
                        // gets freshly initialised defaults.
                        currentIndicator = Chart.AddIndicator(indicatorName, indicatorName, Chart.GetPanelByIndex(mainPanel.Index));
                        List<IndicatorParam> p = StockChartHelper.GetIndicatorParams(indicatorName);
                        if (p == null)
                        {
                            p = StockChartHelper.InitDefaultIndicatorParams(indicatorName);
                        }
                        currentIndicator.SetConfigParameters(p);
                        // `OnSelectChanged` is detached while the selection value and name are
                        // set, so any change event raised by those setters does not reach the
                        // handler.
                        mainPanel.OnSelectChanged -= IndicatorNameSelectindex_IndicatorNameSelectionChanged;
                        mainPanel.IndicatorSelectValue = indexItem;
                        mainPanel.IndicatorName = GetIndicatorDisplayName(indexItem);
                        mainPanel.SetButton = true;
                        mainPanel.ShowIndicatorCombox = true;
                        mainPanel.OnSetClick -= indicatorChartPanel_OnSetClick;
                        // Each handler is removed before it is added, so repeated applications
                        // never attach it twice.
                        mainPanel.OnSetClick += indicatorChartPanel_OnSetClick;
                        mainPanel.OnSelectChanged += IndicatorNameSelectindex_IndicatorNameSelectionChanged;
                        mainPanel.OnTitleBarDoubleClicked -= OnPanelTitleBarDoubleClicked;
                        mainPanel.OnTitleBarDoubleClicked += OnPanelTitleBarDoubleClicked;
                        // `CurrentTopIndicatorName` mirrors the indicator just added, or is empty
                        // when `AddIndicator` returned null.
                        if (currentIndicator == null)
                        {
                            CurrentTopIndicatorName = string.Empty;
                        }
                        else
                        {
                            CurrentTopIndicatorName = currentIndicator.Name;
                        }
                        Chart.Update();
                    }
                }
                else if (StockChartHelper.FormulaIndexRoot.Index.Items.Exists(o => o.Name == indicatorName))
                {
                    AddSubIndicator(indicatorName);
                }
            }
        }

        /// <summary>
        /// When the formula is shown on this chart, a Delete `QFormulaMessage` is published with
        /// this chart's group, and the removal itself happens in `MsgHandle(QFormulaMessage)`. The
        /// formula is then dropped from the stored list, the list is saved and the parameters are
        /// refreshed.
        /// </summary>
        public void MsgHandle(DeleteQFormulaMessage value, string srcHandleID = null)
        {
            if ((currentIndicator != null && currentIndicator.Name == value.FormulaName)
                || indicatorChartPanels.Exists(o => o.Panel.IndicatorName == value.FormulaName))
            {
                QFormulaMessage message = new QFormulaMessage(QFormulaMessageType.Delete, value.FormulaName);
                message.GroupName = StockChartProperties.GetMenuGroupName(this);
                UcfContext.EventAggregator.Publish<QFormulaMessage>(message);
            }
            if (formulaIndicators != null && formulaIndicators.Exists(o => o.Name == value.FormulaName))
            {
                formulaIndicators.Remove(formulaIndicators.Find(o => o.Name == value.FormulaName));
                StockChartHelper.SaveIndicatorFile(formulaIndicators);
                RefreshIndicatorParams();
            }
        }

        public void MsgHandle(ZoomLevelMessage value, string srcHandleID = null)
        {
            // The zoom level is recorded only when both the config model and the message exist.
            if (klineConfigModel != null && value != null)
                klineConfigModel.ZoomLevel = value.ZoomLevel;
        }
        /// <summary>
        /// Returns the sub panel to replace: the selected panel's entry if it has one, otherwise
        /// the first entry. When no panel is selected, the first panel also gets a selected border.
        /// The result is null when there are no sub panels.
        /// </summary>
        IndicatorChartPanel FindReplaceableIndicatorPanel(string newIndicatorName)
        {
            var selectedPanel = Chart.SelectedChartPanel;
            IndicatorChartPanel newIndicator = null;
            if (indicatorChartPanels != null && indicatorChartPanels.Count > 0)
            {

                if (selectedPanel != null)
                {
                    var temp = indicatorChartPanels.Where(o => o.Panel == selectedPanel).FirstOrDefault();
                    newIndicator = temp != null ? temp : indicatorChartPanels.First();
                }
                else
                {
                    newIndicator = indicatorChartPanels.First();
                    newIndicator.Panel.ShowSelectedBorder = true;
                }
            }
            return newIndicator;
        }

        /// <summary>
        /// Double-clicking a panel title opens modification for that panel's first indicator;
        /// panels without indicators are ignored.
        /// </summary>
        void OnPanelTitleBarDoubleClicked(object sender, EventArgs e)
        {
            ChartPanel titlePanel = sender as ChartPanel;
            if ((null == titlePanel) || (null == titlePanel.IndicatorsCollection) || (0 == titlePanel.IndicatorsCollection.Count()))
            {
                return;
            }
            selectedIndicator = titlePanel.IndicatorsCollection.FirstOrDefault();
            if (null == selectedIndicator)
            {
                return;
            }
            else
            {
                ModifyIndicator(selectedIndicator.Name);
            }
        }

        void AddSubIndicator(string indicatorName)
        {
            // No sub indicator is added until both a product code and a market code are set.
            if (string.IsNullOrEmpty(currentProdCode) || string.IsNullOrEmpty(currentMarketCode))
            {
                return;
            }
            IndexItem indexItem = StockChartHelper.FormulaIndexRoot.Index.Items.Find(o => o.Name == indicatorName);
            // When only the default panes exist, one window is added. For example, with
            // `defaultPanes` = 2 and 2 windows, the count becomes 3.
            if (defaultPanes == currentWindowNum)
            {
                currentWindowNum = currentWindowNum + 1;
                if (IndicatorButtonsPanel != null)
                {
                    IndicatorButtonsPanel.SetSelectedWindow(currentWindowNum);
                }
            }
            var temp = indicatorChartPanels.FirstOrDefault(o => o.IndicatorInfo != null && o.IndicatorInfo.Name == indicatorName);
            // A panel is replaced when the indicator is not shown yet and every free window is
            // taken. For example, `defaultPanes` = 2, `currentWindowNum` = 4 and two sub panels
            // gives 2 >= 2, so an existing panel is replaced.
            if (temp == null && indicatorChartPanels.Count >= currentWindowNum - defaultPanes)
            {
                var newIndicator = FindReplaceableIndicatorPanel(indicatorName);
                if (newIndicator != null)
                {
                    // The replaced indicator's alias is passed as the title of the one being
                    // swapped out.
                    var title = newIndicator.IndicatorInfo.Alias;
                    ExchangeChartIndicator(title, indicatorName, newIndicator.Panel);
                    newIndicator.Panel.SetCmbSelectdIndicator(indicatorName);
                    SelectIndicatorPanel(newIndicator);
                }
            }
            else
            {
                // This branch also runs when the indicator already has a panel, not only when a
                // free window remains.
                IndicatorChartPanel newIndicator = GetIndicatorPanel(indicatorName);
                if (newIndicator != null)
                {
                    newIndicator.Panel.IndicatorSelectValue = indexItem;
                    newIndicator.Panel.IndicatorName = GetIndicatorDisplayName(indexItem);

                    Indicator indicator = Chart.AddIndicator(indicatorName, indicatorName, newIndicator.Panel);
                    if (null == indicator)
                    {
                        return;
                    }
                    List<IndicatorParam> p = StockChartHelper.GetIndicatorParams(indicatorName);
                    if (p == null)
                    {
                        p = StockChartHelper.InitDefaultIndicatorParams(indicatorName);
                    }
                    indicator.SetConfigParameters(p);
                    // A panel without an indicator is registered and subscribed once, while an
                    // existing panel only has its indicator swapped, so the handler is not
                    // attached twice.
                    if (null == newIndicator.IndicatorInfo)
                    {
                        newIndicator.IndicatorInfo = indicator;
                        indicatorChartPanels.Add(newIndicator);
                        newIndicator.Panel.OnSelectChanged += IndicatorNameSelectindex_IndicatorNameSelectionChanged;
                    }
                    else
                    {
                        newIndicator.IndicatorInfo = indicator;
                    }
                    // VOL takes its up and down colours from the system text brushes.
                    if ("VOL" == indicatorName)
                    {
                        indicator.DownColor = SystemCommomStyle.TextDownBrush.Color;
                        indicator.UpColor = SystemCommomStyle.TextUpBrush.Color;
                    }
                    // The new panel becomes selected when no panel is selected or the selected one
                    // has `IndicatorLocation` 0.
                    if ((null == Chart.SelectedChartPanel) || (0 == Chart.SelectedChartPanel.IndicatorLocation))
                    {
                        SelectIndicatorPanel(newIndicator);
                    }
                }
            }
            // Both branches end here, but the early return when `AddIndicator` yields null skips
            // this update.
            Chart.Update();

        }

        #endregion
        #endregion

        #region IMenu
        /// <summary>
        /// Skips null messages, messages without a source id, and messages this instance published
        /// itself (same hash code). The new value is read from the menu manager rather than from
        /// the message.
        /// </summary>
        public void MsgHandle(MenuChangeMessage value, string srcHandleID = null)
        {
            if (null != value && null != srcHandleID)
            {
                if (this.GetHashCode().ToString() != srcHandleID)
                {
                    if (null != Chart)
                    {
                        var v = UserContext.MenuManager.GetMenuItemValue(StockChartProperties.GetMenuGroupName(this), value.MenuItemType);
                        if (v != null)
                        {
                            // The gap, restoration, series-type and volume-indicator branches
                            // apply whatever the group; the branches further down require a
                            // matching group name.
                            if (value.MenuItemType == MenuItemType.KlineGapType && StockChartProperties.GetShowGapTypeMenu(this))
                            {
                                var gapType = (KlineGapType)v;

                                // Hidden turns gaps off, while One to Five set `MaxGaps` to 1 to 5
                                // and show gaps. Any other value leaves the chart unchanged, but
                                // it is still stored.
                                switch (gapType)
                                {
                                    case KlineGapType.Hidden:
                                        Chart.ShowGap = false;
                                        break;
                                    case KlineGapType.One:
                                        Chart.MaxGaps = 1;
                                        Chart.ShowGap = true;
                                        break;
                                    case KlineGapType.Two:
                                        Chart.MaxGaps = 2;
                                        Chart.ShowGap = true;
                                        break;
                                    case KlineGapType.Three:
                                        Chart.MaxGaps = 3;
                                        Chart.ShowGap = true;
                                        break;
                                    case KlineGapType.Four:
                                        Chart.MaxGaps = 4;
                                        Chart.ShowGap = true;
                                        break;
                                    case KlineGapType.Five:
                                        Chart.MaxGaps = 5;
                                        Chart.ShowGap = true;
                                        break;
                                    default:
                                        break;
                                }
                                StockChartProperties.SetKlineGapType(this, gapType);
                            }
                            else if (value.MenuItemType == MenuItemType.RightRecoveryMode && StockChartProperties.GetEnableRestorationOfPowerMenu(this))
                            {
                                // The restoration mode is stored before the full reload, so the
                                // reload picks up the new mode.
                                var recoveryMdoe = (RightRecoveryMode)v;
                                StockChartProperties.SetRightRecoveryMode(this, recoveryMdoe);
                                ReloadChart(true);
                            }
                            else if (value.MenuItemType == MenuItemType.KlineSeriesType && StockChartProperties.GetShowSeriesTypeMenu(this))
                            {
                                // The series type is stored even when it matches no case; in that
                                // case the drawing style is left unchanged.
                                var st = (KlineSeriesType)v;
                                StockChartProperties.SetKlineSeriesType(this, st);
                                switch (st)
                                {
                                    case KlineSeriesType.Candle:
                                        UpdateKlineStyle(SeriesTypeEnum.Candle);
                                        break;
                                    case KlineSeriesType.Line:
                                        UpdateKlineStyle(SeriesTypeEnum.Line);
                                        break;
                                    case KlineSeriesType.StockBar:
                                        UpdateKlineStyle(SeriesTypeEnum.StockBar);
                                        break;
                                    case KlineSeriesType.Tower:
                                        UpdateKlineStyle(SeriesTypeEnum.Tower);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else if (value.MenuItemType == MenuItemType.VolIndicator)
                            {
                                // Indicators outside `VolIndicators` are ignored.
                                // `AddVolIndicator` is queued at ApplicationIdle priority, so it
                                // runs after the dispatcher's pending higher-priority work.
                                var indicator = (VolIndicator)v;
                                if (!VolIndicators.Contains(indicator))
                                {
                                    return;
                                }
                                volIndicator = indicator;
                                volIndicatorSelector.VolIndicator = volIndicator;
                                Dispatcher.BeginInvoke(new Action(() => AddVolIndicator()), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                            }
                            else if (StockChartProperties.GetMenuGroupName(this) == value.GroupName)
                            {
                                if (value.MenuItemType == MenuItemType.ReverseYCoordinate && StockChartProperties.GetShowReverseYCoordinateMenu(this))
                                {
                                    try
                                    {
                                        // The cast and the panel access sit inside the try, so a
                                        // value that is not a bool is logged instead of thrown.
                                        bool reverse = (bool)v;
                                        var panel = Chart.GetPanelByIndex(0);
                                        if (panel != null)
                                        {
                                            panel.ReverseYCoordinate = reverse;
                                            StockChartProperties.SetReverseYCoordinate(this, reverse);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        QuoteLogger.Logger.LogException(ex, "QuaberixQuoteKLineChart.MsgHandle,MenuChangeMessage,Error:");
                                    }

                                }
                                else if (value.MenuItemType == MenuItemType.KlineChartType && StockChartProperties.GetShowKlineChartType(this))
                                {
                                    // The chart type changes only when the market category type is
                                    // non-empty; the type is then stored, applied and the chart
                                    // reloaded.
                                    if (MarketCategoryType.Type != "")
                                    {
                                        var chartType = (StockChartType)v;
                                        StockChartProperties.SetKlineChartType(this, chartType);
                                        ChartType = chartType;
                                        UpdateChartType(chartType);
                                        ReloadChart(true);
                                    }
                                }
                                else if (value.MenuItemType == MenuItemType.MainIndicator && StockChartProperties.GetShowMainIndicatorMenu(this))
                                {
                                    var curName = (string)v;
                                    // Only an active chart whose main indicator differs from the
                                    // new name switches indicators.
                                    if (CurrentIndicatorName != curName && IsActived)
                                    {
                                        AddMainIndicator(curName);
                                    }
                                }
                                else if (value.MenuItemType == MenuItemType.CombineWindowMenu && StockChartProperties.GetShowCombineWindowMenu(this))
                                {
                                    // `ShowWindow` runs before `AllWindowNum` takes the new count.
                                    var allWindowNum = (int)v;
                                    ShowWindow(allWindowNum);
                                    AllWindowNum = allWindowNum;
                                }
                                else if (value.MenuItemType == MenuItemType.ShowMainIndicator
                                    && StockChartProperties.GetShowMainIndicatorMenu(this))
                                {
                                    bool b;
                                    // Parsing the value's string form accepts both a boxed bool
                                    // and its text; an unparsable value leaves `ShowMainIndicator`
                                    // unchanged.
                                    if (bool.TryParse(v.ToString(), out b))
                                    {
                                        ShowMainIndicator = b;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The persisted state holds only the Y-axis reversal flag and the restoration mode.
        /// </summary>
        public IPersist GetPersist()
        {
            return new QuoteKlineChartPersist()
            {
                ReverseYCoordinate = StockChartProperties.GetReverseYCoordinate(this),
                RightRecoveryMode = StockChartProperties.GetRightRecoveryMode(this)
            };
        }

        #region VolIndicator
        void OnVolIndicatorSelectionChanged(object sender, RoutedEventArgs e)
        {
            // Returns when the selector shows None, when it already equals the current indicator,
            // or when the current indicator is not in `VolIndicators`.
            if ((VolIndicator.None == volIndicatorSelector.VolIndicator) ||
                (volIndicatorSelector.VolIndicator == volIndicator) ||
                (!VolIndicators.Contains(volIndicator)))
            {
                return;
            }
            volIndicator = volIndicatorSelector.VolIndicator;
            AddVolIndicator(true);
            SaveMenuItemVolIndicator();
        }

        /// <summary>
        /// The value is stored in the menu manager and then announced with this instance's hash
        /// code as the source, so this chart's own `MsgHandle` skips it. Other charts read the
        /// stored value when they receive it.
        /// </summary>
        void SaveMenuItemVolIndicator()
        {
            UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(this), MenuItemType.VolIndicator, volIndicator);
            var menuChangeMsg = new MenuChangeMessage() { MenuItemType = MenuItemType.VolIndicator };
            menuChangeMsg.GroupName = StockChartProperties.GetMenuGroupName(this);

            UcfContext.EventAggregator.Publish<MenuChangeMessage>(menuChangeMsg, false, this.GetHashCode().ToString());
        }
        #endregion
    }
}
