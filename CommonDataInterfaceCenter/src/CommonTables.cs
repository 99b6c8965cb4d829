namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// 持仓
    /// </summary>
    public class CommonHoldTable
    {
        public string FundAccount { get; set; }

        public string OptionCode { get; set; }

        public string OptionName { get; set; }

        /// <summary>
        /// 标的代码
        /// </summary>
        public string StockCode { get; set; }

        public string ExchangeType { get; set; }

        /// <summary>
        /// 'C' 认购, 'P' 认沽
        /// </summary>
        public char OptionType { get; set; }

        /// <summary>
        /// '0' 权利仓, '1' 义务仓, '2' 备兑仓
        /// </summary>
        public char OptholdType { get; set; }

        public int HoldAmount { get; set; }

        public int EnableAmount { get; set; }

        public double OptCostPrice { get; set; }

        public double OptLastPrice { get; set; }

        public double MarketValue { get; set; }

        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double IncomeBalance { get; set; }

        /// <summary>
        /// 义务仓占用保证金
        /// </summary>
        public double DutyUsedBail { get; set; }

        public double Delta { get; set; }

        public double Gamma { get; set; }

        public double Theta { get; set; }

        public double Vega { get; set; }

        public double Rho { get; set; }

        public double TimeValue { get; set; }

        /// <summary>
        /// 行权日 yyyyMMdd
        /// </summary>
        public int ExerciseDate { get; set; }

        /// <summary>
        /// 剩余天数
        /// </summary>
        public int RemainDate { get; set; }
    }

    /// <summary>
    /// 策略同步所需的持仓
    /// </summary>
    public class CommonHoldInfo
    {
        public string OptionCode { get; set; }

        public char OptholdType { get; set; }

        public int HoldAmount { get; set; }

        public int EnableAmount { get; set; }
    }

    /// <summary>
    /// 委托
    /// </summary>
    public class CommonEntrustTable
    {
        public string FundAccount { get; set; }

        public int EntrustNo { get; set; }

        public string EntrustReference { get; set; }

        public string OptionCode { get; set; }

        public string OptionName { get; set; }

        public string ExchangeType { get; set; }

        public char EntrustBs { get; set; }

        /// <summary>
        /// 'O' 开仓, 'C' 平仓
        /// </summary>
        public char EntrustOc { get; set; }

        /// <summary>
        /// 'C' 认购, 'P' 认沽
        /// </summary>
        public char EntrustType { get; set; }

        public char CoveredFlag { get; set; }

        public char EntrustStatus { get; set; }

        /// <summary>
        /// '1' 撤单委托, '0' 普通委托
        /// </summary>
        public char WithdrawFlag { get; set; }

        public int EntrustAmount { get; set; }

        public int BusinessAmount { get; set; }

        public double OptEntrustPrice { get; set; }

        public double OptBusinessPrice { get; set; }

        /// <summary>
        /// HHmmss
        /// </summary>
        public int EntrustTime { get; set; }
    }

    /// <summary>
    /// 成交
    /// </summary>
    public class CommonDealTable
    {
        public string FundAccount { get; set; }

        public string BusinessId { get; set; }

        public int EntrustNo { get; set; }

        public string EntrustReference { get; set; }

        public string OptionCode { get; set; }

        public string OptionName { get; set; }

        public string ExchangeType { get; set; }

        public char EntrustBs { get; set; }

        public char EntrustOc { get; set; }

        public char CoveredFlag { get; set; }

        public int EntrustAmount { get; set; }

        public int BusinessAmount { get; set; }

        public double OptEntrustPrice { get; set; }

        public double OptBusinessPrice { get; set; }

        public double BusinessBalance { get; set; }

        /// <summary>
        /// HHmmss
        /// </summary>
        public int EntrustTime { get; set; }

        /// <summary>
        /// HHmmss
        /// </summary>
        public int BusinessTime { get; set; }
    }

    /// <summary>
    /// 合并行权委托
    /// </summary>
    public class CommonMergeExerciseEntrustTable
    {
    }

    /// <summary>
    /// 资产
    /// </summary>
    public class CommonOptionAsset
    {
        public string FundAccount { get; set; }

        public double TotalAsset { get; set; }

        /// <summary>
        /// 可用资金
        /// </summary>
        public double EnableBalance { get; set; }

        public double EnableBailBalance { get; set; }

        public double UsedBailBalance { get; set; }

        public double IncomeBalance { get; set; }

        public double RealRiskDegree { get; set; }

        public double Commission { get; set; }
    }
}
