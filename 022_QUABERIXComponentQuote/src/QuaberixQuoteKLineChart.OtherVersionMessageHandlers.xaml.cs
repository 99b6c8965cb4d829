/*
 * Runs a K-line chart component: it answers theme, formula, menu and zoom messages, loads server
 * time and market time-zone data, builds menus when constructed, and refreshes bar data when a
 * timer fires. Message handlers do their work on the UI thread through DispatcherSafeInvoke. Once
 * a message is handled, it is broadcast again so the sender can read the result written into it.
 * The list in chartContext.Indicators is kept in step with the indicator panels, and each change
 * sends a deep-cloned copy of that list to the change notifiers. Most public properties pass their
 * values on to ChartKLine and, where needed, to RtfTopNavControl.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.Engine.QFormula;
using QUABERIX.Common.Config;
using HSUCF.Log;

using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

using QUABERIX.Component.Quote.Common.Persist;
using QUABERIX.Common.Keys;
using QUABERIX.Tool.QFormulaTool;
using Panel = System.Windows.Controls.Panel;


namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteKLineChart.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixQuoteKLineChart : ComponentBase,
        IHandle<ThemeChangedMessage>,
        IHandle<QFormulaMessage>,
        IHandle<MenuChangeMessage>,
        IHandle<DeleteQFormulaMessage>,
        IHandle<ZoomLevelMessage>,
        ISupportPersist,
        IDisposable,
        ITradeMarkerDisplayChart
    {
        /// <summary>
        /// Runs as async void, so the caller does not wait for it and any exception is logged here.
        /// The time-zone and DST fields are first reset to 0, which replaces the field default of
        /// 8. If no market info is found, they stay 0. Server info is requested only while
        /// TimeResolver is null, so srvOffset is worked out once. sourceDelay is not reset, so it
        /// keeps its last value when the lookup fails.
        /// </summary>
        private async void GetServerTime()
        {
            sourceTimeZone = 0;
            sourceDST = 0;
            try
            {
                if (TimeResolver == null)
                {
                    TimeResolver = await Task.Run(() => QuaberixContext.QuoteAdapter.GetServerInfo());

                    if (TimeResolver != null)
                    {
                        // SrvTime is read as HHmmss and padded to six digits. For example, 93005
                        // becomes "093005", which is parsed as today's 09:30:05. srvOffset is then
                        // local now minus that time, in seconds.
                        var srvTime = TimeResolver.SrvTime.ToString().PadLeft(6, '0');
                        if (DateTime.TryParse(srvTime.Substring(0, 2) + ":" + srvTime.Substring(2, 2) + ":" + srvTime.Substring(4, 2), out var srvDateTime))
                        {
                            srvOffset = (DateTime.Now - srvDateTime).TotalSeconds;
                        }
                        else
                        {
                            srvOffset = 0;
                        }
                    }
                    else
                    {
                        srvOffset = 0;
                    }
                }

                // Only the text before the first '.' is used as the market identifier for the
                // lookup. A null KlineProdCodeValue passes a null identifier.
                var arr = KlineProdCodeValue?.Split('.');
                string mic = arr == null ? null : arr[0];

                // The cache is tried first. The adapter is queried on a worker thread only when
                // the cache returns null.
                var marketInfo = QuaberixContext.QuoteAdapter.CachedData.GetMarketInfo(mic) ??
                                 await Task.Run(() => QuaberixContext.QuoteAdapter.GetMarketInfo(mic));

                // Only the first market-info entry is used. An empty result leaves the reset
                // values in place.
                if (marketInfo?.FirstOrDefault() != null)
                {
                    QUABERIX.Common.Models.MarketInfo klineMarketInfo = marketInfo.FirstOrDefault();
                    this.sourceTimeZone = klineMarketInfo.TimeZone;
                    this.sourceDST = klineMarketInfo.DSTFlag;
                    this.sourceDelay = klineMarketInfo.MarketDelayMins;
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "获取服务器时间错误 : ");
            }
        }

        /// <summary>
        /// Seconds by which the local clock is ahead of the server's time of day. It is 0 when
        /// server info is missing or its time cannot be parsed.
        /// </summary>
        private double srvOffset = 0;

        /// <summary>
        /// Records when and for which product a load began. It then reads the snapshot's
        /// previous-day time, and on worker threads it asks for the market category and the trading
        /// segments for that category.
        /// </summary>
        private async void LoadWithKlineInfoAsync(string prodCode, string prodName, string marketCode, StockChartType chartType, IList<KLineInfo> products, bool isReload)
        {

            latestLoadTime = DateTime.Now;
            lastProdCode = prodCode;

            #region 获取行情数据
            string yTime = QuaberixContext.QuoteAdapter.GetQuoteSnap(new QuoteCode(prodCode, marketCode, PluginCode))
                .CheckAndGetValue(a => a.VolumesAndAmounts.YEsterDayTime);

            QUABERIX.Common.Models.MarketCategoryEnum marketCategory = await Task.Run(() => QuaberixContext.QuoteAdapter.QueryProdCategoryScope(prodCode, marketCode, PluginCode));
            // 根据当前所属市场类别,获取对应的交易时段集
            List<TradingSegmentSet> tradingSegmentSet = await Task.Run(() => QuaberixContext.QuoteAdapter.QueryTradingSegmentSet(marketCategory));

            // Three categories count as futures: Futures, FuturesMini and CommodityIndexFutures.
            // Together with the all-day trading check, this decides whether a session may start at
            // 23:00.
            bool isFutures = (marketCategory == QUABERIX.Common.Models.MarketCategoryEnum.Futures || marketCategory == QUABERIX.Common.Models.MarketCategoryEnum.FuturesMini || marketCategory == QUABERIX.Common.Models.MarketCategoryEnum.CommodityIndexFutures);

            #endregion

            #region 处理参数
            // 是否全日交易
            bool isGlobalTrade =
                QuaberixContext.QuoteAdapter.QueryProdDetail(prodCode, marketCode, PluginCode).CheckAndGetValue(a => a.TradingType) ==
                (int)QUABERIX.Common.Models.TradingTypeEnum.All;
            // 只有期货的交易时段才会在23起始
            bool isNeedHandleTime23 = isFutures && !isGlobalTrade;
            #endregion 
        }

        /// <summary>
        /// Persisted state is restored before the XAML is built. GetServerTime is started without
        /// waiting, so the constructor goes on while server info loads. Handlers for five message
        /// types and the logout event are registered before InitMenu runs, and ChartViewMode is
        /// taken from configuration last.
        /// </summary>
        public QuaberixQuoteKLineChart()
        {
            SupportPersist.RestoreComponent(this);  
            InitializeComponent();
            GetServerTime();
            // When the banner chart is set to show first, the top navigation control starts
            // hidden.
            if (QuoteConfig.KlineSetting.ShowBannerChartBefore)
            {
                RtfTopNavControl.Visibility = Visibility.Hidden;
            }
            else
            {
                RtfTopNavControl.Visibility = Visibility.Visible;
            }
            // PluginCode is resolved only when the control is loaded. This overwrites any value
            // that InitMenu copied from a sync message during construction.
            Loaded += (sender, args) =>
            {
                PluginCode = GetPluginCode();
                RtfTopNavControl.PluginCode = PluginCode;
            };
            isSubscribe.IsChecked = QuoteConfig.KlineSetting.AutoRefresh;
            isMouseAdditionalInfo.IsChecked = QuoteConfig.KlineSetting.MouseAdditionalInfo;
            // Falls back to the "Black01" chart theme when no current theme is set.
            ChartTheme = Theme.CurTheme == null ? "Black01" : Theme.CurTheme.ResourceDictionary.GetName();
            MessageDispatcher.RegisterMessageHandler<ThemeChangedMessage>(this);
            MessageDispatcher.RegisterMessageHandler<QFormulaMessage>(this);
            MessageDispatcher.RegisterMessageHandler<MenuChangeMessage>(this);
            MessageDispatcher.RegisterMessageHandler<DeleteQFormulaMessage>(this);
            MessageDispatcher.RegisterMessageHandler<ZoomLevelMessage>(this);
            QuaberixContext.UserLogout += QuaberixQuoteKLineChart_OnUserLogoutHandler;

            InitMenu();

            ChartViewMode = QuoteConfig.KlineSetting.DefaultViewMode;
        }

        private bool canOpenBannerChart = false;

        /// <summary>
        /// Null whenever the context's adapter is not a QuaberixQuoteAdapter.
        /// </summary>
        private QuaberixQuoteAdapter quoteAdapter => QuaberixContext.QuoteAdapter as QuaberixQuoteAdapter;

        #region 参数屏蔽
        /// <summary>
        /// Product code and period taken when InitMenu runs. The period defaults to day K.
        /// </summary>
        private string LastChartCode { get; set; }
        private KLinePeriod LastChartPeriod { get; set; } = KLinePeriod.KPeriodDayK;
        #endregion

        #region 指标删除响应

        /// <summary>
        /// A null message is ignored and not broadcast. Otherwise the result is one of three:
        /// MatchFailed when the operation key differs, NameNotFound when no panel matches the name,
        /// or Done. The message is broadcast in all three cases.
        /// </summary>
        public void Handle(DeleteQFormulaMessage obj)
        {
            if (obj == null)
            {
                return;
            }
            this.DispatcherSafeInvoke(() =>
            {
                if (obj.Key != this.OperationKey)
                {
                    obj.Result = OperationResult.MatchFailed;
                }
                else
                {
                    var (succeed, indic) = DeleteQFormulaByMessage(obj);

                    if (!succeed)
                    {
                        obj.Result = OperationResult.NameNotFound;
                    }
                    else
                    {
                        // Only the first model with a matching name is removed. Both notifiers
                        // receive the same deep copy, so later edits to chartContext.Indicators do
                        // not reach them.
                        IndicatorModel selectedIndicator = chartContext.Indicators.FirstOrDefault(i => i.IndicatorName == obj.FormulaName);
                        if (selectedIndicator != null)
                        {
                            chartContext.Indicators.Remove(selectedIndicator);
                        }
                        var currentIndicators = JsonUtil.DeepClone(chartContext.Indicators);
                        OnIndicatorChanged(currentIndicators);
                        IndicatorChanged(currentIndicators);

                        obj.Result = OperationResult.Done;
                    }
                }
                MessageDispatcher.BroadcastMessage(obj);
            });
        }

        /// <summary>
        /// Deletes by the formula name in the message. It returns whether a panel matched and the
        /// node that DeleteQFormula gives back.
        /// </summary>
        private (bool, LinkedListNode<IndicatorChartPanel>) DeleteQFormulaByMessage(DeleteQFormulaMessage bmp)
        {
            return DeleteQFormula(a => a.IndicatorInfo.Name == bmp.FormulaName);
        }

        #endregion 指标删除响应

        #region 指标替换响应
        /// <summary>
        /// Done is set only when a panel's alias already equals the formula name. ReplaceIndicator
        /// runs either way. If a model with that name already exists, only OnIndicatorChanged is
        /// raised. A new name adds a model and raises both notifiers. The indicator menu is rebuilt
        /// before the message is broadcast.
        /// </summary>
        public void Handle(QFormulaMessage obj)
        {
            if (obj == null)
            {
                return;
            }
            this.DispatcherSafeInvoke(() =>
            {
                bool isSameIndicator = IndicatorPanels.Contains(a => a.IndicatorInfo.Alias == obj.FormulaName);
                if (isSameIndicator)
                {
                    obj.Result = OperationResult.Done;
                }

                ReplaceIndicator(obj);
                IndicatorModel updatedIndicator = chartContext.Indicators.FirstOrDefault(i => i.IndicatorName == obj.FormulaName);
                if (updatedIndicator != null)
                {
                    updatedIndicator.IndicatorName = obj.FormulaName;
                    OnIndicatorChanged(JsonUtil.DeepClone(chartContext.Indicators));
                }
                else
                {
                    var newIndicator = new IndicatorModel()
                    {
                        IndicatorName = obj.FormulaName,
                    };
                    chartContext.Indicators.Add(newIndicator);
                    var currentIndicators = JsonUtil.DeepClone(chartContext.Indicators);
                    OnIndicatorChanged(currentIndicators);
                    IndicatorChanged(currentIndicators);
                }
                BuildIndicatorMenu();
                MessageDispatcher.BroadcastMessage(obj);
            });

        }
        #endregion

        #region 指标增加响应
        /// <summary>
        /// Looks up a main-chart formula first by its formula name. If that fails, it uses the
        /// display index on panel location 0 whose display name matches and then takes that entry's
        /// formula name. The attribute list is filled from the formula's default values only when a
        /// formula is found.
        /// </summary>
        private void AddFormulaControl(string formulaName)
        {
            //主图指标
            QFormulaObject formula = qFormulaModule.FormulaCache.ClassicIndexes
                .FirstOrDefault(a => a.QFormulaName == formulaName);

            if (formula == null)
            {
                IndexItem item = qFormulaModule.FormulaCache.ClassicDisplayIndexes.FirstOrDefault(a => a.PanelLocation == 0
                                && a.Name == formulaName);
                formula = qFormulaModule.FormulaCache.ClassicIndexes.FirstOrDefault(a => a.QFormulaName == item.FormulaName);
            }

            List<BuildInAttribute> userAttributes = new List<BuildInAttribute>();
            if (formula != null)
            {
                userAttributes.AddRange(formula.Attributes.Select(a => new BuildInAttribute
                {
                    ID = a.ID,
                    Type = a.Type,
                    JsonValue = a.DefaultValue
                }));
            }
        }
        #endregion

        #region 指标增加响应

        /// <summary>
        /// Reloads the local menu first and then refreshes the child-indicator items, so the
        /// refresh works on the reloaded menu.
        /// </summary>
        public void Handle(MenuChangeMessage obj)
        {
            #region 加载本地菜单
            ShowCurrentMenu();
            #endregion

            #region 更新菜单
            RefreshChildIndicatorMenuItems();
            #endregion
        }

        /// <summary>
        /// Any view mode not listed falls back to price plus volume.
        /// </summary>
        private ChartAppearanceType GetCurrentChartType()
        {
            switch (ChartViewMode)
            {
                case ChartViewMode.PriceVolume:
                    return ChartAppearanceType.PriceAndVol;
                case ChartViewMode.PriceOnly:
                    return ChartAppearanceType.OnlyPrice;
                case ChartViewMode.PriceIndicator:
                    return ChartAppearanceType.PriceAndIndicator;
                default:
                    return ChartAppearanceType.PriceAndVol;
            }
        }

        /// <summary>
        /// setting must not be null. Types that are not listed map to day K.
        /// </summary>
        public static KLinePeriod GetCurrentPeriod(PeriodSetting setting)
        {
            switch (setting.PeriodType)
            {
                case PeriodType.Second:
                    return KLinePeriod.KPeriodSecondK;
                case PeriodType.Minute:
                    // Only "1" or "Period1" gives a single-minute period. Any other minute value,
                    // such as "5", gives multi-minute.
                    return (setting.PeriodValue == "1" ||  setting.PeriodValue == "Period1") ? KLinePeriod.KPeriodMinuteK : KLinePeriod.KPeriodMultiMinuteK;

                case PeriodType.Day:
                    return KLinePeriod.KPeriodDayK;
                case PeriodType.Week:
                    return KLinePeriod.KPeriodWeekK;
                case PeriodType.Month:
                    return KLinePeriod.KPeriodMonthK;
                case PeriodType.Quarter:
                    return KLinePeriod.KPeriodQuarterK;
                case PeriodType.HalfYear:
                    return KLinePeriod.KPeriodHalfYearK;
                case PeriodType.Year:
                    return KLinePeriod.KPeriodYearK;
                case PeriodType.Tick:
                    return KLinePeriod.KPeriodTickK;
                case PeriodType.Custom:
                    {
                        // Period5, 15, 30 and 60 map to multi-minute. Period1 and any value not
                        // listed map to single-minute.
                        switch (setting.PeriodValue)
                        {
                            case "Period1":
                                return KLinePeriod.KPeriodMinuteK;
                            case "Period5":
                                return KLinePeriod.KPeriodMultiMinuteK;
                            case "Period15":
                                return KLinePeriod.KPeriodMultiMinuteK;
                            case "Period30":
                                return KLinePeriod.KPeriodMultiMinuteK;
                            case "Period60":
                                return KLinePeriod.KPeriodMultiMinuteK;
                           
                            default:
                                return KLinePeriod.KPeriodMinuteK;
                        }
                    }
                default:
                    return KLinePeriod.KPeriodDayK;
            }


        }


        #endregion

        /// <summary>
        /// Has the signature of a timer's Elapsed handler. Tick periods are requested from the last
        /// snapshot. Other periods are fetched on a worker thread, stored in products and loaded
        /// into the chart on the UI thread, and an empty list is loaded too.
        /// </summary>
        private async void GetKLineData(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            if (CalcCycle == KLinePeriod.KPeriodTickK)
            {
                RequestTickKLine(lastQuoteSnapshot);
            }
            else
            {
                bool isNotClosed = await Task.Run(() => { //加载稳定性,定时加载K线时仅仅刷新K线面板数据
                    var kline = RequestKLine();

                    if (kline != null)
                    {
                        products = kline;
                        this.DispatcherSafeInvoke(() =>
                        {
                            ChartKLine.LoadForKlineCollection(kline);
                        });
                    }
                    // The result is true while the current time is not later than the last bar's
                    // time. For example, a last bar at 15:00 and a current time of 14:59 gives
                    // true. DateTimeNew is used first, then the parsed DateTime. A missing time or
                    // an empty list gives false.
                    if (kline != null && kline.Count > 0)
                    {
                        var lastKline = kline[kline.Count - 1];
                        if (!string.IsNullOrWhiteSpace(lastKline.DateTimeNew))
                        {
                            return DateTime.Now.CompareTo(Convert.ToDateTime(lastKline.DateTimeNew)) <= 0;
                        }
                        else
                        {
                            if (lastKline.DateTime != null)
                            {
                                return DateTime.Now.CompareTo(KLineInfo.CheckAndGetDateTimeFromDdMmYy(lastKline.DateTime))
                                            <= 0;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                });
            }
        }


        #region 接收主题变化
        /// <summary>
        /// A null message is ignored. CurSkin must have at least two parts after splitting. The
        /// second part chooses the white or the black chart theme.
        /// </summary>
        public void Handle(ThemeChangedMessage message)
        {
            if (message == null)
            {
                return;
            }

            this.DispatcherSafeInvoke(() =>
            {

                string[] skin = QuaberixContext.ThemeManager.CurSkin.Split(TOOLS.SK_COMBINE_SPLITER.ToCharArray());
                ChartTheme = skin[1].Contains(QUABERIX.Common.Keys.SkinName.WhiteSkin) ? "读秒White02" : "黑色主题Black01";
                // The first label line takes the plot line colour, which must be a SolidColorBrush
                // or the cast throws.
                this.ChartKLine.ChartLabels.LineColors[0] = ((SolidColorBrush)ChartKLine.BarChart.KlineInfosPlot.PlotLineColor);

                MessageDispatcher.BroadcastMessage(message);
            });
        }
        #endregion

        public ComponentData SaveComponentData()
        {
            return null;
        }

        public int PluginCode { set; get; }

        public void RestoreComponentData(ComponentData data)
        {
        }

        /// <summary>
        /// message must not be null. The zoom level goes straight to the chart without switching to
        /// the UI thread.
        /// </summary>
        public void Handle(ZoomLevelMessage message)
        {
            ChartKLine.ZoomPercentSet = message.LevelValue;
        }

        #region KLine

        // 显示品种名称
        public string showName = null;
        private DateTime lastResize = DateTime.Now;

        public int FlashSeconds { get; set; }

        public string ProdCodeValue { get; set; }
        public string ProdName { get; set; }

        public int SelectBubbleIndex
        {
            get => ChartKLine.SelectBubbleIndex;
            set
            {
                ChartKLine.SelectBubbleIndex = value;
            }
        }
        /// <summary>
        /// Setting the code also sets the chart's period from PeriodSet, which is created with
        /// defaults when null. The chart's CalcCycle is written directly, so the navigation
        /// control's period is not updated here.
        /// </summary>
        public string ProdCode
        {
            get => ChartKLine.ProdCode;
            set
            {
                ChartKLine.ProdCode = value;
                RtfTopNavControl.ProdCodeValue = value;
                if (PeriodSet == null) PeriodSet = new PeriodSetting();
                ChartKLine.CalcCycle = GetCurrentPeriod(PeriodSet);                
            }
        }
        /// <summary>
        /// The navigation control receives whatever PluginCode holds at the moment of the set. If
        /// PluginCode changes later, the control keeps the old value until it is set again.
        /// </summary>
        public string MarketCode
        {
            get => ChartKLine.MarketCode;
            set
            {
                ChartKLine.MarketCode = value;
                RtfTopNavControl.MarketCode = value; 
                RtfTopNavControl.PluginCode = PluginCode;
            }
        }

        /// <summary>
        /// Keeps the chart and the navigation control on the same period.
        /// </summary>
        public KLinePeriod CalcCycle
        {
            get => ChartKLine.CalcCycle;
            set
            {
                ChartKLine.CalcCycle = value;
                RtfTopNavControl.CalcCycle = value;
            }
        }

        public int RightRecoveryMode
        {
            get => ChartKLine.RightRecoveryMode;
            set => ChartKLine.RightRecoveryMode = value;
        }

        public int OutDataGroup { get; set; }

        public IList<KLineInfo> Products
        {
            get => ChartKLine.Products;
            set => ChartKLine.Products = value;
        }

        public PeriodSetting PeriodSet { get; set; }

        public int ServerTimeOffset { get; set; }

        public string ChartTheme { get => ChartKLine.ChartTheme; set => ChartKLine.ChartTheme = value; }
        
        public int KHeight { get; set; }

        public int KWidth { get; set; }
        public int Margin { get; set; }
        

        #endregion

        #region Chart banner
        public bool Triangle { get; set; }
        public bool HasMultiple { get; set; }
        #endregion

        #region Plugin
        public string OperationKey { get; set; }
        public int BinaryId { get; set; }
        #endregion

        #region 指标
        public bool AutoLoadIndicators = true;
        public List<IndicatorInformation> savedIndicators = null;
        /// <summary>
        /// Stored in the quote configuration file, not in this instance.
        /// </summary>
        public string LastFormulaName
        {
            get => QuoteConfig.ConfigFile.LastFormulaName;
            set => QuoteConfig.ConfigFile.LastFormulaName = value;
        }

        #region 指标删除操作

        /// <summary>
        /// Deletes the panel whose indicator info name equals indicatorName.
        /// </summary>
        private (bool, LinkedListNode<IndicatorChartPanel>) DeleteQFormula(string indicatorName)
        {
            return DeleteQFormula(c => c.IndicatorInfo.Name == indicatorName);
        }
        #endregion


        /// <summary>
        /// A null list is ignored. The first name that contains "]" becomes LastFormulaName.
        /// </summary>
        private void ShowIndicators(List<IndicatorModel> indicators)
        {
            if (indicators == null)
            {
                return;
            }
            foreach (string indicator in indicators.Select(a => a.IndicatorName))
            {
                if (indicator.Contains("]"))
                {
                    LastFormulaName = indicator;
                    break;
                }
            }
            // A name is built only if it equals the first entry whose name contains it. With
            // ["MACD","MA"], "MA" is skipped because "MACD" comes first and contains it. The
            // formula is built as a main-chart formula when its menu entry is not marked
            // independent.
            foreach (var indicatorName in indicators.Select(a => a.IndicatorName))
            {
                if (indicatorName == indicators.FirstOrDefault(o => o.IndicatorName.Contains(indicatorName)).IndicatorName)
                {
                    ChartKLine.IndicatorMap[indicatorName] = true;
                    BuildMutiFormular(indicatorName, !ChartCheckMenuDic[indicatorName].IsIndependent);
                }
            }
        }
        #endregion

        #region 主图客制化菜单
        /// <summary>
        /// Without sibling info, the navigation control shows the full product string.
        /// ProdCodeValue is the text after the last '.', so "A.B.C" gives "C". A product sync
        /// message overrides product, market and plugin.
        /// </summary>
        private void InitMenu()
        {
            if (ViewInfo?.SiblingInfo == null)
            {
                RtfTopNavControl.ProdCodeValue = KlineProdCodeValue;
            }

            if (!string.IsNullOrWhiteSpace(KlineProdCodeValue) && KlineProdCodeValue.Contains("."))
            {
                ProdCodeValue = KlineProdCodeValue.Substring(KlineProdCodeValue.LastIndexOf(".") + 1);
            }

            if (SyncAdditionalMessage != null && SyncAdditionalMessage.SyncType.HasFlag(SyncType.SyncProduct))
            {
                string[] strInfo = SyncAdditionalMessage.ProdCode.Split('.');
                ProdCodeValue = strInfo[strInfo.Length - 1];
                ProdCode = strInfo[strInfo.Length - 1];
                MarketCode = SyncAdditionalMessage.MarketCode;
                PluginCode = SyncAdditionalMessage.PluginCode;
                RtfTopNavControl.ProdCodeValue = KlineProdCodeValue = SyncAdditionalMessage.ProdCode;
            }

            // Without sibling info the period comes from PeriodSet. With sibling info it is always
            // day K. The code and period are then saved as LastChartCode and LastChartPeriod,
            // before the menus are built.
            CalcCycle = ViewInfo?.SiblingInfo == null ? GetCurrentPeriod(PeriodSet) : KLinePeriod.KPeriodDayK;
            LastChartCode = ProdCodeValue;
            LastChartPeriod = CalcCycle;
            #region 初始化菜单

            // 添加快捷按钮：设置其它商品
            ChartSettingMenu();

            // 添加快捷按钮：添加附图对象
            this.AddChildIndicatorMenuItems();
            #endregion

            #region 加载本地菜单
            ShowCurrentMenu();
            #endregion
        }
        #endregion

        #region 加载kline数据
        /// <summary>
        /// Returns null when HasMultiple is set. Otherwise it requests bars for the last snapshot's
        /// product. The offset is -1, or the configured default number when ExpandSwitch is on.
        /// </summary>
        private IList<KLineInfo> RequestKLine()
        {
            IList<KLineInfo> newKlineInfos = null;
            KLineSetting klineSetting = QuoteConfig.KlineSetting;

            if (!HasMultiple)
            {
                int dataGroup = OutDataGroup;
                int lastOffset = -1;

                if (klineSetting.ExpandSwitch)
                    lastOffset = klineSetting.DefaultNumber;
                newKlineInfos = QuaberixContext.QuoteAdapter.GetKLineByOffset(lastQuoteSnapshot.ProdCode, lastQuoteSnapshot.MarketCode, CalcCycle, 0, lastOffset, dataGroup);
            }

            return newKlineInfos;
        }

        #endregion 请求主图K线数据

        public void Dispose()
        {

        }

        /// <summary>
        /// Time-zone hours for the product's market. GetServerTime resets it to 0 and then fills it
        /// from the market info.
        /// </summary>
        private double sourceTimeZone = 8;
        private double sourceDST = 0;

        private int sourceDelay = 0;

        /// <summary>
        /// Clears the chart and reloads the current product with no bar list and the reload flag
        /// set. The reload is not awaited.
        /// </summary>
        private void QuaberixQuoteKLineChart_OnUserLogoutHandler(object sender, EventArgs e)
        {
            Clear();
            LoadWithKlineInfoAsync(ProdCode, ProdName, MarketCode, ChartKLine.StockChartXType, null, true);
        }

        /// <summary>
        /// Skips candle rows. In any other row, the first series of Fields type picks that row. A
        /// volume row then uses series 0, and any other row uses the second-to-last series. Later
        /// rows override earlier ones, so the last matching row wins. Returns two nulls when no row
        /// matches.
        /// </summary>
        public (ModulusFE.RowData rowData, ModulusFE.DataSeries dataSeries) GetPanelYData(ChartPanel selectedPanel)
        {
            RowData rowRowDatas = null;
            DataSeries dataRow = null;

            for (int i = 0; i < selectedPanel.RowCount; i++)
            {
                RowData rowInfo = selectedPanel.GetRowByIndex(i);
                if (rowInfo.RowType != RowTypes.Candle)
                {
                    System.Collections.Generic.IEnumerator<DataSeries> enumData = rowInfo.DataSeries.GetEnumerator();
                    bool hasIndicator = false;
                    while (enumData.MoveNext())
                    {
                        DataSeries rowData = enumData.Current;
                        if (rowData.DataType == DataTypes.Fields)
                        {
                            hasIndicator = true;
                            rowRowDatas = rowInfo;

                            if (rowInfo.RowType == RowTypes.Volume)
                            {
                                dataRow = rowInfo.DataSeries[0];
                            }
                            else
                            {
                                dataRow = rowInfo.DataSeries[rowInfo.DataSeries.Count - 2];
                            }

                            break;
                        }
                    }
                }
            }
            return (rowRowDatas, dataRow);
        }
        /// <summary>
        /// Returns the panel's own list when no sub-panel is a volume panel. Otherwise volume
        /// panels are removed from a copy, so selectedPanel.SubPanels is not changed.
        /// </summary>
        public List<ChartPanel> GetSubPanelWithoutVolume(ChartPanel selectedPanel)
        {
            List<ChartPanel> subPanelsWithoutVolume = default(List<ChartPanel>);
            for (int i = 0; i < selectedPanel.SubPanels.Count; i++)
            {
                RowData rowInfo = selectedPanel.SubPanels[i].RowData;
                if (rowInfo.RowType == RowTypes.Volume)
                {
                    subPanelsWithoutVolume ??= new List<ChartPanel>(selectedPanel.SubPanels);
                    subPanelsWithoutVolume.RemoveAt(i);
                }
            }
            return subPanelsWithoutVolume ?? selectedPanel.SubPanels;
        }

        #region 指标重载
        /// <summary>
        /// The selected indicator's model is removed only when the snapshot's quote code has a
        /// value. Its panel is always removed from both collections. The message's formula must
        /// exist in ChartContext.Formulars. The new formula is then shown with zero values bound
        /// before it is built as a main-chart formula and remembered as LastFormulaName.
        /// </summary>
        private async void ReLoadFormula(QFormulaMessage message, IndicatorChartPanel selectedIndicator)
        {
            string[] elems = KlineProdCodeValue.Split(TOOLS.POINT.ToCharArray());

            QuoteCode quoteCode = new QuoteCode(lastQuoteSnapshot.ProdCode, lastQuoteSnapshot.MarketCode, lastQuoteSnapshot.PluginCode);

            QUABERIX.Common.Models.MarketCategoryEnum marketCategory = await Task.Run(() => QuaberixContext.QuoteAdapter.QueryProdCategoryScope(lastQuoteSnapshot.ProdCode, lastQuoteSnapshot.MarketCode, PluginCode));
            // 根据当前所属市场类别,获取对应的交易时段集
            List<TradingSegmentSet> tradingSegmentSet = await Task.Run(() => QuaberixContext.QuoteAdapter.QueryTradingSegmentSet(marketCategory));
           
            bool isFutures = (marketCategory == QUABERIX.Common.Models.MarketCategoryEnum.Futures || marketCategory == QUABERIX.Common.Models.MarketCategoryEnum.FuturesMini || marketCategory == QUABERIX.Common.Models.MarketCategoryEnum.CommodityIndexFutures);

            if (quoteCode.HasValue)
            {
                chartContext.Indicators.Remove(
                   chartContext.Indicators.FirstOrDefault(a => a.IndicatorName == selectedIndicator.IndicatorInfo.Name));
            }
            IndicatorPanels.Remove(selectedIndicator);
            ChartKLine.MainPanels.Panels.Remove(selectedIndicator.Panel);

            ChartKLine.UpdateIndicatorWithoutData(ChartContext.Formulars[message.FormulaName].FormulaName,
                IndicatorValueOption.BindZeroShow);

            // The entry with the message's formula id is updated only if it still exists.
            IndicatorModel indicatorInfomation = chartContext.Indicators.FirstOrDefault(a => a.QFormularId == message.FormulaId);
            if (indicatorInfomation != null)
            {
                indicatorInfomation.IndicatorName = message.FormulaName;
                indicatorInfomation.IsIndependent = message.IsMultiFormulaCalculation;
            }

            BuildMutiFormular(message.FormulaName, true);

            LastFormulaName = message.FormulaName;
        }
        #endregion

       

    }
}
