/*
 * Request and response for the 6006 query. The request is a product, candle period and mode with a
 * start and end date. The response echoes period and mode with an all-data flag and a list of
 * candle rows. Rsp6006_1 differs from the 6002 and 6003 rows: it adds wavg_px and has no
 * turnover_ratio. Constructors set strings to empty and the candle list to a new empty list.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    ///<summary>历史K线查询(中国结算)6006</summary> 
    public class Req6006
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>K线周期</summary> 
        public uint candle_period;

        ///<summary>K线模式</summary> 
        public byte candle_mode;

        ///<summary>起始日期</summary> 
        public uint start_date;

        ///<summary>结束日期</summary> 
        public uint end_date;

        /// <summary>
        /// The four numeric request fields remain zero after construction.
        /// </summary>
        public Req6006()
        {
            prod_code = "";
            hq_type_code = "";
        }
    }


    ///<summary>历史K线查询(中国结算)6006</summary> 
    public class Rsp6006
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>K线周期</summary> 
        public uint candle_period;

        ///<summary>K线模式</summary> 
        public byte candle_mode;

        ///<summary>全部数据状态</summary> 
        public byte all_data_flag;

        ///<summary>K线组</summary> 
        public List<Rsp6006_1> candle_grp;

        public Rsp6006()
        {
            prod_code = "";
            hq_type_code = "";
            // candle_grp is created empty, so consumers can loop over it without a null check.
            candle_grp = new List<Rsp6006_1>();
        }
    }


    ///<summary>历史K线查询(中国结算)6006_1</summary> 
    public class Rsp6006_1
    {
        ///<summary>K线开始日期</summary> 
        public uint date;

        ///<summary>K线开始时间</summary> 
        public uint min_time;

        ///<summary>最新价</summary> 
        public long wavg_px;

        ///<summary>开盘价</summary> 
        public long open_px;

        ///<summary>最高价</summary> 
        public long high_px;

        ///<summary>最低价</summary> 
        public long low_px;

        ///<summary>收市价</summary> 
        public long close_px;

        ///<summary>结算价</summary> 
        public long settlement;

        ///<summary>成交金额</summary> 
        public long amount;

        ///<summary>成交量</summary> 
        public ulong business_amount;

        ///<summary>持仓量</summary> 
        public ulong business_balance;
    }
}
