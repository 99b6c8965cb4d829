using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 报价表一行：显示文字按版面字段ID（即属性名）绑定到列；空行（IsEmpty）用于填满可视区
    /// </summary>
    public partial class QuoteBoardDetailVM
    {
        /// <summary>
        /// 无值时显示的文字
        /// </summary>
        public static string NullDisplayString { get; set; } = "--";

        private decimal _lastPriceValue;
        private decimal _changePctValue;

        public QuoteBoardDetailVM()
        {
        }

        /// <param name="rowIndex">1起的行号，0表示暂不编号</param>
        public QuoteBoardDetailVM(int rowIndex)
        {
            Index = rowIndex > 0 ? rowIndex.ToString() : string.Empty;
        }

        /// <summary>
        /// 行对应的产品
        /// </summary>
        public QuoteCode QuoteCode => new QuoteCode(ProdCode, MarketCode);

        /// <summary>
        /// 没有产品的占位行
        /// </summary>
        public bool IsEmpty => string.IsNullOrEmpty(ProdCode) && string.IsNullOrEmpty(MarketCode);

        /// <summary>
        /// 最新价数值（涨跌提醒比较用）
        /// </summary>
        public decimal GetLastPriceValue() => _lastPriceValue;

        public void SetLastPriceValue(decimal value) => _lastPriceValue = value;

        /// <summary>
        /// 涨跌幅数值（排序提醒用）
        /// </summary>
        public decimal GetChangePctValue() => _changePctValue;

        public void SetChangePctValue(decimal value) => _changePctValue = value;

        /// <summary>
        /// 行换了产品后通知代码列（ProdCode、MarketCode 本身不发通知）
        /// </summary>
        public void NotifyCodeChanged()
        {
            OnPropertyChanged(nameof(ProdCode));
            OnPropertyChanged(nameof(MarketCode));
        }

        #region 行标识
        public string Index { get => GetValue(() => Index); set => SetValue(() => Index, value); }
        public string DisplayProdCode { get => GetValue(() => DisplayProdCode); set => SetValue(() => DisplayProdCode, value); }
        public string Name { get => GetValue(() => Name); set => SetValue(() => Name, value); }
        public System.Collections.Generic.IList<string> PinYinSpelling { get => GetValue(() => PinYinSpelling); set => SetValue(() => PinYinSpelling, value); }
        public bool IsIndividualStock { get => GetValue(() => IsIndividualStock); set => SetValue(() => IsIndividualStock, value); }
        public string BlockType { get => GetValue(() => BlockType); set => SetValue(() => BlockType, value); }
        public bool PlayAnimation { get => GetValue(() => PlayAnimation); set => SetValue(() => PlayAnimation, value); }
        public double FontSize { get => GetValue(() => FontSize); set => SetValue(() => FontSize, value); }
        public bool ExistsRTC { get => GetValue(() => ExistsRTC); set => SetValue(() => ExistsRTC, value); }
        public bool ExistsTBS { get => GetValue(() => ExistsTBS); set => SetValue(() => ExistsTBS, value); }
        public string TBSRemind { get => GetValue(() => TBSRemind); set => SetValue(() => TBSRemind, value); }
        public string GTagName { get => GetValue(() => GTagName); set => SetValue(() => GTagName, value); }
        public bool ShowGTag { get => GetValue(() => ShowGTag); set => SetValue(() => ShowGTag, value); }
        #endregion

        #region 行情
        public string LastPrice { get => GetValue(() => LastPrice); set => SetValue(() => LastPrice, value); }
        public string Change { get => GetValue(() => Change); set => SetValue(() => Change, value); }
        public string ChangePct { get => GetValue(() => ChangePct); set => SetValue(() => ChangePct, value); }
        public string PreClose { get => GetValue(() => PreClose); set => SetValue(() => PreClose, value); }
        public string ChangeBasePrice { get => GetValue(() => ChangeBasePrice); set => SetValue(() => ChangeBasePrice, value); }
        public string OpenPrice { get => GetValue(() => OpenPrice); set => SetValue(() => OpenPrice, value); }
        public string HighPrice { get => GetValue(() => HighPrice); set => SetValue(() => HighPrice, value); }
        public string LowPrice { get => GetValue(() => LowPrice); set => SetValue(() => LowPrice, value); }
        public string ClosePrice { get => GetValue(() => ClosePrice); set => SetValue(() => ClosePrice, value); }
        public string BuyPrice { get => GetValue(() => BuyPrice); set => SetValue(() => BuyPrice, value); }
        public string SellPrice { get => GetValue(() => SellPrice); set => SetValue(() => SellPrice, value); }
        public string BuySize { get => GetValue(() => BuySize); set => SetValue(() => BuySize, value); }
        public string SellSize { get => GetValue(() => SellSize); set => SetValue(() => SellSize, value); }
        public string CurrentAmount { get => GetValue(() => CurrentAmount); set => SetValue(() => CurrentAmount, value); }
        public string TotalAmount { get => GetValue(() => TotalAmount); set => SetValue(() => TotalAmount, value); }
        public string TotalBalance { get => GetValue(() => TotalBalance); set => SetValue(() => TotalBalance, value); }
        public string WAvgPrice { get => GetValue(() => WAvgPrice); set => SetValue(() => WAvgPrice, value); }
        public string TurnoverRatio { get => GetValue(() => TurnoverRatio); set => SetValue(() => TurnoverRatio, value); }
        public string Amplitude { get => GetValue(() => Amplitude); set => SetValue(() => Amplitude, value); }
        public string VolRatio { get => GetValue(() => VolRatio); set => SetValue(() => VolRatio, value); }
        public string EntrustRate { get => GetValue(() => EntrustRate); set => SetValue(() => EntrustRate, value); }
        public string ChangePctMin5 { get => GetValue(() => ChangePctMin5); set => SetValue(() => ChangePctMin5, value); }
        public string InAmount { get => GetValue(() => InAmount); set => SetValue(() => InAmount, value); }
        public string OutAmount { get => GetValue(() => OutAmount); set => SetValue(() => OutAmount, value); }
        public string UpPrice { get => GetValue(() => UpPrice); set => SetValue(() => UpPrice, value); }
        public string DownPrice { get => GetValue(() => DownPrice); set => SetValue(() => DownPrice, value); }
        public string SettlementPrice { get => GetValue(() => SettlementPrice); set => SetValue(() => SettlementPrice, value); }
        public string PreSettlementPrice { get => GetValue(() => PreSettlementPrice); set => SetValue(() => PreSettlementPrice, value); }
        public string Position { get => GetValue(() => Position); set => SetValue(() => Position, value); }
        public string AmountDelta { get => GetValue(() => AmountDelta); set => SetValue(() => AmountDelta, value); }
        public string ExercisePrice { get => GetValue(() => ExercisePrice); set => SetValue(() => ExercisePrice, value); }
        public string PE { get => GetValue(() => PE); set => SetValue(() => PE, value); }
        public string PB { get => GetValue(() => PB); set => SetValue(() => PB, value); }
        public string MarketValue { get => GetValue(() => MarketValue); set => SetValue(() => MarketValue, value); }
        public string CirculationValue { get => GetValue(() => CirculationValue); set => SetValue(() => CirculationValue, value); }
        public string YearChangePct { get => GetValue(() => YearChangePct); set => SetValue(() => YearChangePct, value); }
        #endregion

        #region 盘前盘后
        public string PreLastPrice { get => GetValue(() => PreLastPrice); set => SetValue(() => PreLastPrice, value); }
        public string PrePrevClosePrice { get => GetValue(() => PrePrevClosePrice); set => SetValue(() => PrePrevClosePrice, value); }
        public string PreAvgPrice { get => GetValue(() => PreAvgPrice); set => SetValue(() => PreAvgPrice, value); }
        public string PreHighPrice { get => GetValue(() => PreHighPrice); set => SetValue(() => PreHighPrice, value); }
        public string PreLowPrice { get => GetValue(() => PreLowPrice); set => SetValue(() => PreLowPrice, value); }
        public string PreChange { get => GetValue(() => PreChange); set => SetValue(() => PreChange, value); }
        public string PreChangePct { get => GetValue(() => PreChangePct); set => SetValue(() => PreChangePct, value); }
        public string PreAmount { get => GetValue(() => PreAmount); set => SetValue(() => PreAmount, value); }
        public string PreBalance { get => GetValue(() => PreBalance); set => SetValue(() => PreBalance, value); }
        public string PostLastPrice { get => GetValue(() => PostLastPrice); set => SetValue(() => PostLastPrice, value); }
        public string PostPrevClosePrice { get => GetValue(() => PostPrevClosePrice); set => SetValue(() => PostPrevClosePrice, value); }
        public string PostAvgPrice { get => GetValue(() => PostAvgPrice); set => SetValue(() => PostAvgPrice, value); }
        public string PostHighPrice { get => GetValue(() => PostHighPrice); set => SetValue(() => PostHighPrice, value); }
        public string PostLowPrice { get => GetValue(() => PostLowPrice); set => SetValue(() => PostLowPrice, value); }
        public string PostChange { get => GetValue(() => PostChange); set => SetValue(() => PostChange, value); }
        public string PostChangePct { get => GetValue(() => PostChangePct); set => SetValue(() => PostChangePct, value); }
        public string PostAmount { get => GetValue(() => PostAmount); set => SetValue(() => PostAmount, value); }
        public string PostBalance { get => GetValue(() => PostBalance); set => SetValue(() => PostBalance, value); }
        #endregion

        #region 股票资料
        public string IndustryNameSW2 { get => GetValue(() => IndustryNameSW2); set => SetValue(() => IndustryNameSW2, value); }
        public string FinanceBalance { get => GetValue(() => FinanceBalance); set => SetValue(() => FinanceBalance, value); }
        public string SecurityBalance { get => GetValue(() => SecurityBalance); set => SetValue(() => SecurityBalance, value); }
        public string MainInComeGrowthRate { get => GetValue(() => MainInComeGrowthRate); set => SetValue(() => MainInComeGrowthRate, value); }
        public string NIAShareholdersGrowthRate { get => GetValue(() => NIAShareholdersGrowthRate); set => SetValue(() => NIAShareholdersGrowthRate, value); }
        #endregion

        #region 基金资料
        public string LastNetValue { get => GetValue(() => LastNetValue); set => SetValue(() => LastNetValue, value); }
        public string TotalNetValue { get => GetValue(() => TotalNetValue); set => SetValue(() => TotalNetValue, value); }
        public string LastNetDate { get => GetValue(() => LastNetDate); set => SetValue(() => LastNetDate, value); }
        public string NearlyAWeek { get => GetValue(() => NearlyAWeek); set => SetValue(() => NearlyAWeek, value); }
        public string NearlyAMonth { get => GetValue(() => NearlyAMonth); set => SetValue(() => NearlyAMonth, value); }
        public string NearlyThreeMonth { get => GetValue(() => NearlyThreeMonth); set => SetValue(() => NearlyThreeMonth, value); }
        public string NearlySixMonth { get => GetValue(() => NearlySixMonth); set => SetValue(() => NearlySixMonth, value); }
        public string YearToDate { get => GetValue(() => YearToDate); set => SetValue(() => YearToDate, value); }
        public string NearlyAYear { get => GetValue(() => NearlyAYear); set => SetValue(() => NearlyAYear, value); }
        public string NearlyThreeYear { get => GetValue(() => NearlyThreeYear); set => SetValue(() => NearlyThreeYear, value); }
        public string NearlyFiveYear { get => GetValue(() => NearlyFiveYear); set => SetValue(() => NearlyFiveYear, value); }
        public string SinceEstablish { get => GetValue(() => SinceEstablish); set => SetValue(() => SinceEstablish, value); }
        public string AnnualizedYield { get => GetValue(() => AnnualizedYield); set => SetValue(() => AnnualizedYield, value); }
        public string InceptionDate { get => GetValue(() => InceptionDate); set => SetValue(() => InceptionDate, value); }
        public string DateOfExpiry { get => GetValue(() => DateOfExpiry); set => SetValue(() => DateOfExpiry, value); }
        public string InvestmentType { get => GetValue(() => InvestmentType); set => SetValue(() => InvestmentType, value); }
        public string InvestmentTypePos { get => GetValue(() => InvestmentTypePos); set => SetValue(() => InvestmentTypePos, value); }
        public string LatestShare { get => GetValue(() => LatestShare); set => SetValue(() => LatestShare, value); }
        public string RedemptionStatus { get => GetValue(() => RedemptionStatus); set => SetValue(() => RedemptionStatus, value); }
        public string FundManager { get => GetValue(() => FundManager); set => SetValue(() => FundManager, value); }
        public string FundCompany { get => GetValue(() => FundCompany); set => SetValue(() => FundCompany, value); }
        public string FundCustodian { get => GetValue(() => FundCustodian); set => SetValue(() => FundCustodian, value); }
        public string MillionFundIncome { get => GetValue(() => MillionFundIncome); set => SetValue(() => MillionFundIncome, value); }
        public string SevenDayAnnualization { get => GetValue(() => SevenDayAnnualization); set => SetValue(() => SevenDayAnnualization, value); }
        #endregion

        #region 债券资料
        public string Coupon { get => GetValue(() => Coupon); set => SetValue(() => Coupon, value); }
        public string BondIssuer { get => GetValue(() => BondIssuer); set => SetValue(() => BondIssuer, value); }
        public string MainGrade { get => GetValue(() => MainGrade); set => SetValue(() => MainGrade, value); }
        public string BondGrade { get => GetValue(() => BondGrade); set => SetValue(() => BondGrade, value); }
        public string RemainingMaturity { get => GetValue(() => RemainingMaturity); set => SetValue(() => RemainingMaturity, value); }
        #endregion
    }
}
