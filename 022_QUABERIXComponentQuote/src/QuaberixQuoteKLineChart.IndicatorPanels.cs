/*
 * Handles the indicator side of the K-line chart control. It maps a quote timestamp onto a slot of
 * the trading-time list, sizes the main panel and the indicator sub-panels, and reacts to the
 * indicator buttons, each panel's indicator combo, and the panel set, close and title-bar actions.
 * Shared fields link these paths: indicatorChartPanels holds the sub-panel wrappers,
 * selectedIndicators the button models, and selectedIndicator the indicator the parameter dialog
 * edits. Editing and deleting publish a QFormulaMessage through the event aggregator and leave the
 * redraw to its subscribers.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Information;
using QUABERIX.Adapter.Quote;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Common.Config;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using LiveCharts;
using LiveCharts.Wpf;
using ModulusFE;
using ModulusFE.Indicators;
using NPOI.HSSF.Util;
using NPOI.SS.Formula.Functions;
using NPOI.SS.Formula.PTG;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using DateTime = System.DateTime;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 标准K线图
    /// </summary>
    public partial class QuaberixQuoteKLineChart : ComponentBase, IHandle<ThemeChangedMessage>, IHandle<QFormulaMessage>, IHandle<MenuChangeMessage>, IHandle<DeleteQFormulaMessage>,IHandle<ZoomLevelMessage>,ISupportPersist, IDisposable, ITradeMarkerDisplayChart
    {
        #region KLine相关

        /// <summary>
        /// 计算实际时间点
        /// </summary>
        private DateTime CalculateRealTime(Tuple<List<TimeSpan>, bool, int> data, DateTime time, StockChartType lineType, TradeStatus tradeStatus)
        {
            // Item1 is the list of trading-time slots, Item2 says whether the session has a night
            // part, and Item3 (pre) is a split index into that list. Day and longer types return
            // only the date. Minute types round the time of day up, then look for the slot the bar
            // belongs to. When no slot can be chosen, the method returns the unmodified input
            // time, not the rounded one.
            TimeSpan ts = new TimeSpan(time.Hour, time.Minute, time.Second);
            switch (lineType)
            {
                case StockChartType.SingleDay:
                case StockChartType.MultiDay:
                case StockChartType.Day:
                case StockChartType.Week:
                case StockChartType.Month:
                case StockChartType.Year:
                case StockChartType.Tick:
                case StockChartType.Day2:
                case StockChartType.Day3:
                case StockChartType.Day4:
                case StockChartType.Day5:
                case StockChartType.Day6:
                case StockChartType.Day7:
                case StockChartType.Day8:
                case StockChartType.Day9:
                case StockChartType.Day10:
                    return time.Date;
                // Every minute type uses the same step. Subtracting (seconds − 60) seconds clears
                // the seconds and adds one minute, so 09:31:15 becomes 09:32:00, and an exact
                // 09:31:00 also becomes 09:32:00.
                case StockChartType.Minute1:
                    ts -= new TimeSpan(0, 0, ts.Seconds - 60);
                    break;
                case StockChartType.Minute3:
                    ts -= new TimeSpan(0, 0, ts.Seconds - 60);
                    break;
                case StockChartType.Minute5:
                    ts -= new TimeSpan(0, 0, ts.Seconds - 60);
                    break;
                case StockChartType.Minute10:
                    ts -= new TimeSpan(0, 0, ts.Seconds - 60);
                    break;
                case StockChartType.Minute15:
                    ts -= new TimeSpan(0, 0, ts.Seconds - 60);
                    break;
                case StockChartType.Minute30:
                    ts -= new TimeSpan(0, 0, ts.Seconds - 60);
                    break;
                case StockChartType.Minute60:
                    ts -= new TimeSpan(0, 0, ts.Seconds - 60);
                    break;
                case StockChartType.Minute120:
                    ts -= new TimeSpan(0, 0, ts.Seconds - 60);
                    break;
                case StockChartType.Minute240:
                    ts -= new TimeSpan(0, 0, ts.Seconds - 60);
                    break;
                default:
                    // Any chart type not listed above, including new enum members, ends here with
                    // an exception instead of a time.
                    throw new NotSupportedException(string.Format("{0}类型的线图不支持", lineType));
            }

            // With no slot list there is nothing to match against, so the raw time goes back
            // unrounded.
            if (data == null || data.Item1.Count == 0)
                return time;

            // A rounded time that is itself a slot, or the marker value -100 in Item3, skips the
            // search entirely.
            if (data.Item1.Contains(ts))
            {
                return time.Date.Add(ts);
            }
            else if (data.Item3 == -100)
            {
                return time.Date.Add(ts);
            }

            // With a night session the slots split at pre: a time after 18:00 searches indices
            // 0..pre, and any other time searches pre+1 to the end. Statuses not handled below
            // leave newIndex at -1.
            int pre = data.Item3;
            bool isContainsNight = data.Item2;
            int newIndex = -1;
            if (tradeStatus == TradeStatus.EndTrade)
            {
                if (isContainsNight)
                {
                    if (ts > TimeSpan.FromHours(18))
                    {
                        // FindLastIndex(pre, pre + 1, …) scans backwards from index pre down to
                        // index 0, looking for the 11:30 slot.
                        newIndex = data.Item1.FindLastIndex(pre, pre + 1, t => t == new TimeSpan(11, 30, 00));
                    }
                    else
                    {
                        // The count Count − pre − 1, taken backwards from the last index, covers
                        // exactly indices pre+1..Count−1. It takes the last slot not later than
                        // ts.
                        newIndex = data.Item1.FindLastIndex(data.Item1.Count - 1, data.Item1.Count - pre - 1, t => t <= ts);
                    }
                }
                else
                {
                    // After the close, a time between slots snaps back to the previous slot.
                    // Example: slots …11:30, 13:01… and a rounded 12:10 give 11:30.
                    newIndex = data.Item1.FindLastIndex(t => t <= ts);
                }
            }
            else if (tradeStatus == TradeStatus.Trade || tradeStatus == TradeStatus.Suspend) //交易中和停牌
            {
                if (isContainsNight)
                {
                    if (ts > TimeSpan.FromHours(18))
                    {
                        // This branch yields index 0, or the slot right after 12:00 within 0..pre.
                        // If 12:00 is absent, the search gives -1 and the + 1 also gives index 0.
                        if (pre == -1) //晚上未开盘
                            newIndex = 0;
                        else
                            newIndex = data.Item1.FindLastIndex(pre, pre + 1, t => t == new TimeSpan(12, 00, 00)) + 1;
                    }
                    else
                    {
                        // Takes the first slot after ts, searching only from pre+1 to the end.
                        newIndex = data.Item1.FindIndex(pre + 1, data.Item1.Count - pre - 1, t => t > ts);
                    }
                }
                else
                {
                    // During trading, a time between slots moves forward to the next slot.
                    // Example: slots 09:31…11:30, 13:01…15:00 and a rounded 11:45 give 13:01. A
                    // time after 15:00 finds nothing and returns the raw time.
                    newIndex = data.Item1.FindIndex(t => t > ts);
                }
            }
            else if (tradeStatus == TradeStatus.Break || tradeStatus == TradeStatus.NoTrade) //交易次/非交易日
            {
                // On a break or a non-trading day, every bar maps to the last slot of the session.
                newIndex = data.Item1.Count - 1;
            }

            if (newIndex == -1)
            {
                return time;
            }
            else
            {
                // A slot past pre, reached from an evening time, belongs to the next calendar day.
                // Example: Trade status, pre -1 and ts 21:05 give index 0, so the result is
                // tomorrow at slot 0.
                if (isContainsNight && newIndex > pre && ts > TimeSpan.FromHours(18))
                {
                    return time.Date.Add(data.Item1[newIndex]).AddDays(1);
                }
                else
                {
                    return time.Date.Add(data.Item1[newIndex]);
                }
            }
        }

        /// <summary>
        /// Only a right press records anything. The first indicator of the focused panel supplies
        /// the name and the panel index. With no current panel or no indicator, the name is null
        /// and the location is 0.
        /// </summary>
        private void Chart_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.RightButton == MouseButtonState.Pressed)
            {
                Chart.Focus();
                Indicator currentIndicator = Chart.CurrentPanel?.IndicatorsCollection?.FirstOrDefault();
                currentIndicatorCode = currentIndicator?.IndicatorRawName;
                selectedIndicatorIndex = currentIndicator == null ? 0 : currentIndicator.Panel.Index;
                CurrentIndicatorName = currentIndicatorCode;
                CurrentPanelLocation = selectedIndicatorIndex;
            }
        }

        void QuaberixQuoteKLineChart_Loaded(object sender, EventArgs e)
        {
            // The designer gets no styling and no trade-time work.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;
            // IsChartLoaded keeps styling and the trade-time setup to the first Loaded, even if
            // the control is unloaded and loaded again.
            if (!IsChartLoaded)
            {
                IsChartLoaded = true;
                StockChartHelper.SetStyle(Chart, this);
                StockChartHelper.SetBackground(Chart, this.Background);
                // SetTradeTimeInfo runs on a worker task, and only when K-line data is already
                // present.
                if (kLineInfos != null && kLineInfos.Count > 0)
                    Task.Factory.StartNew(SetTradeTimeInfo);
            }
            // Raised on every Loaded, not only the first.
            if (ChartInitComplete != null)
                ChartInitComplete(this, EventArgs.Empty);
        }
        
        #region IInsertableChart Members

        /// <summary>
        /// Splits the usable height by currentWindowNum, which counts the main panel plus
        /// sub-panels. Panel 0 is the main chart and takes whatever the sub-panels leave. A count
        /// of 0 or less sets nothing.
        /// </summary>
        private void ResetPanelHeight()
        {
            // 20 px of the chart height are kept out of the split. Example: ActualHeight 520 gives
            // 500 to share.
            double chartHeight = Chart.ActualHeight - 20;
            if (1 == currentWindowNum)
            {
                Chart.SetAllPanelHeight(0, chartHeight);
            }
            else if (2 == currentWindowNum)
            {
                // On a short chart (under 200 px) the single sub-panel gets 40% instead of 20%, so
                // it stays readable. With 500 px the split is 400/100.
                if (chartHeight < 200)
                {
                    Chart.SetAllPanelHeight(0, chartHeight * 0.6);
                    Chart.SetAllPanelHeight(1, chartHeight * 0.4);
                }
                else
                {
                    Chart.SetAllPanelHeight(0, chartHeight * 0.8);
                    Chart.SetAllPanelHeight(1, chartHeight * 0.2);
                }
            }
            else if (3 == currentWindowNum)
            {
                Chart.SetAllPanelHeight(0, chartHeight * 0.6);
                Chart.SetAllPanelHeight(1, chartHeight * 0.2);
                Chart.SetAllPanelHeight(2, chartHeight * 0.2);
            }
            else if (4 <= currentWindowNum && currentWindowNum < 7) 
            {
                // From four to six panels, each sub-panel gets 15%. Example: 5 panels of 500 px
                // give main 500 − 0.15·500·4 = 200 and 75 px per sub-panel.
                Chart.SetAllPanelHeight(0, chartHeight - 0.15 * chartHeight * (currentWindowNum - 1));
                for (int i = 1; i <= currentWindowNum - 1; i++)
                {
                    Chart.SetAllPanelHeight(i, chartHeight * 0.15);
                }
            }
            else if (7 <= currentWindowNum) 
            {
                // From seven panels up, each sub-panel gets 10%. Example: 10 panels of 500 px give
                // main 500 − 0.1·500·9 = 50.
                Chart.SetAllPanelHeight(0, chartHeight - 0.10 * chartHeight * (currentWindowNum - 1));
                for (int i = 1; i <= currentWindowNum - 1 ; i++)
                {
                    Chart.SetAllPanelHeight(i, chartHeight * 0.10);
                }
            }
        }

        /// <summary>
        /// 获取一个可显示副图，优先取有空位的图，无空位的情况，取第一个
        /// </summary>
        private IndicatorChartPanel GetIndicatorPanel(string indicatorName)
        {
            // Called before the chart template exists, this returns null, so callers must handle a
            // null panel.
            if (Chart == null)
            {
                return null;
            }

            // The main panel (Index 0) is never reused. A sub-panel qualifies if it already shows
            // this indicator or has no indicator collection.
            var indicatorPanel = indicatorChartPanels.FirstOrDefault(t => t.Panel.Index != 0 && (t.Panel.IndicatorName == indicatorName || t.Panel.IndicatorsCollection == null));
            if (indicatorPanel == null)
            {
                // With no reusable panel, a new one is added below and wired to the same set,
                // close and title double-click handlers as the others. The returned wrapper is not
                // added to indicatorChartPanels here and has no IndicatorInfo yet.
                var newIndicatorPanel = Chart.AddChartPanel(ChartPanel.PositionType.Below);
                StockChartHelper.SetStyle(newIndicatorPanel, this);
                newIndicatorPanel.SetButton = true;
                newIndicatorPanel.ShowIndicatorCombox = true;
                newIndicatorPanel.CloseBox = true;
                newIndicatorPanel.IndicatorLocation = 1;
                newIndicatorPanel.OnCloseClick += indicatorChartPanel_OnRemoveClick;
                newIndicatorPanel.OnSetClick += indicatorChartPanel_OnSetClick;
                newIndicatorPanel.OnTitleBarDoubleClicked += NewIndicatorPanelOnTitleBarDoubleClicked;
                newIndicatorPanel.IncludeLineStudiesInSeriesMinMax = true;
                return new IndicatorChartPanel() { Panel = newIndicatorPanel };
            }
            else
            {
                // A reused panel is restyled so it picks up the current theme, and its close box
                // is turned back on.
                StockChartHelper.SetStyle(indicatorPanel.Panel, this);
                indicatorPanel.Panel.CloseBox = true;
                return indicatorPanel;
            }
        }

        /// <summary>
        /// 修改指标
        /// </summary>
        /// <param name="indicatorName"></param>
        void ModifyIndicator(string indicatorName)
        {
            // The dialog is owned by the hosting window and opened modally, so this call blocks
            // until it closes.
            Window owner = Window.GetWindow(this);
            ModifyDisplayWindow modify = new ModifyDisplayWindow(StockChartHelper.QFormulaEngine, indicatorName, true) { Owner = owner };
            // modifyWindow_ReDraw applies the changed parameters to whatever selectedIndicator
            // holds, so callers set that field before opening the dialog.
            modify.IndicatorParamChanged += new IndicatorParamHandler(modifyWindow_ReDraw);
            modify.ShowDialog();
        }

        private void NewIndicatorPanelOnTitleBarDoubleClicked(object s, EventArgs args)
        {
            var panel = s as ChartPanel;
            // Panels without an indicator, and a panel titled "常规指标", ignore the double click.
            if (panel == null || panel.IndicatorsCollection == null || panel.IndicatorsCollection.Count() == 0 || panel.IndicatorName == "常规指标")
                return;

            ModifyIndicator(panel);
        }

        /// <summary>
        /// 修改指标
        /// </summary>
        /// <param name="panel">图标</param>
        internal void ModifyIndicator(ChartPanel panel)
        {
            // The first indicator of the panel becomes selectedIndicator, which the dialog
            // callback later updates. The caller must pass a panel with a non-null indicator
            // collection.
            selectedIndicator = panel.IndicatorsCollection.FirstOrDefault();
            if (selectedIndicator == null) return;
            ModifyIndicator(selectedIndicator.Name);
        }

        private void modifyWindow_ReDraw(string name, List<IndicatorParam> paras)
        {
            // The new parameters go onto the indicator object first. The published message then
            // lets subscribers, this control among them, redraw the K-line display.
            if (selectedIndicator != null)
            {
                selectedIndicator.SetConfigParameters(paras);
            }

            var info = new QFormulaMessage(QFormulaMessageType.ModifyKlineDisplay);
            UcfContext.EventAggregator.Publish(info, false, null, new string[0]);
        }

        private void IndicatorNameSelectindex_IndicatorNameSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var chartPanel = sender as ChartPanel;
            // This runs only for a real panel with an indicator collection and a newly added combo
            // item.
            if (chartPanel == null || chartPanel.IndicatorsCollection == null || e.AddedItems.Count <= 0)
                return;
            var panelIndicatorName = chartPanel.IndicatorsCollection.FirstOrDefault()?.Name;
            var newIndicatorName = chartPanel.IndicatorSelectValue.Name;
            
            //如果是当前指标且panel中已经有指标，则不进行切换;
            //如果切换的指标在副图中已存在，不进行切换
            if (panelIndicatorName == newIndicatorName || indicatorChartPanels.Exists(t => t.IndicatorInfo.Alias == newIndicatorName))
            {
                // No series is swapped here. The combo value and panel title are only set again
                // from the catalogue entry for the new name.
                var index = StockChartHelper.FormulaIndexRoot.Index.Items.Find(t => t.Name == newIndicatorName);
                if (index != null)
                {
                    chartPanel.IndicatorSelectValue = index;
                    chartPanel.IndicatorName = GetIndicatorName(index);
                }
                return;
            }

            // Because && binds tighter than ||, this reads: the panel is empty, or it is at
            // location 0 and the new name is a catalogue indicator. That case drops the old button
            // model and hands over to ExchangeIndicator. Every other case swaps the series inside
            // this panel.
            if (panelIndicatorName == null || chartPanel.IndicatorLocation == 0 && StockChartHelper.FormulaIndexRoot.Index.Items.Exists(t => t.Name == newIndicatorName))
            {
                if (!string.IsNullOrEmpty(panelIndicatorName))
                {
                    int oldIndexModel = selectedIndicators.FindIndex(t => t.IndicatorsName == panelIndicatorName);
                    if (-1 != oldIndexModel)
                    {
                        selectedIndicators.RemoveAt(oldIndexModel);
                    }
                }
                ExchangeIndicator(newIndicatorName);
            }
            else
            {
                ExchangeChartIndicator(panelIndicatorName, newIndicatorName, chartPanel);
                ChangeIndicatorButtonSelectedStatus(chartPanel, newIndicatorName);
            }
            // Parameter display is refreshed after either path.
            RefreshIndicatorParams();
        }

        /// <summary>
        /// 切换副图的指标，主图的指标为非常规指标
        /// </summary>
        /// <param name="oldIndicatorName"></param>
        /// <param name="newIndicatorName"></param>
        /// <param name="chartPanel"></param>
        private void ExchangeChartIndicator(string oldIndicatorName, string newIndicatorName, ChartPanel chartPanel)
        {
            // The formula catalogue is reloaded before the lookup, so the old name is checked
            // against current entries. If the old name is missing from it, nothing is swapped.
            StockChartHelper.GetFormulaIndexRoot();
            var index = StockChartHelper.FormulaIndexRoot.Index.Items.FirstOrDefault(t => t.Name == oldIndicatorName);
            if (index != null)
            {
                // The wrapper is matched by its panel title against the old indicator name.
                // Without a match the method stops before adding anything.
                var oldIndicatorPanelInfo = indicatorChartPanels.FirstOrDefault(t => t.Panel.IndicatorName == oldIndicatorName);
                if (oldIndicatorPanelInfo == null)
                    return;
                // The new indicator is added to the panel that raised the change, and the old
                // series is removed afterwards.
                var newIndicator = Chart.AddIndicator(newIndicatorName, newIndicatorName, chartPanel);
                // Saved parameters take priority. A name with none saved gets the defaults.
                var paras = StockChartHelper.GetIndicatorParams(newIndicatorName);
                if (paras == null)
                    paras = StockChartHelper.InitDefaultIndicatorParams(newIndicatorName);
                newIndicator.SetConfigParameters(paras);
                oldIndicatorPanelInfo.Panel.IndicatorName = GetIndicatorName(StockChartHelper.FormulaIndexRoot.Index.Items.FirstOrDefault(t => t.Name == newIndicatorName));
                Chart.RemoveSeries(oldIndicatorPanelInfo.IndicatorInfo);
                // The old model is found by the old indicator's name. The new model goes in at the
                // same position, which keeps the button order.
                int oldIndexModel = selectedIndicators.FindIndex(t => t.IndicatorsName == oldIndicatorName);
                if (-1 != oldIndexModel)
                {
                    selectedIndicators.RemoveAt(oldIndexModel);
                    selectedIndicators.Insert(oldIndexModel, new IndicatorModel(newIndicatorName, string.Empty, false));
                }
                // The wrapper now points at the new indicator, so later removal and selection
                // logic act on it instead of the removed series.
                oldIndicatorPanelInfo.IndicatorInfo = newIndicator;
                chartPanel.SetButton = true;
                // VOL takes its up and down bar colours from the system text brushes, so it
                // matches the price colouring.
                if (newIndicatorName == "VOL")
                {
                    newIndicator.DownColor = Core.SystemCommomStyle.TextDownBrush.Color;
                    newIndicator.UpColor = Core.SystemCommomStyle.TextUpBrush.Color;
                }
                // One chart update after all the changes redraws the swapped panel.
                Chart.Update();
            }
        }

        private void indicatorChartPanel_OnSetClick(object sender, EventArgs e)
        {
            ChartPanel chartPanel = sender as ChartPanel;
            if (chartPanel == null || chartPanel.IndicatorsCollection == null)
                return;
            // selectedIndicator is set here because the dialog callback applies parameters to it.
            selectedIndicator = chartPanel.IndicatorsCollection.FirstOrDefault();
            if (selectedIndicator == null)
                return;
            // The combo is synced to the catalogue entry before the modal dialog opens. The usage
            // record below is written only after the dialog closes.
            chartPanel.IndicatorSelectValue = StockChartHelper.FormulaIndexRoot.Index.Items.Find(t => t.Name == selectedIndicator.Name);
            ModifyIndicator(selectedIndicator.Name);

            // 统计信息 - 修改
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, BehaviorOperationEnum.QuoteChart, 
                new KeyValuePair<string, object>("ModuleName", "常规指标"),
                new KeyValuePair<string, object>("ModuleItemName", "修改" + selectedIndicator.Name + "指标"),
                new KeyValuePair<string, object>("登录方式", currentProdCode + "用户" + currentMarketCode),
                new KeyValuePair<string, object>("登录来源", qCodeText ?? ""));
        }

        private void indicatorChartPanel_OnRemoveClick(object sender, EventArgs e)
        {
            ChartPanel chartPanel = sender as ChartPanel;
            if (chartPanel == null || chartPanel.IndicatorsCollection == null)
                return;
            // The name comes from the first indicator. If there is none, it comes from the first
            // series alias. It may still be null, and the delete message is published anyway.
            string indicatorName = chartPanel.IndicatorsCollection.FirstOrDefault()?.Name;
            if (indicatorName == null)
            {
                indicatorName = chartPanel.SeriesCollection.FirstOrDefault()?.Alias;
            }

            // The panel is not removed here. The Delete message, tagged with this chart's menu
            // group, is handled by subscribers to the event aggregator.
            QFormulaMessage qFormulaMessage = new QFormulaMessage(QFormulaMessageType.Delete, indicatorName);
            qFormulaMessage.GroupName = StockChartProperties.GetMenuGroupName(this);

            // 统计信息 - 删除
            UcfContext.EventAggregator.Publish(qFormulaMessage, false, null, new string[0]);
            // The usage entry follows the same key layout as the set and select records: module,
            // action plus indicator name, product/market login text and the qCodeText source.
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, BehaviorOperationEnum.QuoteChart,
                new KeyValuePair<string, object>("ModuleName", "常规指标"),
                new KeyValuePair<string, object>("ModuleItemName", "删除" + indicatorName + "指标"),
                new KeyValuePair<string, object>("登录方式", currentProdCode + "用户" + currentMarketCode),
                new KeyValuePair<string, object>("登录来源", qCodeText ?? ""));
        }

        /// <summary>
        /// 将指标图去除
        /// </summary>
        void RemoveIndicatorChartIfNeed()
        {
            // Whenever any sub-panel is registered, the first one in indicatorChartPanels is
            // removed.
            if (indicatorChartPanels != null && indicatorChartPanels.Count > 0)
            {
                IndicatorChartPanel item = indicatorChartPanels.First();
                // The series leaves the chart first. Then its button is deselected with the false
                // flag, and the wrapper is dropped from the list.
                Chart.RemoveSeries(item.IndicatorInfo);

                IndicatorButtonsPanel.DelSelectedIndicators(item.IndicatorInfo.Alias, false);
                indicatorChartPanels.Remove(item);
                // StartTimer receives the alias of the removed indicator. It is read from the
                // detached wrapper, which still holds it.
                StartTimer(item.IndicatorInfo.Alias);
            }
        }
        #endregion
        #endregion

        #region private function
        #region  business

        /// <summary>
        /// The custom accessors store handlers in a private delegate.
        /// IndicatorButtonsPanel_Selected raises it only when it actually adds an indicator.
        /// </summary>
        public event SelectionChangedEventHandler IndicatorSelectionChanged
        {
            add { indicatorSelectionChangedHandler += value; }
            remove { indicatorSelectionChangedHandler -= value; }
        }

        private void IndicatorButtonsPanel_Selected(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 0)
                return;
            // Only the first added item is used, and it must be a string indicator name.
            string item = e.AddedItems[0] as string;
            if (item == null) return;
            // An indicator already shown in a sub-panel is not added again. All borders are
            // cleared, and the matching panel is highlighted unless it is the main panel.
            if (indicatorChartPanels != null && indicatorChartPanels.FirstOrDefault(t => t.Panel.IndicatorName == item) != null)
            {
                foreach (var panel in indicatorChartPanels)
                {
                    panel.Panel.ShowSelectedBorder = false;
                }
                var indicator = indicatorChartPanels.FirstOrDefault(t => t.Panel.IndicatorName == item);
                if (indicator != null && indicator.Panel.Index != 0)
                {
                    indicator.Panel.ShowSelectedBorder = true;
                }
                return;
            }
            // Selecting the indicator already on the main chart does nothing.
            if (currentIndicator != null && currentIndicator.Name == item)
            {
                return;
            }
            // If fewer windows exist than defaultPanes, the layout is expanded first and the
            // button is marked selected.
            if (currentWindowNum < defaultPanes)
            {
                SetModelByIndicatorAdd(defaultPanes);
                IndicatorButtonsPanel.SetIndicatorSelectedStaus(item);
            }
            // MA and SAR·FM are overlays drawn on the main chart. Every other name is computed
            // into a sub-panel, and then parameters and panel heights are refreshed.
            if (item == "MA" || item == "SAR·FM")
            {
                IndicatorN_FM_SAR_MA(item);
            }
            else
            {
                StartComputalInd(item);
                RefreshIndicatorParams();
                ResetPanelHeight();
            }

            // Subscribers are notified after the chart has been changed.
            indicatorSelectionChangedHandler?.Invoke(sender, e);

            // 统计信息 - 修改
            QuaberixContext.BehaviorAnalysisManager.ReocrdBehaviorInfosByDependencyObjectOnMoudleName(this, BehaviorOperationEnum.QuoteChart,
                new KeyValuePair<string, object>("ModuleName", "常规指标"),
                new KeyValuePair<string, object>("ModuleItemName", "选择" + item + "指标"),
                new KeyValuePair<string, object>("登录方式", currentProdCode + "用户" + currentMarketCode),
                new KeyValuePair<string, object>("登录来源", qCodeText ?? ""));
        }

        private void IndicatorN_FM_SAR_MA(string item)
        {
            // Overlays are skipped when the main indicator is hidden and for the instrument kinds
            // flagged below.
            if (!ShowMainIndicator)
                return;
            if (IsExchangeIndex || IsCITICBondFutures || IsNEEQConvertibleBond || IsCCCCIFutures)
                return;

            // MA clears the three preview indicators but keeps currentIndicator, then adds the
            // MA/SAR and N overlays.
            if (item == "MA")
            {
                //去除特殊指标
                if (previewMainIndicator != null)
                {
                    Chart.RemoveSeries(previewMainIndicator);
                    previewMainIndicator = null;
                }
                if (previewSubIndicator != null)
                {
                    Chart.RemoveSeries(previewSubIndicator);
                    previewSubIndicator = null;
                }

                if (previewInfoIndicator != null)
                {
                    Chart.RemoveSeries(previewInfoIndicator);
                    previewInfoIndicator = null;
                }
                //增加MA、FM、SAR
                AddMASAR();
                AddN();
            }
            else if (item == "SAR·FM")
            {
                //去除特殊指标
                if (currentIndicator != null)
                {
                    // SAR·FM also removes currentIndicator before clearing the previews, so only
                    // the MA/FM overlay remains. Names other than these two leave the chart
                    // unchanged.
                    Chart.RemoveSeries(currentIndicator);
                    currentIndicator = null;
                }

                if (previewMainIndicator != null)
                {
                    Chart.RemoveSeries(previewMainIndicator);
                    previewMainIndicator = null;
                }
                if (previewSubIndicator != null)
                {
                    Chart.RemoveSeries(previewSubIndicator);
                    previewSubIndicator = null;
                }

                if (previewInfoIndicator != null)
                {
                    Chart.RemoveSeries(previewInfoIndicator);
                    previewInfoIndicator = null;
                }
                AddMAFM();
            }
        }
        #endregion
        #endregion
    }
}
