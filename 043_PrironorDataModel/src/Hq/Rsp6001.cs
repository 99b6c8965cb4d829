/*
 * Request and response for the 6001 query. The request names one product with date, date offset,
 * CRC and start time, and the response echoes product, date, CRC and start time along with a list
 * of per-minute points. Constructors set strings to empty and the point list to a new empty list,
 * and numbers start at zero.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    ///<summary>分时走势查询6001</summary> 
    public class Req6001
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>日期</summary> 
        public uint date;

        ///<summary>日期偏移值</summary> 
        public int date_offset;

        ///<summary>CRC</summary> 
        public uint crc;

        ///<summary>请求开始时间</summary> 
        public uint min_time;

        /// <summary>
        /// date, date_offset, crc and min_time stay zero unless set. date_offset is the only signed
        /// one, so it can hold a negative offset.
        /// </summary>
        public Req6001()
        {
            prod_code = "";
            hq_type_code = "";
        }
    }


    ///<summary>分时走势查询6001</summary> 
    public class Rsp6001
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>日期</summary> 
        public uint date;

        ///<summary>CRC</summary> 
        public uint crc;

        ///<summary>请求开始时间</summary> 
        public uint min_time;

        ///<summary>走势图数据组</summary> 
        public List<Rsp6001_1> trend_grp;

        public Rsp6001()
        {
            prod_code = "";
            hq_type_code = "";
            // An empty trend_grp lets a response with no points still be iterated.
            trend_grp = new List<Rsp6001_1>();
        }
    }


    ///<summary>分时走势查询6001_1</summary> 
    public class Rsp6001_1
    {
        ///<summary>交易日期</summary> 
        public uint market_date;

        ///<summary>分时间</summary> 
        public uint min_time;

        ///<summary>现价</summary> 
        public uint hq_px;

        ///<summary>均价</summary> 
        public long avg_px;

        ///<summary>加权均价</summary> 
        public long wavg_px;

        ///<summary>成交量</summary> 
        public ulong business_amount;

        ///<summary>持仓量</summary> 
        public ulong business_balance;
    }
}
