/*
 * Shapes for the 3006 query. The request lists products by code and type. The response returns,
 * per product, a bid side and an offer side, each a list of levels that holds a list of order
 * amounts. The two sides use separate but identically shaped classes: Rsp3006_2 with Rsp3006_3,
 * and Rsp3006_4 with Rsp3006_5. Constructors set strings to empty and lists to new empty lists.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    ///<summary>委托队列查询3006</summary> 
    public class Req3006
    {
        ///<summary>产品分组</summary> 
        public List<Req3006_1> prod_grp;

        public Req3006()
        {
            prod_grp = new List<Req3006_1>();
        }
    }


    ///<summary>委托队列查询3006_1</summary> 
    public class Req3006_1
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类型</summary> 
        public string hq_type_code;

        public Req3006_1()
        {
            prod_code = "";
            hq_type_code = "";
        }
    }


    ///<summary>委托队列查询3006</summary> 
    public class Rsp3006
    {
        ///<summary>产品代码分组</summary> 
        public List<Rsp3006_1> prod_grp;

        public Rsp3006()
        {
            prod_grp = new List<Rsp3006_1>();
        }
    }


    ///<summary>委托队列查询3006_1</summary> 
    public class Rsp3006_1
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>买盘汇总(5档)</summary> 
        public List<Rsp3006_2> bid_grp;

        ///<summary>卖盘汇总</summary> 
        public List<Rsp3006_4> offer_grp;

        /// <summary>
        /// Both sides start empty, so a product with no queue data still has two non-null lists.
        /// </summary>
        public Rsp3006_1()
        {
            prod_code = "";
            hq_type_code = "";
            bid_grp = new List<Rsp3006_2>();
            offer_grp = new List<Rsp3006_4>();
        }
    }


    ///<summary>委托队列查询3006_2</summary> 
    public class Rsp3006_2
    {
        ///<summary>买卖档位</summary> 
        public int spread_level;

        ///<summary>委托汇总</summary> 
        public List<Rsp3006_3> entrust_grp;

        /// <summary>
        /// spread_level starts at zero, and entrust_grp is created empty to hold the amounts at
        /// this level.
        /// </summary>
        public Rsp3006_2()
        {
            entrust_grp = new List<Rsp3006_3>();
        }
    }


    ///<summary>委托队列查询3006_3</summary> 
    public class Rsp3006_3
    {
        /// <summary>
        /// Unsigned amount for one order in the queue. There is no constructor, so it starts at
        /// zero.
        /// </summary>
        public uint entrust_amount;
    }


    ///<summary>委托队列查询3006_4</summary> 
    public class Rsp3006_4
    {
        ///<summary>买卖档位</summary> 
        public int spread_level;

        ///<summary>委托汇总</summary> 
        public List<Rsp3006_5> entrust_grp;

        public Rsp3006_4()
        {
            entrust_grp = new List<Rsp3006_5>();
        }
    }


    ///<summary>委托队列查询3006_5</summary> 
    public class Rsp3006_5
    {
        public uint entrust_amount;
    }
}
