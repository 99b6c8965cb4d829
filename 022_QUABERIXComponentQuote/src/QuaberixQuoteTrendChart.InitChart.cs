/*
 * Rebuilds the intraday trend chart for one product from a list of TrendInfo points. InitChart
 * first records the product, chart type and data, and drops any leftover line study. With no data
 * it clears the chart and reports empty titles. Otherwise it freezes the chart and saves the
 * drawings stored under the previous reportName. It then clears the series, sets up the main
 * panel, axes and colours, and adds the price, average and optional auction and column series.
 * Next it appends one value per point, pads the rest of each trade period with empty slots and
 * builds the X-axis labels. Last it reloads drawings under a new reportName and melts the chart.
 * Errors are reported on a background task, and the finally block always raises
 * InitChartCompleted.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTrendChart : ComponentBase, HSUCF.WPF.Core.IHandle<ThemeChangedMessage>,
        HSUCF.WPF.Core.IHandle<MenuChangeMessage>, HSUCF.WPF.Core.IHandle<QFormulaMessage>,
        IDisposable, ITradeMarkerDisplayChart
    {
        /// <summary>
        /// 初始化图形
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="products">产品信息</param>
        /// <param name="type">图形类型</param>
        /// <param name="baseValue">价格变化基准</param>
        /// <param name="ocallTickInfos">集合竞价列表</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitChart(string prodCode, IList<TrendInfo> products, StockChartType type, double baseValue = -1, IList<OcallTickInfo> ocallTickInfos = null)
        {
            // Every exit, including the early returns below, passes through the finally block, so
            // InitChartCompleted is raised on every call, even when nothing is drawn.
            try
            {
                // product不能为0
                if (string.IsNullOrEmpty(prodCode))
                {
                    // Nothing has been stored yet, so an empty product code leaves the previous
                    // product and chart untouched.
                    return;
                }

                // prodCode当前产品代码
                CurrentProdCode = prodCode;

                // type当前趋势图类型
                CurrentChartType = type;

                // allProductInfo所有产品信息
                AllProductInfo = products;

                // 表格控件
                if (null == Chart)
                {
                    // CurrentProdCode, CurrentChartType and AllProductInfo are already replaced
                    // when this return is taken, so later calls see the new product even though
                    // nothing was drawn.
                    return;
                }

                // 暂不显示统计条
                Chart.HideStatistic();

                StockChartHelper.SetZoomStyle(Chart);

                // The leftover line study is removed before the empty-data check, so it is dropped
                // whether the chart is about to be rebuilt or cleared; nulling the field keeps it
                // from being removed a second time.
                if (_residualLineStudy != null)
                {
                    //删除画线剩余
                    Chart.RemoveObject(_residualLineStudy);
                    _residualLineStudy = null;
                }

                // products为null, 或者0长度时冻结界面
                if (products == null || products.Count == 0)
                {
                    if (Chart != null)
                    {
                        // 清空
                        Chart.ClearAll();

                        // Nulling the panel fields makes the null check further down add a new top
                        // panel on the next call that has data.
                        mainPanel = null;
                        _extraPanel = null;

                        Chart.Symbol = "";
                        Chart.Update();

                        // Title panel listeners receive three nulls, which is how an empty chart
                        // is reported to them.
                        TitlePanelUpdated?.Invoke(null, null, null);
                    }

                    return;
                }

                // 界面没有加载好
                if (IsChartLoaded == false)
                {
                    // When the view is not loaded, the product fields and AllProductInfo are
                    // updated but no series is built.
                    return;
                }

                // The colour factory is created once and reset on later calls, so colour
                // assignment starts over on each rebuild.
                if (colorFactory == null)
                {
                    colorFactory = new ColorFactory();
                }
                else
                {
                    colorFactory.Reset();
                }

                OnTxtReportToolTipChanged(new VarietyInfo(symbolName, CurrentProdCode, MarketCode));

                // Freeze is paired with the Melt call near the end; all series and panel changes
                // in between are made while the chart is frozen.
                Chart.Freeze();

                // reportName still holds the key built for the previously shown product (it is
                // reassigned only near the end), so the previous product's drawings are saved
                // before its series are cleared.
                Chart.SavePaintStudies(reportName);

                Chart.ClearAllSeries();

                Chart.Symbol = prodCode;
                // The indicator engine follows the global UseQFormulaEngine setting on every
                // rebuild.
                Chart.IndicatorEngine = StockChartProperties.UseQFormulaEngine ? IndicatorEngine.QFormula : IndicatorEngine.JavaCore;

                // 品种快照
                QuoteSnapshot quoteValue = ((IQuoteBase)QuaberixContext.QuoteAdapter).GetSnapshotByCache(CurrentProdCode, MarketCode);

                // The trading day defaults to today's date and is replaced by the snapshot's
                // MarketDate only when a snapshot exists and its value parses with the expected
                // format.
                DateTime tradingDay = DateTime.Now.Date;
                DateTime paraDate;
                if (quoteValue != null
                    && DateTime.TryParseExact(Convert.ToString(quoteValue.MarketDate),
                                                StringProtector.Get(35950),
                                                System.Globalization.CultureInfo.CurrentCulture,
                                                System.Globalization.DateTimeStyles.None,
                                                out paraDate))
                {
                    tradingDay = paraDate;
                }

                // The pre-open auction window is fixed at 9:15 to 9:25 on the trading day.
                Chart.BeforeCollectBidPeriod = new TradePeriod(tradingDay.AddHours(9).AddMinutes(15),
                    tradingDay.AddHours(9).AddMinutes(25));
                // The auction area is shown only when tick data was passed in and a single day is
                // displayed; multi-day views never show it.
                Chart.DisplayCollectBid = (ocallTickInfos == null || DisplayDays != 1) ? false : true;
                Chart.CrossHairsText = false;
                // ShowCrossHair, CrossHairs and CrossHairsText all end up with the value returned
                // by GetShowCrossHair.
                Chart.ShowCrossHair = Chart.CrossHairs = Chart.CrossHairsText = StockChartProperties.GetShowCrossHair(this);
                Chart.InfoPanelItemsOrientation = StockChartProperties.GetInfoPanelItemsHorizontalOrientation(this) == true ? InfoPanelItemsOrientation.Horizontal : InfoPanelItemsOrientation.Vertical;

                if (Chart.YAxisWidth != StockChartProperties.GetYAxisWidth(this))
                {
                    Chart.YAxisWidth = StockChartProperties.GetYAxisWidth(this);
                }

                // panel0面板 包括k线，指数，竞价量
                if (mainPanel == null)
                {
                    // The main panel is kept between calls and created only when none exists, for
                    // example on the first call or after the empty-data branch nulled it.
                    mainPanel = Chart.AddChartPanel(ChartPanel.PositionType.Top);
                }

                // 设置指标下面
                Panel.SetZIndex(mainPanel, 1);

                StockChartHelper.SetStyle(mainPanel, this);
                StockChartHelper.SetBackground(mainPanel, Background);

                SetTrendPanelStyle(mainPanel);

                mainPanel.ReverseYCoordinate = StockChartProperties.GetReverseYCoordinate(this);

                // Futures status is taken from the first point's market code; it decides whether
                // position values are appended and padded below.
                isFutureData = MarketCodeConstant.IsFutureData(products[0].MarketCode);

                bool showVolumePanel = StockChartProperties.GetShowVolumePanel(this);
                // The volume panels are dropped when the volume panel is switched off or no volume
                // indicator is chosen; the null fields also make the padding loop skip the volume
                // appends.
                if (showVolumePanel == false || VolRibbonValues == VolIndicator.None)
                {
                    _extraPanel = null;
                    ExtraPanel = null;
                    ExtraPanel2 = null;
                }
                else
                {
                    InitExtraPanel();
                }

                // The same name is used to create the average series and in every AppendValue call
                // for it, so the two must stay in step.
                string extraSeries = GetAvgSeriesName();

                // The series name given here must match the name used by the AppendValue calls for
                // the price line below.
                _priceSeries = (ModulusFE.Standard)Chart.AddSeries(StringProtector.Get(36900), mainPanel.Index, false);
                _avgPriceSeries = (ModulusFE.Standard)Chart.AddSeries(extraSeries, mainPanel.Index, false);

                _avgPriceSeries.SmoothLineChart = true;
                // Stroke, up and down colours all come from the same resource, so the average line
                // is drawn in a single colour.
                _avgPriceSeries.StrokeColor = StockChartHelper.GetResource(StringProtector.Get(46756)).Color;
                _avgPriceSeries.UpColor = StockChartHelper.GetResource(StringProtector.Get(46756)).Color;
                _avgPriceSeries.DownColor = StockChartHelper.GetResource(StringProtector.Get(46756)).Color;

                _priceSeries.VarietyInfo = GetVarietyInfo();

                mainPanel.RightYAxisDisplayMode = YAxisDisplayMode.CurrentPrice;

                StockChartHelper.SetStyle(Chart, this);
                StockChartHelper.SetBackground(Chart, Background);

                Chart.LimitUpPrice = price_limit_up;
                Chart.LimitDownPrice = price_limit_down;
                Chart.InfoPanelCaptionWidth = 40;
                // The value column is 70 wide in horizontal layout and 54 in vertical layout.
                Chart.InfoPanelValueWidth = StockChartProperties.GetInfoPanelItemsHorizontalOrientation(this) == true ? 70 : 54;

                Chart.VolumeUpDownFollowSeries = _priceSeries;

                Chart.DisableZoomArea = false;
                Chart.EnableZoomAreaZoom = false;
                Chart.ShowZoomButton = true;

                mainPanel.EnableZoomArea = true;

                mainPanel.ShowCurrentPriceLine = ShowCurrentPriceLine;
                mainPanel.CurrentPriceLineStroke = StockChartHelper.GetResource(StringProtector.Get(91832)) as Brush;
                mainPanel.CurrentPriceLineFollowSeries = _priceSeries;

                mainPanel.SymbolName = symbolName;

                // 十字光标跟随我们的走势图
                mainPanel.CrossHairsFollowSeries = _priceSeries;

                mainPanel.CrossHairsAlowaysFollowSeries = StockChartProperties.GetCrossHairsAlowaysFollowSeries(this);

                mainPanel.YAxisUseUpDownColors = true;
                mainPanel.IncludeMaxMinPoints = true;
                mainPanel.YAxisLabeltexHeightMultiples = StockChartProperties.GetYAxisLabeltexHeightMultiples(this);

                // 主图Y轴分割线非均匀间距
                if (ShowAverageHorizontal)
                {
                    // Symmetric grid with a fixed step: for an index the step comes from
                    // CalcStepValue of the snapshot's ChangeBasePrice, otherwise it is one unit of
                    // the last price digit, e.g. ProductDecimalDigits 3 gives 0.001.
                    _yGridStepType = YGridStepType.Symmetric;
                    _useXGridStepValue = true;

                    double stepValue = 1;
                    if (CategoryEnum == MarketCategoryEnum.Index)
                    {
                        if (quoteValue != null)
                        {
                            stepValue = CalcStepValue(quoteValue.ChangeBasePrice);
                        }
                        else
                        {
                            // Without a snapshot the index step stays at 1.
                            QuoteLogger.Logger.LogWarn("QuaberixQuoteTrendChart.InitChart", "交易所指数品种的快照Market={0}, Code={1}的昨收价为0，导致以下分割线被隐藏：黄色（昨收价），红色（涨1%），绿(跌1%)");
                        }
                    }
                    else
                    {
                        stepValue = Math.Pow(0.1, ProductDecimalDigits);
                    }

                    // The first argument 0 addresses the first panel; the step value and the flag
                    // follow the branch chosen above.
                    Chart.SetYStepValue(0, stepValue, _useXGridStepValue);
                }
                else
                {
                    // Automatic grid spacing is requested with a step of 0 and the flag off.
                    _yGridStepType = YGridStepType.Auto;
                    _useXGridStepValue = false;

                    Chart.SetYStepValue(0, 0, _useXGridStepValue);
                }

                #region 价格精度

                Chart.YGridStepType = _yGridStepType;

                #endregion end

                #region 限价

                // Only index products whose market code starts with one of the two prefixes lose
                // coordinate support; all other products keep it.
                if (CategoryEnum == MarketCategoryEnum.Index && !string.IsNullOrEmpty(MarketCode))
                {
                    // 指数不支画线的限价
                    if (MarketCode.StartsWith(StringProtector.Get(9622)) || MarketCode.StartsWith(StringProtector.Get(9718)))
                    {
                        SupportCoordinate = false;
                    }
                    else
                    {
                        SupportCoordinate = true;
                    }

                }
                else
                {
                    SupportCoordinate = true;
                }

                // isBlock limits the block entry in the context menu to codes found in the
                // component field configuration.
                var isBlock = ComponentFieldsConfigOper.Instance.ExistsBlock(new QuoteCode(CurrentProdCode, MarketCode));

                // With coordinate support, uniform distribution and enlarged coordinates are
                // opposites driven by the same property; without it, points are always distributed
                // uniformly and enlargement is off.
                mainPanel.UniformDistributePoints = SupportCoordinate ? !StockChartProperties.GetEnlargeCoordinateProperty(this) : true;

                //单坐标和异坐标
                mainPanel.EnlargeCoordinate = SupportCoordinate ? StockChartProperties.GetEnlargeCoordinateProperty(this) : SupportCoordinate;

                // A limit-up price of 0 is treated as having no price limit: the context menu gets
                // false as its last flag and the limit-up coordinate is switched off.
                if (Chart.LimitUpPrice == 0)
                {
                    StockChartHelper.SetTrendContextMenu(this.Chart, this, StockChartProperties.GetShowStockBlock(this) && isBlock, false);
                    mainPanel.LimitUpCoordinate = false;
                }
                else
                {
                    StockChartHelper.SetTrendContextMenu(this.Chart, this, StockChartProperties.GetShowStockBlock(this) && isBlock, true);
                    // The limit-up coordinate is on only when coordinates are supported and the
                    // property enables it.
                    mainPanel.LimitUpCoordinate = SupportCoordinate ? StockChartProperties.GetLimitUpCoordinateProperty(this) : SupportCoordinate;
                }
                #endregion 限价

                #region 走势图样式

                // When the resource is missing, the price line keeps its default stroke colour.
                var normal = StockChartHelper.GetResource(StringProtector.Get(46834)) as Brush;
                if (normal != null)
                {
                    _priceSeries.StrokeColor = (normal as SolidColorBrush).Color;
                }
                // Up and down colours are the same, so the price line does not change colour with
                // direction.
                _priceSeries.DownColor = _priceSeries.UpColor = StockChartHelper.GetResource(StringProtector.Get(46924)).Color;


                // 竞集成交量线
                if (Chart.DisplayCollectBid)
                {
                    // The auction price series copies the price line's colours so the two read as
                    // one line.
                    OcallSeries = Chart.AddCollectBidPriceSeries(StringProtector.Get(92098), mainPanel.Index);
                    OcallSeries.StrokeColor = _priceSeries.StrokeColor;
                    OcallSeries.DownColor = OcallSeries.UpColor = _priceSeries.DownColor;
                }
                else
                {
                    OcallSeries = null;
                }

                // 竞集图
                if (Chart.DisplayCollectBid)
                {
                    // Empty values are appended every second from 9:15:00 to 9:25:00 inclusive,
                    // 601 slots per series, so the auction area has a full time axis before any
                    // tick is placed.
                    for (DateTime time = Chart.BeforeCollectBidPeriod.StartTime;
                        time <= Chart.BeforeCollectBidPeriod.EndTime;
                        time = time.AddSeconds(1))
                    {
                        Chart.AppendCollectBidValue(StringProtector.Get(92098), time, null);

                        if (ShowBidAmount)
                        {
                            Chart.AppendCollectBidValue(StringProtector.Get(92108), time, null);
                            Chart.AppendCollectBidValue(StringProtector.Get(92118), time, null);
                        }
                    }

                    // A value of _preClosePrice, and 0 for the two amount series, is appended at
                    // the start moment of the window.
                    var productPriceZeroMoment = Chart.BeforeCollectBidPeriod.StartTime;
                    Chart.AppendCollectBidValue(StringProtector.Get(92098),
                        productPriceZeroMoment, Convert.ToDouble(_preClosePrice));

                    if (ShowBidAmount)
                    {
                        Chart.AppendCollectBidValue(StringProtector.Get(92108), productPriceZeroMoment, 0);
                        Chart.AppendCollectBidValue(StringProtector.Get(92118), productPriceZeroMoment, 0);
                    }

                    // ocallTickInfos cannot be null here because DisplayCollectBid was set only
                    // when it was non-null.
                    foreach (var item in ocallTickInfos)
                    {
                        // Dropping milliseconds aligns each tick with the one-second slots, e.g.
                        // 09:20:03.456 becomes 09:20:03.000.
                        var time = item.DateTime.AddMilliseconds(-item.DateTime.Millisecond);   // 去掉毫秒级别的数据
                        Chart.AppendCollectBidValue(StringProtector.Get(92098), time, Convert.ToDouble(item.Price));

                        if (ShowBidAmount)
                        {
                            Chart.AppendCollectBidValue(StringProtector.Get(92108), time, Convert.ToDouble(item.Amount));
                            Chart.AppendCollectBidValue(StringProtector.Get(92118), time, Convert.ToDouble(item.UnMatchAmount));
                        }
                    }
                }

                #endregion end

                #region 填入数据源

                // These hold the last non-zero average and price, carried forward over points
                // whose value is zero.
                decimal trendInfoAvgPriceCorrectNo0;
                decimal trendInfoPriceCorrectNo0;

                trendInfoAvgPriceCorrectNo0 = trendInfoPriceCorrectNo0 = 0;
                // Both flags start false on every rebuild and are set inside the loop once an
                // average value or a red-green column is appended.
                HasWavgSeries = false;
                HasRedGreenCol = false;

                // 左下的红绿柱
                if (StockChartProperties.GetShowRedGreenMenu(this))
                {
                    // The column series is created only when its menu is enabled; its
                    // StandardValue is the previous close, and ShowRedGreen sets whether it is
                    // visible.
                    ColSeries = (Column)Chart.AddColumnSeries(StringProtector.Get(92130), mainPanel.Index, false);
                    ColSeries.YAxisPosition = System.Windows.HorizontalAlignment.Center;
                    ColSeries.IsSuperposition = true;
                    ColSeries.StrokeThickness = 1;
                    ColSeries.StandardValue = _preClosePrice.ToDouble();
                    ColSeries.StrokeColor = SystemCommomStyle.StockNormalBrush.Color;
                    ColSeries.UpColor = SystemCommomStyle.StockUpBrush.Color;
                    ColSeries.DownColor = SystemCommomStyle.StockDownBrush.Color;
                    ColSeries.Visible = ShowRedGreen;
                    ColSeries.Selectable = false;
                }
                else
                {
                    ColSeries = null;
                }

                // With SkipFirstTrendInfo set, the loop breaks on the second element, so only the
                // first point is charted.
                int num = 0;
                foreach (var tradedata in products)
                {
                    if (SkipFirstTrendInfo && num > 0)
                        break;

                    num += 1;

                    // products is non-empty at this point, so the precision always comes from the
                    // first point and every point uses the same axis precision.
                    int pricePricesion = products.Count > 0 ? products[0].PricePricesion : 2;

                    Chart.ScalePrecision = pricePricesion;
                    Chart.ScalePrecisionForPercentageMode = 2; // 百分比模式下的Y轴标签的小数点位数

                    // 价格精度格式化
                    if (CategoryEnum == MarketCategoryEnum.Index)
                    {
                        mainPanel.YAxisLabelFormatter = StockChartHelper.CreateTradingPriceFormatter(MarketCode, pricePricesion);
                    }
                    else
                    {
                        mainPanel.YAxisLabelFormatter = null;
                    }

                    mainPanel.YAxisScalePrecision = pricePricesion;

                    // For inactive futures, points inside _inactiveTradePeriod get no average
                    // value; all other points go through the average logic.
                    if (!_isFutureInactive || _inactiveTradePeriod == null || tradedata.DateTime < _inactiveTradePeriod.StartTime || tradedata.DateTime > _inactiveTradePeriod.EndTime)
                    {
                        // A zero average takes the last non-zero average; before any exists,
                        // non-index products use the point's PreClosePrice and index products get
                        // nothing, e.g. averages 0, 10.5, 0 with previous close 10 give 10, 10.5,
                        // 10.5.
                        if (tradedata.AvgPrice == decimal.Zero)
                        {
                            if (trendInfoAvgPriceCorrectNo0 != decimal.Zero)
                            {
                                Chart.AppendValue(extraSeries, tradedata.DateTime, trendInfoAvgPriceCorrectNo0.ToDouble());
                                HasWavgSeries = true;
                            }
                            else
                            {
                                if (CategoryEnum != MarketCategoryEnum.Index)
                                {
                                    Chart.AppendValue(extraSeries, tradedata.DateTime, tradedata.PreClosePrice.ToDouble());
                                    HasWavgSeries = true;
                                }
                            }
                        }
                        else
                        {
                            trendInfoAvgPriceCorrectNo0 = tradedata.AvgPrice;
                            Chart.AppendValue(extraSeries, tradedata.DateTime, tradedata.AvgPrice.ToDouble());
                            HasWavgSeries = true;
                        }
                    }

                    // Balance is added to the extra data only when the volume indicator is not
                    // Balance and no position panel is open.
                    if (VolRibbonValues != VolIndicator.Balance && !_hasPositionPanel && !_hasSecondPositionPanel && !_hasCustomerPositionPanel)
                    {
                        Chart.AppendExtraValue(StringProtector.Get(36940), tradedata.DateTime, tradedata.Balance.ToDouble());
                    }

                    if (isFutureData)
                    {
                        Chart.AppendExtraValue(StringProtector.Get(45790), tradedata.DateTime, (double)(tradedata.Position));
                    }
                    // A zero price records 0 change and 0 percent for that point.
                    if (tradedata.Price == decimal.Zero)
                    {
                        Chart.AppendExtraValue(StringProtector.Get(36908), tradedata.DateTime, 0);
                        Chart.AppendExtraValue(StringProtector.Get(36932), tradedata.DateTime, 0);
                        Chart.ExtraData[StringProtector.Get(36932)].PostFix = StringProtector.Get(36966);
                    }
                    else
                    {
                        // baseValue -1 means no base was given, so the point's own Change and
                        // ChangePct are used, the latter times 100; otherwise, e.g. price 10.5
                        // against base 10 gives a change of 0.5 and 5 percent; a base of 0 gives
                        // an infinite or NaN percent from double division.
                        if (baseValue != -1)
                        {
                            var changeSub = tradedata.Price.ToDouble() - baseValue;
                            var changePctSub = changeSub / baseValue * 100;
                            Chart.AppendExtraValue(StringProtector.Get(36908), tradedata.DateTime, changeSub);
                            Chart.AppendExtraValue(StringProtector.Get(36932), tradedata.DateTime, changePctSub);
                            Chart.ExtraData[StringProtector.Get(36932)].PostFix = StringProtector.Get(36966);
                        }
                        else
                        {
                            Chart.AppendExtraValue(StringProtector.Get(36908), tradedata.DateTime, tradedata.Change.ToDouble());
                            Chart.AppendExtraValue(StringProtector.Get(36932), tradedata.DateTime, tradedata.ChangePct.ToDouble() * 100);
                            Chart.ExtraData[StringProtector.Get(36932)].PostFix = StringProtector.Get(36966);
                        }
                    }

                    // A zero price repeats the last non-zero price, or the point's PreClosePrice
                    // before any exists; unlike the average, this also applies to index products.
                    if (tradedata.Price == decimal.Zero)
                    {
                        if (trendInfoPriceCorrectNo0 != decimal.Zero)
                        {
                            Chart.AppendValue(StringProtector.Get(36900), tradedata.DateTime, trendInfoPriceCorrectNo0.ToDouble());
                        }
                        else
                        {
                            Chart.AppendValue(StringProtector.Get(36900), tradedata.DateTime, tradedata.PreClosePrice.ToDouble());
                        }
                    }
                    else
                    {
                        trendInfoPriceCorrectNo0 = tradedata.Price;
                        Chart.AppendValue(StringProtector.Get(36900), tradedata.DateTime, tradedata.Price.ToDouble());
                    }

                    // Nothing is appended until the first point with a rise or fall above zero;
                    // after that every point is appended, e.g. previous close 3000, rise 12, fall
                    // 5 gives 3007.
                    if (ColSeries != null)
                    {
                        if (HasRedGreenCol)
                        {
                            Chart.AppendValue(StringProtector.Get(92130), tradedata.DateTime, _preClosePrice.ToDouble() + tradedata.IndexRiseTrend - tradedata.IndexFallTrend);
                        }
                        else
                        {
                            if (tradedata.IndexRiseTrend > 0 || tradedata.IndexFallTrend > 0)
                            {
                                Chart.AppendValue(StringProtector.Get(92130), tradedata.DateTime, _preClosePrice.ToDouble() + tradedata.IndexRiseTrend - tradedata.IndexFallTrend);

                                HasRedGreenCol = true;
                            }
                        }
                    }
                }

                // The last point sets the next time slot and the after-market totals below.
                AllProductInfoRecentOne = products[products.Count - 1];
                #region 集合竞价开盘后直接取右边缘的值

                // totalVolume and totalBalance are reduced by the last point's regular-session
                // part (total minus after-market), while the WithAfterMarket fields are
                // overwritten with the sum, e.g. Amount 1000 and AmountAfterMarket 50 lower
                // totalVolume by 950 and set the other to 1050.
                totalVolume -= products[products.Count - 1].Amount - products[products.Count - 1].AmountAfterMarket;
                totalBalance -= products[products.Count - 1].Balance - products[products.Count - 1].BalanceAfterMarket;

                totalVolumeWithAfterMarket = products[products.Count - 1].Amount + products[products.Count - 1].AmountAfterMarket;
                totalBalanceWithAfterMarket = products[products.Count - 1].Balance + products[products.Count - 1].BalanceAfterMarket;
                #endregion

                Chart.DisplayAllRecords = true;
                Chart.FirstVisibleRecord = 0;

                // 昨收价
                if (baseValue != -1)
                {
                    // The Y-axis up and down colours are split at baseValue when one is given,
                    // otherwise at the previous close.
                    mainPanel.YAxisColorsBaseOnValue = baseValue;
                    mainPanel.YAxisColorsBaseOnSeries = null;
                }
                else
                {
                    mainPanel.YAxisColorsBaseOnValue = _preClosePrice.ToDouble();
                    mainPanel.YAxisColorsBaseOnSeries = null;
                }

                // 最后一个数据点的下一时刻
                DateTime tradingtimeLast = AllProductInfoRecentOne.DateTime.AddSeconds(TimeGap);

                // Labels and trade periods are cleared and rebuilt below, so earlier products'
                // periods do not remain.
                Chart.CalendarVersion = CalendarVersionType.Second;
                Chart.PaintXAxisLabelWithTradePeriods = true;
                Chart.UserXAxisLabels.Clear();
                Chart.TradePeriods.Clear();

                #region 网格线

                // Without custom periods, two default sessions, 9:30 to 11:30 and 13:00 to 15:00,
                // are used on the date of the slot after the last point, with labels at 9:30,
                // 10:30, 11:30, 14:00 and 15:00.
                if (GetCustomTradePeriods() == null)
                {
                    // 默认的是国内指数时间
                    Chart.CalenderXAxisDateTimeFormat = StringProtector.Get(40014);
                    Chart.CrossHairsTextTimeFormat = StringProtector.Get(39364);

                    Chart.TradePeriods.Add(new ModulusFE.TradePeriod(tradingtimeLast.Date.Add(new TimeSpan(9, 30, 0)), tradingtimeLast.Date.Add(new TimeSpan(11, 30, 0))));
                    Chart.TradePeriods.Add(new ModulusFE.TradePeriod(tradingtimeLast.Date.Add(new TimeSpan(13, 00, 00)), tradingtimeLast.Date.Add(new TimeSpan(15, 00, 00))));

                    Chart.UserXAxisLabels.Add(tradingtimeLast.Date.Add(new TimeSpan(9, 30, 0)));
                    Chart.UserXAxisLabels.Add(tradingtimeLast.Date.Add(new TimeSpan(10, 30, 0)));
                    Chart.UserXAxisLabels.Add(tradingtimeLast.Date.Add(new TimeSpan(11, 30, 0)));
                    Chart.UserXAxisLabels.Add(tradingtimeLast.Date.Add(new TimeSpan(14, 00, 0)));
                    Chart.UserXAxisLabels.Add(tradingtimeLast.Date.Add(new TimeSpan(15, 00, 0)));
                }
                else
                {
                    // For one day, the first period's start is labeled, then each full hour after
                    // a period's start and its end, e.g. 9:00 to 10:15 gives 9:00, 10:00 and
                    // 10:15; later periods' starts are not labeled.
                    if (DisplayDays == 1)
                    {
                        Chart.CalenderXAxisDateTimeFormat = StringProtector.Get(40014);
                        Chart.CrossHairsTextTimeFormat = StringProtector.Get(39364);

                        Chart.TradePeriods.AddRange(GetCustomTradePeriods());
                        foreach (var item in GetCustomTradePeriods())
                        {
                            if (!Chart.UserXAxisLabels.Any())
                            {
                                Chart.UserXAxisLabels.Add(item.StartTime);
                            }

                            for (var i = item.StartTime.AddHours(1); i < item.EndTime; i = i.AddHours(1))
                            {
                                Chart.UserXAxisLabels.Add(i);
                            }

                            Chart.UserXAxisLabels.Add(item.EndTime);
                        }
                    }
                    else
                    {
                        // For several days, a label is added for each distinct point time, and the
                        // Exists check keeps duplicates out.
                        Chart.CalenderXAxisDateTimeFormat = StringProtector.Get(79334);
                        Chart.CrossHairsTextTimeFormat = StringProtector.Get(92140);

                        Chart.TradePeriods.AddRange(GetCustomTradePeriods());
                        var dates = products.Select(x => x.DateTime).Distinct();
                        foreach (var item in dates)
                        {
                            if (!Chart.UserXAxisLabels.Exists(x => x == item))
                            {
                                Chart.UserXAxisLabels.Add(item);
                            }
                        }
                    }
                }

                #endregion end

                // tradingtime上午实际交易时间或者下午实际交易时间
                foreach (var tradePeriod in Chart.TradePeriods)    // 分为上午和下午交易
                {
                    // Each period not yet passed is padded with empty values from the later of the
                    // next slot and the period start through the period end; e.g. last point 10:00
                    // and TimeGap 60 pad 10:01 to 11:30, then 13:00 to 15:00. The loop advances
                    // only by TimeGap, so it needs a positive TimeGap to end.
                    if (tradingtimeLast > tradePeriod.EndTime)
                    {
                        // 已过该交易时段，跳过
                        continue;
                    }
                    tradingtimeLast = tradingtimeLast > tradePeriod.StartTime ? tradingtimeLast : tradePeriod.StartTime;

                    while (tradingtimeLast <= tradePeriod.EndTime)
                    {
                        if (ExtraPanel != null)
                        {
                            // The volume padding uses the chart symbol as its series name.
                            Chart.AppendVolumeValue(Chart.Symbol, tradingtimeLast, null);
                        }
                        if (ExtraPanel2 != null)
                        {
                            Chart.AppendValue(Chart.Symbol, tradingtimeLast, null);
                        }

                        Chart.AppendValue(extraSeries, tradingtimeLast, null);
                        Chart.AppendValue(StringProtector.Get(36900), tradingtimeLast, null);

                        if (isFutureData)
                        {
                            Chart.AppendExtraValue(StringProtector.Get(45790), tradingtimeLast, null);
                        }

                        Chart.AppendExtraValue(StringProtector.Get(36908), tradingtimeLast, null);
                        Chart.AppendExtraValue(StringProtector.Get(36932), tradingtimeLast, null);

                        tradingtimeLast = tradingtimeLast.AddSeconds(TimeGap);
                    }
                }

                Chart.FirstVisibleRecord = 0;

                #endregion end

                // The main panel takes 94 percent of the summed panel heights in small-screen mode
                // and 75 percent otherwise, e.g. 400 gives 376 or 300.
                var axisPanelHor = Chart.PanelsCollection.Sum(col => col.Height);
                if (StockChartProperties.GetSmallScreenMode(this))
                {
                    Chart.SetPanelHeight(0, axisPanelHor * 0.94);
                }
                else
                {
                    Chart.SetPanelHeight(0, axisPanelHor * 0.75);
                }

                SavedSettingNonLiberalIndicator();
                // ShowInfoPanel false turns the info panel off whatever position is configured.
                Chart.InfoPanelPosition = ShowInfoPanel ? StockChartProperties.GetInfoPanelPosition(this) : InfoPanelPositionEnum.Off;

                if (IsIndicatorsVisible && !string.IsNullOrEmpty(Indicator))
                {
                    _indicatorSelector.SetSelectedIndicator(Indicator);
                    _indicatorSelector.SetIndicatorSelectedStaus(Indicator);
                }

                Chart.IsChartScrollerVisible = false;

                // Formatter and precision are applied again after all series are appended, using
                // the first point's precision or 2.
                if (CategoryEnum == MarketCategoryEnum.Index)
                {
                    mainPanel.YAxisLabelFormatter = StockChartHelper.CreateTradingPriceFormatter(MarketCode, products.Count > 0 ? products[0].PricePricesion : 2);
                }
                else
                {
                    mainPanel.YAxisLabelFormatter = null;
                }
                mainPanel.YAxisScalePrecision = products.Count > 0 ? products[0].PricePricesion : 2;

                // The drawing key combines product, market and chart type, so drawings are kept
                // per combination; the next call saves under this key before rebuilding.
                reportName = string.Format(StringProtector.Get(45800), CurrentProdCode, MarketCode, CurrentChartType.ToString());
                Chart.ReadPaintStudies(reportName);

                // Melt ends the freeze begun before the series were cleared, Update redraws, and
                // panel count listeners are told the new count.
                Chart.Melt();
                Chart.Update();
                OnPanelsCountChanged(Chart.PanelsCount);

                // Superposition runs only when variety info exists and the superposition property
                // is on.
                if (VarieetyInfo != null && StockChartProperties.GetShowVarietySuperposition(this))
                {
                    var qCode = new QuoteCode(CurrentProdCode, MarketCode);

                    VarieetyInfo.InitVarietyInfo(qCode, false);

                    // 必须先InitVarietyInfo，然后叠加品种才会显示信息
                    var varietyInfo = VarieetyInfo.GetVarietyInfo(qCode);
                    VarieetyInfo.SuperpositionVariety(qCode, varietyInfo, false);

                    if (VarieetyInfo.VarietySuperpositionWindow != null)
                    {
                        // The open superposition window is refreshed with the product's variety
                        // info and the price series' variety info.
                        VarieetyInfo.VarietySuperpositionWindow.InitVarietySuperpositionList(varietyInfo, GetVarietyInfo());
                    }
                }
            }
            catch (Exception)
            {
                // The exception is not rethrown: a log message with product code, chart type and
                // point count is sent on a background task, and a failure to send is only logged
                // as a warning.
                Action action = new Action(delegate
                {
                    try
                    {
                        // 推送，可维护内容为：指数代码#走势图类型#产品信息的摘要内容
                        SendSyncMessage("HF_MSG_QUOTE_EXCEPTION_LOG", new short[] { 1, 1 }, 2000, "", $"QUABERIX.Component.Quote.QuaberixQuoteTrendChart.InitChart:{prodCode}#{type}#{products?.Count}#");
                    }
                    catch (Exception exc)
                    {
                        QuoteLogger.Logger.LogWarn("QuaberixQuoteTrendChart.InitChart", "发送消息失败：" + exc);
                    }
                });

                Task.Factory.StartNew(action);
            }
            finally
            {
                // Customer varieties are superposed again only once the chart has reported
                // complete initialisation and at least one is set.
                if (InitTrendChartComplete)
                {
                    if (CustomerVarietyInfos != null && CustomerVarietyInfos.Count() > 0)
                    {
                        VarietiesSuperposition(CustomerVarietyInfos);
                    }
                }

                // 发送完成事件
                InitChartCompleted?.Invoke(this, new EventArgs());

                // Focus is requested only when default focus is configured; Chart may be null here
                // after the early return.
                if (IsDefaultFocused)
                {
                    Chart?.Focus();
                }
            }
        }
    }
}
