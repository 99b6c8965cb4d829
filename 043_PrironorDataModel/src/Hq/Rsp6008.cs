/*
 * Request and response for the 6008 query. The request names a product, a date and a start and end
 * minute, and the response returns the product name with a list of snapshots. Each snapshot
 * carries open, high, last, low and previous close prices, amount and balance, plus bid and offer
 * lists of price levels; the two level classes have the same fields. Constructors create every
 * list empty and set the response strings to empty, and numbers start at zero.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    ///<summary>最新形态信息查询6008</summary> 
    public class Req6008
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>日期</summary> 
        public uint date;

        ///<summary>起始分钟</summary> 
        public uint start_min;

        ///<summary>终止分钟</summary> 
        public uint end_min;

        /// <summary>
        /// date, start_min and end_min are left at zero here.
        /// </summary>
        public Req6008()
        {
            prod_code = "";
            hq_type_code = "";
        }
    }


    ///<summary>最新形态信息查询6008</summary> 
    public class Rsp6008
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>证券简称</summary> 
        public string prod_name;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>走势图数据组</summary> 
        public List<Rsp6008_1> trend_grp;

        /// <summary>
        /// prod_name is set to empty as well, because this response carries the name alongside the
        /// codes.
        /// </summary>
        public Rsp6008()
        {
            prod_code = "";
            prod_name = "";
            hq_type_code = "";
            trend_grp = new List<Rsp6008_1>();
        }
    }


    ///<summary>最新形态信息查询6008_1</summary> 
    public class Rsp6008_1
    {
        ///<summary>时间戳</summary> 
        public uint data_timestamp;

        ///<summary>开盘价</summary> 
        public long open_px;

        ///<summary>最高价</summary> 
        public long high_px;

        ///<summary>最新价</summary> 
        public long last_px;

        ///<summary>最低价</summary> 
        public long low_px;

        ///<summary>昨收价</summary> 
        public long preclose_px;

        ///<summary>成交金额</summary> 
        public long amount;

        ///<summary>成交量</summary> 
        public ulong business_amount;

        ///<summary>持仓量</summary> 
        public ulong business_balance;

        ///<summary>买盘汇总(10档)</summary> 
        public List<Rsp6008_2> bid_grp;

        ///<summary>卖盘汇总(10档)</summary> 
        public List<Rsp6008_3> offer_grp;

        /// <summary>
        /// The snapshot has no string fields, so only the two level lists need creating. Prices
        /// start at zero.
        /// </summary>
        public Rsp6008_1()
        {
            bid_grp = new List<Rsp6008_2>();
            offer_grp = new List<Rsp6008_3>();
        }
    }


    ///<summary>最新形态信息查询6008_2</summary> 
    public class Rsp6008_2
    {
        ///<summary>委托价格</summary> 
        public long entrust_px;

        ///<summary>价位总量</summary> 
        public ulong total_entrust_amount;
    }


    ///<summary>最新形态信息查询6008_3</summary> 
    public class Rsp6008_3
    {
        ///<summary>委托价格</summary> 
        public long entrust_px;

        ///<summary>价位总量</summary> 
        public ulong total_entrust_amount;
    }
}
