using System.ComponentModel;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// L2登录退出类型
    /// </summary>
    public enum L2LoginOutType
    {
        /// <summary>
        /// 连接失败
        /// </summary>
        ConnectFailed = 1,
        /// <summary>
        /// 被踢下线
        /// </summary>
        KickOff = 2,
        /// <summary>
        /// 未选择
        /// </summary>
        UnSelected = 3
    }

    #region L2行情推送类型

    /// <summary>
    /// L2行情推送类型    
    /// </summary>
    public enum MDStreamType
    {
        ///<summary>成交队列</summary>   
        PPCJ = 411,
        ///<summary>大节成交</summary>
        DJCJ = 413,
        ///<summary>窥盘摆单</summary>
        YXSB = 415,
        /// <summary>
        /// Values run from 411 to 417 and from 511 to 517, and they are listed out of order, so
        /// XJCJ is 414 and XSCJ is 412. Match codes by value, not by position in the list.
        /// </summary>
        JMCJ = 416,
        ///<summary>平盘大额成交</summary>
        PPDECJ = 417,
        ///<summary>前大笔交易</summary>
        QDBJ = 511,
        ///<summary>单大笔交易</summary>
        DDBJ = 512,
        ///<summary>小于12毫秒的交易委托</summary>
        XYHGYXSB = 513,
        ///<summary>2至10毫秒交易委托</summary>
        SFHGYXSB = 514,
        ///<summary>前成交322ms</summary>
        XJCJ = 414,
        ///<summary>后成交(322ms)</summary>
        XSCJ = 412,
        /// <summary>
        /// From 515 on, members have no description, so only their codes identify them.
        /// </summary>
        DYZTCJ = 515,
        DZTDYCJ = 516,
        DZTDCJGCJ = 517
    }
    #endregion

    /// <summary>
    /// 股票市场板块
    /// </summary>
    public enum NormalBlock
    {
        /// <summary>
        /// 沪深A股
        /// </summary>
        [Description("")]
        SHSZ_A,
        /// <summary>
        /// 沪深B股
        /// </summary>
        SHSZ_B,
        /// <summary>
        /// 沪深债券
        /// </summary>
        SHSZ_Bond,
        /// <summary>
        /// 沪深基金
        /// </summary>
        SHSZ_Fund,
        /// <summary>
        /// 沪市A股
        /// </summary>
        SH_A,
        /// <summary>
        /// 沪市B股
        /// </summary>
        SH_B,
        /// <summary>
        /// 沪市债券
        /// </summary>
        SH_Bond,
        /// <summary>
        /// 沪市基金
        /// </summary>
        SH_Fund,
        /// <summary>
        /// 深市A股
        /// </summary>
        SZ_A,
        /// <summary>
        /// 深市B股
        /// </summary>
        SZ_B,
        /// <summary>
        /// 深市债券
        /// </summary>
        SZ_Bond,
        /// <summary>
        /// 深市基金
        /// </summary>
        SZ_Fund,
        /// <summary>
        /// 新三板(做市 + 报价 + 协议) 
        /// </summary>
        NEEQ,
        /// <summary>
        /// 沪股通
        /// </summary>
        HGT,
        /// <summary>
        /// 深股通
        /// </summary>
        SGT,
        /// <summary>
        /// 港股主板
        /// </summary>
        HK_Main,
        /// <summary>
        /// 港股创业板
        /// </summary>
        HK_GEM,
        /// <summary>
        /// 纳斯达克
        /// </summary>
        NSDK,
        /// <summary>
        /// 纽交所
        /// </summary>
        NJS,
        /// <summary>
        /// 美交所
        /// </summary>
        MJS
    }

    /// <summary>
    /// Direction of cross-border fund flow; South is 0 and North is 1 by declaration order.
    /// </summary>
    public enum MoneyFlow
    {
        /// <summary>
        /// 南向
        /// </summary>
        South,
        /// <summary>
        /// 北向
        /// </summary>
        North,
    }

    /// <summary>
    /// Selects which measure a fund flow chart shows; the values follow declaration order, starting
    /// at 0.
    /// </summary>
    public enum MoneyFlowType
    {
        /// <summary>
        /// 资金流入
        /// </summary>
        CaptionIn,
        /// <summary>
        /// 成交净买额
        /// </summary>
        NetBuyAmount,
    }

    /// <summary>
    /// 新债发售竞价指令执行方式
    /// </summary>
    public enum NewBondBidExecInstType
    {
        /// <summary>
        /// 单主档一价申报
        /// </summary>
        SingleMainWin = 1,
        /// <summary>
        /// 多主档一价申报
        /// </summary>
        MultiMainPriceWin,
        /// <summary>
        /// 多主档带价格申报
        /// </summary>
        MultiMainWithPriceWin
    }


    /// <summary>
    /// 新债方向
    /// </summary>
    public enum NewBondDirection
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// 买入
        /// </summary>
        Buy = 1,
        /// <summary>
        /// 卖出
        /// </summary>
        Sell = 2
    }

    /// <summary>
    /// 每日收益、每日加权平均净资产收益率和每日净资产收益率约定如下：
    /// </summary>
    public enum RFVValue
    {
        /// <summary>
        /// 每日收益和每日加权平均净资产收益率是按照交易实际发生的盈亏来计算的
        /// </summary>
        RealValue,
        /// <summary>
        /// 每日收益和每日加权平均净资产收益率是按照前一交易日收盘价计算的平价值来计算的
        /// </summary>
        FlatValue,
        /// <summary>
        /// 每日收益和每日加权平均净资产收益率是按照收盘价从开始日累积计算的虚拟值来计算的
        /// </summary>
        VirtualValue
    }

    /// <summary>
    /// 个股关联类型枚举
    /// 非关联
    /// 下期关联
    /// 隔期（月）关联
    /// </summary>
    public enum RelateType
    {
        /// <summary>
        /// Normal (0) means no link to another stock, Continuation (1) links to the next period,
        /// and ContinuationByMonth (2) links across a month.
        /// </summary>
        Normal = 0,
        Continuation = 1,
        ContinuationByMonth = 2
    }

    /// <summary>
    /// 菜单选项类型
    /// </summary>
    public enum MenuItemType
    {
        /// <summary>
        /// These values are explicit, so new items must take unused numbers. The next free number
        /// after 行情图滚动显示项 is 35.
        /// </summary>
        KlineGapType = 0,
        ReverseYCoordinate = 1,
        KlineChartType = 2,
        RightRecoveryMode = 3,
        KlineSeriesType = 4,
        MainIndicator = 5,
        ShowMainIndicator=6,
        CombineWindowMenu = 7,
        TrendCollectBid = 8,
        Coordinate = 9,

        /// <summary>
        /// Weighted average series for a stock and for an index.
        /// </summary>
        WavgSeries = 10,
        IndexWavgSeries = 11,

        /// <summary>
        /// Volume indicator option.
        /// </summary>
        VolIndicator = 12,

        /// <summary>
        /// Red and green colouring toggle.
        /// </summary>
        ShowRedGreen = 13,

        /// <summary>
        /// Right recovery mode used for funds, kept apart from RightRecoveryMode (3).
        /// </summary>
        FundRightRecoveryMode = 14,

        //债券数据标准
        BondDataType = 15,

        ShowCostPriceLine = 16,

        // 图表右键菜单项 (registered with MenuManager.RegisterMenuItem)
        StockChartAddIndividualStockMenu = 17,
        StockChartRemoveIndividualStockMenu = 18,
        StockChartBlockListMenu = 19,
        StockChartVisitIndexFirstMenu = 20,
        StockChartAddIndexMenu = 21,
        StockChartRemoveIndexMenu = 22,
        StockChartReverseYCoordinateMenu = 23,
        StockChartSuperPositionMenu = 24,
        StockChartUnSuperPositionMenu = 25,
        TickChartResetPageSizeMenu = 26,
        TickChartSwitchToTrendChartMenu = 27,

        个股指标菜单显示项 = 28,
        自定义指标菜单公式信息组 = 29,
        我的自选股列表项 = 30,
        当前分时图指标列表项 = 31,
        历史分时图指标列表项 = 32,
        行情报价滚动显示项 = 33,
        行情图滚动显示项 = 34
    }

    /// <summary>
    /// 查询方向
    /// </summary>
    public enum SearchDirection
    {
        /// <summary>
        /// 向前查询
        /// </summary>
        Forward = 1,
        /// <summary>
        /// 向后查询
        /// </summary>
        Backward = 2
    }

    /// <summary>
    /// 单向凝视方向
    /// </summary>
    public enum StareDirection
    {
        /// <summary>
        /// 上升凝视
        /// </summary>
        Rise,
        /// <summary>
        /// 下降凝视
        /// </summary>
        Fall
    }

    /// <summary>
    /// 盘前/盘后交易状态
    /// </summary>
    public enum PrePostTradeStatus
    {
        /// <summary>
        /// 闭市
        /// </summary>
        [Description("闭市")]
        EndTrade = 0,

        /// <summary>
        /// 盘前竞价交易
        /// </summary>
        [Description("盘前竞价交易")]
        PreTrade = 1,

        /// <summary>
        /// 盘中竞价交易
        /// </summary>
        [Description("盘中竞价交易")]
        Trade = 2,

        /// <summary>
        /// 盘后竞价交易
        /// </summary>
        [Description("盘后竞价交易")]
        PostTrade = 3,

        /// <summary>
        /// 盘前集合竞价交易
        /// </summary>
        [Description("盘前集合竞价交易")]
        PreCollectBid = 4,

        /// <summary>
        /// 盘后固定价格交易
        /// </summary>
        [Description("盘后固定价格交易")]
        PostFixedTrade = 5
    }

    /// <summary>
    /// 特殊标识
    /// </summary>
    public enum SpecialMarker : long
    {
        /// <summary>
        /// (&)退市整理标识
        /// </summary>
        DelistWarning = 0x1,
        /// <summary>
        /// (*)风险警示(ST)
        /// </summary>
        RiskWarning = 0x2,
        /// <summary>
        /// (&)允许融资
        /// </summary>
        CrdBuy = 0x4,
        /// <summary>
        /// (&)允许融券
        /// </summary>
        CrdSell = 0x8,
        /// <summary>
        /// (#)沪股通
        /// </summary>
        SH2HK = 0x10,
        /// <summary>
        /// (#)港股通(沪)
        /// </summary>
        HK2SH = 0x20,
        /// <summary>
        /// -
        /// </summary>
        SH2HKOnlySell = 0x40,
        /// <summary>
        /// 港股通(沪)临时标记
        /// </summary>
        HK2SHOnlySell = 0x80,
        /// <summary>
        /// (@)H股(特殊参考价)有样本,(max(A=昨收,H=昨收*0.97))
        /// </summary>
        HTarget = 0x100,
        /// <summary>
        /// (@)B股(特殊参考价)有样本,(max(A=昨收,H=昨收*0.97))
        /// </summary>
        BTarget = 0x200,
        /// <summary>
        /// (@)S股(特殊参考价)有样本,(max(A=昨收,H=昨收*0.97))
        /// </summary>
        STarget = 0x400,
        /// <summary>
        /// ^HK港股衍生权证
        /// </summary>
        HKDWC = 0x800,
        /// <summary>
        /// ^HK港股衍生权证卖权
        /// </summary>
        HK_DW_P = 0x1000,
        /// <summary>
        /// ^HK牛熊证认购
        /// </summary>
        HK_CBBC_C = 0x2000,
        /// <summary>
        /// ^HK牛熊证认沽
        /// </summary>
        HK_CBBC_P = 0x4000,
        /// <summary>
        /// 新三板基础层
        /// </summary>
        NEEQBase = 0x10000,
        /// <summary>
        /// 新三板创新层
        /// </summary>
        NEEQCreate = 0x20000,
        /// <summary>
        /// 港股CCASS未完成确认
        /// </summary>
        HKVcmFlag = 0x40000,
        /// <summary>
        /// 港股CCASS未完成确认
        /// </summary>
        HKCasFlag = 0x80000,
        /// <summary>
        /// (#)港股通(深)
        /// </summary>
        HK2SZ = 0x100000,
        /// <summary>
        /// (#)港股通(深)连分盘卖出
        /// </summary>
        HK2SZOnlySell = 0x200000,
        /// <summary>
        /// (#)港股深转港连分盘卖出
        /// </summary>
        SZ2HKFractionalSell = 0x400000,
        /// <summary>
        ///(#)港股深转港连分盘只接受卖出
        /// </summary>
        SZ2HKFractionalOnlySell = 0x800000,
        /// <summary>
        /// (#)港股深转港买入
        /// </summary>
        SZ2HK = 0x1000000,
        /// <summary>
        /// (#)港股深转港只接受卖出
        /// </summary>
        SZ2HKOnlySell = 0x2000000,
        /// <summary>
        /// 未发行状态
        /// </summary>
        UnissuedState = 0x4000000,
        /// <summary>
        /// 申购状态
        /// </summary>
        PurchaseState = 0x8000000,
        /// <summary>
        /// 已发行状态
        /// </summary>
        IssuedState = 0x10000000,
        /// <summary>
        /// 可申购投资者
        /// 5亿以下一般投资者
        /// </summary>
        InvestorAll = 0x20000000,
        /// <summary>
        /// 可申购投资者
        /// 只有合格投资者
        /// </summary>
        QualificationOnly = 0x40000000,
        /// <summary>
        /// 可申购投资者
        /// 只有机构合格投资者
        /// </summary>
        OrganizationQualificationOnly = 0x80000000,
        /// <summary>
        /// (&)是否是主力合约
        /// </summary>
        MainContractState = 0x100000000,
        /// <summary>
        /// (&)是否是夜盘合约
        /// </summary>
        NightContractState = 0x200000000,
        /// <summary>
        /// 是否是父级品种
        /// 后台置的左移34位
        /// </summary>
        FatherBlockState = 0x400000000,
        /// <summary>
        /// 涨停状态
        /// 后台置的左移35位
        /// </summary>
        UpLimitState = 0x800000000,
        /// <summary>
        /// 跌停状态
        /// 后台置的左移36位
        /// </summary>
        DownLimitState = 0x1000000000,
        /// <summary>
        /// 触碰涨停
        /// </summary>
        TouchUpLimitState = 0x2000000000,
        /// <summary>
        /// 触碰跌停
        /// </summary>
        TouchDownLimitState = 0x4000000000,
        /// <summary>
        /// 可转债
        /// </summary>
        ConvertibleBond = 0x400000000000,
        /// <summary>
        /// 行内权证
        /// </summary> 
        InlineWarrant = 0x8000000000000
    }


    /// <summary>
    /// 深度行情订阅标识 
    /// 0-全部订阅；1-追加provCode；2-删除prodCode
    /// </summary>
    public enum SubscribeType
    {
        /// <summary>
        /// 订阅
        /// </summary>
        Over,
        /// <summary>
        /// 追加
        /// </summary>
        Append,
        /// <summary>
        /// 删除
        /// </summary>
        Cancel,
        /// <summary>
        /// 添加
        /// </summary>
        Add,
        /// <summary>
        /// 移除
        /// </summary>
        Remove,
        /// <summary>
        /// 全部移除
        /// </summary>
        RemoveAll,
        /// <summary>
        /// 实时订阅
        /// </summary>
        Real,
        /// <summary>
        /// 取消实时订阅
        /// </summary>
        CancelReal
    }

    /// <summary>
    /// 全称叫Transaction Status，交易状态表明市场/券种目前处在什么样的交易状态，比如开市、休市、集合竞价、停止交易等。具体列表如下：
    /// </summary>
    public enum TradeStatus
    {
        /// <summary>
        /// 市场启动 (START) - 市场进入该状态后，表明主机已经准备接受市场数据。
        /// </summary>       
        [Description("市场启动")]
        Start = 0,
        /// <summary>
        /// 盘前
        /// </summary>
        [Description("盘前")]
        PreTrade = 1,
        /// <summary>
        /// 集合竞价 (OCALL - Open Call) - 市场进入该状态后，开始接受并撮合买卖委托。在没有取消交易的情况下，进入 开市状态。
        /// </summary>               
        [Description("开始集合竞价")]
        CollectBid = 2,
        /// <summary>
        /// 交易(TRADE) 表示市场在开市后，开始正常交易。
        /// </summary>     
        [Description("交易")]
        Trade = 3,
        /// <summary>
        /// 暂停 (HALT) - 市场进入该状态后，暂时停止交易。
        /// </summary>
        [Description("暂停交易")]
        Halt = 4,
        /// <summary>
        /// 停盘。
        /// </summary>
        [Description("停盘")]
        Suspend = 5,
        /// <summary>
        /// 休市 (BREAK) - 市场进入该状态后，不接收新的委托。
        /// </summary>      
        [Description("休市")]
        Break = 6,
        /// <summary>
        /// 盘后 (POSTTRA) - 市场进入该状态后，只进行市场规定的盘后交易。 
        /// </summary>     
        [Description("盘后")]
        PosTrade = 7,
        /// <summary>
        /// 交易结束 (ENDTRA) - 市场进入该状态后，不接受新的委托。当天所有委托不生命周期结束，并清盘。
        /// </summary>
        [Description("交易结束")]
        EndTrade = 8,
        /// <summary>
        /// 长期停盘 (STOPT)参考深圳Level2日志说明v1.0，6.2.2
        /// </summary>
        [Description("长期停盘")]
        STOPT = 9,
        /// <summary>
        /// 盘后交易 (POSMT)参考深圳Level2日志说明v1.0，6.2.2
        /// </summary>
        [Description("盘后交易")]
        POSMT = 10,
        /// <summary>
        /// 临时停盘 (HALT)参考深圳Level2日志说明v1.0，6.2.2
        /// </summary>
        [Description("临时停盘")]
        TemporarySuspend = 11,
        /// <summary>
        /// 盘后集合竞价 (PCALL)
        /// </summary>
        [Description("盘后集合竞价")]
        PCALL = 12,
        /// <summary>
        /// 盘后固定价格启动前 (INIT)
        /// </summary>
        [Description("盘后固定价格启动前")]
        INIT = 13,
        /// <summary>
        /// 盘后固定价格闭市阶段 (ENDPT)
        /// </summary>
        [Description("盘后固定价格闭市阶段")]
        ENDPT = 14,
        /// <summary>
        /// 盘后固定价格停牌(POSSP)
        /// </summary>
        [Description("盘后固定价格停牌")]
        POSSP = 15,
        /// <summary>
        /// 波动性调节（港股)VOLA
        /// </summary>
        [Description("波动性调节（港股）")]
        VOLA = 16,
        /// <summary>
        /// 收盘集合竞价价段（港股）CCALL
        /// </summary>
        [Description("收盘集合竞价价段（港股）")]
        CCALL = 17,
        NoTrade = 18,
        AllotUp = 19,
        AllotLow = 20,
        UnAllot = 21,
        Stop = 22,
        Unknow = 23,
        [Description("未上市")]
        Unlisted = 24
    }
}
