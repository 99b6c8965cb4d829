/*
 * Plain Newtonsoft.Json target for a portfolio snapshot: total value, date, units, market value,
 * cash and two net-value figures, each bound to a snake_case key.
 */
using System;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class PortfolioModel
    {

        /// <summary>
        /// A JSON key that is missing leaves its double at 0 and Date at DateTime.MinValue. A real
        /// zero therefore looks the same as an absent field.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("total_value")]
        public double TotalValue { get; set; }

        [Newtonsoft.Json.JsonProperty("date")]
        public DateTime Date { get; set; }

        [Newtonsoft.Json.JsonProperty("units")]
        public double Units { get; set; }

        [Newtonsoft.Json.JsonProperty("market_value")]
        public double MarketValue { get; set; }

        [Newtonsoft.Json.JsonProperty("cash")]
        public double Cash { get; set; }

        /// <summary>
        /// 单位净值 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("unit_net_value")]
        public double UnitNetValue { get; set; }

        /// <summary>
        /// 	累计净值
        /// </summary>
        [Newtonsoft.Json.JsonProperty("static_unit_net_value")]
        public double StaticUnitNetValue { get; set; }

    }
}
