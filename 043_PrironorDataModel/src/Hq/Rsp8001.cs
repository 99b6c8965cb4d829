/*
 * Response data whose header repeats Req8001's product, type, sort, position and count fields,
 * adds an all-data flag byte, and carries a list of Rsp8001_1 rows. Each row is one flat record of
 * price, volume, order and instrument figures with five nested lists. Every string and list is
 * built empty, so readers never meet null there.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    public class Rsp8001
    {
        public string prod_code;
        public string hq_type_code;
        public uint sort_field_id;
        public string sort_field_name;
        public long special_marker;
        public uint start_pos;
        /// <summary>
        /// Only the response carries this byte, because Req8001 has no matching field to copy it
        /// from.
        /// </summary>
        public byte all_data_flag;
        public uint data_count;
        public byte sort_type;
        /// <summary>
        /// Starts empty, so an unfilled response reads as zero rows rather than null.
        /// </summary>
        public List<Rsp8001_1> sort_prod_grp;

        public Rsp8001()
        {
            this.prod_code = "";
            this.hq_type_code = "";
            this.sort_field_name = "";
            this.sort_prod_grp = new List<Rsp8001_1>();
        }
    }

    public class Rsp8001_1
    {
        public string prod_code;
        public string prod_name;
        public string hq_type_code;
        public string industry_code;
        public string money_type;
        public uint data_timestamp;
        public uint trade_mins;
        public string trade_status;
        /// <summary>
        /// Prices are held as long integers rather than floating point, so any scale is applied
        /// outside this class.
        /// </summary>
        public long preclose_px;
        public long open_px;
        public long last_px;
        public long high_px;
        public long low_px;
        public long close_px;
        public long avg_px;
        public long wavg_px;
        public uint business_count;
        /// <summary>
        /// Amounts and balances are unsigned, so subtracting one from another directly can wrap
        /// instead of going negative.
        /// </summary>
        public ulong business_amount;
        public ulong business_balance;
        public ulong business_balance_scale;
        public long up_px;
        public long down_px;
        public ulong current_amount;
        public ulong business_amount_in;
        public ulong business_amount_out;
        public ulong tot_buy_amount;
        public ulong tot_sell_amount;
        public long wavg_bid_px;
        public long wavg_offer_px;
        /// <summary>
        /// Bid and offer levels use two distinct types with identical fields, so code handling one
        /// side cannot take the other side's list without conversion.
        /// </summary>
        public List<Rsp8001_2> bid_grp;
        public List<Rsp8001_4> offer_grp;
        public int entrust_rate;
        public long entrust_diff;
        public long w52_low_px;
        public long w52_high_px;
        public long px_change;
        public int amplitude;
        public int px_change_rate;
        public long popc_px;
        public int trade_section;
        public ulong svol;
        public long circulation_amount;
        public ulong total_shares;
        public long market_value;
        public long circulation_value;
        public int vol_ratio;
        public int turnover_ratio;
        public long amount;
        public long prev_amount;
        public long amount_delta;
        public long prev_settlement;
        public long settlement;
        public long iopv;
        public long debt_fund_value;
        public int eps;
        public int bps;
        public int dyn_pb_rate;
        public int pe_rate;
        public int fin_quarter;
        public int fin_end_date;
        public int shares_per_hand;
        public int rise_count;
        public int fall_count;
        public int member_count;
        /// <summary>
        /// Rise and fall entries likewise use two separate types that share one set of fields.
        /// </summary>
        public List<Rsp8001_6> rise_first_grp;
        public List<Rsp8001_7> fall_first_grp;
        /// <summary>
        /// The row repeats special_marker from the header, and nothing here keeps the two values in
        /// agreement.
        /// </summary>
        public long special_marker;
        public string underlying;
        public uint exercise_date;
        public long exercise_price;
        public uint contract_unit;
        public string contract_code;
        public string exercise_type;
        public string call_put;
        public uint start_trade_date;
        public uint end_trade_date;
        public uint expire_date;
        public uint security_status_flag;
        public int tick_size;
        public string trading_phase_code;
        public int auction_price;
        public long matched_qty;
        public int min5_chgpct;
        public int issue_date;
        public long ipo_price;
        public List<Rsp8001_8> chi_spelling_grp;
        public long gamma_index;
        public long delta_index;
        public long real_leverage;
        public long option_price;
        public uint neeq_maker_count;
        public long total_offerqty;
        public long total_bidqty;
        public long total_offer_turnover;
        public long total_bid_turnover;

        /// <summary>
        /// Sets all eleven string fields to empty and all five lists to new empty lists, while
        /// numbers, including prices and counts, are left at zero.
        /// </summary>
        public Rsp8001_1()
        {
            this.prod_code = "";
            this.prod_name = "";
            this.hq_type_code = "";
            this.industry_code = "";
            this.money_type = "";
            this.trade_status = "";
            this.underlying = "";
            this.contract_code = "";
            this.exercise_type = "";
            this.call_put = "";
            this.trading_phase_code = "";
            this.bid_grp = new List<Rsp8001_2>();
            this.offer_grp = new List<Rsp8001_4>();
            this.rise_first_grp = new List<Rsp8001_6>();
            this.fall_first_grp = new List<Rsp8001_7>();
            this.chi_spelling_grp = new List<Rsp8001_8>();
        }
    }
}
