/*
 * Connects the two template parts to this control once the template is applied, and supplies the
 * persistence and disposal paths. OnApplyTemplate requires both parts, subscribes to their events,
 * copies host settings to them, sets the init flag and then runs the first SetChart. Panel-update
 * events from either child feed the shared Price, ChangePct, Change and RiseDirection properties,
 * so the header shows whichever chart reported last. Persistence covers only the K-line chart, and
 * Dispose detaches the watch-list subscriptions and disposes both children.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using HSUCF.Log;

using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Core;

using ModulusFE;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteMultiChart
    {
        #region 组件重写

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A missing part throws ArgumentNullException carrying the part name, which stops
            // template application before anything else is wired.
            TrendChart = GetTemplateChild("PART_TrendChart") as QuaberixQuoteTrendChart;
            if (TrendChart == null)
                throw new ArgumentNullException("PART_TrendChart");
            // When the trend chart finishes initializing, its inner chart is adjusted first and
            // ChartInitComplete is raised afterwards with TrendChart as sender, so listeners see
            // these settings. Panel 1 gets a quarter of the chart's height, e.g. 100 for an
            // ActualHeight of 400.
            TrendChart.ChartInitComplete += (s, e) =>
            {
                TrendChart.SetPanelTitleMargin(0, TitleMargin);
                if (TrendChart.Chart != null)
                {
                    TrendChart.Chart.PanelMinHeight = 10.0;
                    TrendChart.Chart.IsSeasonalCycle = true;
                    TrendChart.Chart.SetPanelHeight(1, TrendChart.Chart.ActualHeight * 0.25);
                    TrendChart.Chart.DisplayCollectBid = false;
                    TrendChart.Chart.GridFrameLine = true;
                    try
                    {
                        // The main-panel settings need at least one panel, and Update redraws with
                        // them. Any failure is logged so ChartInitComplete below is still raised.
                        if (TrendChart.Chart.PanelsCount > 0)
                        {
                            var mainPanel = TrendChart.Chart.GetPanelByIndex(0);
                            if (mainPanel != null)
                            {
                                mainPanel.IncludeMaxMinPoints = false;
                                mainPanel.IsShowTopPoints = true;
                            }
                            TrendChart.Chart.Update();
                        }
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteMultiChart", HSLogLevel.DEBUG);
                    }
                }
                ChartInitComplete?.Invoke(this.TrendChart, e);
            };

            //绑定信息面板更新事件
            TrendChart.InfoPanelUpdated += (valueInfo, valuePctInfo, valueChangeInfo) =>
            {
                // The info-panel and title-panel events from either child overwrite the same
                // header properties, and RiseDirection is derived from the new Change text.
                InfoPanelUpdated?.Invoke(valueInfo, valuePctInfo, valueChangeInfo);
                Price = valueInfo.Value;
                ChangePct = valuePctInfo.Value;
                Change = valueChangeInfo.Value;
                this.RiseDirection = GetRiseDirection(Change);
            };

            //绑定标题面板更新事件
            TrendChart.TitlePanelUpdated += (price, changePct, change) =>
            {
                Price = price;
                ChangePct = changePct;
                Change = change;
                this.RiseDirection = GetRiseDirection(Change);
            };

            // These values are copied once here; only ShowTrendIndicator has a change callback
            // that keeps the trend chart in sync later.
            TrendChart.IsIndicatorsVisible = ShowTrendIndicator;
            TrendChart.ShowCurrentPriceLine = ShowCurrentPriceLine;
            TrendChart.IsDefaultFocused = this.IsDefaultFocused;
            TrendChart.IndicatorSelectionChanged += (back, arg) =>
            {
                _indicatorSelectionChanged?.Invoke(back, arg);
            };
            TrendChart.ChartInitContextMenu += (back, arg) =>
            {
                _trendChartInitContextMenu?.Invoke(back, arg);
            };

            KlineChart = GetTemplateChild("PART_KlineChart") as QuaberixQuoteKLineChart;
            if (KlineChart == null)
                throw new ArgumentNullException("PART_KlineChart");
            KlineChart.KeepRecordCount = false;
            KlineChart.IsDefaultFocused = this.IsDefaultFocused;
            KlineChart.ChartInitComplete += (s, e) =>
            {
                // As for the trend chart, the host is notified after the candlestick chart
                // settings below are applied, so its own settings are kept.
                if (KlineChart.Chart != null)
                {
                    KlineChart.Chart.PanelMinHeight = 10.0;
                    KlineChart.Chart.SetPanelHeight(1, KlineChart.Chart.ActualHeight * 0.25);
                    KlineChart.Chart.ScaleAlignment = ScaleAlignmentTypeEnum.ZOOM_POINT;
                    KlineChart.Chart.ZoomLevelIndex = 5;
                    KlineChart.Chart.CrossHairsTextHorizontalAlignment = HorizontalAlignment.Left;
                    KlineChart.Chart.GridFrameLine = true;
                    try
                    {
                        if (KlineChart.Chart.PanelsCount > 0)
                        {
                            var mainPanel = KlineChart.Chart.GetPanelByIndex(0);
                            if (mainPanel != null)
                            {
                                mainPanel.IncludeMaxMinPoints = false;
                                mainPanel.IsShowTopPoints = true;
                            }
                            KlineChart.Chart.Update();
                        }
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteMultiChart", HSLogLevel.DEBUG);
                    }
                }
                ChartInitComplete?.Invoke(this.KlineChart, e);
            };
            KlineChart.RequireMoreData += (back, arg) =>
            {
                // With no subscriber the request is dropped without effect.
                if (_requireMoreData != null)
                    _requireMoreData(back, arg);
            };
            KlineChart.IndicatorSelectionChanged += (back, arg) =>
            {
                _indicatorSelectionChanged?.Invoke(back, arg);
            };
            //绑定信息面板更新事件
            KlineChart.InfoPanelUpdated += (valueInfo, valuePctInfo, valueChangeInfo) =>
            {
                InfoPanelUpdated?.Invoke(valueInfo, valuePctInfo, valueChangeInfo);
                Price = valueInfo.Value;
                ChangePct = valuePctInfo.Value;
                Change = valueChangeInfo.Value;
                this.RiseDirection = GetRiseDirection(Change);
            };

            //绑定标题面板更新事件
            KlineChart.TitlePanelUpdated += (price, changePct, change) =>
            {
                Price = price;
                ChangePct = changePct;
                Change = change;
                this.RiseDirection = GetRiseDirection(Change);
            };

            KlineChart.ChartInitContextMenu += (back, arg) =>
            {
                _klineChartInitContextMenu?.Invoke(back, arg);
            };
            // The flag is set only after all handlers are attached, so the first SetChart, which
            // may load a chart at once, already has its events forwarded. Property values set
            // before the template was applied take effect through this call.
            _isInitcomponent = true;
            SetChart();

        }
        /// <summary>
        /// 上涨或者下跌方向
        /// </summary>
        /// <param name="change"></param>
        /// <returns></returns>
        private RiseDirection GetRiseDirection(string change)
        {
            // Parses with the current culture: -0.35 gives Down, 1.2 gives Up and 0.00 gives
            // Normal. Text that does not parse, such as a lone dash, also gives Normal.
            if(double.TryParse(change, out double value))
            {
                if (value > 0)
                    return RiseDirection.Up;
                else if (value < 0)
                    return RiseDirection.Down;
                else
                    return RiseDirection.Normal;
            }
            return RiseDirection.Normal;
        }
        #endregion
        #region ISupportPersist 接口
        /// <summary>
        /// 获取当前对象持久化数据
        /// </summary>
        /// <returns></returns>
        public IPersist GetPersist()
        {
            // Only the K-line chart's state is stored; before the template is applied the object
            // is returned with that part unset.
            var persist = new QuoteStockChartPersist();
            if (KlineChart != null)
            {
                persist.QuoteKlineChartPersist = KlineChart.GetPersist();
            }
            return persist;
        }
        #endregion

        #region IDisposable 接口实现

        public void Dispose()
        {
            // The watch-list manager's events hold references to this control, so they are removed
            // first. After that the children are disposed if the template was applied;
            // ChartTypeCollection is emptied but stays assigned.
            UserContext.IndividualManager.OnAddIndividualStock -= OnAddIndividualStockChanged;
            UserContext.IndividualManager.OnRemoveIndividualStock -= OnRemoveIndividualStockChanged;
            ChartTypeCollection.Clear();
            IsVisibleChanged -= OnIsVisibleChanged;
            TrendChart?.Dispose();
            KlineChart?.Dispose();
        }

        #endregion
    }
}
