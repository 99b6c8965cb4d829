namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 查询账户资金响应
    /// </summary>
    public class UfxRspFutuQryFund
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易单位
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 当前余额
        /// </summary>
        public double CurrentBalance { get; set; }

        /// <summary>
        /// 可用余额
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
        /// 委托金额
        /// </summary>
        public double EntrustBalance { get; set; }

        /// <summary>
        /// 当日持仓收益
        /// </summary>
        public double HoldIncome { get; set; }

        /// <summary>
        /// 持仓浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }

        /// <summary>
        /// 期初权益
        /// </summary>
        public double BeginEquityBalance { get; set; }

        /// <summary>
        /// 动态权益
        /// </summary>
        public double EquityBalance { get; set; }

        /// <summary>
        /// 当日平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }

        /// <summary>
        /// 平仓盈亏浮动
        /// </summary>
        public double DropIncomeFloat { get; set; }

        /// <summary>
        /// 总手续费
        /// </summary>
        public double BusinessFare { get; set; }

        /// <summary>
        /// 所有持仓保证金
        /// </summary>
        public double HoldMargin { get; set; }

        /// <summary>
        /// 客户风险度
        /// </summary>
        public double ClientRiskRate { get; set; }

        /// <summary>
        /// 交易所要求的保证金总和
        /// </summary>
        public double ExchHoldMargin { get; set; }

        /// <summary>
        /// 交易所风险度
        /// </summary>
        public double ExchRiskRate { get; set; }

        /// <summary>
        /// 开户分支
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 可取资金
        /// </summary>
        public double FetchBalance { get; set; }

        /// <summary>
        /// 上日可用
        /// </summary>
        public double PreEntrustBalance { get; set; }

        /// <summary>
        /// 委托手续费
        /// </summary>
        public double EntrustFare { get; set; }

        /// <summary>
        /// 利息余额
        /// </summary>
        public double InterestBalance { get; set; }

        /// <summary>
        /// 权利金支出
        /// </summary>
        public double OutPremium { get; set; }

        /// <summary>
        /// 权利金收入
        /// </summary>
        public double InPremium { get; set; }

        /// <summary>
        /// 当前市值
        /// </summary>
        public double MarketValue { get; set; }

        /// <summary>
        /// 动态市值
        /// </summary>
        public double DynaMarketValue { get; set; }

        /// <summary>
        /// 市值变动
        /// </summary>
        public double MarketBalance { get; set; }

        /// <summary>
        /// 总权益
        /// </summary>
        public double TotalIncome { get; set; }

        /// <summary>
        /// 静态权益
        /// </summary>
        public double StaticBalance { get; set; }

        /// <summary>
        /// 转出可用金额
        /// </summary>
        public double OutImpawnBalance { get; set; }

        /// <summary>
        /// 转入可用金额
        /// </summary>
        public double InImpawnBalance { get; set; }

        /// <summary>
        /// 质押可用余额
        /// </summary>
        public double ImpawnEnableBalance { get; set; }

        /// <summary>
        /// 浮动盈亏期初持仓保证金
        /// </summary>
        public double InePreHoldBalance { get; set; }

        /// <summary>
        /// 浮动盈亏保证金
        /// </summary>
        public double IneBailBalance { get; set; }

        /// <summary>
        /// 浮动盈亏冻结手续费
        /// </summary>
        public double IneFrozenFare { get; set; }

        /// <summary>
        /// 浮动盈亏上次冻结手续费
        /// </summary>
        public double InePreFrozenFare { get; set; }

        /// <summary>
        /// 浮动盈亏平仓盈亏
        /// </summary>
        public double IneDropProfit { get; set; }

        /// <summary>
        /// 浮动盈亏持仓盈亏
        /// </summary>
        public double IneHoldProfit { get; set; }

        /// <summary>
        /// 深圳A股额度
        /// </summary>
        public double PurQuotaSz { get; set; }

        /// <summary>
        /// 上海A股额度
        /// </summary>
        public double PurQuotaSh { get; set; }

        /// <summary>
        /// 可用保证金
        /// </summary>
        public double EnableBailBalance { get; set; }

        /// <summary>
        /// 当日入金
        /// </summary>
        public double InBalance { get; set; }

        /// <summary>
        /// 当日出金
        /// </summary>
        public double OutBalance { get; set; }

        /// <summary>
        /// 质押余额
        /// </summary>
        public double FutuImpawnBalance { get; set; }

        /// <summary>
        /// 期初静态权益
        /// </summary>
        public double BeginBalance { get; set; }

        /// <summary>
        /// 期初持仓保证金
        /// </summary>
        public double BeginHoldMargin { get; set; }

        /// <summary>
        /// 当前委托保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }

        /// <summary>
        /// 当日权利金
        /// </summary>
        public double Premium { get; set; }

        /// <summary>
        /// 委托权利金
        /// </summary>
        public double CurrEntrustPremium { get; set; }

        /// <summary>
        /// 委托手续费
        /// </summary>
        public double CurrEntrustFare { get; set; }

        /// <summary>
        /// 总盈亏
        /// </summary>
        public double TotalIncomeFloat { get; set; }
    }
}
