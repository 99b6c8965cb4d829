/*
 * Part of the K-line chart control that handles how the chart looks and which extra instruments
 * are drawn over the main series. Style changes (candle type, chart period, theme) update the
 * chart's series and panels and then call Chart.Update. Overlaid instruments are kept in
 * currentVariety, keyed by product code, name and the first segment of the market code; the add,
 * fetch and remove paths must all build that key the same way to find their series. The volume
 * panel is rebuilt from the VolIndicators list, and later bars are appended one at a time to the
 * main volume series and the extra value series.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Engine.QFormula;
using QUABERIX.Core;
using ModulusFE;
using ModulusFE.Indicators;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using wpf = System.Windows;
using INVZCore = QUABERIX.Core;
using QUABERIX.Tool.QFormulaTool;
using QUABERIX.QuoteAdapter.QuoteCommon;

namespace  QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteKLineChart
    {
        /// <summary>
        /// 画绿色成交量柱
        /// </summary>
        private void ApplyDefaultVolIndicator()
        {
            // Without a main panel there is nowhere to attach the indicator, so nothing is added.
            // Its up and down colours come from theme resources rather than fixed values.
            if (mainPanel != null)
            {
                defaultVolIndicator = Chart.AddIndicator(IndicatorType.Default, ApplyDefaultVolColorLocation.Location, Chart.GetPanelByIndex(mainPanel.Index), true);
                defaultVolIndicator.DownColor = StockChartHelper.GetResource(ApplyDefaultVolColorLocation.DownColorKey).Color;
                defaultVolIndicator.UpColor = StockChartHelper.GetResource(ApplyDefaultVolColorLocation.UpColorKey).Color;
                Chart.Update();
            }

        }

        /// <summary>
        /// 保存已选指标
        /// </summary>
        private void SaveSelectedIndicators()
        {
            // Merges the aliases of the indicator sub-panels into selectedIndicators, flagged
            // false, and the current main indicator, flagged true. Entries are matched by name, so
            // one already in the list is neither duplicated nor updated, and nothing is ever
            // removed. The merged list is then written out.
            if (indicatorChartPanels != null)
            {
                foreach (IndicatorChartPanel item in indicatorChartPanels)
                {
                    if (!selectedIndicators.Exists(ind => ind.Name == item.IndicatorInfo.Alias))
                    {
                        selectedIndicators.Add(new IndicatorModel(item.IndicatorInfo.Alias, string.Empty, false));
                    }
                }
            }
            if (currentIndicator != null && !selectedIndicators.Exists(ind => ind.Name == currentIndicator.Name))
            {
                selectedIndicators.Add(new IndicatorModel(currentIndicator.Name, string.Empty, true));
            }
            StockChartHelper.SaveSelectedIndicatorFile(selectedIndicators);
        }

        /// <summary>
        /// 图表子指标选择项改变
        /// </summary>
        private void ChartPanelIndicatorChanged(ChartPanel chartPanel, Indicator addIndicator)
        {
            // Picks the Y-axis unit from the larger of the panel maximum and the new indicator's
            // maximum. For example, a panel max of 3,000 and an indicator max of 12,000 gives
            // 12,000, which falls in the middle band: the divisor becomes 10,000 and a value of
            // 12,000 is labelled 1.2 with the Wan suffix. From 100,000,000 upward, the Yi suffix
            // and a divisor of 100,000,000 are used.
            double currentPanelMaxValue = Math.Max(chartPanel.Max, addIndicator.Max);
            if (currentPanelMaxValue < 10000)
            {
                chartPanel.YAxisPostFix = "";
                chartPanel.Divisor = 1;
            }
            else if (currentPanelMaxValue < 100000000)
            {
                chartPanel.YAxisPostFix = ResourceStrings.HandleCTZ_Wan;
                chartPanel.Divisor = 10000;
            }
            else
            {
                chartPanel.YAxisPostFix = ResourceStrings.HandleCTZ_Yi;
                chartPanel.Divisor = 100000000;
            }
        }

        /// <summary>
        /// 修改K线样式
        /// </summary>
        public void UpdateKlineStyle(SeriesTypeEnum type)
        {
            try
            {
                // Ordinary instruments record the requested style as currentSeriesType. The four
                // special instrument kinds accept only CandleWithSolidBody, and even then the
                // stored type is left unchanged. Any other style for them returns before touching
                // the chart.
                if (!IsExchangeIndex && !IsCITICBondFutures && !IsNEEQConvertibleBond && !IsCCCCIFutures)
                {
                    this.currentSeriesType = type;
                }
                else if (type != SeriesTypeEnum.CandleWithSolidBody)
                {
                    return;
                }

                foreach (ModulusFE.Series item in totalSeries)
                {
                    item.SeriesType = type;
                }
                // Hollow up-candles are turned off only for the Bar style; every other style sets
                // them on.
                if (type == SeriesTypeEnum.Bar)
                    Chart.CandleUpHollow = false;
                else
                    Chart.CandleUpHollow = true;

                // Overlaid instruments are drawn as separate series, so they are found by key and
                // given the same style as the main series.
                List<VarietyInfo> list = this.currentVariety.GetVarietyInfo(new QuoteCode { ProdCode = currentProdCode, MarketCode = currentMarketCode });
                string key = string.Empty;
                foreach (var varietyInfo in list)
                {
                    //品种叠加序列 修改风格 不显示空心的那种例如 双柱 宝塔线  并且已K线属性同步 
                    string exchange = varietyInfo.MarketCode.Split('.')[0];
                    // The key uses the exchange part before the first dot of the market code, the
                    // same parts UnSuperpositionVariety uses to find series to remove. An empty
                    // key means no lookup is done.
                    key = this.currentVariety.GetVarietyInfoKey(new string[] { varietyInfo.ProdCode, varietyInfo.Name, exchange });
                    if (!string.IsNullOrEmpty(key))
                    {
                        IEnumerable<Series> seriesList = Chart.GetAllSeriesByName(key);
                        if (seriesList != null)
                        {
                            foreach (Series series in seriesList)
                            {
                                series.SeriesType = type;
                            }
                        }
                    }
                }
                Chart.Update();
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the chart can be left with only some
                // series restyled and no final Update.
                QuoteLogger.Logger.LogException(ex);
            }

        }

        /// <summary>
        /// 修改图表类型
        /// </summary>
        /// <param name="type">类型</param>
        public void UpdateChartType(StockChartType type)
        {
            // Only stores the new type and raises KlineTypeChanagedEventHandler with empty
            // arguments; reloading data for the new period is left to the subscribers.
            stockChartType = type;
            if (KlineTypeChanagedEventHandler != null)
            {
                KlineTypeChanagedEventHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// 品种叠加事件
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">事件参数</param>
        public void VarietySuperpositionChanged(object sender, VarietySuperpositionChangedEventArgs e)
        {
            // Without a variety store there is nothing to compare against, so the event is
            // ignored.
            if (this.currentVariety == null)
            {
                return;
            }

            // vList is read before the new instruments are added. Every instrument in the event
            // list is passed to SuperpositionVariety, then any instrument in the old list that is
            // absent from the new list is removed through currentVariety.
            QuoteCode qc = new QuoteCode(currentProdCode, currentMarketCode);
            List<VarietyInfo> vList = this.currentVariety.GetVarietyInfo(qc);
            // 叠加
            e.VarietySuperpositionList.ForEach(v => SuperpositionVariety(v));

            // 反叠加
            for (int i = vList.Count - 1; i >= 0; i--)
            {
                // Walking from the end keeps the remaining indexes valid if removal shrinks this
                // same list.
                VarietyInfo v = vList[i];
                if (!e.VarietySuperpositionList.Exists(v2 => v2 == v))
                {
                    this.currentVariety.UnSuperpositionVariety(qc, v, true);
                }
            }
            // The store is queried again so the axis style reflects the list after both the adds
            // and the removes.
            SetChartRightYStyle(this.currentVariety.GetVarietyInfo(qc));
        }

        internal void SetChartRightYStyle(List<VarietyInfo> vList)
        {
            // With no overlays, the right axis shows percentages, coloured around
            // chartBaseLineValue. With one or more overlays, it shows plain values aligned to the
            // base value and the colour base is cleared.
            if (mainPanel != null && vList != null)
            {
                if (vList.Count == 0)
                {
                    mainPanel.RightYAxisDisplayMode = YAxisDisplayMode.ValueAsPercentage;
                    mainPanel.YAxisColorsBaseOnValue = chartBaseLineValue.ToDouble();
                    mainPanel.IsYAxisAlignToBaseValue = false;
                }
                else
                {
                    mainPanel.RightYAxisDisplayMode = YAxisDisplayMode.NormalVaue;
                    mainPanel.YAxisColorsBaseOnValue = null;
                    mainPanel.IsYAxisAlignToBaseValue = true;
                }
                Chart.Update();
            }
        }

        /// <summary>
        /// 获取品种历史数据
        /// </summary>
        private List<KLineInfo> GetVarietyKLineData(VarietyInfo varietyInfo, KLinePeriod kLinePeriod, int dataCount)
        {

            List<KLineInfo> list = new List<KLineInfo>();
            // Packs the chart's first bar time into one number with digits YYYYMMDDhhmm, year
            // times 10^8 down to minutes, so it can be compared with the first time of each
            // fetched batch.
            long firstKLineTime = Chart.FirstTimeStamp.Year * 100000000L + Chart.FirstTimeStamp.Month * 1000000L + Chart.FirstTimeStamp.Day * 10000L + Chart.FirstTimeStamp.Hour * 100L + Chart.FirstTimeStamp.Minute;
            // The first request goes out with a base of 0 and a time of -1. Each later request
            // starts from the date and time of the first bar of the previous batch.
            int offsetForBase = 0;
            int currOffsetTime = -1;
            long currListFirstKTime = 0;
            // Spot-index markets use the typed K-line request with NormalKLine; all others use the
            // plain offset request. Both pass no callback and use the returned list.
            bool isSpotIndex = MarketCodeConstant.IsCJFX(varietyInfo.MarketCode);
            int currListCount = 0;
            try
            {
                // Keeps paging backwards until the fetched data reaches the chart's first bar or a
                // batch comes back with other than 500 bars, which ends the history. An empty or
                // null batch leaves the count at zero, which ends the loop through the same
                // test.
                do
                {
                    currListCount = 0;
                    IList<KLineInfo> klineInfos = null;
                    if (isSpotIndex)
                    {
                        klineInfos = ((IQuoteBase)QuaberixContext.QuoteAdapter).GetKLineByOffsetWithType(varietyInfo.ProdCode, varietyInfo.MarketCode, BusinessType.NormalKLine, kLinePeriod, offsetForBase, currOffsetTime, dataCount, SearchDirection.Forward, RightRecoveryMode, null);
                    }
                    else
                    {
                        klineInfos = ((IQuoteBase)QuaberixContext.QuoteAdapter).GetKLineByOffset(varietyInfo.ProdCode, varietyInfo.MarketCode, kLinePeriod, offsetForBase, currOffsetTime, dataCount, SearchDirection.Forward, RightRecoveryMode, null);
                    }
                    if (klineInfos != null && 0 < klineInfos.Count)
                    {
                        currListCount = klineInfos.Count;
                        // Built as date times 10,000 plus the bar time, the same scale as
                        // firstKLineTime, so the loop test compares like with like.
                        currListFirstKTime = klineInfos[0].DateTime.ToDate() * 10000L + klineInfos[0].DateTime.ToKLineTime();
                        offsetForBase = klineInfos[0].DateTime.ToDate();
                        currOffsetTime = klineInfos[0].DateTime.ToKLineTime();
                        // Later batches are appended after earlier ones and nothing here sorts the
                        // combined list.
                        list.AddRange(klineInfos);
                    }
                }
                while (currListFirstKTime > firstKLineTime && currListCount == 500);
            }
            catch (Exception ex)
            {
                // On an exception the bars fetched so far are still returned.
                QuoteLogger.Logger.LogException(ex);
            }
            return list;
        }

        /// <summary>
        /// 叠加品种
        /// </summary>
        /// <param name="varietyInfo">品种信息</param>
        public async void SuperpositionVariety(VarietyInfo varietyInfo)
        {
            // Passes no K-line data, so whatever AddVarietySeries draws comes without bars fetched
            // here. The chart is then refreshed.
            AddVarietySeries(varietyInfo, null);
            this.Chart.Update();
            Chart.Update();
        }

        /// <summary>
        /// 加载叠加品种指定时间之前的K线数据
        /// </summary>
        /// <param name="dateTime">起始时间</param>
        private void LoadVarietyKLineDataBefore(DateTime dateTime)
        {
            KLinePeriod kLinePeriod;
            // The chart type is matched to a K-line period by enum name. A chart type with no
            // period of the same name loads nothing.
            if (!Enum.TryParse<KLinePeriod>(stockChartType.ToString(), out kLinePeriod))
            {
                return;
            }
            // Each overlaid instrument gets its own asynchronous request starting at dateTime. The
            // return value is ignored and the bars arrive through the callback. Because the
            // foreach variable is scoped to each iteration, each callback receives its own
            // VarietyInfo.
            QuoteCode qc = new QuoteCode(currentProdCode, currentMarketCode);
            List<VarietyInfo> vList = currentVariety.GetVarietyInfo(qc);
            if (vList != null && 0 < vList.Count)
            {
                try
                {
                    foreach (VarietyInfo item in vList)
                    {
                        ((IQuoteBase)QuaberixContext.QuoteAdapter).GetKLineByOffset(item.ProdCode, item.MarketCode, kLinePeriod, dateTime.ToDate(), dateTime.ToKLineTime(), StockChartProperties.GetKLineDataCount(this), SearchDirection.Forward, RightRecoveryMode, (s, d, l) => ReceiveSultiCompareData(item, l));
                    }
                }
                catch (Exception ex)
                {
                    // One failing request aborts the remaining instruments in the loop, but
                    // requests already sent still deliver their callbacks.
                    QuoteLogger.Logger.LogException(ex);
                }
            }
        }

        /// <summary>
        /// 处理K线叠加数据
        /// </summary>
        /// <param name="varietyInfo">叠加品种信息</param>
        /// <param name="klineinfo">K线数据</param>
        private void ReceiveSultiCompareData(VarietyInfo varietyInfo, IList<KLineInfo> klineinfo)
        {
            // Each callback draws one instrument's bars and refreshes the chart on its own, so N
            // overlaid instruments cause N updates.
            AddVarietySeries(varietyInfo, klineinfo);
            Chart.Update();
        }

        /// <summary>
        /// 反叠加品种
        /// </summary>
        /// <param name="varietyInfo">品种信息</param>
        public void UnSuperpositionVariety(VarietyInfo varietyInfo)
        {
            // Freezing the chart holds off redraws while several series may be removed; Melt and
            // Update(false) release it at the end.
            Chart.Freeze();
            QuoteUtil.UnSubscribeQuote(this, varietyInfo.ProdCode, varietyInfo.MarketCode);
            Series series;
            System.Windows.Media.Color? color = null;
            // A missing market code gives an empty exchange, so the key is still built the same
            // way UpdateKlineStyle builds it.
            string exchange = string.IsNullOrEmpty(varietyInfo.MarketCode) ? string.Empty : varietyInfo.MarketCode.Split('.')[0];
            // The lookup runs again after each removal until no series with the key remains, so
            // every series drawn for this instrument goes.
            while ((series = Chart.GetAllSeriesByName(currentVariety.GetVarietyInfoKey(varietyInfo.ProdCode, varietyInfo.Name, exchange)).FirstOrDefault()) != null)
            {
                color = series.StrokeColor;
                Chart.RemoveSeries(series);
            }
            if (color != null)
            {
                // Only the colour of the last removed series is passed back to colorFactory, and
                // only if at least one series was found.
                colorFactory.RemoveVarietyColor(color.Value);
            }
            Chart.Melt();
            Chart.Update(false);
        }

        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            if (Chart != null)
            {
                // When no instrument is loaded, the empty chart and each of its panels are
                // restyled and given the new background directly. ReloadChart(false) runs in both
                // cases.
                if (string.IsNullOrEmpty(this.currentProdCode) || string.IsNullOrEmpty(this.currentMarketCode))
                {

                    Chart.HideStatistic();
                    StockChartHelper.SetStyle(Chart, this);
                    StockChartHelper.SetBackground(Chart, this.Background);
                    Chart.DisableZoomArea = false;
                    if (!Chart.RenderSize.IsEmpty)
                    {
                        // Re-arranging is skipped while the chart has no size yet.
                        Chart.Arrange(new Rect(Chart.RenderSize));
                    }
                    foreach (var item in Chart.PanelsCollection)
                    {
                        StockChartHelper.SetStyle(item, this);
                        StockChartHelper.SetBackground(item, this.Background);
                    }
                    Chart.Update();
                }
                ReloadChart(false);
            }
        }

        /// <summary>
        /// 加载成交量历史数据
        /// </summary>
        private void LoadVolIndicatorHistoryData()
        {
            // Syncs VolIndicators with the per-instrument config: Amount goes to index 0, Balance
            // to index 1 if Amount is present or else 0, and TurnoverRatio to the end. For
            // example, with both Amount and Balance enabled and a list of [X], the result is
            // [Amount, Balance, X]. Entries are never duplicated, and disabled ones are removed.
            isAmountIndicatorChecked = ComponentFieldsConfigOper.Instance.ExistsIndicator(VolIndicator.Amount, this.currentMarketCode, this.currentProdCode);
            if (isAmountIndicatorChecked)
            {
                if (!VolIndicators.Contains(VolIndicator.Amount))
                    VolIndicators.Insert(0, VolIndicator.Amount);
            }
            else
            {
                VolIndicators.Remove(VolIndicator.Amount);
            }


            // The two checked flags are kept in fields because AddVolIndicator and
            // AppendVolIndicatorValue use them to decide which extra value series to fill.
            isBalanceIndicatorChecked = ComponentFieldsConfigOper.Instance.ExistsIndicator(VolIndicator.Balance, currentMarketCode, currentProdCode);
            if (isBalanceIndicatorChecked)
            {
                if (!VolIndicators.Contains(VolIndicator.Balance))
                    VolIndicators.Insert(isAmountIndicatorChecked ? 1 : 0, VolIndicator.Balance);
            }
            else
            {
                VolIndicators.Remove(VolIndicator.Balance);
            }
            if (ComponentFieldsConfigOper.Instance.ExistsIndicator(VolIndicator.TurnoverRatio, currentMarketCode, currentProdCode))
            {
                if (!VolIndicators.Contains(VolIndicator.TurnoverRatio))
                    VolIndicators.Add(VolIndicator.TurnoverRatio);
            }
            else
            {
                VolIndicators.Remove(VolIndicator.TurnoverRatio);
            }
            object menuItemValue = UserContext.MenuManager.GetMenuItemValue(StockChartProperties.GetMenuGroupName(this), MenuItemType.VolIndicator);
            if (menuItemValue is VolIndicator)
            {
                VolIndicator volIndicator = (VolIndicator)menuItemValue;
                if (VolIndicators.Contains(volIndicator))
                {
                    volIndicator = volIndicator;
                }
                else
                {
                    volIndicator = VolIndicators.FirstOrDefault();
                }
            }
            else
            {
                // With no saved menu value, the current choice stays unless it is no longer in the
                // list. In that case the first entry is used, or the enum default if the list is
                // empty.
                if (!VolIndicators.Contains(volIndicator))
                {
                    volIndicator = VolIndicators.FirstOrDefault();;
                }
            }
        }


        /// <summary>
        /// 添加成交量
        /// </summary>
        /// <param name="reset">重置数据</param>
        private void AddVolIndicator(bool reset = true)
        {
            // Needs volumePanel, kLineInfos and volumeSeries. LoadMainChart creates volumeSeries
            // before calling this, and the switch below uses it without a null check.
            if (volumePanel == null) return;
            if (kLineInfos != null)
            {
                // Only the Amount and Balance indicators add a separate indicator series, so the
                // one from the previous selection is removed before another is added.
                if (volumeSeries != null)
                {
                    switch (volumeSeries.Title)
                    {
                        case TITLE_AMOUNT:
                            Chart.RemoveSeries(IndicatorHandle.TitleAmountHandle);
                            break;
                        case TITLE_BALANCE:
                            Chart.RemoveSeries(IndicatorHandle.TitleBalanceHandle);
                            break;
                    }
                }

                switch (volIndicator)
                {
                    case VolIndicator.Amount:
                        volumeSeries.Pricesion = 0;
                        volumePanel.YAxisScalePrecision = volumeSeries.Pricesion;
                        volumeSeries.Title = TITLE_AMOUNT;
                        // Indicator parameters come from saved settings, or from defaults when
                        // none are stored.
                        Indicator indAmount = Chart.AddIndicator(IndicatorHandle.TitleAmountHandle, IndicatorHandle.TitleAmountHandle, volumePanel);
                        List<IndicatorParam> indParamAmount = StockChartHelper.GetIndicatorParams(IndicatorHandle.TitleAmountHandle);
                        if (indParamAmount == null)
                        {
                            indParamAmount = StockChartHelper.InitDefaultIndicatorParams(IndicatorHandle.TitleAmountHandle);
                        }
                        indAmount.SetConfigParameters(indParamAmount);
                        // The selected quantity becomes the main volume values, so its own extra
                        // series is dropped; quantities that are checked but not selected are
                        // filled as extra values.
                        Chart.RemoveExtraValue(TITLE_AMOUNT);
                        // With reset false, as LoadMainChart calls it, only the series and
                        // indicator are configured and no history is replayed.
                        if (reset)
                        {
                            foreach (KLineInfo k in kLineInfos)
                            {
                                if (isBalanceIndicatorChecked)
                                {
                                    Chart.AppendExtraValue(TITLE_BALANCE, k.DateTime, k.Balance);
                                }
                                Chart.AppendVolumeValue(Chart.Symbol, k.DateTime, k.Amount);
                            }
                        }
                        break;
                    case VolIndicator.Balance:
                        volumeSeries.Pricesion = 0;
                        volumeSeries.Title = TITLE_BALANCE;
                        volumePanel.YAxisScalePrecision = volumeSeries.Pricesion;
                        Indicator indBalance = Chart.AddIndicator(IndicatorHandle.TitleBalanceHandle, IndicatorHandle.TitleBalanceHandle, volumePanel);
                        List<IndicatorParam> indParamBalance = StockChartHelper.GetIndicatorParams(IndicatorHandle.TitleBalanceHandle);
                        if (indParamBalance == null) { indParamBalance = StockChartHelper.InitDefaultIndicatorParams(IndicatorHandle.TitleBalanceHandle); }
                        indBalance.SetConfigParameters(indParamBalance);
                        Chart.RemoveExtraValue(TITLE_BALANCE);
                        if (reset)
                        {
                            // With isShowSvolDisplay set, the Balance view plots Amount as its
                            // main values and fills no Amount extra series.
                            if (isShowSvolDisplay)
                            {
                                foreach (KLineInfo k in kLineInfos)
                                {
                                    Chart.AppendVolumeValue(Chart.Symbol, k.DateTime, k.Amount);
                                }
                            }
                            else
                            {
                                foreach (KLineInfo k in kLineInfos)
                                {
                                    if (isAmountIndicatorChecked)
                                    {
                                        Chart.AppendExtraValue(TITLE_AMOUNT, k.DateTime, k.Amount);
                                    }
                                    Chart.AppendVolumeValue(Chart.Symbol, k.DateTime, k.Balance);
                                }
                            }

                        }
                        break;
                    case VolIndicator.TurnoverRatio:
                        // Turnover ratio is shown with 2 decimals, while Amount and Balance use 0.
                        // No indicator series is added for it.
                        volumeSeries.Pricesion = 2;
                        volumePanel.YAxisScalePrecision = volumeSeries.Pricesion;
                        volumeSeries.Title = TITLE_TURNOVERRATIO;
                        if (reset)
                        {
                            foreach (KLineInfo k in kLineInfos)
                            {
                                if (isAmountIndicatorChecked)
                                {
                                    Chart.AppendExtraValue(TITLE_AMOUNT, k.DateTime, k.Amount);
                                }
                                if (isBalanceIndicatorChecked)
                                {
                                    Chart.AppendExtraValue(TITLE_BALANCE, k.DateTime, k.Balance);
                                }
                                Chart.AppendVolumeValue(Chart.Symbol, k.DateTime, k.TurnoverRatio.ToDouble());
                            }
                        }
                        break;
                }

                // Any other volIndicator value skips the switch, but the colour refresh and update
                // still run.
                UpdateVolumeSeriesColor();
                Chart.Update();
            }
        }

        /// <summary>
        /// 添加指标 追加具体值
        /// </summary>
        /// <param name="kLineInfo">最新K推送线信息</param>
        private void AppendVolIndicatorValue(KLineInfo kLineInfo)
        {
            // Appends one pushed bar's value for the selected quantity, using the same choice of
            // field as AddVolIndicator so live bars match the replayed history.
            if (volumePanel != null && volumeSeries != null)
            {
                switch (volIndicator)
                {
                    case VolIndicator.Amount:
                        Chart.AppendVolumeValue(Chart.Symbol, kLineInfo.DateTime, kLineInfo.Amount);
                        break;
                    case VolIndicator.Balance:
                        if (isShowSvolDisplay)
                        {
                            Chart.AppendVolumeValue(Chart.Symbol, kLineInfo.DateTime, kLineInfo.Amount);
                        }
                        else
                        {
                            Chart.AppendVolumeValue(Chart.Symbol, kLineInfo.DateTime, kLineInfo.Balance);
                        }
                        break;
                    case VolIndicator.TurnoverRatio:
                        Chart.AppendVolumeValue(Chart.Symbol, kLineInfo.DateTime, kLineInfo.TurnoverRatio.ToDouble());
                        break;
                }
            }

            // Checked quantities that are not the main one get their own extra values. These run
            // even when the volume panel is absent.
            if (isBalanceIndicatorChecked && volIndicator != VolIndicator.Balance)
            {
                if (isShowSvolDisplay)
                {
                    // With isShowSvolDisplay set, the Balance extra series receives the Amount
                    // field, matching how the Balance main view swaps fields.
                    Chart.AppendExtraValue(TITLE_BALANCE, kLineInfo.DateTime, kLineInfo.Amount);
                }
                else
                {
                    Chart.AppendExtraValue(TITLE_BALANCE, kLineInfo.DateTime, kLineInfo.Balance);
                }
            }

            if (isAmountIndicatorChecked && volIndicator != VolIndicator.Amount)
            {
                Chart.AppendExtraValue(TITLE_AMOUNT, kLineInfo.DateTime, kLineInfo.Amount);
            }

            // The turnover-ratio extra value is appended only for day, week and month charts, and
            // only when ShowTurnoverRatioInfo is set.
            if (this.stockChartType == StockChartType.Day ||
                this.stockChartType == StockChartType.Week ||
                this.stockChartType == StockChartType.Month)
            {
                //显示数据型果,日，周，月，年K线 中显示数据型果"换手率"
                if (this.ShowTurnoverRatioInfo)
                {
                    Chart.AppendExtraValue(TITLE_TURNOVERRATIO,
                   kLineInfo.DateTime, kLineInfo.TurnoverRatio.ToDouble());
                }
            }
        }

        /// <summary>
        /// 加载主图
        /// </summary>
        private void LoadMainChart()
        {
            if (Chart == null)
                return;
            // With no volume choices the panel is not built: defaultPanes is reduced by one and
            // both panel and series references are cleared, so later volume calls return early.
            if (VolIndicators.Count == 0)
            {
                defaultPanes--;
                volumePanel = null;
                volumeSeries = null;
                this.Chart.Update();
                return;
            }
            if (volumePanel == null)
            {
                // The panel is created only once and reused on later loads. Styling, background
                // and title settings are applied on every call.
                volumePanel = Chart.AddChartPanel(ChartPanel.PositionType.Bottom);
                volumePanel.ShowIndicatorCombox = false;
            }
            StockChartHelper.SetStyle(volumePanel, this);
            volumePanel.SetButton = true;
            StockChartHelper.SetBackground(volumePanel, this.Background);
            volumePanel.DisplayTitleBar = StockChartProperties.GetShowVolumeTitle(this);
            volIndicatorSelector.Height = 20;
            // The selector is hidden when there is only one choice. It is added to the title area
            // at most once.
            if (this.VolIndicators.Count == 1)
            {
                volIndicatorSelector.Visibility = Visibility.Collapsed;
            }
            else
            {
                volIndicatorSelector.Visibility = Visibility.Visible;
                if (!volumePanel.CustomTitleElements.Contains(volIndicatorSelector))
                {
                    volIndicatorSelector.Orientation = System.Windows.Controls.Orientation.Vertical;
                    volumePanel.CustomTitleElements.Add(volIndicatorSelector);
                }
            }
            //改变成交量图标题设置事件
            volumePanel.OnSetClick -= OnVolumePanelSetClick;
            // Removing the handler before adding it keeps repeated loads from subscribing it more
            // than once.
            volumePanel.OnSetClick += OnVolumePanelSetClick;
            // A new volume series is added on each call and is coloured from the resource only
            // when that resource is a SolidColorBrush.
            volumeSeries = Chart.AddVolumeSeries(Chart.Symbol, volumePanel.Index, StandSeriesBarType.Line);
            SolidColorBrush solidColorBrush = StockChartHelper.GetResource(VolIndicator2Location) as SolidColorBrush;
            if (solidColorBrush != null)
            {
                volumeSeries.StrokeColor = solidColorBrush.Color;
            }
            // Configures the series for the current choice without replaying data; values are
            // appended elsewhere.
            AddVolIndicator(false);
            HandleVolumeBitmap(volumePanel);
            Chart.Update();
        }
    }

}
