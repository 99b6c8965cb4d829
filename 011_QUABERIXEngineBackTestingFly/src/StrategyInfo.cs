/*
 * Specializes StrategyInfo for the Fly engine by tagging each field with a PyProperty key, the
 * dates with a yyyy-MM-dd format and the detail with a concrete type. StrategyInfoCollection holds
 * an array of these under the strategy_list key.
 */
using System;
using QUABERIX.Core.Python;

namespace QUABERIX.Engine.BackTesting.Fly
{
    public class FlyStrategyInfo : StrategyInfo
    {
        public override string StrategyEngine
        {
            // The engine name is fixed: the getter always returns Fly, and the empty setter
            // discards any assigned value.
            get
            {
                return "Fly";
            }
            set
            {
            }
        }

        [PyProperty("strategy_id")]
        public override string StrategyId { get; set; }

        [PyProperty("strategy_name")]
        public override string StrategyName { get; set; }

        [PyProperty("start_date"), PyDateTime("yyyy-MM-dd")]
        public override DateTime StartDate { get; set; }

        [PyProperty("end_date"), PyDateTime("yyyy-MM-dd")]
        public override DateTime EndDate { get; set; }

        [PyProperty("start_balance")]
        public override string StartBalance { get; set; }

        [PyProperty("frequency")]
        public override string Frequency { get; set; }

        [PyProperty("strategy_content")]
        public override string StrategyContent { get; set; }

        [PyProperty("business_type")]
        public string BusinessType { get; set; }

        /// <summary>
        /// BacktestCount is tagged with the backtest_time key.
        /// </summary>
        [PyProperty("backtest_time")]
        public override int BacktestCount { get; set; }

        /// <summary>
        /// PyType names FlyStrategyDetailInfo as the concrete type behind the base-typed IndexInfo,
        /// which also carries the PyDataFrame tag.
        /// </summary>
        [PyType(typeof(FlyStrategyDetailInfo))]
        [PyProperty("last_backtest_index"), PyDataFrame]
        public override StrategyDetailInfo IndexInfo { get; set; }
    }

    public class StrategyInfoCollection
    {
        [PyProperty("strategy_list"), PyArray]
        public FlyStrategyInfo[] Strategies { get; set; }
    }
}
