/*
 * Loads one product's bar list into the wrapped chart control, replacing whatever product was
 * shown before. It first stores the product fields and looks up the market category
 * asynchronously. If the chart is loaded, it rebuilds the main price panel between Freeze and Melt
 * and then chooses the volume and position panels. It then appends each bar's OHLC values together
 * with per-bar change, percentage and position extra values, and restores drawings, superposed
 * varieties, indicators and ex-right marks. Every exit path, including early returns and logged
 * exceptions, ends in the finally block that raises ChartInitComplete.
 */
using HSUCF.Log;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Core;
using ModulusFE;
using ModulusFE.Indicators;
using ModulusFE.LineStudies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using HSUCF.WPF.Core;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using System.ComponentModel;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 封装StockChartX的K线图
    /// </summary>
    public partial class QuaberixQuoteKLineChart : ComponentBase, IHandle<ThemeChangedMessage>, IHandle<QFormulaMessage>, IHandle<MenuChangeMessage>, IHandle<DeleteQFormulaMessage>, IHandle<ZoomLevelMessage>, ISupportPersist, IDisposable, ITradeMarkerDisplayChart
    {

        /// <summary>
        /// 加载品种K线数据
        /// </summary>
        public async void SetQuote(string prodCode, string prodName, string marketCode, StockChartType chartType, IList<KLineInfo> products, bool isReload = false)
        {
            // Any exception from the steps below is logged and not rethrown. The method is async
            // void, so callers cannot await it or observe a failure.
            try
            {
                // The candlestick line study and paint studies are removed before the empty-code
                // check. Calling with an empty code therefore clears them but leaves the previous
                // product's fields in place.
                if (this.candleStickLineStudy != null)
                {
                    this.Chart.RemoveObject(candleStickLineStudy);
                    this.candleStickLineStudy = null;
                }
                Chart.ClearPaintStudies();
                DisplayAnnounce = false;
                // Returning here still runs the finally block, so ChartInitComplete fires even
                // when no product is given.
                if (string.IsNullOrEmpty(prodCode))
                {
                    return;
                }
                this.currentProdName = prodName;
                this.currentProdCode = prodCode;
                this.currentMarketCode = marketCode;
                this.stockChartType = chartType;
                // The list is stored by reference, so kLineInfos and products refer to the same
                // list. The emptiness check below tests either one for the same result.
                this.kLineInfos = products;
                this.IsFutureData = marketCode != null && MarketCodeConstant.IsFutureData(marketCode);
                // The rest of the method runs only after this lookup completes. The caller has
                // already regained control at this point.
                this.marketCategory = await ComponentFieldsConfigOper.Instance.GetMarketCategoryEnum(currentProdCode, currentMarketCode);

                // When the chart is not loaded, only the fields set above change and the chart
                // itself is left untouched.
                if (IsChartLoaded)
                {
                    // Freeze is matched by Melt on both normal exits of this block: the empty-list
                    // return and the end of the rebuild.
                    Chart.Freeze();
                    if (Chart.PanelsCollection.Count() > 0)
                    {
                        // These drawing types are cleared from panel 0 so that lines drawn for the
                        // previous product do not remain over the new one.
                        this.Chart.ClearAllLineStudyFilterPaint(StudyType.BoundedLine, 0);
                        this.Chart.ClearAllLineStudyFilterPaint(StudyType.BoundedReggression, 0);
                        this.Chart.ClearAllLineStudyFilterPaint(StudyType.Polyline, 0);
                        this.Chart.ClearAllLineStudyFilterPaint(StudyType.TextString, 0);
                    }
                    this.Chart.HideStatistic();
                    StockChartHelper.SetZoomStyle(this.Chart);
                    // An empty or null list clears the chart and nulls every panel reference. The
                    // next non-empty load then re-creates the main panel through the null check
                    // further down.
                    if (products == null || this.kLineInfos.Count == 0)
                    {
                        Chart.ClearAll();
                        this.mainPanel = null;
                        this.volumePanel = null;
                        this.positionPanel = null;
                        this.indicatorPanel = null;
                        this.indicatorPanel = null;
                        this.indicatorChartPanels = new List<IndicatorChartPanel>();
                        StockChartHelper.SetStyle(this.Chart, this);
                        StockChartHelper.SetBackground(this.Chart, this.Background);
                        this.Chart.ShowInfoPanelAndCrossHairs = false;
                        this.Chart.HideInfoPanelAndCrossHair();
                        this.Chart.Melt();
                        this.Chart.Update();
                        return;
                    }
                    models.Clear();
                    this.stockChartType = chartType;
                    // With KeepRecordCount on, the zoom level saved in klineConfigModel is
                    // reapplied instead of being reset for the new product.
                    this.Chart.KeepZoomLevel = KeepRecordCount;
                    this.Chart.ClearAllSeries();
                    if (KeepRecordCount)
                    {
                        this.Chart.ZoomLevelIndex = this.klineConfigModel.ZoomLevel;
                        Chart.AdjustZoomLevel(500);
                    }
                    // The symbol falls back to the code when the name is empty. The same Symbol
                    // string is the key for AddOHLCSeries and AppendOHLCValues, so the two must
                    // stay in step.
                    this.Chart.Symbol = string.IsNullOrEmpty(prodName) ? prodCode : prodName;
                    this.Chart.IndicatorEngine = StockChartProperties.UseQFormulaEngine ? ModulusFE.IndicatorEngine.QFormulaEngine : ModulusFE.IndicatorEngine.DefaultEngine;
                    this.Chart.IsChartScrollerVisible = false;
                    // The chained assignment gives crosshairs, crosshair text and ShowCrossHair
                    // one value: true only when the CrossHairs property and the attached setting
                    // are both on.
                    this.Chart.CrossHairs = this.Chart.CrossHairsText = this.Chart.ShowCrossHair = CrossHairs && StockChartProperties.GetShowCrossHair(this);
                    this.Chart.InfoPanelItemsOrientation = StockChartProperties.GetInfoPanelItemsHorizontalOrientation(this) ? InfoPanelItemsOrientation.Horizontal : InfoPanelItemsOrientation.Vertical;
                    this.Chart.EnableMouseWheel = StockChartProperties.GetEnableMouseWheel(this);
                    // The main panel is reused across product switches and is created only after
                    // it has been nulled, for example by the empty-list path.
                    if (this.mainPanel == null)
                    {
                        this.mainPanel = Chart.AddChartPanel(ChartPanel.PositionType.Absolute);
                    }
                    StockChartHelper.SetStyle(this.mainPanel, this);
                    StockChartHelper.SetBackground(this.mainPanel, this.Background);
                    this.mainPanel.DisplayTitleBar = StockChartProperties.GetShowTopPanelTitle(this);
                    // The returned series array is indexed directly. Element 3 carries the variety
                    // info and is the series the crosshair follows, and element 0 drives the
                    // Y-axis colours below.
                    this.totalSeries = this.Chart.AddOHLCSeries(Chart.Symbol, this.mainPanel.Index, false);
                    this.totalSeries[3].VarietyInfo = this.GetVarietyInfo();
                    this.mainPanel.CrossHairsFollowSeries = this.totalSeries[3];
                    var color1 = StockChartHelper.GetResource("ColorKChartTitle");
                    if (color1 != null)
                    {
                        this.mainPanel.CrossHairsFollowSeries.StrokeColor = color1.Color;
                    }
                    var color = StockChartHelper.GetResource("ColorTextBrush");
                    if (color != null)
                    {
                        this.mainPanel.TitleBarLabelForground = color;
                    }
                    int count = 2;
                    if (products.Count > 0)
                    {
                        // For markets that pass IsCJFX, the precision is capped so that integer
                        // digits plus decimals fit in 8. For example, PricePricesion 4 with close
                        // 1234.5 gives Log10 ≈ 3.09 → 3, so 8−3−1 = 4 and min(4,4) = 4. A close of
                        // 12345.6 gives 8−4−1 = 3, so the precision is 3. Other markets use the
                        // first bar's precision unchanged.
                        count = MarketCodeConstant.IsCJFX(marketCode) ? Math.Min(products[0].PricePricesion, 8 - (int)Math.Log10(Math.Abs(products[0].ClosePrice.ToDouble())) - 1) : products[0].PricePricesion;
                    }
                    this.Chart.ScalePrecision = count;
                    // Percentage mode always shows two decimals, whatever the price precision is.
                    this.Chart.ScalePrecisionForPercentageMode = 2;
                    this.mainPanel.EnableZoomArea = true;
                    this.mainPanel.SymbolName = ShowProdCodeTitle ? prodCode + Environment.NewLine + prodName : prodName;
                    this.mainPanel.ShowSymbolAndChartType = true;
                    this.mainPanel.ChartTypeName = GetPinLie();
                    this.mainPanel.YAxisColorsBaseOnSeries = totalSeries[0];
                    this.mainPanel.YAxisColorsBaseOnValue = this.chartBaseLineValue.ToDouble();
                    this.mainPanel.SuperpositionSeriesTitleWhenNull = true;
                    // Index products get a market-specific label formatter. Other products reset
                    // it to null so that a formatter set for a previous index product does not
                    // carry over.
                    if (marketCategory == MarketCategoryEnum.Index)
                    {
                        this.mainPanel.YAxisLabelFormatter = StockChartHelper.FormatPrice(currentMarketCode, count);
                    }
                    else
                    {
                        this.mainPanel.YAxisLabelFormatter = null;
                    }
                    this.mainPanel.YAxisScalePrecision = count;
                    this.mainPanel.IncludeLineStudiesInSeriesMinMax = true;
                    this.mainPanel.ReverseYCoordinate = StockChartProperties.GetReverseYCoordinate(this);
                    this.mainPanel.IncludeMaxMinPoints = true;
                    this.mainPanel.YAxisLabeltexHeightMultiples = StockChartProperties.GetYAxisLabeltexHeightMultiples(this);
                    this.mainPanel.TitleLabelHideItems = StockChartProperties.GetTitleLabelHideItems(this);
                    SetChartPanelEvent(this.mainPanel);

                    // defaultPanes counts the price panel plus the volume and position panels
                    // that are shown. It is 3, 2 or 1, and the small-screen sizing and the
                    // indicator window numbering below rely on it.
                    if (IsFutureData && StockChartProperties.GetShowPositionPanel(this))
                    {
                        // On this path CreateVolumePanel runs whether or not the volume panel is
                        // shown. LoadMainChart runs only when volume is shown.
                        if (StockChartProperties.GetShowVolumePanel(this))
                        {
                            this.defaultPanes = 3;
                            this.LoadMainChart();
                        }
                        else
                        {
                            this.defaultPanes = 2;
                            this.volumePanel = null;
                            this.indicatorPanel = null;
                        }
                        this.CreateVolumePanel();
                    }
                    else
                    {
                        // Without the position panel, its reference is dropped so that later code
                        // checking positionPanel sees no panel for this product.
                        this.positionPanel = null;
                        this.indicatorPanel = null;
                        if (StockChartProperties.GetShowVolumePanel(this))
                        {
                            this.defaultPanes = 2;
                            this.LoadMainChart();
                        }
                        else
                        {
                            this.defaultPanes = 1;
                            this.volumePanel = null;
                            this.indicatorPanel = null;
                        }
                    }

                    StockChartHelper.SetStyle(this.Chart, this);
                    StockChartHelper.SetBackground(this.Chart, this.Background);
                    ShowStockBlock = ComponentFieldsConfigOper.Instance.ExistsBlock(new QuoteCode(currentProdCode, currentMarketCode));
                    // On a first load InitLineAndMarks is also started as a task that is not
                    // awaited. It is called again directly after the bars are appended.
                    if (!isReload)
                    {
                        System.Threading.Tasks.Task.Factory.StartNew(InitLineAndMarks);
                    }
                    Chart.DisableZoomArea = false;
                    Chart.ShowZoomButton = true;
                    Chart.CandleUpHollow = true;
                    Chart.CandleUpOutlineColor = Chart.ChartUpColor;
                    // Day, week and month bars show dates only, and minute bars add the time. Any
                    // chart type not listed leaves all three formats as they were.
                    switch (this.stockChartType)
                    {
                        case Quote.StockChartType.Day:
                        case Quote.StockChartType.Week:
                        case Quote.StockChartType.Month:
                            Chart.CrossHairsTextTimeFormat = "yyyy/MM/dd";
                            Chart.FirstCalenderXAxisDateTimeFormat = "yyyy/MM";
                            Chart.CalenderXAxisDateTimeFormat = "MM/dd";
                            break;
                        case Quote.StockChartType.Year:
                            Chart.CrossHairsTextTimeFormat = "yyyy/MM/dd";
                            Chart.FirstCalenderXAxisDateTimeFormat = "yyyy'年'";
                            Chart.CalenderXAxisDateTimeFormat = "yyyy'年'";
                            break;
                        case Quote.StockChartType.Minute1:
                        case Quote.StockChartType.Minute3:
                        case Quote.StockChartType.Minute5:
                        case Quote.StockChartType.Minute10:
                        case Quote.StockChartType.Minute15:
                        case Quote.StockChartType.Minute30:
                            Chart.CrossHairsTextTimeFormat = "yyyy/MM/dd HH:mm";
                            Chart.FirstCalenderXAxisDateTimeFormat = "MM/dd HH:mm";
                            Chart.CalenderXAxisDateTimeFormat = "HH:mm";
                            break;
                        // These types do not set FirstCalenderXAxisDateTimeFormat, so the value
                        // from the previously shown chart type stays in effect.
                        case Quote.StockChartType.Minute60:
                        case Quote.StockChartType.Minute120:
                        case Quote.StockChartType.Minute240:
                            Chart.CrossHairsTextTimeFormat = "yyyy/MM/dd HH:mm";
                            Chart.CalenderXAxisDateTimeFormat = "MM/dd HH:mm";
                            break;
                    }
                    this.Chart.InfoPanelCaptionWidth = 60;
                    this.Chart.InfoPanelValueWidth = 70;
                    // These product kinds always use the EveryTick style. All others use
                    // currentSeriesType.
                    this.UpdateKlineStyle((IsExchangeIndex || IsCITICBondFutures || IsNEEQConvertibleBond || IsCCCCIFutures) ? SeriesTypeEnum.EveryTick : currentSeriesType);
                    // int.MaxValue removes any cap on how many records the chart may show.
                    this.Chart.MaxVisibleRecords = int.MaxValue;
                    // The list is known to be non-empty here because the empty case returned
                    // above. The status is taken from the last bar's Balance.
                    this.productStatus = kLineInfos.LastOrDefault().Balance;
                    for (int i = 0; i < products.Count; i++)
                    {
                        KLineInfo current = products[i];
                        // A bar is skipped entirely if any of its price fields holds this value.
                        // Skipped bars do not become currentKLineInfo, so the next kept bar is compared
                        // with the last bar that was appended.
                        if (current.OpenPrice == 2147479278 || current.HighPrice == 2147479278 || current.LowPrice == 2147479278 || current.ClosePrice == 2147479278 || current.PreClosePrice == 2147479278)
                        {
                            continue;
                        }
                        // Bars are appended in list order, so the list is expected in time order.
                        // Each bar's DateTime is also the key for every extra value appended for
                        // it.
                        this.Chart.AppendOHLCValues(this.Chart.Symbol, current.DateTime, current.OpenPrice.ToDouble(), current.HighPrice.ToDouble(), current.LowPrice.ToDouble(), current.ClosePrice.ToDouble());
                        // This is called for every appended bar, so the bar processed last is the
                        // one it sees last.
                        this.UpdateLastPriceOnTitlebar(current);
                        if (this.IsFutureData)
                        {
                            // For futures, each bar's Position is appended as a separate extra
                            // data series under the same DateTime.
                            this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(45790), current.DateTime, current.Position);
                        }
                        // The first bar has no earlier bar in the list, so its change is measured
                        // against its own PreClosePrice, or against OpenPrice when PreClosePrice
                        // is zero.
                        if (i == 0)
                        {
                            if (showAndUpdateExtraDataForRise)
                            {
                                decimal preClosePrice = decimal.Zero == current.PreClosePrice ? current.OpenPrice : current.PreClosePrice;
                                // This value is the raw change times 100. For example, with
                                // PreClosePrice 0, open 10 and close 10.5, the base falls back to
                                // 10 and the value is 0.5 × 100 = 50.
                                decimal extraDataForRise = (current.ClosePrice - preClosePrice) * 100;
                                this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(45380), current.DateTime, extraDataForRise.ToDouble());
                            }
                            // A zero OpenPrice sends the bar to the zero branch even when
                            // PreClosePrice is non-zero. When OpenPrice is non-zero, the base is
                            // never zero, so the division below cannot divide by zero.
                            if (current.OpenPrice != decimal.Zero)
                            {
                                decimal preClosePrice = decimal.Zero == current.PreClosePrice ? current.OpenPrice : current.PreClosePrice;
                                decimal changeAmount = current.ClosePrice - preClosePrice;
                                // The rise is a percentage of the base. For example, base 10 and
                                // close 10.5 give change 0.5 and rise 0.5 × 100 / 10 = 5.
                                decimal rise = changeAmount * 100 / preClosePrice;
                                this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), current.DateTime, rise.ToDouble());
                                this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), current.DateTime, changeAmount.ToDouble());
                            }
                            else
                            {
                                this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), current.DateTime, 0);
                                this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), current.DateTime, 0);
                            }
                        }
                        else
                        {
                            if (showAndUpdateExtraDataForRise)
                            {
                                // Later bars compare with the previously appended bar. Without
                                // one, all three values are written as 0 so that every bar still
                                // has an entry.
                                if (this.currentKLineInfo != null)
                                {
                                    // For example, a previous close of 20 and a current close of
                                    // 20.4 give (20.4 − 20) × 100 = 40, then change 0.4 and rise
                                    // 2.
                                    decimal extraDataForRise = (current.ClosePrice - this.currentKLineInfo.ClosePrice) * 100;
                                    this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(45380), current.DateTime, extraDataForRise.ToDouble());
                                    // A zero previous close writes zeros instead of dividing by
                                    // it.
                                    if (this.currentKLineInfo.ClosePrice != decimal.Zero)
                                    {
                                        decimal changeAmount = current.ClosePrice - this.currentKLineInfo.ClosePrice;
                                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), current.DateTime, changeAmount.ToDouble());
                                        decimal rise = changeAmount * 100 / this.currentKLineInfo.ClosePrice;
                                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), current.DateTime, rise.ToDouble());
                                    }
                                    else
                                    {
                                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), current.DateTime, 0);
                                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), current.DateTime, 0);
                                    }
                                }
                                else
                                {
                                    this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(45380), current.DateTime, 0);
                                    this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), current.DateTime, 0);
                                    this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), current.DateTime, 0);
                                }
                            }
                            else
                            {
                                // A zero or missing previous close writes zeros. The futures
                                // settle-price branch is reached only when the previous close is
                                // also non-zero.
                                if (this.currentKLineInfo != null && decimal.Zero != this.currentKLineInfo.ClosePrice)
                                {
                                    // Futures Day bars are measured against the previous bar's
                                    // settle price when it is non-zero. For example, settle 3500
                                    // and close 3535 give change 35 and rise 35 × 100 / 3500 = 1.
                                    if (MarketCodeConstant.IsFutureData(this.currentMarketCode) && this.stockChartType == Quote.StockChartType.Day && this.currentKLineInfo.SettlePrice != decimal.Zero)
                                    {
                                        decimal changeAmount = current.ClosePrice - this.currentKLineInfo.SettlePrice;
                                        decimal fuRise = changeAmount * 100 / this.currentKLineInfo.SettlePrice;
                                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), current.DateTime, fuRise.ToDouble());
                                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), current.DateTime, changeAmount.ToDouble());
                                    }
                                    else
                                    {
                                        // For all other cases the base is the previous close, for
                                        // example 8.00 → 8.40 gives change 0.40 and rise 5.
                                        decimal changeAmount = current.ClosePrice - this.currentKLineInfo.ClosePrice;
                                        decimal rise = changeAmount * 100 / this.currentKLineInfo.ClosePrice;
                                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), current.DateTime, rise.ToDouble());
                                        this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), current.DateTime, changeAmount.ToDouble());
                                    }
                                }
                                else
                                {
                                    this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36932), current.DateTime, 0);
                                    this.Chart.AppendExtraValue(SharedResources.DIx9UcKgg9yTWMCKmb(36908), current.DateTime, 0);
                                }

                                // Turnover ratio is written only on this branch and only for bars
                                // after the first, so the first bar never gets a turnover entry.
                                // For any other chart type, the series is removed on every bar.
                                if ((this.stockChartType == Quote.StockChartType.Day || this.stockChartType == Quote.StockChartType.Week || this.stockChartType == Quote.StockChartType.Month) && this.ShowTurnoverRatioInfo)
                                {
                                    this.Chart.AppendExtraValue(TITLE_TURNOVERRATIO, current.DateTime, current.TurnoverRatio.ToDouble());
                                    this.Chart.ExtraData[TITLE_TURNOVERRATIO].PostFix = "%";
                                }
                                else
                                {
                                    this.Chart.RemoveExtraValue(TITLE_TURNOVERRATIO);
                                }
                            }
                            // The % suffix is set only while processing bars after the first. With
                            // a single-bar list, the suffix is left as it was.
                            this.Chart.ExtraData[SharedResources.DIx9UcKgg9yTWMCKmb(36932)].PostFix = "%";
                        }
                        // currentKLineInfo is a field and is not reset before the loop. Only bars after
                        // the first read it, and by then it holds the previous bar of this list.
                        this.currentKLineInfo = current;
                    }
                    // The volume indicator is added after every bar is appended, so it is built
                    // from the full series.
                    this.AddVolIndicator();

                    // The total is taken after the panels above exist, so the fractions below
                    // divide the current overall height.
                    double height = Chart.PanelsCollection.Sum(item => item.Height);
                    if (StockChartProperties.GetSmallScreenMode(this))
                    {
                        // When only the default panes exist, panel 0 gets 90% of the total, for
                        // example 540 of 600. If defaultPanes is 3, this branch wins over the
                        // three-panel case.
                        if (Chart.PanelsCollection.Count() == this.defaultPanes)
                        {
                            Chart.SetPanelHeight(0, height * 0.9);
                        }
                        else if (Chart.PanelsCollection.Count() == 3)
                        {
                            Chart.SetPanelHeight(0, height * 0.94);
                            Chart.SetPanelHeight(1, height * 0.03);
                            Chart.SetPanelHeight(2, height * 0.03);
                        }
                    }
                    this.UpdatePriceSeriesColor();

                    if (this.ShowInfoPanel)
                    {
                        Chart.InfoPanelPosition = Chart.InfoPanelPosition = StockChartProperties.GetInfoPanelPosition(this);
                    }
                    else
                    {
                        Chart.InfoPanelPosition = InfoPanelPositionEnum.None;
                    }
                    // The drawings of the product are loaded again after the series are rebuilt.
                    this.InitLineAndMarks();

                    // Superposed varieties are re-initialised for the new code and reloaded, so
                    // varieties from the previous product are not shown against this one.
                    if (currentVariety != null && StockChartProperties.GetShowVarietySuperposition(this))
                    {
                        QuoteCode quoteCode = new QuoteCode(currentProdCode, currentMarketCode);
                        currentVariety.InitVarietyInfo(quoteCode, true);
                        List<VarietyInfo> varietyInfos = currentVariety.GetVarietyInfo(quoteCode);
                        currentVariety.SuperpositionVariety(quoteCode, varietyInfos, true);
                        if (currentVariety.VarietySuperpositionWindow != null)
                        {
                            currentVariety.VarietySuperpositionWindow.InitVarietySuperpositionList(varietyInfos, this.GetVarietyInfo());
                        }
                        ReLoadVarietySuperposition(varietyInfos);
                    }
                    if (StockChartProperties.GetShowIndicator(this))
                    {
                        // The indicator and formula panels are set up before the calculation so
                        // that it finds its target windows.
                        SetIndicatorPanel();
                        SetQFormulaPanel();
                        // Indicators are calculated from currentWindowNum. With
                        // indicators off, numbering starts right after the default panes.
                        CalcOrDeleteIndicator(currentWindowNum);
                    }
                    else
                    {
                        AllWindowNum = defaultPanes;
                        currentWindowNum = defaultPanes;
                    }
                    if (StockChartProperties.GetShowAnnouncement(this))
                    {
                        // Ex-right information is requested only for non-futures markets, starting
                        // from the first bar's date.
                        if (!MarketCodeConstant.IsFutureData(marketCode))
                        {
                            GetExeRightInfo(prodCode, marketCode, products[0].DateTime);
                        }
                        // Ex-right marks are drawn only on the Day chart.
                        if (this.stockChartType == Quote.StockChartType.Day)
                        {
                            ShowExeRightMarkers(prodCode, marketCode, DateTime.Now);
                        }
                    }

                    // The volume panel is moved so that its top sits directly at the main panel's
                    // height, just beneath the price panel after the resizing above.
                    if (this.volumePanel != null)
                    {
                        Chart.SetPanelTop(this.volumePanel, mainPanel.Height);
                    }
                    this.CollectThemeSourceString = string.Format("### 1.5 品种切换变化:证券代码{0},{1}_{2}", currentProdCode, currentMarketCode, this.stockChartType.ToString());
                    // Melt ends the Freeze taken at the start of this block, and Update(true)
                    // redraws with everything appended above.
                    Chart.Melt();
                    Chart.Update(true);
                }


            }
            catch (Exception ex)
            {
                // The exception is only logged at error level, and the finally block below still
                // runs.
                QuoteLogger.Logger.LogException(ex, "条件选股方法公式-异常", HSLogLevel.ERROR);
            }
            finally
            {
                // This block runs on every exit, including the early returns and after a logged
                // exception. Listeners of ChartInitComplete are therefore notified even when
                // loading stopped partway.
                if (this.Chart != null)
                {
                    ChartInitComplete?.Invoke(Chart, new EventArgs());
                    if (IsDefaultFocused)
                    {
                        this.Chart.Focus();
                    }
                    // The grid frame setting is reapplied last, on every path, including when the
                    // chart was not loaded.
                    this.Chart.GridFrameLine = StockChartProperties.GetShowGridFrameLine(this);
                }
            }
        }
    }
}
