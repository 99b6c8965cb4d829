/*
 * Carries one strategy's settings as settable properties with no behaviour: order defaults, a
 * delete flag, an expiry, a margin, and pricing inputs such as dividend, rate and a volatility
 * choice.
 */
using System;
using System.Data.SQLite;
using Dapper;

namespace GALRONOR.DBAccess
{
    public class Strategy
    {
        public int strategy_id { get; set; }
        public string client_id { get; set; }
        public string stock_client_id { get; set; }
        public string strategy_name { get; set; }
        public string strategy_remark { get; set; }
        public int entrust_price_type { get; set; }
        public int entrust_oc { get; set; }
        public int order_quantity { get; set; }
        /// <summary>
        /// is_deleted is a plain int, and nothing here limits it to 0 or 1.
        /// </summary>
        public int is_deleted { get; set; }
        public DateTime strategic_expire_date { get; set; }
        public double strategic_margin { get; set; }
        public int sort { get; set; }
        public int strategic_type { get; set; }
        /// <summary>
        /// The times are strings while the expiry is a DateTime, so callers format and parse them
        /// themselves.
        /// </summary>
        public string create_time { get; set; }
        public string update_time { get; set; }
        public double d_dividend { get; set; }
        public double d_riskFreeRate { get; set; }
        public int d_expirationTime { get; set; }
        public int volatility_type { get; set; }
        public double self_volatility { get; set; }
    }

}
