/*
 * Shapes for the 3005 query. The request lists products by type code, product code and a
 * timestamp. The response returns, per product, a name and a group of trade records with price,
 * amount, number, time and status. Constructors turn every string into an empty one and every list
 * into a new empty list, and numeric fields start at zero.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    ///<summary>基础信息补充行情查询3005</summary> 
    public class Req3005
    {
        ///<summary>产品分组</summary> 
        public List<Req3005_1> prod_grp;

        public Req3005()
        {
            prod_grp = new List<Req3005_1>();
        }
    }


    ///<summary>基础信息补充行情查询3005_1</summary> 
    public class Req3005_1
    {
        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>数据时间戳</summary> 
        public uint data_timestamp;

        /// <summary>
        /// data_timestamp stays zero unless set. Only the two string codes get defaults here.
        /// </summary>
        public Req3005_1()
        {
            hq_type_code = "";
            prod_code = "";
        }
    }


    ///<summary>基础信息补充行情查询3005</summary> 
    public class Rsp3005
    {
        ///<summary>产品代码分组</summary> 
        public List<Rsp3005_1> prod_grp;

        public Rsp3005()
        {
            prod_grp = new List<Rsp3005_1>();
        }
    }


    ///<summary>基础信息补充行情查询3005_1</summary> 
    public class Rsp3005_1
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>证券简称</summary> 
        public string prod_name;

        ///<summary>标的证券组</summary> 
        public List<Rsp3005_2> underlying_grp;

        /// <summary>
        /// Three strings are set empty and underlying_grp gets a fresh list, so the response row
        /// can be filled without null checks.
        /// </summary>
        public Rsp3005_1()
        {
            prod_code = "";
            hq_type_code = "";
            prod_name = "";
            underlying_grp = new List<Rsp3005_2>();
        }
    }


    ///<summary>基础信息补充行情查询3005_2</summary> 
    public class Rsp3005_2
    {
        ///<summary>数据时间戳</summary> 
        public uint data_timestamp;

        ///<summary>交易时段</summary> 
        public string trading_phase_code;

        ///<summary>成交方向</summary> 
        public int business_direction;

        ///<summary>成交价格</summary> 
        public long last_px;

        ///<summary>成交数量</summary> 
        public ulong business_amount;

        ///<summary>成交编号</summary> 
        public uint business_no;

        ///<summary>成交时间</summary> 
        public uint business_time;

        ///<summary>记录状态</summary> 
        public int record_status;

        /// <summary>
        /// Only trading_phase_code needs a default. The other record fields are numbers that start
        /// at zero.
        /// </summary>
        public Rsp3005_2()
        {
            trading_phase_code = "";
        }
    }
}
