namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Funds query result with no behaviour of its own. Every field stays at its default until the
    /// caller sets it, so an unset amount reads as 0 and an unset text field as null. A zero
    /// balance therefore cannot be told apart from a field that was never filled. ErrorNo and
    /// ErrorInfo travel with the data and are not checked here, so read them before trusting the
    /// amounts. All amounts and rates are double, so sums and comparisons carry binary rounding.
    /// For example, 0.1 plus 0.2 does not equal 0.3 exactly. Renaming a property such as
    /// CrrentBalance changes the public member name seen by every caller.
    /// </summary>
    public class RspQryFund
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo { get; set; }


        /// <summary>
        /// 响应信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 当前币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 总权益
        /// </summary>
        public double TotalAsset { get; set; }

        /// <summary>
        /// 市值
        /// </summary>
        public double MarketValue { get; set; }

        /// <summary>
        /// 参考余额(期初权益):当前余额
        /// </summary>
        public double CrrentBalance { get; set; }

        /// <summary>
        /// 可用金额
        /// </summary>
        public double EnableBalance { get; set; }

        /// <summary>
        /// 冻结金额
        /// </summary>
        public double FrozenBalance { get; set; }

        /// <summary>
        /// 解冻金额
        /// </summary>
        public double UnfrozenBalance { get; set; }

        /// <summary>
        /// 资金余额
        /// </summary>
        public double FundBalance { get; set; }

        /// <summary>
        /// 挂单金额
        /// </summary>
        public double EntrustBalance { get; set; }

        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldIncome { get; set; }

        /// <summary>
        /// 持仓盈亏_浮动
        /// </summary>
        public double HoldIncomeFloat { get; set; }

        /// <summary>
        /// 期初权益
        /// </summary>
        public double BeginEquityBalance { get; set; }

        /// <summary>
        /// 权益
        /// </summary>
        public double EquityBalance { get; set; }

        /// <summary>
        /// 最终盈亏
        /// </summary>
        public double DropIncome { get; set; }

        /// <summary>
        /// 最终盈亏_浮动
        /// </summary>
        public double DropIncomeFloat { get; set; }

        /// <summary>
        /// 手续费总额
        /// </summary>
        public double BusinessFare { get; set; }

        /// <summary>
        /// 持仓保证金
        /// </summary>
        public double HoldMargin { get; set; }

        /// <summary>
        /// 客户风险度
        /// </summary>
        public double ClientRiskRate { get; set; }

        /// <summary>
        /// 交易所持仓保证金
        /// </summary>
        public double ExchHoldMargin { get; set; }

        /// <summary>
        /// 交易所风险度
        /// </summary>
        public double ExchRiskRate { get; set; }

        /// <summary>
        /// 头寸
        /// </summary>
        public double PositionStr { get; set; }
    }
}
