/*
 * One executed trade from the backtest, bound by Newtonsoft.Json to snake_case keys.
 * DailyStatisticModel.GetMessage turns each one into a TransactionInfo using order id, symbol,
 * commission, tax, price, amount, direction and Datetime.
 */
using System;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class TradeModel
    {
        /// <summary>
        /// Becomes the transaction's OrderId. The separate "id" key below stays only in this model.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("order_id")]
        public string OrderId { get; set; }

        [Newtonsoft.Json.JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// 交易成本
        /// </summary>
        [Newtonsoft.Json.JsonProperty("transaction_cost")]
        public double TransactionCost { get; set; }

        /// <summary>
        /// 委托方向
        /// </summary>
        [Newtonsoft.Json.JsonProperty("entrust_direction")]
        public string EntrustDirection { get; set; }

        /// <summary>
        /// 手续费
        /// </summary>
        [Newtonsoft.Json.JsonProperty("commission")]
        public double Commission { get; set; }

        /// <summary>
        /// Read along with EntrustDirection, but only EntrustDirection is passed on as
        /// BusinessDirection.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("futures_direction")]
        public string FuturesDirection { get; set; }

        /// <summary>
        /// 印花税
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tax")]
        public double Tax { get; set; }

        [Newtonsoft.Json.JsonProperty("symbol")]
        public string Symbol { get; set; }

        /// <summary>
        /// 成交量
        /// </summary>
        [Newtonsoft.Json.JsonProperty("last_amount")]
        public long LastAmount { get; set; }

        /// <summary>
        /// 成交单价
        /// </summary>
        [Newtonsoft.Json.JsonProperty("last_price")]
        public double LastPrice { get; set; }

        /// <summary>
        /// Two timestamps are held here. TransactionInfo.CreateTime takes Datetime, and
        /// TradingDatetime is left unused when the message is built.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("trading_datetime")]
        public DateTime TradingDatetime { get; set; }

        [Newtonsoft.Json.JsonProperty("datetime")]
        public DateTime Datetime { get; set; }

    }
}
