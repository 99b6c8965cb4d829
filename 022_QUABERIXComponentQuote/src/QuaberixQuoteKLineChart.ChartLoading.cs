// ********************************************
//  描述：K线分析小部件
// *******************************************

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Component.Quote.Properties;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using ModulusFE;
using static ModulusFE.StockChartX;
using ModulusFE.LineStudies;
using PriceDot = ModulusFE.StockChartX.PriceDot;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteKLineChart : QUABERIX.Core.ComponentBase, IHandle<ThemeChangedMessage>,
        IHandle<QFormulaMessage>, IHandle<QUABERIX.Common.Models.MenuChangeMessage>, IHandle<DeleteQFormulaMessage>
        , IHandle<ZoomLevelMessage>, ISupportPersist, IDisposable, ITradeMarkerDisplayChart
    {

        #region Private fields/属性

        //配置是否已经加载
        private bool isConfigLoaded = false;

        #endregion

        #region Public Methods

        /// <summary>
        /// Reorders, reformats and filters the info-panel items the chart raises before they are
        /// shown, raises InfoPanelUpdated with the price, volume and change items when the panel
        /// sits outside the chart, and finally replaces the calendar item with a date item
        /// formatted for the current period. Items are matched by their caption text, so a caption
        /// renamed here (for example "现价" to "终价") changes which later lookups match it.
        /// </summary>
        private void OnInfoPanelUpdated(object sender, InfoPanelUpdatedEventArgs e)
        {
            // In amount mode with the balance indicator on, "均" is moved to sit right after "价".
            // The insert index is computed after the removal: for [A, 价, B, 均] the index of 价 is
            // 1, removing 均 leaves three items, and Math.Min(2, 2) puts 均 at 2, giving [A, 价, 均,
            // B].
            if (volIndicator == VolIndicator.Amount)
            {
                var priceItemIndex = e.Items.IndexOf(e.Items.FirstOrDefault(item => item.Caption == "价"));
                if (priceItemIndex != -1 && isBalanceIndicatorChecked)
                {
                    var priceItem = e.Items.FirstOrDefault(item => item.Caption == "均");
                    e.Items.Remove(priceItem);
                    e.Items.Insert(Math.Min(e.Items.Count - 1, priceItemIndex + 1), priceItem);
                }
            }
            // This is a separate if, not an else-if of the amount check. The balance and turnover
            // branches below are mutually exclusive.
            if (volIndicator == VolIndicator.Balance)
            {
                // "量" is inserted at the index "额" held before "量" was removed. When "量" came
                // after "额", it lands just before "额". When it came before, "额" has already
                // shifted left by one, so "量" ends up just after it.
                var vol1 = e.Items.IndexOf(e.Items.FirstOrDefault(item => item.Caption == "额"));
                if (vol1 != -1 && isAmountIndicatorChecked)
                {
                    var priceItem = e.Items.FirstOrDefault(item => item.Caption == "量");
                    e.Items.Remove(priceItem);
                    e.Items.Insert(vol1, priceItem);
                }
            }
            else if (volIndicator == VolIndicator.TurnoverRatio)
            {
                // Moves "量" and then "均" in front of "换". The index is bumped after the first
                // insert so that "均" follows "量": [换, X, 量, 均] becomes [量, 换, X, 均] and then [量,
                // 均, 换, X].
                var turnOverIndex = e.Items.IndexOf(e.Items.FirstOrDefault(item => item.Caption == "换"));
                if (turnOverIndex != -1)
                {
                    if (isAmountIndicatorChecked)
                    {
                        var priceItem = e.Items.FirstOrDefault(item => item.Caption == "量");
                        e.Items.Remove(priceItem);
                        e.Items.Insert(turnOverIndex, priceItem);
                        turnOverIndex = turnOverIndex + 1;
                    }
                    if (isBalanceIndicatorChecked)
                    {
                        var priceItem = e.Items.FirstOrDefault(item => item.Caption == "均");
                        e.Items.Remove(priceItem);
                        e.Items.Insert(turnOverIndex, priceItem);
                    }
                }
            }

            // Items are removed while iterating, so i is decremented after each RemoveAt. The next
            // item then slides into slot i and is not skipped.
            for (int i = 0; i < e.Items.Count; i++)
            {
                var item = e.Items[i];
                if (item != null)
                {
                    // Drops series items whose caption is not in indicatorNames, so only the
                    // indicators this chart tracks stay in the panel.
                    if (item is ModulusFE.SeriesInfoPanelItem && !indicatorNames.Contains(item.Caption))
                    {
                        e.Items.RemoveAt(i);
                        i--;
                    }

                    if (item.Caption == "现价" && ShowFinalPriceInfo)
                    {
                        item.Caption = "终价";
                    }
                    // Amount-like values are turned into Chinese-unit text. Values that do not
                    // parse as decimal are left as they are.
                    if (item.Caption == "额" || item.Caption == "均" || item.Caption == "额5")
                    {
                        decimal mount;
                        if (decimal.TryParse(item.Value, out mount))
                        {
                            item.Value = QuoteUtil.ConvertToChineseUnitNumber(mount);
                        }
                    }
                    else if (item.Caption == "幅")
                    {
                        decimal value;
                        if (decimal.TryParse(item.Value, out value))
                        {
                            if (value > 0)
                            {
                                item.Value = "+" + item.Value + "%";
                            }
                            else
                            {
                                item.Value = item.Value + "%";
                            }
                        }
                    }
                    else if (item.Caption == "量")
                    {
                        decimal value;
                        if (decimal.TryParse(item.Value, out value))
                        {
                            if (value > 0)
                            {
                                item.Value = "+" + item.Value;
                            }
                            else
                            {
                                item.Value = item.Value ?? "";
                            }
                        }
                    }
                    // For these product kinds the volume, amount and average items are removed
                    // from the panel. The CITIC branch also renames the price caption to "收盘价"
                    // first, which is the caption the outside-panel lookup below searches for.
                    if (IsCITICBondFutures)
                    {
                        if (item.Caption == "现价")
                        {
                            item.Caption = "收盘价";
                        }
                        if (item.Caption == "额" || item.Caption == "量" || item.Caption == "均")
                        {
                            e.Items.RemoveAt(i);
                            i--;
                        }
                    }
                    if (IsCCCCIFutures)
                    {
                        if (item.Caption == "额" || item.Caption == "量" || item.Caption == "均")
                        {
                            e.Items.RemoveAt(i);
                            i--;
                        }
                    }
                    if (IsNEEQConvertibleBond)
                    {
                        if (item.Caption == "额" || item.Caption == "量" || item.Caption == "均" || item.Caption == "利")
                        {
                            e.Items.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }
            // For these products the chart-mode item (the period label) is taken out of the panel.
            if (IsSpotBidOrIndex)
            {
                var klineType = e.Items.FirstOrDefault(item => item is ChartModeInfoPanelItem);
                if (klineType != null)
                {
                    e.Items.Remove(klineType);
                }
            }
            // For this product kind the chart item and the user item are removed. The first match
            // of each type is the one taken.
            if (IsMMCFESBuyBack)
            {
                var priceItem = e.Items.FirstOrDefault(item => item is ChartInfoPanelItem);
                if (priceItem != null)
                {
                    e.Items.Remove(priceItem);
                }
                var dataItem = e.Items.FirstOrDefault(item => item is UserInfoPanelItem);
                if (dataItem != null)
                {
                    e.Items.Remove(dataItem);
                }
            }
            // Picks the caption of the price item to report outward. Later checks win, so the
            // CITIC caption overrides the final-price caption. The anonymous object is reassigned
            // with the same shape, so the compiler treats it as a single type.
            if (IsInfoPanelOutside)
            {
                var infoPanelItem = new
                {
                    caption = "现价"
                };
                if (ShowFinalPriceInfo)
                {
                    infoPanelItem = new
                    {
                        caption = "终价"
                    };
                }
                if (IsCITICBondFutures)
                {
                    infoPanelItem = new
                    {
                        caption = "收盘价"
                    };
                }
                // For this product kind no volume item is reported: the second argument is null
                // and "量" is passed in the third slot instead of the change item.
                if (IsMMCFESBuyBack)
                {
                    InfoPanelUpdated?.Invoke(e.Items.FirstOrDefault(item => item.Caption == infoPanelItem.caption)
                        , null
                        , e.Items.FirstOrDefault(item => item.Caption == "量"));
                }
                else
                {
                    InfoPanelUpdated?.Invoke(e.Items.FirstOrDefault(item => item.Caption == infoPanelItem.caption)
                        , e.Items.FirstOrDefault(item => item.Caption == "量")
                        , e.Items.FirstOrDefault(item => item.Caption == "幅"));
                }
            }
            // Without a calendar item the method stops here. This skips the date insertion and
            // leaves the panel as reordered above.
            var item1 = e.Items.FirstOrDefault(item => item is CalendarInfoPanelItem) as CalendarInfoPanelItem;
            if (item1 == null)
            {
                return;
            }
            // Week, month and year bars show only the date, and minute bars add hours and minutes.
            // Day bars and other types get no date item, yet the calendar item is still removed
            // below.
            switch (stockChartType)
            {
                case StockChartType.Week:
                case StockChartType.Month:
                case StockChartType.Year:
                    {
                        e.Items.Insert(0, new DateTimeUserInfoPanelItem()
                        {
                            Value = item1.DateTime.ToString("yyyy/MM/dd"),
                            Caption = item1.DateTime.ToString("")
                        });
                        break;
                    }
                case StockChartType.Minute1:
                case StockChartType.Minute3:
                case StockChartType.Minute5:
                case StockChartType.Minute10:
                case StockChartType.Minute15:
                case StockChartType.Minute30:
                case StockChartType.Minute60:
                case StockChartType.Minute120:
                case StockChartType.Minute240:
                    e.Items.Insert(0, new DateTimeUserInfoPanelItem()
                    {
                        Value = item1.DateTime.ToString("yyyy/MM/dd HH:mm"),
                        Caption = item1.DateTime.ToString("")
                    });
                    break;
            }
            // The original calendar item is always dropped once found, so only the formatted date
            // item, if any, remains.
            e.Items.Remove(item1);
        }

        /// <summary>
        /// 设置图表的类型和特定的参数，并设置对应的适配器 [暂时只支持单个Profile]
        /// </summary>
        public async void SetChart(string prodCode, string prodName, string marketCode, StockChartType chartType, bool isReConnect = false)
        {
            //合约切换的时候污标、画线和技术指标的创建前置 
            _marker = new MarkerDisplay();
            // The marker collection is rebuilt from scratch on each product switch, with no fixed
            // value bounds.
            _marker.Maximum = null;
            _marker.Minimum = null;
            // Unsubscribes and clears the previous product before the new data is requested.
            ClearChart();
            //实时图表
            isHistoryMode = false;
            // On reconnect 20 is passed to the data request, otherwise 0.
            var allKLineInfo = await GetStockKLineData(prodCode, prodName, marketCode, chartType, isReConnect ? 20 : 0);
            // Initializes series and subscriptions first, then reloads drawn lines for the
            // product, before any markers are added.
            InitChart(prodName, prodCode, marketCode, allKLineInfo, chartType);
            InitLineAndMarks();

            #region 污标


            // A holiday marker is added only when its span ended before today and both the auto
            // and show flags are set. The day count is inclusive: a span whose end falls two days
            // after its start gives a tick difference of 2 days plus 1, which is "3天", written as
            // a start-to-end range.
            if (StatutoryHolidayProp != null)
            {
                var dateStart = StatutoryHolidayProp.SpanDateStart;
                var dateEnd = StatutoryHolidayProp.SpanDateEnd;

                if (dateEnd?.Date < DateTime.Now.Date && StatutoryHolidayProp.IsAutoBtn && StatutoryHolidayProp.IsShow)
                {
                    var dayNum = new TimeSpan(dateEnd.Value.Ticks - dateStart.Value.Ticks).Days + 1;
                    var dayMsg = string.Empty;
                    if (dayNum == 1)
                    {
                        dayMsg = string.Format("{0}天", dayNum);
                    }
                    else
                    {
                        dayMsg = string.Format("{0}-{1}共{2}天", dateStart.Value.ToString("MM月dd日"),
                                dateEnd.Value.ToString("MM月dd日"), dayNum);
                    }

                    // Anchored at DateStart when set, otherwise at the span start. ValuePosition
                    // is 1 - 1/(101 - FontTag): a FontTag of 1 gives 0.99 and a FontTag of 91
                    // gives 0.9, so a larger tag moves the label lower.
                    _marker.Add(new MarkerDisplayEntry(StatutoryHolidayProp.DateStart ?? dateStart.Value, 0, null, null)
                    {
                        Type = MarkerType.Legal,
                        Content = dayMsg,
                        Stage = MarkerStage.OnChartBackground,
                        ValuePosition = 1 - new Decimal(1.0 / (101.0 - StatutoryHolidayProp.FontTag)),
                        Background = StatutoryHolidayProp.OtherColor.Background,
                        BorderColor = StatutoryHolidayProp.OtherColor.Background,
                        FontColor= StatutoryHolidayProp.OtherColor.Forground
                    });
                }
            }

            //处置提示
            if (HandleWarningProp != null)
            {
                // The warning marker follows the same rule as the holiday marker: the range must
                // have ended before today and both flags must be set. Its dates come from
                // DateStart and DateEnd.
                var hd = HandleWarningProp;
                DateTime? dateStart;
                DateTime? dateEnd;
                if (hd != null)
                {
                    dateStart = hd.DateStart;
                    dateEnd = hd.DateEnd;
                }
                else
                {
                    dateStart = HandleWarningProp.SpanDateStart;
                    dateEnd = HandleWarningProp.SpanDateEnd;
                }
                
                if ( dateEnd?.Date < DateTime.Now.Date && HandleWarningProp.IsAutoBtn && HandleWarningProp.IsShow)
                {
                    var dayNum = new TimeSpan(dateEnd.Value.Ticks - dateStart.Value.Ticks).Days + 1;
                    var dayMsg = string.Empty;
                    if (dayNum == 1)
                    {
                        dayMsg = string.Format("{0}天", dayNum);
                    }
                    else
                    {
                        dayMsg = string.Format("{0}-{1}共{2}天", dateStart.Value.ToString("MM月dd日"),
                                dateEnd.Value.ToString("MM月dd日"), dayNum);
                    }

                    _marker.Add(new MarkerDisplayEntry(dateStart.Value, 0, null, null)
                    {
                        Type = MarkerType.Handle,
                        Content = dayMsg,
                        Stage = MarkerStage.OnChartBackground,
                        ValuePosition = 1 - new Decimal(1.0 / (101.0 - HandleWarningProp.FontTag)),
                        Background = HandleWarningProp.OtherColor.Background,
                        BorderColor = HandleWarningProp.OtherColor.Background,
                        FontColor = HandleWarningProp.OtherColor.Forground
                    });
                }
            }

            // Each manual marker gets one label, built with the same inclusive day count and the
            // same ValuePosition formula as the automatic markers.
            if (StockChartProperties.GetManualMarker(this) != null && StockChartProperties.GetManualMarker(this).Any())
            {
                foreach (MarkerEntity marker in StockChartProperties.GetManualMarker(this))
                {
                    var dayNum = new TimeSpan(marker.DateEnd.Value.Ticks - marker.DateStart.Value.Ticks).Days + 1;

                    var dayMsg = string.Empty;
                    if (dayNum == 1)
                    {
                        dayMsg = string.Format("{0}天", dayNum);
                    }
                    else
                    {
                        dayMsg = string.Format("{0}-{1}共{2}天", marker.DateStart.Value.ToString("MM月dd日"), marker.DateEnd.Value.ToString("MM月dd日"), dayNum);
                    }
                    _marker.Add(new MarkerDisplayEntry(marker.DateStart.Value, 0)
                    {
                        Type = MarkerType.Manual,
                        Content = dayMsg,
                        Stage = MarkerStage.OnChartBackground,
                        ValuePosition = 1 - new Decimal(1.0 / (101.0 - marker.FontTag)),
                        Background = marker.OtherColor.Background,
                        BorderColor = marker.OtherColor.Background,
                        FontColor= marker.OtherColor.Forground
                    });
                }
            }

            // Old markers are cleared before the new collection is attached. The display is
            // switched on only when at least one marker was added.
            Chart.ClearMarkerDisplay();
            Chart.AddMarkerDisplay(_marker);
            if (_marker.Any())
            {
                Chart.ShowMarkerDisplay();
            }

            #endregion
        }

        /// <summary>
        /// Returns the text before the first '.', so "ABC.XY" gives "ABC". A code without a dot is
        /// returned whole, and a null or empty code gives an empty string.
        /// </summary>
        private string GetFirstSuffixKey(string code)
        {
            var key = string.Empty;
            if (!string.IsNullOrEmpty(code))
            {
                key = code.Split('.')[0] + "";
            }
            return key;
        }

        /// <summary>
        /// Same result as the first-suffix key: the segment before the first '.', or empty for a
        /// null or empty code.
        /// </summary>
        private string GetSecondSuffixKey(string code)
        {
            var key = string.Empty;
            if (!string.IsNullOrEmpty(code))
            {
                key = code.Split('.')[0] + "";
            }
            return key;
        }

        /// <summary>
        /// Also returns the segment before the first '.', or empty for a null or empty code.
        /// </summary>
        private string GetThirdSuffixKey(string code)
        {
            var key = string.Empty;
            if (!string.IsNullOrEmpty(code))
            {
                key = code.Split('.')[0] + "";
            }
            return key;
        }

        /// <summary>
        /// Applies the user's saved menu choices for this chart's menu group. Each setting is read
        /// only when its menu is enabled and applied only when the stored value has the expected
        /// type, so a missing or mismatched value leaves the current setting as it is.
        /// </summary>
        private void LoadUserConfiguration()
        {
            if (StockChartProperties.GetShowGapTypeMenu(this))
            {
                var value = UserContext.MenuManager.GetMenuItemValue(
                    StockChartProperties.GetMenuGroupName(this), MenuItemType.KlineGapType);
                if (value is KlineGapType)
                {
                    var klineGapType = (KlineGapType)value;
                    // Hidden turns gaps off. One to Five set the number of gaps drawn and turn
                    // gaps on. Any other value changes nothing on the chart but is still stored
                    // back.
                    switch (klineGapType)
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
                    StockChartProperties.SetKlineGapType(this, klineGapType);
                }
            }
            if (StockChartProperties.GetShowKlineChartType(this))
            {
                var localChartType = StockChartProperties.GetKlineChartType(this);
                var value = UserContext.MenuManager.GetMenuItemValue(
                    StockChartProperties.GetMenuGroupName(this), MenuItemType.KlineChartType);
                if (value is StockChartType)
                {
                    var klineChartType = (StockChartType)value;
                    StockChartProperties.SetKlineChartType(this, klineChartType);
                    // Setting ChartType applies the saved period to the chart, not just to the
                    // stored property.
                    ChartType = klineChartType;
                }
            }
            if (StockChartProperties.GetEnableRestorationOfPowerMenu(this))
            {
                var value = UserContext.MenuManager.GetMenuItemValue(
                    StockChartProperties.GetMenuGroupName(this), MenuItemType.RightRecoveryMode);
                if (value != null)
                {
                    RightRecoveryMode rightRecoveryModel;
                    // The value is parsed from its string form, so both an enum value and its name
                    // text are accepted.
                    if (Enum.TryParse(value.ToString(), out rightRecoveryModel))
                    {
                        StockChartProperties.SetRightRecoveryMode(this, rightRecoveryModel);
                        RightRecoveryMode = rightRecoveryModel;
                    }
                }
            }
            if (StockChartProperties.GetShowSeriesTypeMenu(this))
            {
                var seriessType = StockChartProperties.GetKlineSeriesType(this);
                var value = UserContext.MenuManager.GetMenuItemValue(
                    StockChartProperties.GetMenuGroupName(this), MenuItemType.KlineSeriesType);
                if (value is KlineSeriesType)
                {
                    var klineSeriesType = ((KlineSeriesType)value);
                    StockChartProperties.SetKlineSeriesType(this, klineSeriesType);
                    // Maps the menu series type onto the chart library's series type, with Tower
                    // drawn as BarLine. Any other value leaves currentSeriesType unchanged.
                    switch (klineSeriesType)
                    {
                        case KlineSeriesType.Candle:
                            this.currentSeriesType = SeriesTypeEnum.CandleStick;
                            break;
                        case KlineSeriesType.Line:
                            this.currentSeriesType = SeriesTypeEnum.Line;
                            break;
                        case KlineSeriesType.StockBar:
                            this.currentSeriesType = SeriesTypeEnum.StockBar;
                            break;
                        case KlineSeriesType.Tower:
                            this.currentSeriesType = ModulusFE.SeriesTypeEnum.BarLine;
                            break;
                    }
                }
            }
            if (StockChartProperties.GetShowReverseYCoordinateMenu(this))
            {
                var value = UserContext.MenuManager.GetMenuItemValue(
                    StockChartProperties.GetMenuGroupName(this), MenuItemType.ReverseYCoordinate);
                if (value is bool)
                {
                    var isReverseYCoordinate = (bool)value;
                    // Only the stored property is updated here; nothing on the chart is redrawn in
                    // this method.
                    StockChartProperties.SetReverseYCoordinate(this, isReverseYCoordinate);
                }
            }
        }
        /// <summary>
        /// 清除图表数据
        /// </summary>
        public void ClearChart(bool isClearIndicatorChartPanels = true)
        {
            // Unsubscribes using the current code and market before they are blanked below.
            // Reordering these lines would unsubscribe empty codes. The returned task is
            // discarded, not awaited.
            _ = QuoteUtil.UnSubscribeQuote(this, currentProdCode, currentMarketCode);
            currentProdCode = string.Empty;
            qCodeText = string.Empty;
            currentMarketCode = string.Empty;
            kLineInfos = null;
            // Panel and series references are nulled only when a chart exists. They are rebuilt by
            // the next initialization.
            if (this.Chart != null)
            {
                this.Chart.Symbol = string.Empty;
                Chart.ClearAll();
                mainPanel = null;
                volumePanel = null;
                volumeSeries = null;
                positionPanel = null;
                positionSeries = null;
                indicatorChartPanels = new List<IndicatorChartPanel>();
            }
        }

        /// <summary>
        /// 获取时间段
        /// </summary>
        /// <returns></returns>
        private string GetPinLie()
        {
            // Maps the current period to its Chinese label. Any type not listed gives an empty
            // string.
            var name = string.Empty;
            switch (stockChartType)
            {
                case StockChartType.Day:
                    name = "日线";
                    break;
                case StockChartType.Week:
                    name = "周线";
                    break;
                case StockChartType.Month:
                    name = "月线";
                    break;
                case StockChartType.Year:
                    name = "年线";
                    break;
                case StockChartType.Minute1:
                    name = "1分钟";
                    break;
                case StockChartType.Minute3:
                    name = "3分钟";
                    break;
                case StockChartType.Minute5:
                    name = "5分钟";
                    break;
                case StockChartType.Minute10:
                    name = "10分钟";
                    break;
                case StockChartType.Minute15:
                    name = "15分钟";
                    break;
                case StockChartType.Minute30:
                    name = "30分钟";
                    break;
                case StockChartType.Minute60:
                    name = "60分钟";
                    break;
                case StockChartType.Minute120:
                    name = "120分钟";
                    break;
                case StockChartType.Minute240:
                    name = "240分钟";
                    break;
            }
            return name;
        }

        /// <summary>
        /// K线图的初始化
        /// </summary>
        public async void InitChart(string prodName, string prodCode, string marketCode, System.Collections.Generic.IList<KLineInfo> products, StockChartType chartType, bool isReload = false)
        {
            // Product fields are set before the Chart null check, so they are updated even when no
            // chart control exists yet.
            this.currentProdCode = prodCode;

            this._symbolPrecision = GetProductDecimal(prodCode);
            qCodeText = prodCode;
            currentMarketCode = marketCode;
            kLineInfos = products;
            this.sCodeTag = prodCode;
            this.stockChartType = chartType;
            if (Chart == null)
            {
                return;
            }
            Chart.SymbolPrecision = this._symbolPrecision;
            // Translates the period into the chart's tick unit and tick count. For example
            // Minute15 becomes Minute with 15 ticks per bar, and the daily-and-longer types use
            // one tick of their own unit.
            switch (chartType)
            {
                case StockChartType.Day:
                    this.TickPeriod = TickPeriod.Day;
                    this.Tick = 1;
                    break;
                case StockChartType.Week:
                    this.TickPeriod = TickPeriod.Week;
                    this.Tick = 1;
                    break;
                case StockChartType.Month:
                    this.TickPeriod = TickPeriod.Month;
                    this.Tick = 1;
                    break;
                case StockChartType.Year:
                    this.TickPeriod = TickPeriod.Year;
                    this.Tick = 1;
                    break;
                case StockChartType.Minute1:
                    this.TickPeriod = TickPeriod.Minute;
                    this.Tick = 1;
                    break;
                case StockChartType.Minute3:
                    this.TickPeriod = TickPeriod.Minute;
                    this.Tick = 3;
                    break;
                case StockChartType.Minute5:
                    this.TickPeriod = TickPeriod.Minute;
                    this.Tick = 5;
                    break;
                case StockChartType.Minute10:
                    this.TickPeriod = TickPeriod.Minute;
                    this.Tick = 10;
                    break;
                case StockChartType.Minute15:
                    this.TickPeriod = TickPeriod.Minute;
                    this.Tick = 15;
                    break;
                case StockChartType.Minute30:
                    this.TickPeriod = TickPeriod.Minute;
                    this.Tick = 30;
                    break;
                case StockChartType.Minute60:
                    this.TickPeriod = TickPeriod.Minute;
                    this.Tick = 60;
                    break;
                case StockChartType.Minute120:
                    this.TickPeriod = TickPeriod.Minute;
                    this.Tick = 120;
                    break;
                case StockChartType.Minute240:
                    this.TickPeriod = TickPeriod.Minute;
                    this.Tick = 240;
                    break;

            }
            Chart.TickPeriod = this.TickPeriod;
            Chart.Tick = this.Tick;
            // ChartType is set before the chart is sized for the request.
            ChartType = chartType;
            Chart.Symbol = prodCode;
            // The configured bar count is handed to the chart as the number of data points to
            // request.
            var requestPointCount = StockChartProperties.GetKLineDataCount(this);
            Chart.RequestDataPointCount = requestPointCount;
            Chart.NaturalFixed = NaturalFixedProp;
            // Wipes the chart and drops the cached panel references so that SetQuote builds fresh
            // ones.
            Chart.ClearAll();
            ForgetPanels();

            // The product's pushes are followed from here on and its bars are drawn.
            QuoteUtil.SubscribeQuote(this, prodCode, marketCode);
            // Loads the volume-indicator history before SetQuote fills the series, and marks the
            // chart initialized only afterwards.
            LoadVolIndicatorHistoryData();
            SetQuote(prodCode, prodName, marketCode, chartType, products, isReload);
            isChartInitialized = true;
            // 加载图表叠加配置
            this.models.Clear();
            // Drawn lines are stored per product code. They are copied into models and converted
            // to chart line entries to redraw them. SetChart then calls InitLineAndMarks, which
            // clears and refills models from the same key.
            List<LineEntryModel> defaultLineEntryModel = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<List<LineEntryModel>>(sCodeTag);
            if (defaultLineEntryModel != null)
            {
                var chartllineEntry = new List<ModulusFE.LineEntry>();
                foreach (var item in defaultLineEntryModel)
                {
                    models.Add(item);
                    chartllineEntry.Add(LineEntryModelConverterLineEntry.Converter(item));
                }
                this.Chart.SetPaintStudies(chartllineEntry);
            }

        }
        #endregion

        /// <summary>
        /// 执行画线的逻辑
        /// </summary>
        /// <param name="status"></param>
        /// <param name="line"></param>
        private void OnRecvLinePaintChanged_Callback(LineNotifyStatus status, ModulusFE.LineEntry line)
        {
            // Keeps models in step with line edits on the chart and saves them after every
            // notification. Statuses other than Removed, Created and Moving change nothing but
            // still trigger a save.
            try
            {
                if (status == ModulusFE.LineStudies.LineNotifyStatus.Removed)
                {
                    // With a null line the predicate matches anything, so the first stored model
                    // is removed.
                    int i = this.models.FindIndex(_ => line == null || _.IsMatch(line));
                    if (i >= 0)
                    {
                        this.models.RemoveAt(i);
                    }
                }
                else if (status == ModulusFE.LineStudies.LineNotifyStatus.Created)
                {
                    if (line != null)
                    {
                        this.models.Add(LineEntryModelConverterLineEntry.Converter(line, this.sCodeTag));
                    }
                }
                else
                {
                    if (status == ModulusFE.LineStudies.LineNotifyStatus.Moving)
                    {
                        // A moved line replaces its matched model, and the replacement is appended
                        // at the end of the list. If no model matches, nothing is added.
                        int i = this.models.FindIndex(_ => _.IsMatch(line));
                        if (i >= 0)
                        {
                            this.models.RemoveAt(i);
                            this.models.Add(LineEntryModelConverterLineEntry.Converter(line, this.sCodeTag));
                        }
                    }
                }
                SaveLineEntryInCache();
            }
            catch (Exception ex)
            {
                // Any failure while syncing or saving is logged and swallowed, so the chart
                // callback never throws.
                QuoteLogger.Logger.LogException(ex, "");
            }
        }


        #region 画线图例

        /// <summary>
        /// Reloads the product's saved lines into models and onto the chart. If no configuration
        /// exists, models is left empty and the chart's lines are untouched.
        /// </summary>
        private void InitLineAndMarks()
        {
            this.models.Clear();
            List<LineEntryModel> defaultLineEntryModel = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<List<LineEntryModel>>(sCodeTag);
            if (defaultLineEntryModel != null)
            {
                //从配置中加载画线
                var chartllineEntry = new List<ModulusFE.LineEntry>();
                foreach (var item in defaultLineEntryModel)
                {
                    this.models.Add(item);
                    chartllineEntry.Add(LineEntryModelConverterLineEntry.Converter(item));
                }
                // On the first load, drawing is queued on the dispatcher at Background priority,
                // so it runs after pending higher-priority UI work such as layout. Later loads
                // draw at once. The flag flips only when a configuration was found.
                if (isConfigLoaded == false)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        Chart.SetPaintStudies(chartllineEntry);
                    }));
                    isConfigLoaded = true;
                }
                else
                {
                    Chart.SetPaintStudies(chartllineEntry);
                }
            }
        }

        #endregion
    }
}
