namespace OptionsTradingInfo
{
    /// <summary>
    /// One arrears record. Every field, including dates, counts and amounts, is kept as a string,
    /// so parsing and validation happen wherever it is used.
    /// </summary>
    public class CSArrearsModel
    {
        /// <summary>
        /// 序号
        /// </summary>
        public string Sort { get; set; }
        /// <summary>
        /// 交易日期   如20160611
        /// </summary>
        public string TransactionDate { get; set; }
        /// <summary>
        /// 市场代码，如1:上交所A股 2:深交所A股 ...
        /// </summary>
        public string MarketCode { get; set; }
        /// <summary>
        /// 证券资金账号
        /// </summary>
        public string SecuritiesFundAccount { get; set; }
        /// <summary>
        /// 证券账户
        /// </summary>
        public string ShareholdersAccount { get; set; }
        /// <summary>
        /// 负债类别，如信用
        /// </summary>
        public string LiabilityType { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 缺口资金
        /// </summary>
        public string GapFunds { get; set; }
        /// <summary>
        /// 清算数量
        /// </summary>
        public string SettlementQuantity { get; set; }
        /// <summary>
        /// 缺口数量
        /// </summary>
        public string GapQuantity { get; set; }
        /// <summary>
        /// 清算金额
        /// </summary>
        public string SettlementAmount { get; set; }
    }
}
