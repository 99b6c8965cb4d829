/*
 * Holds one position's snapshot read by Json.NET from snake_case keys: average and last price, a
 * whole-number amount, market value, symbol and date. It carries data only and has no logic.
 */
using QUABERIX.Engine.BackTesting.IQEngine;
using Newtonsoft.Json;
using System;


namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class PositionModel
    {
        [JsonProperty("avg_price")]
        public double AvgPrice { get; set; }
        [JsonProperty("amount")]
        public long Amount { get; set; }
        [JsonProperty("market_value")]
        public double MarketValue { get; set; }
        [JsonProperty("symbol")]
        public string Symbol { get; set; }
        [JsonProperty("date")]
        public DateTime Date { get; set; }
        [JsonProperty("last_price")]
        public double LastPrice { get; set; }
    }
}
