namespace QUABERIX.Engine.BackTesting.Fly
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using QUABERIX.Core.Python;

    /// <summary>
    /// 策略详细信息
    /// </summary>
    public class FlyStrategyDetailInfo : StrategyDetailInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlyStrategyDetailInfo" /> class.
        /// </summary>
        public FlyStrategyDetailInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlyStrategyDetailInfo" /> class.
        /// </summary>
        /// <param name="strategyIndex">The strategy index.</param>
        public FlyStrategyDetailInfo(StrategyDetailInfo strategyIndex)
            : base(strategyIndex)
        {
        }

        /// <summary>
        /// 日期
        /// </summary>
        [PyIndex]
        public override DateTime DateTime { get; set; }

        /// <summary>
        /// 报单
        /// </summary>
        [PyProperty("orders")]
        [PyType(typeof(FlyOrderInfo))]
        [PyArray]
        public override OrderInfo[] Orders { get; set; }

        /// <summary>
        /// 持仓
        /// </summary>
        [PyProperty("positions")]
        [PyType(typeof(FlyPositionInfo))]
        [PyArray]
        public override PositionInfo[] Positions { get; set; }

        /// <summary>
        /// 成交
        /// </summary>
        [PyProperty("transactions")]
        [PyType(typeof(FlyTransactionInfo))]
        [PyArray]
        public override TransactionInfo[] Transactions { get; set; }

        /// <summary>
        /// 波动率
        /// </summary>
        [PyProperty("algo_volatility")]
        public double AlgoVolatility { get; set; }

        /// <summary>
        /// 策略收益
        /// </summary>
        [PyProperty("algorithm_period_return")]
        public override double AlgorithmPeriodReturn { get; set; }

        /// <summary>
        /// 基准波动率
        /// </summary>
        [PyProperty("benchmark_volatility")]
        public double BenchmarkVolatility { get; set; }

        /// <summary>
        /// 基准收益
        /// </summary>
        [PyProperty("benchmark_period_return")]
        public override double BenchmarkPeriodReturn { get; set; }

        /// <summary>
        /// 起始资金
        /// </summary>
        [PyProperty("starting_cash")]
        public double StartingCash { get; set; }

        /// <summary>
        /// 起始仓位
        /// </summary>
        [PyProperty("starting_exposure")]
        public double StartingExposure { get; set; }

        /// <summary>
        /// 已使用资金
        /// </summary>
        [PyProperty("capital_used")]
        public double CapitalUsed { get; set; }

        /// <summary>
        /// 结束资金
        /// </summary>
        [PyProperty("ending_cash")]
        public double EndingCash { get; set; }

        /// <summary>
        /// 结束仓位
        /// </summary>
        [PyProperty("ending_exposure")]
        public double EndingExposure { get; set; }

        /// <summary>
        /// 杠杆
        /// </summary>
        [PyProperty("net_leverage")]
        public double NetLeverage { get; set; }

        /// <summary>
        /// 收益
        /// </summary>
        [PyProperty("pnl")]
        public override double Pnl { get; set; }

        /// <summary>
        /// 总资产
        /// </summary>
        [PyProperty("portfolio_value")]
        public override double PortfolioValue { get; set; }

        /// <summary>
        /// Alpha因子
        /// </summary>
        [PyProperty("alpha")]
        public override double Alpha { get; set; }

        /// <summary>
        /// Beta因子
        /// </summary>
        [PyProperty("beta")]
        public override double Beta { get; set; }

        /// <summary>
        /// 夏普比率
        /// https://www.myquant.cn/docs/appendix/308#a26031513002
        /// </summary>
        [PyProperty("sharpe")]
        public override double Sharpe { get; set; }

        /// <summary>
        /// Gets or sets the sortino.
        /// https://www.myquant.cn/docs/appendix/308#a26031513002
        /// </summary>
        /// <value>The sortino.</value>
        [PyProperty("sortino")]
        public override double Sortino { get; set; }

        /// <summary>
        /// 实时收益
        /// </summary>
        [PyProperty("returns")]
        public override double Returns { get; set; }

        /// <summary>
        /// 最大回撤
        /// https://www.myquant.cn/docs/appendix/308#a26031513002
        /// </summary>
        [PyProperty("max_drawdown")]
        public override double MaxDrawdown { get; set; }

        /// <summary>
        /// 胜率
        /// </summary>
        [PyProperty("winrate")]
        public override double WinRate { get; set; }

        /// <summary>
        /// 策略年化
        /// </summary>
        [PyProperty("annual_return")]
        public override double AnnualReturn { get; set; }

        /// <summary>
        /// 基准年化
        /// </summary>
        [PyProperty("benchmark_annual_return")]
        public override double BenchmarkAnnualReturn { get; set; }

        /// <summary>
        /// 超额收益
        /// </summary>
        [PyProperty("excess_return")]
        public override double ExcessReturn { get; set; }

        /// <summary>
        /// Gets or sets the excess annual return.
        /// </summary>
        /// <value>
        /// The excess annual return.
        /// </value>
        [PyProperty("excess_annual_return")]
        public override double ExcessAnnualReturn { get; set; }

        /// <summary>
        /// 收益日胜率
        /// </summary>
        [PyProperty("daily_win_ratio")]
        public override double DailyWinRatio { get; set; }

        /// <summary>
        /// 盈损交易胜率
        /// </summary>
        [PyProperty("trade_win_ratio")]
        public override double TradeWinRatio { get; set; }

        /// <summary>
        /// 盈亏比
        /// </summary>
        [PyProperty("profit_loss_ratio")]
        public override double ProfitLossRatio { get; set; }

        /// <summary>
        /// 盈利交易次数
        /// </summary>
        [PyProperty("win_time")]
        public override int WinTime { get; set; }

        /// <summary>
        /// 亏损交易次数
        /// </summary>
        [PyProperty("lost_time")]
        public override int LostTime { get; set; }

        /// <summary>
        /// 预期收益/预期标准差
        /// </summary>
        [PyProperty("information")]
        public override double Information { get; set; }

        /// <summary>
        /// 持仓天数
        /// </summary>
        [PyProperty("hold_days_info")]
        public override double HoldDays { get; set; }
    }
}
