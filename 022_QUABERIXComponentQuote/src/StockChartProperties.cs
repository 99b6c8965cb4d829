using System.Windows;
using System.Windows.Input;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Attached settings of the quote charts (K-line, trend, tick charts and the controls hosting them):
    /// which menus and panels show, chart styles and the commands the context menus run. Read and
    /// written through the Get/Set pairs, which also serve as extension methods on the chart.
    /// </summary>
    public static partial class StockChartProperties
    {
        /// <summary>
        /// 指标计算使用QFormula引擎
        /// </summary>
        public static bool UseQFormulaEngine { get; set; }

        /// <summary>菜单组名: the key under which MenuManager keeps this chart's menu choices</summary>
        public static readonly DependencyProperty MenuGroupNameProperty =
            DependencyProperty.RegisterAttached("MenuGroupName", typeof(string), typeof(StockChartProperties), new PropertyMetadata((string)null));

        public static string GetMenuGroupName(this DependencyObject obj) => (string)obj.GetValue(MenuGroupNameProperty);
        public static void SetMenuGroupName(this DependencyObject obj, string value) => obj.SetValue(MenuGroupNameProperty, value);

        /// <summary>是否显示右键菜单</summary>
        public static readonly DependencyProperty ShowContextMenuProperty =
            DependencyProperty.RegisterAttached("ShowContextMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowContextMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowContextMenuProperty);
        public static void SetShowContextMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowContextMenuProperty, value);

        /// <summary>是否显示自选股菜单</summary>
        public static readonly DependencyProperty ShowIndividualMenuProperty =
            DependencyProperty.RegisterAttached("ShowIndividualMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowIndividualMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowIndividualMenuProperty);
        public static void SetShowIndividualMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowIndividualMenuProperty, value);

        /// <summary>是否显示自选股分组菜单</summary>
        public static readonly DependencyProperty ShowIndividualGroupMenuProperty =
            DependencyProperty.RegisterAttached("ShowIndividualGroupMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowIndividualGroupMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowIndividualGroupMenuProperty);
        public static void SetShowIndividualGroupMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowIndividualGroupMenuProperty, value);

        /// <summary>是否显示坐标菜单</summary>
        public static readonly DependencyProperty ShowCoordinateMenuProperty =
            DependencyProperty.RegisterAttached("ShowCoordinateMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowCoordinateMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowCoordinateMenuProperty);
        public static void SetShowCoordinateMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowCoordinateMenuProperty, value);

        /// <summary>是否显示Y轴翻转菜单</summary>
        public static readonly DependencyProperty ShowReverseYCoordinateMenuProperty =
            DependencyProperty.RegisterAttached("ShowReverseYCoordinateMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowReverseYCoordinateMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowReverseYCoordinateMenuProperty);
        public static void SetShowReverseYCoordinateMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowReverseYCoordinateMenuProperty, value);

        /// <summary>是否显示K线类型菜单</summary>
        public static readonly DependencyProperty ShowSeriesTypeMenuProperty =
            DependencyProperty.RegisterAttached("ShowSeriesTypeMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowSeriesTypeMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowSeriesTypeMenuProperty);
        public static void SetShowSeriesTypeMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowSeriesTypeMenuProperty, value);

        /// <summary>是否显示缺口菜单</summary>
        public static readonly DependencyProperty ShowGapTypeMenuProperty =
            DependencyProperty.RegisterAttached("ShowGapTypeMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowGapTypeMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowGapTypeMenuProperty);
        public static void SetShowGapTypeMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowGapTypeMenuProperty, value);

        /// <summary>是否显示K线周期菜单</summary>
        public static readonly DependencyProperty ShowKlineChartTypeProperty =
            DependencyProperty.RegisterAttached("ShowKlineChartType", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowKlineChartType(this DependencyObject obj) => (bool)obj.GetValue(ShowKlineChartTypeProperty);
        public static void SetShowKlineChartType(this DependencyObject obj, bool value) => obj.SetValue(ShowKlineChartTypeProperty, value);

        /// <summary>是否显示分钟K线周期菜单</summary>
        public static readonly DependencyProperty ShowKlineMiniteChartTypeProperty =
            DependencyProperty.RegisterAttached("ShowKlineMiniteChartType", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowKlineMiniteChartType(this DependencyObject obj) => (bool)obj.GetValue(ShowKlineMiniteChartTypeProperty);
        public static void SetShowKlineMiniteChartType(this DependencyObject obj, bool value) => obj.SetValue(ShowKlineMiniteChartTypeProperty, value);

        /// <summary>是否显示主图指标菜单</summary>
        public static readonly DependencyProperty ShowMainIndicatorMenuProperty =
            DependencyProperty.RegisterAttached("ShowMainIndicatorMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowMainIndicatorMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowMainIndicatorMenuProperty);
        public static void SetShowMainIndicatorMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowMainIndicatorMenuProperty, value);

        /// <summary>是否显示公式编辑菜单</summary>
        public static readonly DependencyProperty ShowFormulaEidtMenuProperty =
            DependencyProperty.RegisterAttached("ShowFormulaEidtMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowFormulaEidtMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowFormulaEidtMenuProperty);
        public static void SetShowFormulaEidtMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowFormulaEidtMenuProperty, value);

        /// <summary>是否显示画线工具菜单</summary>
        public static readonly DependencyProperty ShowPaintToolMenuProperty =
            DependencyProperty.RegisterAttached("ShowPaintToolMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowPaintToolMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowPaintToolMenuProperty);
        public static void SetShowPaintToolMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowPaintToolMenuProperty, value);

        /// <summary>是否显示成本线菜单</summary>
        public static readonly DependencyProperty ShowCostPriceLineMenuProperty =
            DependencyProperty.RegisterAttached("ShowCostPriceLineMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowCostPriceLineMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowCostPriceLineMenuProperty);
        public static void SetShowCostPriceLineMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowCostPriceLineMenuProperty, value);

        /// <summary>是否显示下单菜单</summary>
        public static readonly DependencyProperty ShowCreateOrderMenuProperty =
            DependencyProperty.RegisterAttached("ShowCreateOrderMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowCreateOrderMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowCreateOrderMenuProperty);
        public static void SetShowCreateOrderMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowCreateOrderMenuProperty, value);

        /// <summary>下单菜单的文字</summary>
        public static readonly DependencyProperty CreateOrderMenuTextProperty =
            DependencyProperty.RegisterAttached("CreateOrderMenuText", typeof(string), typeof(StockChartProperties), new PropertyMetadata("下单"));

        public static string GetCreateOrderMenuText(this DependencyObject obj) => (string)obj.GetValue(CreateOrderMenuTextProperty);
        public static void SetCreateOrderMenuText(this DependencyObject obj, string value) => obj.SetValue(CreateOrderMenuTextProperty, value);

        /// <summary>是否显示组合窗口菜单</summary>
        public static readonly DependencyProperty ShowCombineWindowMenuProperty =
            DependencyProperty.RegisterAttached("ShowCombineWindowMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowCombineWindowMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowCombineWindowMenuProperty);
        public static void SetShowCombineWindowMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowCombineWindowMenuProperty, value);

        /// <summary>是否显示集合竞价菜单</summary>
        public static readonly DependencyProperty ShowCollectBidMenuProperty =
            DependencyProperty.RegisterAttached("ShowCollectBidMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowCollectBidMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowCollectBidMenuProperty);
        public static void SetShowCollectBidMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowCollectBidMenuProperty, value);

        /// <summary>是否显示红绿柱菜单 (set for multi-day index charts)</summary>
        public static readonly DependencyProperty ShowRedGreenMenuProperty =
            DependencyProperty.RegisterAttached("ShowRedGreenMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetShowRedGreenMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowRedGreenMenuProperty);
        public static void SetShowRedGreenMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowRedGreenMenuProperty, value);

        /// <summary>是否显示还原缩放菜单</summary>
        public static readonly DependencyProperty ShowResetZoomLevelProperty =
            DependencyProperty.RegisterAttached("ShowResetZoomLevel", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowResetZoomLevel(this DependencyObject obj) => (bool)obj.GetValue(ShowResetZoomLevelProperty);
        public static void SetShowResetZoomLevel(this DependencyObject obj, bool value) => obj.SetValue(ShowResetZoomLevelProperty, value);

        /// <summary>是否显示切换到分时菜单</summary>
        public static readonly DependencyProperty ShowRaiseSwitchToTrendChartProperty =
            DependencyProperty.RegisterAttached("ShowRaiseSwitchToTrendChart", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowRaiseSwitchToTrendChart(this DependencyObject obj) => (bool)obj.GetValue(ShowRaiseSwitchToTrendChartProperty);
        public static void SetShowRaiseSwitchToTrendChart(this DependencyObject obj, bool value) => obj.SetValue(ShowRaiseSwitchToTrendChartProperty, value);

        /// <summary>是否显示品种叠加</summary>
        public static readonly DependencyProperty ShowVarietySuperpositionProperty =
            DependencyProperty.RegisterAttached("ShowVarietySuperposition", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowVarietySuperposition(this DependencyObject obj) => (bool)obj.GetValue(ShowVarietySuperpositionProperty);
        public static void SetShowVarietySuperposition(this DependencyObject obj, bool value) => obj.SetValue(ShowVarietySuperpositionProperty, value);

        /// <summary>是否显示所属板块</summary>
        public static readonly DependencyProperty ShowStockBlockProperty =
            DependencyProperty.RegisterAttached("ShowStockBlock", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowStockBlock(this DependencyObject obj) => (bool)obj.GetValue(ShowStockBlockProperty);
        public static void SetShowStockBlock(this DependencyObject obj, bool value) => obj.SetValue(ShowStockBlockProperty, value);

        /// <summary>是否显示复权菜单</summary>
        public static readonly DependencyProperty EnableRestorationOfPowerMenuProperty =
            DependencyProperty.RegisterAttached("EnableRestorationOfPowerMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetEnableRestorationOfPowerMenu(this DependencyObject obj) => (bool)obj.GetValue(EnableRestorationOfPowerMenuProperty);
        public static void SetEnableRestorationOfPowerMenu(this DependencyObject obj, bool value) => obj.SetValue(EnableRestorationOfPowerMenuProperty, value);

        /// <summary>是否显示十字光标</summary>
        public static readonly DependencyProperty ShowCrossHairProperty =
            DependencyProperty.RegisterAttached("ShowCrossHair", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowCrossHair(this DependencyObject obj) => (bool)obj.GetValue(ShowCrossHairProperty);
        public static void SetShowCrossHair(this DependencyObject obj, bool value) => obj.SetValue(ShowCrossHairProperty, value);

        /// <summary>十字光标是否总是跟随序列</summary>
        public static readonly DependencyProperty CrossHairsAlowaysFollowSeriesProperty =
            DependencyProperty.RegisterAttached("CrossHairsAlowaysFollowSeries", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetCrossHairsAlowaysFollowSeries(this DependencyObject obj) => (bool)obj.GetValue(CrossHairsAlowaysFollowSeriesProperty);
        public static void SetCrossHairsAlowaysFollowSeries(this DependencyObject obj, bool value) => obj.SetValue(CrossHairsAlowaysFollowSeriesProperty, value);

        /// <summary>是否显示网格边框</summary>
        public static readonly DependencyProperty ShowGridFrameLineProperty =
            DependencyProperty.RegisterAttached("ShowGridFrameLine", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowGridFrameLine(this DependencyObject obj) => (bool)obj.GetValue(ShowGridFrameLineProperty);
        public static void SetShowGridFrameLine(this DependencyObject obj, bool value) => obj.SetValue(ShowGridFrameLineProperty, value);

        /// <summary>是否显示X网格</summary>
        public static readonly DependencyProperty ShowXGridProperty =
            DependencyProperty.RegisterAttached("ShowXGrid", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowXGrid(this DependencyObject obj) => (bool)obj.GetValue(ShowXGridProperty);
        public static void SetShowXGrid(this DependencyObject obj, bool value) => obj.SetValue(ShowXGridProperty, value);

        /// <summary>是否显示Y网格</summary>
        public static readonly DependencyProperty ShowYGridProperty =
            DependencyProperty.RegisterAttached("ShowYGrid", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowYGrid(this DependencyObject obj) => (bool)obj.GetValue(ShowYGridProperty);
        public static void SetShowYGrid(this DependencyObject obj, bool value) => obj.SetValue(ShowYGridProperty, value);

        /// <summary>是否显示X轴刻度线</summary>
        public static readonly DependencyProperty ShowXGridScaleLineProperty =
            DependencyProperty.RegisterAttached("ShowXGridScaleLine", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowXGridScaleLine(this DependencyObject obj) => (bool)obj.GetValue(ShowXGridScaleLineProperty);
        public static void SetShowXGridScaleLine(this DependencyObject obj, bool value) => obj.SetValue(ShowXGridScaleLineProperty, value);

        /// <summary>是否显示Y轴边框</summary>
        public static readonly DependencyProperty ShowYFrameLineProperty =
            DependencyProperty.RegisterAttached("ShowYFrameLine", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowYFrameLine(this DependencyObject obj) => (bool)obj.GetValue(ShowYFrameLineProperty);
        public static void SetShowYFrameLine(this DependencyObject obj, bool value) => obj.SetValue(ShowYFrameLineProperty, value);

        /// <summary>是否显示右侧Y轴</summary>
        public static readonly DependencyProperty ShowRightYAxisProperty =
            DependencyProperty.RegisterAttached("ShowRightYAxis", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowRightYAxis(this DependencyObject obj) => (bool)obj.GetValue(ShowRightYAxisProperty);
        public static void SetShowRightYAxis(this DependencyObject obj, bool value) => obj.SetValue(ShowRightYAxisProperty, value);

        /// <summary>是否显示贴近边框的网格线</summary>
        public static readonly DependencyProperty ShowLinesThatAreTooCloseToTheFrameProperty =
            DependencyProperty.RegisterAttached("ShowLinesThatAreTooCloseToTheFrame", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetShowLinesThatAreTooCloseToTheFrame(this DependencyObject obj) => (bool)obj.GetValue(ShowLinesThatAreTooCloseToTheFrameProperty);
        public static void SetShowLinesThatAreTooCloseToTheFrame(this DependencyObject obj, bool value) => obj.SetValue(ShowLinesThatAreTooCloseToTheFrameProperty, value);

        /// <summary>是否显示最高最低价</summary>
        public static readonly DependencyProperty ShowHighLowPriceProperty =
            DependencyProperty.RegisterAttached("ShowHighLowPrice", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowHighLowPrice(this DependencyObject obj) => (bool)obj.GetValue(ShowHighLowPriceProperty);
        public static void SetShowHighLowPrice(this DependencyObject obj, bool value) => obj.SetValue(ShowHighLowPriceProperty, value);

        /// <summary>是否显示主图标题栏</summary>
        public static readonly DependencyProperty ShowTopPanelTitleProperty =
            DependencyProperty.RegisterAttached("ShowTopPanelTitle", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowTopPanelTitle(this DependencyObject obj) => (bool)obj.GetValue(ShowTopPanelTitleProperty);
        public static void SetShowTopPanelTitle(this DependencyObject obj, bool value) => obj.SetValue(ShowTopPanelTitleProperty, value);

        /// <summary>是否显示成交量面板</summary>
        public static readonly DependencyProperty ShowVolumePanelProperty =
            DependencyProperty.RegisterAttached("ShowVolumePanel", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowVolumePanel(this DependencyObject obj) => (bool)obj.GetValue(ShowVolumePanelProperty);
        public static void SetShowVolumePanel(this DependencyObject obj, bool value) => obj.SetValue(ShowVolumePanelProperty, value);

        /// <summary>是否显示成交量标题栏</summary>
        public static readonly DependencyProperty ShowVolumeTitleProperty =
            DependencyProperty.RegisterAttached("ShowVolumeTitle", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowVolumeTitle(this DependencyObject obj) => (bool)obj.GetValue(ShowVolumeTitleProperty);
        public static void SetShowVolumeTitle(this DependencyObject obj, bool value) => obj.SetValue(ShowVolumeTitleProperty, value);

        /// <summary>是否显示持仓量面板</summary>
        public static readonly DependencyProperty ShowPositionPanelProperty =
            DependencyProperty.RegisterAttached("ShowPositionPanel", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowPositionPanel(this DependencyObject obj) => (bool)obj.GetValue(ShowPositionPanelProperty);
        public static void SetShowPositionPanel(this DependencyObject obj, bool value) => obj.SetValue(ShowPositionPanelProperty, value);

        /// <summary>是否显示指标</summary>
        public static readonly DependencyProperty ShowIndicatorProperty =
            DependencyProperty.RegisterAttached("ShowIndicator", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowIndicator(this DependencyObject obj) => (bool)obj.GetValue(ShowIndicatorProperty);
        public static void SetShowIndicator(this DependencyObject obj, bool value) => obj.SetValue(ShowIndicatorProperty, value);

        /// <summary>是否显示公告</summary>
        public static readonly DependencyProperty ShowAnnouncementProperty =
            DependencyProperty.RegisterAttached("ShowAnnouncement", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetShowAnnouncement(this DependencyObject obj) => (bool)obj.GetValue(ShowAnnouncementProperty);
        public static void SetShowAnnouncement(this DependencyObject obj, bool value) => obj.SetValue(ShowAnnouncementProperty, value);

        /// <summary>是否有成交量</summary>
        public static readonly DependencyProperty HasVolumeProperty =
            DependencyProperty.RegisterAttached("HasVolume", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetHasVolume(this DependencyObject obj) => (bool)obj.GetValue(HasVolumeProperty);
        public static void SetHasVolume(this DependencyObject obj, bool value) => obj.SetValue(HasVolumeProperty, value);

        /// <summary>是否显示集合竞价</summary>
        public static readonly DependencyProperty DisplayCollectBidProperty =
            DependencyProperty.RegisterAttached("DisplayCollectBid", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetDisplayCollectBid(this DependencyObject obj) => (bool)obj.GetValue(DisplayCollectBidProperty);
        public static void SetDisplayCollectBid(this DependencyObject obj, bool value) => obj.SetValue(DisplayCollectBidProperty, value);

        /// <summary>放大坐标</summary>
        public static readonly DependencyProperty EnlargeCoordinatePropertyProperty =
            DependencyProperty.RegisterAttached("EnlargeCoordinateProperty", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetEnlargeCoordinateProperty(this DependencyObject obj) => (bool)obj.GetValue(EnlargeCoordinatePropertyProperty);
        public static void SetEnlargeCoordinateProperty(this DependencyObject obj, bool value) => obj.SetValue(EnlargeCoordinatePropertyProperty, value);

        /// <summary>涨跌停坐标</summary>
        public static readonly DependencyProperty LimitUpCoordinatePropertyProperty =
            DependencyProperty.RegisterAttached("LimitUpCoordinateProperty", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetLimitUpCoordinateProperty(this DependencyObject obj) => (bool)obj.GetValue(LimitUpCoordinatePropertyProperty);
        public static void SetLimitUpCoordinateProperty(this DependencyObject obj, bool value) => obj.SetValue(LimitUpCoordinatePropertyProperty, value);

        /// <summary>Y轴翻转</summary>
        public static readonly DependencyProperty ReverseYCoordinateProperty =
            DependencyProperty.RegisterAttached("ReverseYCoordinate", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetReverseYCoordinate(this DependencyObject obj) => (bool)obj.GetValue(ReverseYCoordinateProperty);
        public static void SetReverseYCoordinate(this DependencyObject obj, bool value) => obj.SetValue(ReverseYCoordinateProperty, value);

        /// <summary>信息面板是否横向排列</summary>
        public static readonly DependencyProperty InfoPanelItemsHorizontalOrientationProperty =
            DependencyProperty.RegisterAttached("InfoPanelItemsHorizontalOrientation", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetInfoPanelItemsHorizontalOrientation(this DependencyObject obj) => (bool)obj.GetValue(InfoPanelItemsHorizontalOrientationProperty);
        public static void SetInfoPanelItemsHorizontalOrientation(this DependencyObject obj, bool value) => obj.SetValue(InfoPanelItemsHorizontalOrientationProperty, value);

        /// <summary>切换代码时是否清空图表</summary>
        public static readonly DependencyProperty ClearChartInChangeStockCodeProperty =
            DependencyProperty.RegisterAttached("ClearChartInChangeStockCode", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetClearChartInChangeStockCode(this DependencyObject obj) => (bool)obj.GetValue(ClearChartInChangeStockCodeProperty);
        public static void SetClearChartInChangeStockCode(this DependencyObject obj, bool value) => obj.SetValue(ClearChartInChangeStockCodeProperty, value);

        /// <summary>是否启用数据补齐定时器</summary>
        public static readonly DependencyProperty EnableDataFixTimerProperty =
            DependencyProperty.RegisterAttached("EnableDataFixTimer", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetEnableDataFixTimer(this DependencyObject obj) => (bool)obj.GetValue(EnableDataFixTimerProperty);
        public static void SetEnableDataFixTimer(this DependencyObject obj, bool value) => obj.SetValue(EnableDataFixTimerProperty, value);

        /// <summary>是否启用鼠标滚轮</summary>
        public static readonly DependencyProperty EnableMouseWheelProperty =
            DependencyProperty.RegisterAttached("EnableMouseWheel", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetEnableMouseWheel(this DependencyObject obj) => (bool)obj.GetValue(EnableMouseWheelProperty);
        public static void SetEnableMouseWheel(this DependencyObject obj, bool value) => obj.SetValue(EnableMouseWheelProperty, value);

        /// <summary>超时是否自动清空</summary>
        public static readonly DependencyProperty IsAutoClearInTimeOutProperty =
            DependencyProperty.RegisterAttached("IsAutoClearInTimeOut", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetIsAutoClearInTimeOut(this DependencyObject obj) => (bool)obj.GetValue(IsAutoClearInTimeOutProperty);
        public static void SetIsAutoClearInTimeOut(this DependencyObject obj, bool value) => obj.SetValue(IsAutoClearInTimeOutProperty, value);

        /// <summary>是否交换涨跌颜色</summary>
        public static readonly DependencyProperty IsChangedDownAndUpStyleProperty =
            DependencyProperty.RegisterAttached("IsChangedDownAndUpStyle", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetIsChangedDownAndUpStyle(this DependencyObject obj) => (bool)obj.GetValue(IsChangedDownAndUpStyleProperty);
        public static void SetIsChangedDownAndUpStyle(this DependencyObject obj, bool value) => obj.SetValue(IsChangedDownAndUpStyleProperty, value);

        /// <summary>是否实时图表</summary>
        public static readonly DependencyProperty IsRealStockChartProperty =
            DependencyProperty.RegisterAttached("IsRealStockChart", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetIsRealStockChart(this DependencyObject obj) => (bool)obj.GetValue(IsRealStockChartProperty);
        public static void SetIsRealStockChart(this DependencyObject obj, bool value) => obj.SetValue(IsRealStockChartProperty, value);

        /// <summary>是否显示盘后行情</summary>
        public static readonly DependencyProperty IsRefreshAfterMarketQuoteSnapshotProperty =
            DependencyProperty.RegisterAttached("IsRefreshAfterMarketQuoteSnapshot", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetIsRefreshAfterMarketQuoteSnapshot(this DependencyObject obj) => (bool)obj.GetValue(IsRefreshAfterMarketQuoteSnapshotProperty);
        public static void SetIsRefreshAfterMarketQuoteSnapshot(this DependencyObject obj, bool value) => obj.SetValue(IsRefreshAfterMarketQuoteSnapshotProperty, value);

        /// <summary>小屏模式</summary>
        public static readonly DependencyProperty SmallScreenModeProperty =
            DependencyProperty.RegisterAttached("SmallScreenMode", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(false));

        public static bool GetSmallScreenMode(this DependencyObject obj) => (bool)obj.GetValue(SmallScreenModeProperty);
        public static void SetSmallScreenMode(this DependencyObject obj, bool value) => obj.SetValue(SmallScreenModeProperty, value);

        /// <summary>每次请求的K线数量</summary>
        public static readonly DependencyProperty KLineDataCountProperty =
            DependencyProperty.RegisterAttached("KLineDataCount", typeof(int), typeof(StockChartProperties), new PropertyMetadata(300));

        public static int GetKLineDataCount(this DependencyObject obj) => (int)obj.GetValue(KLineDataCountProperty);
        public static void SetKLineDataCount(this DependencyObject obj, int value) => obj.SetValue(KLineDataCountProperty, value);

        /// <summary>Y轴宽度</summary>
        public static readonly DependencyProperty YAxisWidthProperty =
            DependencyProperty.RegisterAttached("YAxisWidth", typeof(double), typeof(StockChartProperties), new PropertyMetadata(60d));

        public static double GetYAxisWidth(this DependencyObject obj) => (double)obj.GetValue(YAxisWidthProperty);
        public static void SetYAxisWidth(this DependencyObject obj, double value) => obj.SetValue(YAxisWidthProperty, value);

        /// <summary>Y轴标签间距 (倍数于文字高度)</summary>
        public static readonly DependencyProperty YAxisLabeltexHeightMultiplesProperty =
            DependencyProperty.RegisterAttached("YAxisLabeltexHeightMultiples", typeof(double), typeof(StockChartProperties), new PropertyMetadata(2.5d));

        public static double GetYAxisLabeltexHeightMultiples(this DependencyObject obj) => (double)obj.GetValue(YAxisLabeltexHeightMultiplesProperty);
        public static void SetYAxisLabeltexHeightMultiples(this DependencyObject obj, double value) => obj.SetValue(YAxisLabeltexHeightMultiplesProperty, value);

        /// <summary>K线周期</summary>
        public static readonly DependencyProperty KlineChartTypeProperty =
            DependencyProperty.RegisterAttached("KlineChartType", typeof(StockChartType), typeof(StockChartProperties), new PropertyMetadata(StockChartType.Day));

        public static StockChartType GetKlineChartType(this DependencyObject obj) => (StockChartType)obj.GetValue(KlineChartTypeProperty);
        public static void SetKlineChartType(this DependencyObject obj, StockChartType value) => obj.SetValue(KlineChartTypeProperty, value);

        /// <summary>K线样式</summary>
        public static readonly DependencyProperty KlineSeriesTypeProperty =
            DependencyProperty.RegisterAttached("KlineSeriesType", typeof(KlineSeriesType), typeof(StockChartProperties), new PropertyMetadata(KlineSeriesType.Candle));

        public static KlineSeriesType GetKlineSeriesType(this DependencyObject obj) => (KlineSeriesType)obj.GetValue(KlineSeriesTypeProperty);
        public static void SetKlineSeriesType(this DependencyObject obj, KlineSeriesType value) => obj.SetValue(KlineSeriesTypeProperty, value);

        /// <summary>缺口显示</summary>
        public static readonly DependencyProperty KlineGapTypeProperty =
            DependencyProperty.RegisterAttached("KlineGapType", typeof(KlineGapType), typeof(StockChartProperties), new PropertyMetadata(KlineGapType.Hidden));

        public static KlineGapType GetKlineGapType(this DependencyObject obj) => (KlineGapType)obj.GetValue(KlineGapTypeProperty);
        public static void SetKlineGapType(this DependencyObject obj, KlineGapType value) => obj.SetValue(KlineGapTypeProperty, value);

        /// <summary>分钟K线合并规则</summary>
        public static readonly DependencyProperty MinuteKlineMergeRuleProperty =
            DependencyProperty.RegisterAttached("MinuteKlineMergeRule", typeof(KlineMergeRule), typeof(StockChartProperties), new PropertyMetadata(KlineMergeRule.Forward));

        public static KlineMergeRule GetMinuteKlineMergeRule(this DependencyObject obj) => (KlineMergeRule)obj.GetValue(MinuteKlineMergeRuleProperty);
        public static void SetMinuteKlineMergeRule(this DependencyObject obj, KlineMergeRule value) => obj.SetValue(MinuteKlineMergeRuleProperty, value);

        /// <summary>复权方式</summary>
        public static readonly DependencyProperty RightRecoveryModeProperty =
            DependencyProperty.RegisterAttached("RightRecoveryMode", typeof(RightRecoveryMode), typeof(StockChartProperties), new PropertyMetadata(RightRecoveryMode.Original));

        public static RightRecoveryMode GetRightRecoveryMode(this DependencyObject obj) => (RightRecoveryMode)obj.GetValue(RightRecoveryModeProperty);
        public static void SetRightRecoveryMode(this DependencyObject obj, RightRecoveryMode value) => obj.SetValue(RightRecoveryModeProperty, value);

        /// <summary>十字光标文字的水平对齐</summary>
        public static readonly DependencyProperty CrossHairsTextHorizontalAlignmantProperty =
            DependencyProperty.RegisterAttached("CrossHairsTextHorizontalAlignmant", typeof(HorizontalAlignment), typeof(StockChartProperties), new PropertyMetadata(HorizontalAlignment.Left));

        public static HorizontalAlignment GetCrossHairsTextHorizontalAlignmant(this DependencyObject obj) => (HorizontalAlignment)obj.GetValue(CrossHairsTextHorizontalAlignmantProperty);
        public static void SetCrossHairsTextHorizontalAlignmant(this DependencyObject obj, HorizontalAlignment value) => obj.SetValue(CrossHairsTextHorizontalAlignmantProperty, value);

        /// <summary>切换到分时图的命令</summary>
        public static readonly DependencyProperty SwitchToTrendChartProperty =
            DependencyProperty.RegisterAttached("SwitchToTrendChart", typeof(ICommand), typeof(StockChartProperties), new PropertyMetadata((ICommand)null));

        public static ICommand GetSwitchToTrendChart(this DependencyObject obj) => (ICommand)obj.GetValue(SwitchToTrendChartProperty);
        public static void SetSwitchToTrendChart(this DependencyObject obj, ICommand value) => obj.SetValue(SwitchToTrendChartProperty, value);

        /// <summary>切换到分时图的命令参数</summary>
        public static readonly DependencyProperty SwitchToTrendChartParameterProperty =
            DependencyProperty.RegisterAttached("SwitchToTrendChartParameter", typeof(object), typeof(StockChartProperties), new PropertyMetadata((object)null));

        public static object GetSwitchToTrendChartParameter(this DependencyObject obj) => (object)obj.GetValue(SwitchToTrendChartParameterProperty);
        public static void SetSwitchToTrendChartParameter(this DependencyObject obj, object value) => obj.SetValue(SwitchToTrendChartParameterProperty, value);

        /// <summary>加入自选分组的命令</summary>
        public static readonly DependencyProperty AddGroupCommandProperty =
            DependencyProperty.RegisterAttached("AddGroupCommand", typeof(ICommand), typeof(StockChartProperties), new PropertyMetadata((ICommand)null));

        public static ICommand GetAddGroupCommand(this DependencyObject obj) => (ICommand)obj.GetValue(AddGroupCommandProperty);
        public static void SetAddGroupCommand(this DependencyObject obj, ICommand value) => obj.SetValue(AddGroupCommandProperty, value);

        /// <summary>加入自选分组的命令参数</summary>
        public static readonly DependencyProperty AddGroupCommandParameterProperty =
            DependencyProperty.RegisterAttached("AddGroupCommandParameter", typeof(object), typeof(StockChartProperties), new PropertyMetadata((object)null));

        public static object GetAddGroupCommandParameter(this DependencyObject obj) => (object)obj.GetValue(AddGroupCommandParameterProperty);
        public static void SetAddGroupCommandParameter(this DependencyObject obj, object value) => obj.SetValue(AddGroupCommandParameterProperty, value);

        /// <summary>移出自选分组的命令</summary>
        public static readonly DependencyProperty RemoveGroupCommandProperty =
            DependencyProperty.RegisterAttached("RemoveGroupCommand", typeof(ICommand), typeof(StockChartProperties), new PropertyMetadata((ICommand)null));

        public static ICommand GetRemoveGroupCommand(this DependencyObject obj) => (ICommand)obj.GetValue(RemoveGroupCommandProperty);
        public static void SetRemoveGroupCommand(this DependencyObject obj, ICommand value) => obj.SetValue(RemoveGroupCommandProperty, value);

        /// <summary>移出自选分组的命令参数</summary>
        public static readonly DependencyProperty RemoveGroupCommandParameterProperty =
            DependencyProperty.RegisterAttached("RemoveGroupCommandParameter", typeof(object), typeof(StockChartProperties), new PropertyMetadata((object)null));

        public static object GetRemoveGroupCommandParameter(this DependencyObject obj) => (object)obj.GetValue(RemoveGroupCommandParameterProperty);
        public static void SetRemoveGroupCommandParameter(this DependencyObject obj, object value) => obj.SetValue(RemoveGroupCommandParameterProperty, value);

        /// <summary>切换到个股分时的命令</summary>
        public static readonly DependencyProperty SwitchToIndividualTrendCommandProperty =
            DependencyProperty.RegisterAttached("SwitchToIndividualTrendCommand", typeof(ICommand), typeof(StockChartProperties), new PropertyMetadata((ICommand)null));

        public static ICommand GetSwitchToIndividualTrendCommand(this DependencyObject obj) => (ICommand)obj.GetValue(SwitchToIndividualTrendCommandProperty);
        public static void SetSwitchToIndividualTrendCommand(this DependencyObject obj, ICommand value) => obj.SetValue(SwitchToIndividualTrendCommandProperty, value);

        /// <summary>切换到个股分时的命令参数</summary>
        public static readonly DependencyProperty SwitchToIndividualTrendCommandParameterProperty =
            DependencyProperty.RegisterAttached("SwitchToIndividualTrendCommandParameter", typeof(object), typeof(StockChartProperties), new PropertyMetadata((object)null));

        public static object GetSwitchToIndividualTrendCommandParameter(this DependencyObject obj) => (object)obj.GetValue(SwitchToIndividualTrendCommandParameterProperty);
        public static void SetSwitchToIndividualTrendCommandParameter(this DependencyObject obj, object value) => obj.SetValue(SwitchToIndividualTrendCommandParameterProperty, value);
    }
}
