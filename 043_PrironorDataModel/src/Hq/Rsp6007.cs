/*
 * Request and response for the 6007 query. The request carries only a product code and a type
 * code. The response echoes them with a list of points, each holding a date, minute, price,
 * weighted average, amount and balance. Constructors set both strings to empty and the list to a
 * new empty list.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    ///<summary>多日走势查询(中国结算)6007</summary> 
    public class Req6007
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        /// <summary>
        /// This request has only the two codes, so there is no date or count to set.
        /// </summary>
        public Req6007()
        {
            prod_code = "";
            hq_type_code = "";
        }
    }


    ///<summary>多日走势查询(中国结算)6007</summary> 
    public class Rsp6007
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>走势图数据组</summary> 
        public List<Rsp6007_1> trend_grp;

        public Rsp6007()
        {
            prod_code = "";
            hq_type_code = "";
            trend_grp = new List<Rsp6007_1>();
        }
    }


    ///<summary>多日走势查询(中国结算)6007_1</summary> 
    public class Rsp6007_1
    {
        ///<summary>走势数据日期</summary> 
        public uint date;

        ///<summary>分时间</summary> 
        public uint min_time;

        ///<summary>最新价</summary> 
        public uint hq_px;

        ///<summary>加权均价</summary> 
        public long wavg_px;

        ///<summary>成交量</summary> 
        public ulong business_amount;

        ///<summary>持仓量</summary> 
        public ulong business_balance;
    }
}
