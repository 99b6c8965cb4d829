/*
 * Two parallel shapes describe one order leg of a strategy, with record_id for the leg and
 * strategy_id for its strategy. Both share the same nineteen properties, and StrategyRecord adds
 * real_hold_amount and is_priority. Neither inherits from the other, so moving data between them
 * means copying each property by hand and filling the two extra fields separately.
 */
using System.Data.SQLite;
using Dapper;

namespace GALRONOR.DBAccess
{
    public class StrategyRecordHedge
    {
        public int record_id { get; set; }
        public int strategy_id { get; set; }
        public string strategy_name { get; set; }
        public int entrust_price_type { get; set; }
        public int entrust_bs { get; set; }
        public string category_code { get; set; }
        public string category_name { get; set; }
        public string option_code { get; set; }
        public string option_name { get; set; }
        public string option_month { get; set; }
        public int order_quantity { get; set; }
        public int theory_hold_amount { get; set; }
        public int choose_hold_amount { get; set; }
        public double opt_cost_price { get; set; }
        public string entrust_token { get; set; }
        public int entrust_no { get; set; }
        public int is_deleted { get; set; }
        public int sort { get; set; }
        /// <summary>
        /// OptBusinessPrice is a string while opt_cost_price is a double, so the two need
        /// converting before they can be compared.
        /// </summary>
        public string OptBusinessPrice { get; set; }
    }

    public class StrategyRecord
    {
        public int record_id { get; set; }
        public int strategy_id { get; set; }
        public string strategy_name { get; set; }
        public int entrust_price_type { get; set; }
        public int entrust_bs { get; set; }
        public string category_code { get; set; }
        public string category_name { get; set; }
        public string option_code { get; set; }
        public string option_name { get; set; }
        public string option_month { get; set; }
        public int order_quantity { get; set; }
        public int theory_hold_amount { get; set; }
        public int choose_hold_amount { get; set; }
        /// <summary>
        /// Only this class holds a real amount beside the theory and chosen ones; a copy made from
        /// StrategyRecordHedge leaves it at 0.
        /// </summary>
        public int real_hold_amount { get; set; }
        /// <summary>
        /// is_priority is an int flag with no range kept here.
        /// </summary>
        public int is_priority { get; set; }
        public double opt_cost_price { get; set; }
        public string entrust_token { get; set; }
        public int entrust_no { get; set; }
        public int is_deleted { get; set; }
        public int sort { get; set; }
        public string OptBusinessPrice { get; set; }
    }
}
