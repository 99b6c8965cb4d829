/*
 * Data holders for parts of a 3001 response: order-amount entries, a price level that groups them,
 * a ranking row that can hold nested rows of its own type, a flat ranking row and a spelling
 * entry. Constructors set every string to empty and every list to a new empty list, so a fresh
 * object has no null reference fields. Numeric fields start at zero.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    public class Rsp3001_3
    {
        /// <summary>
        /// Unsigned, so a negative amount cannot be stored. Rsp3001_5 has the same single field.
        /// </summary>
        public uint entrust_amount;
    }


    public class Rsp3001_4
    {
        ///<summary>买卖价位</summary> 
        public long entrust_px;

        ///<summary>价位总量</summary> 
        public ulong total_entrust_amount;

        ///<summary>本档内委托笔数</summary> 
        public uint entrust_count;

        ///<summary>委托汇总</summary> 
        public List<Rsp3001_5> entrust_grp;

        /// <summary>
        /// Each price level gets its own empty group, so entries can be added without a null check.
        /// </summary>
        public Rsp3001_4()
        {
            entrust_grp = new List<Rsp3001_5>();
        }
    }


    public class Rsp3001_5
    {
        public uint entrust_amount;
    }


    public class Rsp3001_6
    {
        ///<summary>涨幅榜</summary> 
        public List<Rsp3001_6> rise_first_grp;

        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>证券简称</summary> 
        public string prod_name;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>最新价</summary> 
        public long last_px;

        ///<summary>今涨跌幅度</summary> 
        public int px_change_rate;

        /// <summary>
        /// The list of the same type lets rows nest. Building one only creates an empty list, so
        /// construction does not recurse.
        /// </summary>
        public Rsp3001_6()
        {
            prod_code = "";
            prod_name = "";
            hq_type_code = "";
            rise_first_grp = new List<Rsp3001_6>();
        }
    }


    public class Rsp3001_7
    {
        ///<summary>产品代码</summary> 
        public string prod_code;

        ///<summary>证券简称</summary> 
        public string prod_name;

        ///<summary>行情类别</summary> 
        public string hq_type_code;

        ///<summary>最新价</summary> 
        public long last_px;

        ///<summary>今日涨跌幅</summary> 
        public int px_change_rate;

        public Rsp3001_7()
        {
            prod_code = "";
            prod_name = "";
            hq_type_code = "";
        }
    }


    public class Rsp3001_8
    {
        ///<summary>中文拼音首字母</summary> 
        public string chi_spelling;

        public Rsp3001_8()
        {
            chi_spelling = "";
        }
    }
}
