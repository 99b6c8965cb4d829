/*
 * Request and response for the 6005 query. The request names a product and date with a start
 * position, search direction and count. The response echoes date, position and direction, adds an
 * all-data flag and returns rows. Rsp6005_1 has the same fields and types as Rsp6004_1, but this
 * request pages by position and direction instead of by a minute range. Constructors set strings
 * to empty and the row list to a new empty list.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    ///<summary>当日分笔查询6005</summary> 
    public class Req6005
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>请求数据的日期</summary> 
        public uint date;

        ///<summary>起始位置</summary> 
        public uint start_pos;

        ///<summary>查找方向</summary> 
        public byte search_direction;

        ///<summary>请求的数据数量</summary> 
        public uint data_count;

        /// <summary>
        /// start_pos, search_direction and data_count start at zero, so set them before use to page
        /// through rows.
        /// </summary>
        public Req6005()
        {
            prod_code = "";
            hq_type_code = "";
        }
    }


    ///<summary>当日分笔查询6005</summary> 
    public class Rsp6005
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>数据日期</summary> 
        public uint date;

        ///<summary>起始位置</summary> 
        public uint start_pos;

        ///<summary>查找方向</summary> 
        public byte search_direction;

        ///<summary>全部数据状态</summary> 
        public byte all_data_flag;

        ///<summary>分笔组</summary> 
        public List<Rsp6005_1> tick_grp;

        public Rsp6005()
        {
            prod_code = "";
            hq_type_code = "";
            // Each response gets its own empty tick_grp, which keeps row lists separate between
            // instances.
            tick_grp = new List<Rsp6005_1>();
        }
    }


    ///<summary>当日分笔查询6005_1</summary> 
    public class Rsp6005_1
    {
        ///<summary>成交编号</summary> 
        public uint business_no;

        ///<summary>成交时间</summary> 
        public uint business_time;

        ///<summary>成交价格</summary> 
        public uint hq_px;

        ///<summary>成交量</summary> 
        public ulong business_amount;

        ///<summary>持仓量</summary> 
        public ulong business_balance;

        ///<summary>成交笔数</summary> 
        public uint business_count;

        ///<summary>成交方向</summary> 
        public int business_direction;

        ///<summary>成交金额</summary> 
        public long amount;
    }
}
