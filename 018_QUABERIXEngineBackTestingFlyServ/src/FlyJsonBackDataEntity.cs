/*
 * Maps the JSON returned by a back-testing service onto the engine's position, transaction, order
 * and return record types. Most of these records bind engine properties to the service's key names
 * through JsonProperty attributes. A few properties are instead computed from other fields, and
 * their setters discard any value assigned to them. StrategyDetail keeps a table split into
 * parallel columns, index and data arrays. HistoryBackTestRespose pairs an error number and error
 * text with a nested list of history records.
 */
using System;
using System.Collections.Generic;
using QUABERIX.Engine.BackTesting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    /// <summary>
    ///  策略数据(新版本)
    /// </summary>
    public class StrategyDetail
    {
        /// <summary>
        /// DataFrame格式的columns字段
        /// </summary>
        [JsonProperty("columns")]
        public string[] Columns { get; set; }

        /// <summary>
        /// DataFrame格式的index字段
        /// </summary>
        [JsonProperty("index")]
        public DateTime[] Index { get; set; }

        /// <summary>
        /// DataFrame格式的data字段
        /// </summary>
        [JsonProperty("data")]
        public JArray[] Data { get; set; }
    }

    /// <summary>
    /// Fly1.0的持仓汇总数据
    /// </summary>
    public class FlyPosition : PositionInfo
    {
        /// <summary>
        /// With no attribute, Newtonsoft binds this by its own name, matching case-insensitively;
        /// otherwise it keeps its default value.
        /// </summary>
        public override DateTime Date { get; set; }

        [JsonProperty("symbol")]
        public override string StockCode { get; set; }

        [JsonProperty("enable_amount")]
        public override long EnableAmount { get; set; }

        [JsonProperty("amount")]
        public override long HoldAmount { get; set; }

        /// <summary>
        /// The setter ignores every assignment, including any made during deserialization, so the
        /// value always comes from the two amounts.
        /// </summary>
        public override long FrozeAmount 
        {
            // Example: with amount 1000 and enable_amount 600, this returns 400.
            get { return HoldAmount - EnableAmount; }
            set { return; }
        }

        [JsonProperty("cost_basis")]
        public override double CostBasis { get; set; }

        [JsonProperty("long_cost_basis")]
        public override double LongCostBasis { get; set; }

        [JsonProperty("short_cost_basis")]
        public override double ShortCostBasis { get; set; }

        [JsonProperty("last_sale_price")]
        public override double LastPrice { get; set; }

        [JsonProperty("contract_multiplier")]
        public override double ContractMultiplier { get; set; }

    }

    /// <summary>
    /// Fly1.0的交易汇总数据
    /// </summary>
    public class FlyTranscation : TransactionInfo
    {
        [JsonProperty("order_id")]
        public override string OrderId { get; set; }

        [JsonProperty("dt")]
        public override DateTime CreateTime { get; set; }

        [JsonProperty("symbol")]
        public override string StockCode { get; set; }

        /// <summary>
        /// The sign carries the direction: a positive amount is a buy and a negative amount is a
        /// sell.
        /// </summary>
        [JsonProperty("amount")]
        public long Amount { get; set; }

        public override string BusinessDirection 
        { 
            // Any amount that is not positive, zero included, yields "sell"; for example, -300
            // gives "sell".
            get { return Amount > 0 ? "buy" : "sell"; } 
            set { return; }
        }

        public override long BusinessAmount 
        {
            // For an amount of -300 this returns 300. Math.Abs throws OverflowException if the
            // amount is long.MinValue.
            get { return Math.Abs(Amount); } 
            set { return; }
        }

        [JsonProperty("price")]
        public override double BusinessPrice { get; set; }

        [JsonProperty("commission")]
        public override double Commission { get; set; }

        [JsonProperty("tax_cost")]
        public override double TaxCost { get; set; }
    }

    /// <summary>
    /// Fly1.0的委托汇总数据
    /// </summary>
    public class FlyOrder : OrderInfo
    {
        /// <summary>
        /// This field and the unattributed OrderDirection and OrderPrice are filled only from JSON
        /// keys that match their own names.
        /// </summary>
        public override string StrategyId { get; set; }

        [JsonProperty("id")]
        public override string OrderId { get; set; }

        [JsonProperty("created")]
        public override DateTime CreateTime { get; set; }

        public override string OrderDirection { get; set; }

        [JsonProperty("amount")]
        public override double OrderAmount { get; set; }

        public override double OrderPrice { get; set; }

        [JsonProperty("commission")]
        public override double Commission { get; set; }

        /// <summary>
        /// Stored as the raw integer code from the JSON, with no conversion.
        /// </summary>
        [JsonProperty("status")]
        public override int OrderStatus { get; set; }

    }

    /// <summary>
    /// Fly1.0的月度收益汇总数据
    /// </summary>
    public class FlyMonthReturn : MonthReturnInfo
    {
        [JsonProperty("month")]
        public override string Month { get; set; }

        [JsonProperty("rate")]
        public override double Rate { get; set; }
    }

    /// <summary>
    /// Fly1.0的证券收益统计数据
    /// </summary>
    public class FlyCodeReturn : CodeReturnInfo
    {
        [JsonProperty("code")]
        public override string Code { get; set; }

        [JsonProperty("win_time")]
        public override int WinTime { get; set; }

        [JsonProperty("loss_time")]
        public override int LossTime { get; set; }

        [JsonProperty("profit")]
        public override double Profit { get; set; }

        [JsonProperty("loss")]
        public override double Loss { get; set; }


    }


    /// <summary>
    /// 历史回测任务列表响应模型
    /// </summary>
    public class HistoryBackTestRespose
    {
      
        [JsonProperty("error_no")]
        public int ErrorNo { get; set; }


        [JsonProperty("error_info")]
        public string ErrorInfo { get; set; }

      

        /// <summary>
        /// Without an attribute, this binds to a "data" key by case-insensitive name matching.
        /// </summary>
        public HistoryBackTestInfoList Data { get; set; }
    }


    public class HistoryBackTestInfoList
    {
        /// <summary>
        /// Keeps whatever order the response array has; it is null when the key is absent.
        /// </summary>
        [JsonProperty("backtest_list")]
        public List<HistoryBackTestInfo> BacktestList { get; set; }
    }
}
