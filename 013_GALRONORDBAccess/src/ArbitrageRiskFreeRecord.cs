/*
 * Holds one arbitrage record as a mutable set of public properties with no logic: a stock leg plus
 * call and put legs at a high and a low strike, each leg with a code, a name and an int direction.
 * Nothing here validates or links the fields.
 */
using System;
using System.Data.SQLite;
using Dapper;

namespace GALRONOR.DBAccess
{
    public class ArbitrageRiskFreeRecord
    {
        public int record_id { get; set; }
        public string client_id { get; set; }
        public string record_name { get; set; }
        /// <summary>
        /// Strike prices are strings, so callers must parse them before comparing or doing
        /// arithmetic.
        /// </summary>
        public string high_strike_price { get; set; }
        public string low_strike_price { get; set; }
        public string option_month { get; set; }
        public string option_month_simple { get; set; }
        public string stock_code { get; set; }
        public string stock_name { get; set; }
        public int stock_direction { get; set; }
        public string high_call_option_code { get; set; }
        public string high_call_option_name { get; set; }
        public int high_call_option_direction { get; set; }
        public string high_put_option_code { get; set; }
        public string high_put_option_name { get; set; }
        public int high_put_option_direction { get; set; }
        public string low_call_option_code { get; set; }
        public string low_call_option_name { get; set; }
        public int low_call_option_direction { get; set; }
        public string low_put_option_code { get; set; }
        public string low_put_option_name { get; set; }
        public int low_put_option_direction { get; set; }
        public int p_n_direction { get; set; }
        public int arbitrage_type { get; set; }
        public string unique_id { get; set; }
        /// <summary>
        /// Unlike the other fields this is a DateTime, so it defaults to DateTime.MinValue if
        /// unset; strings default to null and ints to 0.
        /// </summary>
        public DateTime expire_date { get; set; }
    }
}
