using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 行为统计事件代码
    /// </summary>
    public class BehaviorEventConstant
    {
        #region 交易中心
        /// <summary>
        /// 切换交易币种点击统计事件
        /// </summary>
        public const string StockoverviewSwitchCode = "stockoverview_switch_code";
        /// <summary>
        /// 快捷切换交易证券收藏事件
        /// </summary>
        public const string StockoverviewIndividual = "stockoverview_individual";
        /// <summary>
        /// 快捷切换交易证券的排序操作统计事件
        /// </summary>
        public const string StockoverviewSimpleboardOrder = "stockoverview_simpleboard_order";
        /// <summary>
        /// 快捷切换交易证券去收藏操作统计事件
        /// </summary>
        public const string StockoverviewSimpleboardHide = "stockoverview_simpleboard_hide";
        /// <summary>
        /// 行情图表页签点击统计事件
        /// </summary>
        public const string StockoverviewQuoteChartTool = "stockoverview_quote_chart_tool";
        /// <summary>
        /// 行情图表页内操作统计事件
        /// </summary>
        public const string StockoverviewQuoteChartOperate = "stockoverview_quote_chart_operate";
        /// <summary>
        /// 行情展示详情页切换统计事件
        /// </summary>
        public const string StockoverviewStockviewDetail = "stockoverview_stockview_detail";
        /// <summary>
        /// 分时/K线切换统计事件
        /// </summary>
        public const string StockoverviewSwitchPeriod = "stockoverview_switch_period";
        /// <summary>
        /// 分时/K线的⼤图切换统计事件
        /// </summary>
        public const string StockoverviewOperateDetail = "stockoverview_operate_detail";
        /// <summary>
        /// 资讯区的切换点击统计事件
        /// </summary>
        public const string StockoverviewInfoClick = "stockoverview_info_click";
        /// <summary>
        /// 右侧资讯区的操作统计事件
        /// </summary>
        public const string StockoverviewInfoOperate = "stockoverview_info_operate";
        /// <summary>
        /// 右侧区域点击统计事件
        /// </summary>
        public const string StockoverviewRightRegionClick = "stockoverview_right_region_click";
        /// <summary>
        /// 右侧区域操作统计事件
        /// </summary>
        public const string StockoverviewRightRegionOperate = "stockoverview_right_region_operate";
        /// <summary>
        /// 顶部tab统计事件
        /// </summary>
        public const string TopTabOperate = "top_tab_operate";
        /// <summary>
        /// 交易记录表格统计事件
        /// </summary>
        public const string TransactionDetailsTableOperate = "transaction_details_table_operate";
        #endregion

        #region 沪深港股通
        /// <summary>
        /// 排序方式统计
        /// </summary>
        public const string HSIsSort = "hsis_sort";

        /// <summary>
        /// 双击股票统计
        /// </summary>
        public const string HSIsDoubleClick = "hsis_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string HSIsMenu = "hsis_menu";

        /// <summary>
        /// 行情图表页内的操作统计
        /// </summary>
        public const string HSIsChartOperate = "hsis_quote_chart_operate";

        /// <summary>
        /// 右侧资讯区的操作统计
        /// </summary>
        public const string HSInfoOperate = "hsis_info_operate";
        #endregion

        #region 港股通沪深
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string HKIsSort = "hkis_sort";

        /// <summary>
        /// 双击股票统计事件
        /// </summary>
        public const string HKIsDoubleClick = "hkis_doubleclick";

        /// <summary>
        /// 右键菜单统计事件
        /// </summary>
        public const string HKIsMenu = "hkis_menu";

        /// <summary>
        /// 行情图表页内操作统计事件
        /// </summary>
        public const string HKIsChartOperate = "hkis_quote_chart_operate";

        /// <summary>
        /// 右侧资讯区操作统计事件
        /// </summary>
        public const string HKInfoOperate = "hkis_info_opearate";
        #endregion

        #region A+B股比价
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string ABIsSort = "ab_compare_sort";

        /// <summary>
        /// 双击股票统计事件
        /// </summary>
        public const string ABIsDoubleClick = "ab_compare_doubleclick";

        /// <summary>
        /// 右键菜单统计事件
        /// </summary>
        public const string ABIsMenu = "ab_compare_menu";

        /// <summary>
        /// 行情图表页内操作统计事件
        /// </summary>
        public const string ABIsChartOperate = "ab_compare_quote_chart_operate";
        #endregion

        #region A+H股比价
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string AHIsSort = "ah_compare_sort";

        /// <summary>
        /// 双击股票统计事件
        /// </summary>
        public const string AHIsDoubleClick = "ah_compare_doubleclick";

        /// <summary>
        /// 右键菜单统计事件
        /// </summary>
        public const string AHIsMenu = "ah_compare_menu";

        /// <summary>
        /// 行情图表页内操作统计事件
        /// </summary>
        public const string AHIsChartOperate = "ah_compare_quote_chart_operate";
        #endregion

        #region 期贷基差
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string FutureIsSort = "future_market_sort";

        /// <summary>
        /// 双击股票统计事件
        /// </summary>
        public const string FutureIsDoubleClick = "future_market_doubleclick";

        /// <summary>
        /// 右键菜单统计事件
        /// </summary>
        public const string FutureIsMenu = "future_market_menu";

        /// <summary>
        /// 行情图表页内操作统计事件
        /// </summary>
        public const string FutureIsChartOperate = "future_market_quote_chart_operate";

        /// <summary>
        /// 右侧行情图表去收藏事件
        /// </summary>
        public const string FutureIsChartOperateHide = "future_market_quote_chart_hide";
        #endregion

        #region 价差分析
        /// <summary>
        /// 对比参数点击统计事件
        /// </summary>
        public const string SpreadsanalyzeParam = "spreads_analyze_param";

        /// <summary>
        /// 常规参数点击统计事件
        /// </summary>
        public const string SpreadsanalyzeCommonParam = "spreads_analyze_common_param";

        /// <summary>
        /// 周期切换点击统计事件
        /// </summary>
        public const string SpreadsanalyzePeriod = "spreads_analyze_period";

        /// <summary>
        /// 图表内操作点击统计事件
        /// </summary>
        public const string SpreadsanalyzeQuoteChartOperate = "spreads_analyze_quote_chart_operate";

        /// <summary>
        /// 图表导出事件统计事件
        /// </summary>
        public const string SpreadsanalyzeExport = "spreads_analyze_export";

        /// <summary>
        /// 右侧演示区去收藏统计事件
        /// </summary>
        public const string SpreadsanalyzeHide = "spreads_analyze_hide";
        #endregion

        #region 行情显示

        #region 自选股
        /// <summary>
        /// 排序事件统计
        /// </summary>
        public const string IndividualSort = "individual_sort";

        /// <summary>
        /// 双击股票统计
        /// </summary>
        public const string IndividualDoubleClick = "individual_doubleclick";

        /// <summary>
        /// 拖拽操作事件统计
        /// </summary>
        public const string IndividualMove = "individual_move";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string IndividualMenu = "individual_menu";

        /// <summary>
        /// 行情图表页内的操作统计
        /// </summary>
        public const string IndividualQuoteChartOperate = "individual_quote_chart_operate";
        /// <summary>
        /// 去收藏操作统计
        /// </summary>
        public const string Individual_hide = "individual_hide";
        #endregion

        #region 证券列表
        /// <summary>
        /// 排序事件统计
        /// </summary>
        public const string QuotationListSort = "quotation_list_sort";

        /// <summary>
        /// 双击股票统计
        /// </summary>
        public const string QuotationListDoubleClick = "quotation_list_doubleclick";

        /// <summary>
        /// 板块树操作事件统计
        /// </summary>
        public const string PlateTreeOperation = "plate_tree_operation";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string QuotationListMenu = "quotation_list_menu";

        /// <summary>
        /// 行情图表页内的操作统计
        /// </summary>
        public const string QuotationListQuoteChartOperate = "quotation_list_quote_chart_operate";
        /// <summary>
        /// 板块tab事件统计
        /// </summary>
        public const string PlateTabOperation = "plate_tab_operation";
        /// <summary>
        /// 板块树去除统计
        /// </summary>
        public const string PlateTreeHide = "plate_tree_hide";
        #endregion
        #region 债券行情

        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string BondisSort = "bondis_sort";

        /// <summary>
        /// 双击统计
        /// </summary>
        public const string BondisDoubleClick = "bondis_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string BondisMenu = "bondis_menu";

        /// <summary>
        /// 右侧资讯区操作统计
        /// </summary>
        public const string BondisInfoOperate = "bondis_info_operate";
        #endregion
        #endregion

        #region QDII市场
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string OnshorermbSort = "onshorermb_sort";

        /// <summary>
        /// 单击浏览统计
        /// </summary>
        public const string OnshorermbSingleClick = "onshorermb_singleclick";

        /// <summary>
        /// 双击
        /// </summary>
        public const string OnshorermbDoubleClick = "onshorermb_doubleclick";

        /// <summary>
        /// 行情图表页内的操作统计
        /// </summary>
        public const string OnshorermbQuoteChartOperate = "onshorermb_quote_chart_operate";

        /// <summary>
        /// 右侧资讯区的切换统计
        /// </summary>
        public const string OnshorermbInfoOperate = "onshorermb_info_operate";

        /// <summary>
        /// 选择/去除统计
        /// </summary>
        public const string OnshorermbSelectVariety = "onshorermb_select_variety";
        #endregion

        #region 六大评级榜
        #region 个股涨幅榜
        /// <summary>
        /// 双击股票统计
        /// </summary>
        public const string QuoterankingDoubleClick = "quoteranking_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string QuoterankingMenu = "quoteranking_menu";
        #endregion

        #region 债券涨幅榜
        /// <summary>
        /// 双击股票统计
        /// </summary>
        public const string BondQuoterankingDoubleClick = "bond_quoteranking_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string BondQuoterankingMenu = "bond_quoteranking_menu";
        #endregion

        #region 基金涨幅榜
        /// <summary>
        /// 双击股票统计
        /// </summary>
        public const string FundQuoterankingDoubleClick = "fund_quoteranking_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string FundQuoterankingMenu = "fund_quoteranking_menu";
        #endregion

        #region 商品涨幅榜
        /// <summary>
        /// 双击股票统计
        /// </summary>
        public const string CommodityQuoterankingDoubleClick = "commodity_quoteranking_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string CommodityQuoterankingMenu = "commodity_quoteranking_menu";
        #endregion

        #region 指数涨幅榜
        /// <summary>
        /// 双击股票统计
        /// </summary>
        public const string IndexQuoterankingDoubleClick = "index_quoteranking_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string IndexQuoterankingMenu = "index_quoteranking_menu";
        #endregion
        #endregion

        #region 套利分析
        /// <summary>
        /// 对比参数点击统计事件
        /// </summary>
        public const string ArbitrageAnalyzeParam = "arbitrage_analyze_param";

        /// <summary>
        /// 常规参数点击统计事件
        /// </summary>
        public const string ArbitrageAnalyzeCommonParam = "arbitrage_analyze_common_param";


        /// <summary>
        /// 图例长多短空切换
        /// </summary>
        public const string ArbitrageAnalyzeLongShort = "arbitrage_analyze_long_short";

        /// <summary>
        /// 周期切换点击统计事件
        /// </summary>
        public const string ArbitrageAnalyzePeriod = "arbitrage_analyze_period";

        /// <summary>
        /// 图表内操作点击统计事件
        /// </summary>
        public const string ArbitrageAnalyzeQuoteChartOperate = "arbitrage_analyze_quote_chart_operate";

        /// <summary>
        /// 图表导出事件统计事件
        /// </summary>
        public const string ArbitrageAnalyzeExport = "arbitrage_analyze_export";

        /// <summary>
        /// 右侧演示区去收藏统计事件
        /// </summary>
        public const string ArbitrageAnalyzeHide = "arbitrage_analyze_hide";

        /// <summary>
        /// 右侧模板方案统计事件
        /// </summary>
        public const string ArbitrageAnalyzeTemplate = "arbitrage_analyze_template";
        #endregion

        #region 行情主控台
        /// <summary>
        /// 指数切换统计
        /// </summary>
        public const string TerminalMarqueeIndex = "terminal_main_marquee_index";

        /// <summary>
        /// 滚动锁开启/关闭统计
        /// </summary>
        public const string TerminalMarqueeLock = "terminal_main_marquee_lock";

        /// <summary>
        /// 滚动字幕双击统计
        /// </summary>
        public const string TerminalMarqueeInfo = "terminal_main_marquee_info";

        /// <summary>
        /// 设置中心按钮点击统计
        /// </summary>
        public const string TerminalSetting = "terminal_main_setting";
        #endregion

        #region 波动率分析
        /// <summary>
        /// 参数统计
        /// </summary>
        public const string VolatilityAnalyze = "volatility_analyze_param";

        /// <summary>
        /// 常规参数点击统计事件
        /// </summary>
        public const string VolatilityAnalyzeCommon = "volatility_analyze_common_param";

        /// <summary>
        /// 图表内操作点击统计事件
        /// </summary>
        public const string VolatilityAnalyzeQuoteChartOperate = "volatility_analyze_quote_chart_operate";

        /// <summary>
        /// 图表导出事件统计事件
        /// </summary>
        public const string VolatilityAnalyzeExport = "volatility_analyze_export";

        /// <summary>
        /// 右侧演示区去收藏统计事件
        /// </summary>
        public const string VolatilityAnalyzeHide = "volatility_analyze_hide";

        /// <summary>
        /// 频率分布统计事件
        /// </summary>
        public const string VolatilityAnalyzeFrequencyDistribution = "volatility_analyze_frequency_distribution";
        #endregion
        /// <summary>
        /// 板块操作统计
        /// </summary>
        public const string BlockOperation = "plate_block_operation";

        /// <summary>
        /// 成分股操作统计
        /// </summary>
        public const string ConstituentStockOperation = "plate_constituent_stock_operation";

        /// <summary>
        /// 个股瞄点
        /// </summary>
        public const string StockWizard = "stock_wizard";

        /// <summary>
        /// 快捷操作
        /// </summary>
        public const string HotKey = "hotkey";

        #region 季节性分析
        /// <summary>
        /// 对比参数点击统计事件
        /// </summary>
        public const string SeasonalityAnalyzeParam = "seasonality_analyze_param";
        /// <summary>
        /// 常规参数点击统计事件
        /// </summary>
        public const string SeasonalityAnalyzeCommonParam = "seasonality_analyze_common_param";
        /// <summary>
        /// 图表内操作点击统计事件
        /// </summary>
        public const string SeasonalityAnalyzeQuoteChartOperate = "seasonality_analyze_quote_chart_operate";
        /// <summary>
        /// 图表导出事件统计事件
        /// </summary>
        public const string SeasonalityAnalyzeExport = "seasonality_analyze_export";
        /// <summary>
        /// 右侧演示区去收藏统计事件
        /// </summary>
        public const string SeasonalityAnalyzeHide = "seasonality_analyze_hide";
        /// <summary>
        /// 表格点击事件统计事件
        /// </summary>
        public const string SeasonalityAnalyzeTable = "seasonality_analyze_table";
        #endregion

        #region 相关性分析
        /// <summary>
        /// 常规参数点击统计事件
        /// </summary>
        public const string CorrelationAnalyzeParam = "correlation_analyze_param";
        /// <summary>
        /// 矩阵内操作点击统计事件
        /// </summary>
        public const string CorrelationAnalyzeMatrixOperate = "correlation_analyze_matrix_operate";
        /// <summary>
        /// 图表内操作点击统计事件
        /// </summary>
        public const string CorrelationAnalyzeQuoteChartOperate = "correlation_analyze_quote_chart_operate";
        /// <summary>
        /// 图表导出事件统计事件
        /// </summary>
        public const string CorrelationAnalyzeExport = "correlation_analyze_export";
        /// <summary>
        /// 模板方案统计事件
        /// </summary>
        public const string CorrelationAnalyzeTemplate = "correlation_analyze_template";
        /// <summary>
        /// 右侧区域去收藏统计事件
        /// </summary>
        public const string CorrelationAnalyzeHide = "correlation_analyze_hide";
        #endregion

        #region 回归分析
        /// <summary>
        /// 常规参数点击统计事件
        /// </summary>
        public const string RegressionAnalyzeParam = "regression_analyze_param";
        /// <summary>
        /// 自变量互换统计事件
        /// </summary>
        public const string RegressionAnalyzeVariableInterchange = "regression_analyze_variable_interchange";
        /// <summary>
        /// 散点图操作点击统计事件
        /// </summary>
        public const string RegressionAnalyzeScatterDiagramOperate = "regression_analyze_scatter_diagram_operate";
        /// <summary>
        /// 叠加趋势图操作点击统计事件
        /// </summary>
        public const string RegressionAnalyzeSuperimposedTrendOperate = "regression_analyze_superimposed_trend_operate";
        /// <summary>
        /// 右侧演示区去收藏统计事件
        /// </summary>
        public const string RegressionAnalyzeHide = "regression_analyze_hide";
        #endregion

        #region 7.3重构
        #region 交易中心3.0
        /// <summary>
        /// 浏览记录
        /// </summary>
        public const string BrowseRecords = "browse_records";
        /// <summary>
        /// 操作按钮
        /// </summary>
        public const string OperationButton = "operation_button";
        #endregion

        #region 行情显示3.0

        #region 自选股3.0
        /// <summary>
        /// 多股行情展示
        /// </summary>
        public const string MultishareDisplayOperation = "multishare_display_operation";
        /// <summary>
        /// 单只证券行情展示
        /// </summary>
        public const string MultishareSingleSecurityOperation = "multishare_single_security_operation";

        #endregion

        #region 债券行情3.0
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string BondIsSort = "bondis_sort";

        /// <summary>
        /// 双击统计
        /// </summary>
        public const string BondIsDoubleClick = "bondis_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string BondIsMenu = "bondis_menu";

        /// <summary>
        /// 行情图表页内操作统计
        /// </summary>
        public const string BondIsChartOperate = "hsis_quote_chart_operate";
        #endregion

        #region 中间价
        /// <summary>
        /// 汇率计算矩阵统计事件
        /// </summary>
        public const string ExchangerateMatrixOperate = "exchangerate_matrix_operate";
        #endregion
        #endregion

        #region 基金行情2.0
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string FundIsSort = "fundis_sort";

        /// <summary>
        /// 双击统计
        /// </summary>
        public const string FundIsDoubleClick = "fundis_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string FundIsMenu = "fundis_menu";

        /// <summary>
        /// 行情图表页内的操作统计
        /// </summary>
        public const string FundisQuoteChartOperate = "fundis_quote_chart_operate";

        /// <summary>
        /// 右侧资讯区的操作统计
        /// </summary>
        public const string FundisInfoOperate = "fundis_info_operate";
        #endregion

        #region 外汇
        #region 外汇3.0
        /// <summary>
        /// 交易记录操作统计事件
        /// </summary>
        public const string TransactionBrowseRecords = "transaction_browse_records";
        /// <summary>
        /// 操作按钮统计事件
        /// </summary>
        public const string TransactionOperationButton = "transaction_operation_button";
        #endregion

        #region 货币市场统计事件
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string MoneyIsSort = "moneyis_sort";

        /// <summary>
        /// 双击统计
        /// </summary>
        public const string MoneyIsDoubleClick = "moneyis_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string MoneyIsMenu = "moneyis_menu";

        /// <summary>
        /// 行情图表页内操作统计
        /// </summary>
        public const string MoneyIsQuoteChartOperate = "moneyis_quote_chart_operate";
        #endregion

        #region 外汇市场统计事件
        /// <summary>
        /// 单击浏览
        /// </summary>
        public const string FxIsSingleClick = "fxis_singleclick";

        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string FxIsSort = "fxis_sort";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string FxIsMenu = "fxis_menu";

        /// <summary>
        /// 双击统计事件
        /// </summary>
        public const string FxIsDoubleClick = "fxis_doubleclick";

        /// <summary>
        /// 行情图表页内操作统计
        /// </summary>
        public const string FxIsQuoteChartOperate = "fxis_quote_chart_operate";

        /// <summary>
        /// 右侧资讯区操作统计
        /// </summary>
        public const string FxIsInfoOperate = "fxis_info_operate";
        #endregion

        #region cfets外汇市场统计事件
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string CFETSFxSort = "cfetsfx_sort";

        /// <summary>
        /// 单击统计事件
        /// </summary>
        public const string CFETSFxSingleClick = "cfetsfx_singleclick";

        /// <summary>
        /// 双击统计事件
        /// </summary>
        public const string CFETSFxDoubleClick = "cfetsfx_doubleclick";

        /// <summary>
        /// 行情图表页内的操作统计
        /// </summary>
        public const string CFETSFxQuoteChartOperate = "cfetsfx_quote_chart_operate";

        /// <summary>
        /// 右侧资讯区操作统计
        /// </summary>
        public const string CFETSFxInfoOperate = "cfetsfx_info_operate";
        /// <summary>
        /// 选择/去除统计
        /// </summary>
        public const string CfetsfxSelectVariety = "cfetsfx_select_variety";
        #endregion

        #region 交叉汇率
        /// <summary>
        /// 前五行统计事件
        /// </summary>
        public const string CrossRateMatrixOperate = "cross_rate_matrix_operate";

        /// <summary>
        /// 行情图表页内的操作统计
        /// </summary>
        public const string CrossRateQuoteChartOperate = "cross_rate_quote_chart_operate";

        /// <summary>
        /// 右侧资讯区操作统计
        /// </summary>
        public const string CrossRateInfoOperate = "cross_rate_info_operate";

        /// <summary>
        /// 右侧行情图表去收藏
        /// </summary>
        public const string CrossRateHide = "cross_rate_hide";
        #endregion

        #region 全球外汇市场
        #region 外汇期货（全球商品）
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string GlobalCommoditiesSort = "global_commodities_sort";

        /// <summary>
        /// 单击浏览统计
        /// </summary>
        public const string GlobalCommoditiesSingleClick = "global_commodities_singleclick";

        /// <summary>
        /// 双击统计事件
        /// </summary>
        public const string GlobalCommoditiesDoubleClick = "global_commodities_doubleclick";

        /// <summary>
        /// 右键菜单统计事件
        /// </summary>
        public const string GlobalCommoditiesMenu = "global_commodities_menu";

        /// <summary>
        /// 行情图表页内的操作统计
        /// </summary>
        public const string GlobalCommoditiesQuoteChartOperate = "global_commodities_quote_chart_operate";

        /// <summary>
        /// 右侧资讯区操作统计
        /// </summary>
        public const string GlobalCommoditiesInfoOperate = "global_commodities_info_operate";
        #endregion

        #region 国内商品期货
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string ChinaCommoditiesSort = "china_commodities_sort";

        /// <summary>
        /// 单击统计事件
        /// </summary>
        public const string ChinaCommoditiesSingleClick = "china_commodities_singleclick";

        /// <summary>
        /// 双击统计事件
        /// </summary>
        public const string ChinaCommoditiesDoubleClick = "china_commodities_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string ChinaCommoditiesMenu = "china_commodities_menu";

        /// <summary>
        /// 行情图表页内操作统计事件
        /// </summary>
        public const string ChinaCommoditiesQuoteChartOperate = "china_commodities_quote_chart_operate";

        /// <summary>
        /// 右侧资讯区操作统计
        /// </summary>
        public const string ChinaCommoditiesInfoOperate = "china_commodities_info_operate";
        #endregion

        #region 国内外期货
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string InternationalFuturesSort = "international_futures_sort";

        /// <summary>
        /// 单击统计事件
        /// </summary>
        public const string InternationalFuturesSingleClick = "international_futures_singleclick";

        /// <summary>
        /// 双击统计事件
        /// </summary>
        public const string InternationalFuturesDoubleClick = "international_futures_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string InternationalFuturesMenu = "international_futures_menu";

        /// <summary>
        /// 行情图表页内的操作统计
        /// </summary>
        public const string InternationalFuturesQuoteChartOperate = "international_futures_quote_chart_operate";

        /// <summary>
        /// 右侧资讯区操作统计
        /// </summary>
        public const string InternationalFuturesInfoOperate = "international_futures_info_operate";
        #endregion

        #region 期权
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string OptionIsSort = "optionis_sort";

        /// <summary>
        /// 单击浏览统计
        /// </summary>
        public const string OptionIsSingleClick = "optionis_singleclick";

        /// <summary>
        /// 双击统计
        /// </summary>
        public const string OptionIsDoubleClick = "optionis_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string OptionIsMenu = "optionis_menu";

        /// <summary>
        /// T型报价操作统计
        /// </summary>
        public const string OptionisTTypeQuotationOperate = "optionis_t_type_quotation_operate";

        /// <summary>
        /// 图表页内的操作统计
        /// </summary>
        public const string OptionisQuoteChartOperate = "optionis_quote_chart_operate";

        /// <summary>
        /// 右侧图表区去收藏统计
        /// </summary>
        public const string OptionisGraphicalHide = "optionis_graphical_hide";
        #endregion

        #region 指数其他
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string GlobalIndexSort = "global_index_sort";

        /// <summary>
        /// 单击浏览统计事件
        /// </summary>
        public const string GlobalIndexSingleClick = "global_index_singleclick";

        /// <summary>
        /// 双击统计事件
        /// </summary>
        public const string GlobalIndexDoubleClick = "global_index_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string GlobalIndexMenu = "global_index_menu";

        /// <summary>
        /// 行情图表页内操作统计
        /// </summary>
        public const string GlobalIndexQuoteChartOperate = "global_index_quote_chart_operate";

        /// <summary>
        /// 右侧资讯区操作统计
        /// </summary>
        public const string GlobalIndexInfoOperate = "global_index_info_operate";
        #endregion

        #region 全球指数
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string QTZSSort = "qtzs_sort";

        /// <summary>
        /// 单击浏览统计事件
        /// </summary>
        public const string QTZSSingleClick = "qtzs_singleclick";

        /// <summary>
        /// 双击统计事件
        /// </summary>
        public const string QTZSDoubleClick = "qtzs_doubleclick";

        /// <summary>
        /// 右键菜单统计
        /// </summary>
        public const string QTZSMenu = "qtzs_menu";

        /// <summary>
        /// 行情图表页内操作统计
        /// </summary>
        public const string QTZSQuoteChartOperate = "qtzs_quote_chart_operate";
        #endregion
        #endregion
        #endregion
        #endregion

        #region 产品改造

        #region 交易商协会
        /// <summary>
        /// 证券筛选统计
        /// </summary>
        public const string ExchangeBondPortfolioTabOperation = "exchange_bond_portfolio_screening";

        /// <summary>
        /// 行情列表操作统计
        /// </summary>
        public const string ExchangeBondTableOperation = "exchange_bond_table_operation";

        /// <summary>
        /// 右侧行情图表去收藏统计
        /// </summary>
        public const string ExchangeBondHide = "exchange_bond_hide";

        /// <summary>
        /// 模板方案统计
        /// </summary>
        public const string ExchangeBondTemplate = "exchange_bond_template";
        #endregion

        #region cfets债券行情
        /// <summary>
        /// 证券筛选统计
        /// </summary>
        public const string CFETSBondPortfolioScreening = "cfetsbond_portfolio_screening";

        /// <summary>
        /// 行情列表操作统计
        /// </summary>
        public const string CFETSTableOperation = "cfetsbond_table_operation";

        /// <summary>
        /// 右侧行情图表去收藏统计
        /// </summary>
        public const string CFETSBondHide = "cfetsbond_hide";

        /// <summary>
        /// 模板方案统计
        /// </summary>
        public const string CFETSBondTemplate = "cfetsbond_template";
        #endregion

        #region 债券排行榜
        /// <summary>
        /// 证券筛选统计
        /// </summary>
        public const string CFETSBondPortfolioTabOperation = "cfetsbond_portfolio_tab_operation";

        /// <summary>
        /// 行情列表操作统计
        /// </summary>
        public const string CFETSBondTableOperation = "cfetsbond_table_operation";
        #endregion


        /// <summary>
        /// 利率债券证券点击统计
        /// </summary>
        public const string InterestRateBondsSingleclick = "interest_rate_bonds_singleclick";
        /// <summary>
        /// 利率债券历史走势图统计
        /// </summary>
        public const string InterestRateBondsHistoricalTrendChart = "interest_rate_bonds_historical_trend_chart";


        /// <summary>
        /// 信用债股票点击统计
        /// </summary>
        public const string CreditBondsSingleClick = "credit_bonds_singleclick";
        /// <summary>
        /// 信用债股票列表操作统计
        /// </summary>
        public const string CreditBondsListOperation = "credit_bonds_list_operation";
        /// <summary>
        /// 信用债股票历史走势图统计
        /// </summary>
        public const string CreditBondsHistoricalTrendChart = "credit_bonds_historical_trend_chart";


        #region OffshoreRMB
        /// <summary>
        /// 双击统计事件
        /// </summary>
        public const string OffshoreRMBDoubleClick = "offshoreRMB_doubleclick";

        /// <summary>
        /// 行情图表页内操作统计
        /// </summary>
        public const string OffshoreRMBQuoteChartOperate = "offshoreRMB_quote_chart_operate";

        /// <summary>
        /// 选择/去除统计
        /// </summary>
        public const string OffshoreRMBSelectVariety = "offshoreRMB_select_variety";
        #endregion


        #region 沪深港通-资金
        /// <summary>
        /// 图表右上统计事件
        /// </summary>
        public const string HSGTCapitalChart = "hsgt_capital_chart";

        #region 行情列表(板块和资金流向)
        /// <summary>
        /// 排序方式统计事件
        /// </summary>
        public const string HSGTSort = "hsgt_sort";

        /// <summary>
        /// 双击统计事件
        /// </summary>
        public const string HSGTDoubleClick = "hsgt_doubleclick";

        /// <summary>
        /// 右键菜单统计事件
        /// </summary>
        public const string HSGTMenu = "hsgt_menu";
        #endregion

        #region 图表事件
        /// <summary>
        /// 图表操作栏操作统计事件
        /// </summary>
        public const string HSGTQuoteChartOperate = "hsgt_quote_chart_operate";



        /// <summary>
        /// 显示资金/显示成交量操作统计事件
        /// </summary>
        public const string HSGTIndexChartOperate = "hsgt_index_chart_operate";

        #endregion

        #endregion


        #region 外汇
        /// <summary>
        /// 掉期报价--外汇掉期点击板块
        /// </summary>
        public const string BondForwardClickTab = "bond_forward_click_tab";
        /// <summary>
        /// 掉期报价--外汇掉期双击
        /// </summary>
        public const string BondForwardDoubleclick = "bond_forward_doubleclick";
        /// <summary>
        /// 掉期报价--图表页内操作统计
        /// </summary>
        public const string BondForwardQuoteChartOperate = "bond_forward_quote_chart_operate";

        /// <summary>
        /// 外汇拆借--选择切换事件
        /// </summary>
        public const string FxLendingSelectVariety = "fx_lending_select_variety";
        /// <summary>
        /// 外汇拆借--图表页内操作统计
        /// </summary>
        public const string FxLendingQuoteChartOperate = "fx_lending_quote_chart_operate";
        /// <summary>
        /// 基金拆借--双击统计
        /// </summary>
        public const string BondLendingDoubleclick = "bond_lending_doubleclick";
        /// <summary>
        /// 基金拆借--图表页内操作统计
        /// </summary>
        public const string BondLendingQuoteChartOperate = "bond_lending_quote_chart_operate";
        /// <summary>
        /// 收益率曲线--选择切换事件
        /// </summary>
        public const string BondYieldCurveSelectVariety = "bond_yield_curve_select_variety";
        /// <summary>
        /// 收益率曲线--图表页内操作统计
        /// </summary>
        public const string BondYieldCurveQuoteChartOperate = "bond_yield_curve_quote_chart_operate";
        /// <summary>
        /// 交割期限切换点击统计事件
        /// </summary>
        public const string BankFxRateClick = "bank_fx_rate_click";
        /// <summary>
        /// 期权定价曲线筛选统计
        /// </summary>
        public const string RmbOptionCurveSelectVariety = "rmb_option_curve_select_variety";
        /// <summary>
        /// 期权定价曲线内操作统计
        /// </summary>
        public const string RmbOptionCurveQuoteChartOperate = "rmb_option_curve_quote_chart_operate";
        /// <summary>
        /// 互换曲线筛选统计
        /// </summary>
        public const string FxSwapCurveSelectVariety = "fx_swap_curve_select_variety";
        /// <summary>
        /// 互换曲线内操作统计
        /// </summary>
        public const string FxSwapCurveQuoteChartOperate = "fx_swap_curve_quote_chart_operate";
        #endregion

        /// <summary>
        ///  定价计算本质统计
        /// </summary>
        public const string OptionPricingCalculation = "option_pricing_calculation";

        #endregion
    }

    /// <summary>
    /// 行为统计参数属性
    /// </summary>
    public class BehaviorPropertyConstant
    {
        /// <summary>
        /// 切换方式
        /// </summary>
        public const string SwitchingMode = "switching_mode";
        /// <summary>
        /// 证券代码
        /// </summary>
        public const string StockCode = "stock_code";
        /// <summary>
        /// 操作币种
        /// </summary>
        public const string OperationVariety = "operation_variety";
        /// <summary>
        /// 操作类型
        /// </summary>
        public const string OperationType = "operation_type";
        /// <summary>
        /// 证券名称
        /// </summary>
        public const string StockName = "stock_name";
        /// <summary>
        /// 模块名称
        /// </summary>
        public const string MoudleName = "moudle_name";
        /// <summary>
        /// 资讯名称
        /// </summary>
        public const string InfoName = "info_name";
        /// <summary>
        /// 排序方式
        /// </summary>
        public const string SortMode = "sort_mode";
        /// <summary>
        /// 排序字段
        /// </summary>
        public const string SortField = "sort_field";
        /// <summary>
        /// tab名称
        /// </summary>
        public const string TabName = "tab_name";
        /// <summary>
        /// 菜单名称
        /// </summary>
        public const string MenuName = "menu_name";
        /// <summary>
        /// 新闻标题
        /// </summary>
        public const string NewsTitle = "news_title";
        /// <summary>
        /// 新闻类型
        /// </summary>
        public const string NewsType = "news_type";
        /// <summary>
        /// 一级tab
        /// </summary>
        public const string FirstTabName = "first_tab_name";
        /// <summary>
        /// 二级tab
        /// </summary>
        public const string SecondTabName = "second_tab_name";
        /// <summary>
        /// 市场选择框
        /// </summary>
        public const string MarketSelectionBox = "market_selection_box";
        /// <summary>
        /// 多空股票代码
        /// </summary>
        public const string LongCode = "long_code";
        /// <summary>
        /// 多头乘数
        /// </summary>
        public const string LongMultiplier = "long_multiplier";
        /// <summary>
        /// 多空价格代码
        /// </summary>
        public const string LongPriceType = "long_price_type";
        /// <summary>
        /// 多头加数
        /// </summary>
        public const string LongAddEnd = "long_addend";
        /// <summary>
        /// 计算模型
        /// </summary>
        public const string CalculationModel = "calculation_model";
        /// <summary>
        /// 空方股票代码
        /// </summary>
        public const string ShortCode = "short_code";
        /// <summary>
        /// 空方乘数
        /// </summary>
        public const string ShortMultiplier = "short_multiplier";
        /// <summary>
        /// 空方价格类型
        /// </summary>
        public const string ShortPriceType = "short_price_type";
        /// <summary>
        /// 空方加数
        /// </summary>
        public const string ShortAddend = "short_addend";
        /// <summary>
        /// 时间轴模式
        /// </summary>
        public const string TimelineMode = "timeline_mode";
        /// <summary>
        ///汇率模式 
        /// </summary>
        public const string Exchange_rate_model = "exchange_rate_model";
        /// <summary>
        /// 图表周期
        /// </summary>
        public const string ChartPeriod = "chart_period";
        /// <summary>
        /// 图表类型
        /// </summary>
        public const string ChartType = "chart_type";
        /// <summary>
        /// 下载类型
        /// </summary>
        public const string DownloadType = "download_type";
        /// <summary>
        /// 模板名称
        /// </summary>
        public const string TemplateName = "template_name";
        /// <summary>
        /// 多空函数选择
        /// </summary>
        public const string ShortLong = "short_long";
        /// <summary>
        /// 证券代码
        /// </summary>
        public const string Code = "code";
        /// <summary>
        /// 锁定/解锁
        /// </summary>
        public const string LockOrUnlock = "lock_or_unlock";
        /// <summary>
        /// 新闻标题
        /// </summary>
        public const string NewTitle = "news_title";
        /// <summary>
        /// 波动率参数
        /// </summary>
        public const string VolatilityParameter = "volatility_parameter";
        /// <summary>
        /// 年化系数
        /// </summary>
        public const string AnnualizedCoefficient = "annualized_coefficient";
        /// <summary>
        /// 计算指标
        /// </summary>
        public const string CalculationIndex = "calculation_index";
        /// <summary>
        /// 统计区间
        /// </summary>
        public const string StatisticalInterval = "statistical_interval";
        /// <summary>
        /// 指数叠加开关
        /// </summary>
        public const string SuperpositionIndexSwitch = "superposition_index_switch";
        /// <summary>
        /// 类型
        /// </summary>
        public const string WizardType = "wizard_type";
        /// <summary>
        /// 类型
        /// </summary>
        public const string HotkeyType = "hotkey_type";
        /// <summary>
        /// 点击月份
        /// </summary>
        public const string ClickMonth = "click_month";

        #region 相关性参数
        /// <summary>
        /// 矩阵前通证券代码
        /// </summary>
        public const string MatrixRowStockCode = "matrix_row_stock_code";
        /// <summary>
        /// 矩阵前列证券代码
        /// </summary>
        public const string MatrixColumnStockCode = "matrix_column_stock_code";
        /// <summary>
        /// 矩阵前通证券代码
        /// </summary>
        public const string MatrixRowSingleCode = "matrix_row_single_code";
        /// <summary>
        /// 矩阵前列证券代码
        /// </summary>
        public const string MatrixColumnSingleCode = "matrix_column_single_code";
        /// <summary>
        /// 图形类型
        /// </summary>
        public const string FigureType = "figure_type";
        #endregion
        #region 回归分析参数
        /// <summary>
        /// 因变量证券代码
        /// </summary>
        public const string DependentVariableStockCode = "dependent_variable_stock_code";
        /// <summary>
        /// 因变量价格类型
        /// </summary>
        public const string DependentVariablePriceType = "dependent_variable_price_type";
        /// <summary>
        /// 自变量证券代码
        /// </summary>
        public const string IndependentVariableStockCode = "independent_variable_stock_code";
        /// <summary>
        /// 自变量价格类型
        /// </summary>
        public const string IndependentVariablePriceType = "independent_variable_price_type";
        /// <summary>
        /// 互换自变量
        /// </summary>
        public const string VariableInterchange = "variable_interchange";
        /// <summary>
        /// 显示/隐藏
        /// </summary>
        public const string ShowOrHide = "show_or_hide";
        #endregion
        /// <summary>
        /// 操作按钮类型
        /// </summary>
        public const string OperationButtonType = "operation_button_type";
        /// <summary>
        /// 去菜单
        /// </summary>
        public const string DishHide = "dish_hide";
        /// <summary>
        /// 价格类型
        /// </summary>
        public const string PriceType = "price_type";
        /// <summary>
        /// 操作筛选条件
        /// </summary>
        public const string SelectOperate = "select_operate";
        /// <summary>
        /// 图例操作
        /// </summary>
        public const string OperationLegend = "operation_legend";
        /// <summary>
        /// 操作周期
        /// </summary>
        public const string OperationPeriod = "operation_period";
        /// <summary>
        /// 行权日选择
        /// </summary>
        public const string ExerciseDateChoose = "exercise_date_choose";
        /// <summary>
        /// 表格字段显示操作
        /// </summary>
        public const string ExerciseDisplayOperate = "field_display_operate";
        /// <summary>
        /// 页面名称
        /// </summary>
        public const string PageName = "page_name";
        /// <summary>
        /// 组合名称
        /// </summary>
        public const string PortfolioName = "portfolio_name";
        /// <summary>
        /// 上市地点
        /// </summary>
        public const string ListingPlace = "listing_place";
        /// <summary>
        /// 债券类型
        /// </summary>
        public const string BondType = "bond_type";
        /// <summary>
        /// 城投/工商
        /// </summary>
        public const string CityInvestmentOrIndustrial = "city_investment_or_Industrial";
        /// <summary>
        /// 主体评级
        /// </summary>
        public const string SubjectRating = "subject_rating";
        /// <summary>
        /// 债券评级
        /// </summary>
        public const string BondRating = "bond_rating";
        /// <summary>
        /// 公司性质
        /// </summary>
        public const string CompanyType = "company_type";
        /// <summary>
        /// 担保方式
        /// </summary>
        public const string CreditType = "credit_type";
        /// <summary>
        /// 特殊条款
        /// </summary>
        public const string SpecialTerms = "special_terms";
        /// <summary>
        /// 票面利率
        /// </summary>
        public const string CouponRate = "coupon_rate";
        /// <summary>
        /// 行业
        /// </summary>
        public const string Industry = "industry";
        /// <summary>
        /// 地域
        /// </summary>
        public const string Region = "region";
        /// <summary>
        /// 发行年份
        /// </summary>
        public const string IssueYear = "issue_year";
        /// <summary>
        /// 筛选条件
        /// </summary>
        public const string FilterCondition = "filter_condition";
        /// <summary>
        /// 剩余期限
        /// </summary>
        public const string RemainingTerm = "remaining_term";
        /// <summary>
        /// 表名
        /// </summary>
        public const string TableName = "table_name";
        /// <summary>
        /// 矩阵单元格
        /// </summary>
        public const string MatrixCell = "matrix_cell";
        /// <summary>
        /// 债券分类
        /// </summary>
        public const string BondClassification = "bond_classification";
        /// <summary>
        /// 资金类型
        /// </summary>
        public const string CapitalType = "capital_type";

        /// <summary>
        /// 指标标签
        /// </summary>
        public const string IndexTab = "index_tab";
        /// <summary>
        /// 增减
        /// </summary>
        public const string AddOrDelete = "add_or_delete";

        /// <summary>
        /// 交易类型
        /// </summary>
        public const string TradeType = "trade_type";

        /// <summary>
        /// 选择数据类型
        /// </summary>
        public const string FxLendingDataType = "fx_lending_data_type";
        /// <summary>
        /// 货币对
        /// </summary>
        public const string CurrencyPair = "currency_pair";
        /// <summary>
        /// 曲线分类
        /// </summary>
        public const string BondCurveType = "bond_curve_type";
        /// <summary>
        /// 曲线分类
        /// </summary>
        public const string RmbOptionDataType = "rmb_option_data_type";
        /// <summary>
        /// 曲线分类
        /// </summary>
        public const string FxSwapDataType = "fx_swap_data_type";

        /// <summary>
        /// 汇率类型
        /// </summary>
        public const string FxRateType = "fx_rate_type";

        /// <summary>
        /// 数据时间
        /// </summary>
        public const string DataDate = "data_date";

        /// <summary>
        /// 标的物名称
        /// </summary>
        public const string SubjectName = "subject_name";

        /// <summary>
        /// 无风险利率
        /// </summary>
        public const string RiskFreeInterestRate = "risk_free_interest_rate";

        /// <summary>
        /// 历史波动率
        /// </summary>
        public const string HistoricalVolatility = "historical_volatility";

        /// <summary>
        /// 定价计算
        /// </summary>
        public const string PricingCalculation = "pricing_calculation";
    }

    /// <summary>
    /// 行为统计事件代码对应的参数
    /// </summary>
    public class BehaviorInfo
    {
        /// <summary>
        /// 模块名称
        /// </summary>
        private string m_MoudleName;
        /// <summary>
        /// Module name for this group of tracked operations. It is null until assigned, because
        /// nothing sets it in the constructor.
        /// </summary>
        public string MoudleName
        {
            get
            {
                return m_MoudleName;
            }

            // Any value is stored as given, including null or an empty string. There is no check
            // against the BehaviorPropertyConstant keys or the event codes.
            set
            {
                m_MoudleName = value;
            }
        }
        /// <summary>
        /// 子模块名称
        /// </summary>
        private string m_ChildMoudleName;
        /// <summary>
        /// Sub-module name under MoudleName. Like MoudleName, it stays null unless a caller assigns
        /// it.
        /// </summary>
        public string ChildMoudleName
        {
            get
            {
                return m_ChildMoudleName;
            }

            set
            {
                m_ChildMoudleName = value;
            }
        }
        /// <summary>
        /// 是否有模块
        /// </summary>
        private bool m_HasMoudle;
        /// <summary>
        /// This flag is stored separately and is not derived from MoudleName or ChildMoudleName. A
        /// record can have HasMoudle false while MoudleName is set, or true while MoudleName is
        /// null. It defaults to false.
        /// </summary>
        public bool HasMoudle
        {
            get
            {
                return m_HasMoudle;
            }

            // Setting this does not clear or fill the name fields. Callers must keep the flag and
            // the names consistent themselves.
            set
            {
                m_HasMoudle = value;
            }
        }
        /// <summary>
        /// 事件列表
        /// </summary>
        private Dictionary<BehaviorOperationEnum, string> m_BehaviorDict;
        /// <summary>
        /// Maps each operation to its event code string, normally one of the BehaviorEventConstant
        /// values. Keys are unique, so each operation maps to at most one code. Dictionary.Add
        /// throws on a duplicate key, while the indexer silently overwrites it. Several event
        /// constants share the same string value, so two operations can still map to the same code.
        /// </summary>
        public Dictionary<BehaviorOperationEnum, string> BehaviorDict
        {
            get { return m_BehaviorDict; }
            // Assigning replaces the dictionary created in the constructor, and null is accepted.
            // After BehaviorDict = null, callers that index or enumerate it without a null check
            // will throw.
            set { m_BehaviorDict = value; }
        }

        /// <summary>
        /// Starts with an empty dictionary rather than null. A freshly built record can be filled
        /// with BehaviorDict[op] = code without any setup.
        /// </summary>
        public BehaviorInfo()
        {
            // This is the only place the dictionary is created. Every record gets its own
            // instance, so no two records share one unless a caller assigns the same dictionary to
            // both.
            m_BehaviorDict = new Dictionary<BehaviorOperationEnum, string>();
        }
    }
}
