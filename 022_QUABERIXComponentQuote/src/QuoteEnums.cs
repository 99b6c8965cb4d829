/*
 * Declares the enums that pick chart periods, data sources, display modes, sort orders, colouring
 * rules and filters across the quote controls. Some members carry Description or EnumHeader
 * attributes holding display labels, and two enums are bit flags. Several use values with a
 * meaning of their own: counts, a -1 for automatic or custom, or numbering that starts at 1 and
 * leaves the default value 0 unnamed.
 */
using System;
using System.ComponentModel;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public enum AnalysisType
    {
        SpreadsAnalysis = 0,
        ArbitrageAnalysis = 1,
    }

    /// <summary>
    /// Each member's EnumHeader holds the label shown for it; CustomDate (5) comes last.
    /// </summary>
    public enum AnalyzeDateType
    {
        [EnumHeader(Header = "近3月")]
        ThreeMonth = 0,
        [EnumHeader(Header = "近6月")]
        SixMonth = 1,
        [EnumHeader(Header = "近1年")]
        OneYear = 2,
        [EnumHeader(Header = "近3年")]
        ThreeYear = 3,
        [EnumHeader(Header = "年初至今")]
        YearToDate = 4,
        [EnumHeader(Header = "自定义")]
        CustomDate = 5,
    }

    public enum BidOfferType
    {
        Bid = 0,
        Offer = 1,
    }

    public enum CalculateMode
    {
        Reduce = 0,
        Division = 1,
    }

    public enum CustomChartType
    {
        SingleDay = 0,
        MultiDay = 1,
        MultiDayByTick = 2,
    }

    /// <summary>
    /// Each member's Description holds its display label, readable through System.ComponentModel.
    /// </summary>
    public enum DataCategoryEnum
    {
        [Description("基本行情")]
        Quote = 0,
        [Description("股票")]
        Stock = 1,
        [Description("银行间债券")]
        BankBond = 2,
        [Description("基金")]
        Fund = 3,
        [Description("期货")]
        Futures = 4,
        [Description("外汇")]
        FX = 5,
    }

    /// <summary>
    /// Same pattern here: a Description label on each of the three sources.
    /// </summary>
    public enum DataSourceEnum
    {
        [Description("行情服务")]
        Quote = 0,
        [Description("聚源服务")]
        GilData = 1,
        [Description("美股盘前盘后行情")]
        PrePost = 2,
    }

    public enum DataSourceType
    {
        AdapterData = 0,
        ComponentData = 1,
    }

    public enum DateTimeShowType
    {
        Union = 0,
        InterSection = 1,
    }

    public enum DisplayRecordsMode
    {
        Sectional = 0,
        All = 1,
    }

    public enum DisplayType
    {
        SingleRow = 0,
        TwoRow = 1,
    }

    public enum EditTemplateMode
    {
        New = 0,
        SaveAs = 1,
        Rename = 2,
        OverCountMsg = 3,
    }

    public enum F10StateType
    {
        Normal = 0,
        Up = 1,
        Down = 2,
    }

    public enum HistoryTradeProviderType
    {
        Normal = 0,
        Bond = 1,
    }

    /// <summary>
    /// Flags enum: Enter (1) | Space (2) is 3 but All is 255, so (Enter | Space) == All is false.
    /// Test with HasFlag or a mask instead; for example All.HasFlag(Space) is true, and None (0) is
    /// the empty set.
    /// </summary>
    [Flags]
    public enum HistoryTrendOperationType
    {
        None = 0,
        [Description("Enter回车键操作")]
        Enter = 1,
        [Description("Space空格键操作")]
        Space = 2,
        [Description("全部")]
        All = 255,
    }

    public enum IndexBarType
    {
        MainWindow = 0,
        MiniWindow = 1,
    }

    public enum IndividualAddMode
    {
        Head = 0,
        Tail = 1,
    }

    /// <summary>
    /// One, Five and Ten carry the numbers their names spell, so (int)Five is 5; Auto is -1 and
    /// gives no such count.
    /// </summary>
    public enum QuaberixQuoteBidOfferType
    {
        Auto = -1,
        One = 1,
        Five = 5,
        Ten = 10,
    }

    /// <summary>
    /// Values form a plain sequence, not bits: Price (1) | Amount (2) gives 3, which is Time. For
    /// that reason each combination has its own member, for example PriceAndAmount is 4.
    /// </summary>
    public enum QuaberixQuoteTickFilterType
    {
        None = 0,
        Price = 1,
        Amount = 2,
        Time = 3,
        PriceAndAmount = 4,
        PriceAndTime = 5,
        AmountAndTime = 6,
        PriceAmountAndTime = 7,
    }

    public enum KeyboardWizardTextEnum
    {
        ProdCode = 0,
        ProdName = 1,
        ProdCodeWidthProdName = 2,
    }

    /// <summary>
    /// Apart from Hidden (0), each value equals the number in its name.
    /// </summary>
    public enum KlineGapType
    {
        Hidden = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
    }

    public enum KlineMergeRule
    {
        Forward = 0,
        Backward = 1,
    }

    public enum KlineSeriesType
    {
        Candle = 0,
        Tower = 1,
        StockBar = 2,
        Line = 3,
    }

    public enum LableBrushType
    {
        Normal = 0,
        Custom = 1,
    }

    public enum MarketCategoryEnum
    {
        Default = 0,
        Stock = 1,
        Futures = 2,
        Option = 3,
        Funds = 4,
        Bond = 5,
        Index = 6,
        Fx = 7,
        BondCFES = 8,
        OverCounterFund = 9,
        CJFX = 10,
        MMCFES = 11,
    }

    public enum MarketType
    {
        HS = 0,
        HK = 1,
        US = 2,
        QH = 3,
        EU = 4,
        D = 5,
    }

    public enum MenuType
    {
        Individual = 0,
        Block = 1,
        Underlying = 2,
        CustomBlock = 3,
        ComponentData = 4,
        Root = 5,
        Index = 6,
    }

    public enum MessageResult
    {
        Yes = 0,
        NO = 1,
        Close = 2,
    }

    public enum MonthType
    {
        CalendarYear = 0,
        Lately12Month = 1,
    }

    public enum PositionAlignMode
    {
        HorizontalAligned = 0,
        VerticalAligned = 1,
    }

    /// <summary>
    /// None is 3, so 2 matches no member.
    /// </summary>
    public enum PrecisionMode
    {
        QuoteDataPrecision = 0,
        ComponentPrecision = 1,
        None = 3,
    }

    /// <summary>
    /// Numbering starts at 1, so default(PricePostionMode) is 0 and matches no member;
    /// UpDownPriceMode is the same.
    /// </summary>
    public enum PricePostionMode
    {
        BuyPostion = 1,
        SellPostion = 2,
    }

    public enum PriceSource
    {
        LineMoving = 0,
        Point = 1,
    }

    public enum PriceType
    {
        LastPrice = 0,
        SettlePrice = 1,
    }

    /// <summary>
    /// Each big-order state directly follows its plain state, so the plain states are even and the
    /// big-order states odd.
    /// </summary>
    public enum QueueItemState
    {
        Normal = 0,
        NormalBigOrder = 1,
        Up = 2,
        UpBigOrder = 3,
        Down = 4,
        DownBigOrder = 5,
    }

    /// <summary>
    /// Four, Nine and Sixteen carry those numbers as values, so (int)Nine is 9; Custom is -1.
    /// </summary>
    public enum QuoteGridMode
    {
        Four = 4,
        Nine = 9,
        Sixteen = 16,
        Custom = -1,
    }

    public enum ReflectionPropertyType
    {
        Numeric = 0,
        String = 1,
        Bool = 2,
        DateTime = 3,
        Other = 4,
    }

    public enum RiseDirection
    {
        Normal = 0,
        Up = 1,
        Down = 2,
    }

    /// <summary>
    /// Flags enum with no zero member, so default(RiskIndexType) has no name. The three bits sum to
    /// 14, and All (255) contains each of them, so All.HasFlag(Risk) is true.
    /// </summary>
    [Flags]
    public enum RiskIndexType
    {
        [Description("实时行情")]
        RealTimeQuoteData = 2,
        [Description("比值指标")]
        Ratio = 4,
        [Description("风险指标")]
        Risk = 8,
        [Description("全部")]
        All = 255,
    }

    public enum SeasonalCycleDataType
    {
        SingleVariety = 0,
        VaritetySpread = 1,
        VaritetyRatio = 2,
    }

    /// <summary>
    /// Desc is 0, so an unset SortOrder means descending.
    /// </summary>
    public enum SortOrder
    {
        Desc = 0,
        Asc = 1,
    }

    /// <summary>
    /// Named periods carry both EnumHeader and Description labels. After Year (5), Minute1 to
    /// Minute240 take 6 to 14, Tick is 15, and DayN is N + 14, for example Day5 is 19.
    /// </summary>
    public enum StockChartType
    {
        [EnumHeader(Header = "分时")]
        [Description("分时")]
        SingleDay = 0,
        [Description("多日")]
        [EnumHeader(Header = "多日")]
        MultiDay = 1,
        [EnumHeader(Header = "日线")]
        [Description("日线")]
        Day = 2,
        [Description("周线")]
        [EnumHeader(Header = "周线")]
        Week = 3,
        [EnumHeader(Header = "月线")]
        [Description("月线")]
        Month = 4,
        [Description("年线")]
        [EnumHeader(Header = "年线")]
        Year = 5,
        Minute1 = 6,
        Minute3 = 7,
        Minute5 = 8,
        Minute10 = 9,
        Minute15 = 10,
        Minute30 = 11,
        Minute60 = 12,
        Minute120 = 13,
        Minute240 = 14,
        Tick = 15,
        Day2 = 16,
        Day3 = 17,
        Day4 = 18,
        Day5 = 19,
        Day6 = 20,
        Day7 = 21,
        Day8 = 22,
        Day9 = 23,
        Day10 = 24,
        /// <summary>未设置</summary>
        None = -1,
    }

    /// <summary>
    /// Numbered Call 0, ExercisePrice 1, Put 2, so it does not line up with OptionType: casting
    /// OptionType.PUT (1) gives ExercisePrice.
    /// </summary>
    public enum TOptionType
    {
        Call = 0,
        ExercisePrice = 1,
        Put = 2,
    }

    public enum TickSortDirection
    {
        Increase = 0,
        Decrease = 1,
    }

    public enum TitleState
    {
        Normal = 0,
        Up = 1,
        Down = 2,
    }

    public enum TradeDateEnum
    {
        Local = 0,
        Trade = 1,
    }

    public enum UpDownPriceMode
    {
        UpPrice = 1,
        DownPrice = 2,
    }

    public enum ValueBrushModeEnum
    {
        Normal = 0,
        Livermore = 1,
    }

    public enum ValueBrushType
    {
        Normal = 0,
        ShowUpAndDownColor = 1,
        ShowUpColor = 2,
        ShowDownColor = 3,
        NormalColor = 4,
        BalanceColor = 5,
        DynamicColor = 6,
        Custom = 7,
    }

    public enum VolIndicator
    {
        None = 0,
        Amount = 1,
        Balance = 2,
        TurnoverRatio = 3,
    }

    public enum WidthEnum
    {
        Normal = 0,
        FullScreen = 1,
    }
}
