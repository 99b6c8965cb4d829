/*
 * Request and response shapes for the 3002 query. A request names one product code, a cap on
 * results and a list of type codes, and the response returns a list of product rows. Every
 * constructor sets strings to empty and creates empty lists, so a fresh request has no null
 * members.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    ///<summary>股票参考详细信息查询3002</summary> 
    public class Req3002
    {
        ///<summary>查询产品代码</summary> 
        public string prod_code;

        ///<summary>最大查询数量</summary> 
        public uint maxvalue;

        ///<summary>查询类别组</summary> 
        public List<Req3002_1> type_grp;

        /// <summary>
        /// maxvalue is left at zero here. type_grp starts empty, so a caller adds one Req3002_1 per
        /// type code to query.
        /// </summary>
        public Req3002()
        {
            prod_code = "";
            type_grp = new List<Req3002_1>();
        }
    }


    ///<summary>股票参考详细信息查询3002_1</summary> 
    public class Req3002_1
    {
        ///<summary>查询的行情类别</summary> 
        public string hq_type_code;

        public Req3002_1()
        {
            hq_type_code = "";
        }
    }


    ///<summary>股票参考详细信息查询3002</summary> 
    public class Rsp3002
    {
        ///<summary>信息类别组</summary> 
        public List<Rsp3002_1> prod_grp;

        public Rsp3002()
        {
            prod_grp = new List<Rsp3002_1>();
        }
    }


    ///<summary>股票参考详细信息查询3002_1</summary> 
    public class Rsp3002_1
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>证券简称</summary> 
        public string prod_name;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>特定标志位</summary> 
        public long special_marker;

        public Rsp3002_1()
        {
            prod_code = "";
            prod_name = "";
            hq_type_code = "";
        }
    }
}
