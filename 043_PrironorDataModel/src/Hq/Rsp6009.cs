/*
 * Request and response for the 6009 query. The request bounds a product's data by a start and end
 * value held as ulong, plus a start position and count. The response echoes that range and
 * position, adds an all-data flag and returns a list of Rsp6009_1 entries. Constructors set
 * strings to empty and the list to a new empty list.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    ///<summary>历史最新形态信息查询6009</summary> 
    public class Req6009
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>起始时间</summary> 
        public ulong start_date_time;

        ///<summary>结束时间</summary> 
        public ulong end_date_time;

        ///<summary>起始位置</summary> 
        public uint start_pos;

        ///<summary>请求的数据数量</summary> 
        public uint data_count;

        /// <summary>
        /// start_date_time and end_date_time are ulong, unlike the uint date fields elsewhere in
        /// this namespace. Both start at zero.
        /// </summary>
        public Req6009()
        {
            prod_code = "";
            hq_type_code = "";
        }
    }


    ///<summary>历史最新形态信息查询6009</summary> 
    public class Rsp6009
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>起始时间</summary> 
        public ulong start_date_time;

        ///<summary>结束时间</summary> 
        public ulong end_date_time;

        ///<summary>起始位置</summary> 
        public uint start_pos;

        ///<summary>全部数据状态</summary> 
        public byte all_data_flag;

        ///<summary>形态组</summary> 
        public List<Rsp6009_1> tick_grp;

        public Rsp6009()
        {
            prod_code = "";
            hq_type_code = "";
            tick_grp = new List<Rsp6009_1>();
        }
    }
}
