/*
 * Shapes for the 3004 query, laid out field for field like the 3003 types. A request lists
 * per-product entries with type code, product code, date, start position, search direction and
 * count, and the response returns per-product groups of detail rows. Constructors set strings to
 * empty and lists to new empty lists, and numeric fields start at zero.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    ///<summary>历史成交信息查询3004</summary> 
    public class Req3004
    {
        ///<summary>产品分组</summary> 
        public List<Req3004_1> prod_grp;

        public Req3004()
        {
            prod_grp = new List<Req3004_1>();
        }
    }


    ///<summary>历史成交信息查询3004_1</summary> 
    public class Req3004_1
    {
        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>日期</summary> 
        public uint date;

        ///<summary>起始位置</summary> 
        public uint start_pos;

        ///<summary>查找方向</summary> 
        public byte search_direction;

        ///<summary>请求的数据数量</summary> 
        public uint data_count;

        /// <summary>
        /// Leaves date, start_pos, search_direction and data_count at zero, so the caller must
        /// assign each one where a non-zero value is needed.
        /// </summary>
        public Req3004_1()
        {
            hq_type_code = "";
            prod_code = "";
        }
    }


    ///<summary>历史成交信息查询3004</summary> 
    public class Rsp3004
    {
        ///<summary>产品代码组</summary> 
        public List<Rsp3004_1> prod_grp;

        public Rsp3004()
        {
            prod_grp = new List<Rsp3004_1>();
        }
    }


    ///<summary>历史成交信息查询3004_1</summary> 
    public class Rsp3004_1
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>分笔明细组</summary> 
        public List<Rsp3004_2> transcation_grp;

        /// <summary>
        /// Each product group owns a separate empty transcation_grp, so rows added to one group
        /// never appear in another.
        /// </summary>
        public Rsp3004_1()
        {
            prod_code = "";
            hq_type_code = "";
            transcation_grp = new List<Rsp3004_2>();
        }
    }


    ///<summary>历史成交信息查询3004_2</summary> 
    public class Rsp3004_2
    {
        ///<summary>成交时间</summary> 
        public uint business_time;

        ///<summary>交易价格</summary> 
        public uint hq_px;

        ///<summary>成交数量</summary> 
        public ulong business_amount;

        ///<summary>成交笔数</summary> 
        public uint business_count;

        ///<summary>成交方向</summary> 
        public int business_direction;

        ///<summary>交易种类</summary> 
        public int trans_kind;
    }
}
