using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 请求列分页排序推送行情应答结构
    /// </summary>
    public class Req5001
    {
        /// <summary>
        /// 行情分组
        /// </summary>
        public List<Req5001_1> sort_prod_grp;
        /// <summary>
        /// 行情类别分组
        /// </summary>
        public List<Req5001_2> sort_type_grp;
        /// <summary>
        /// 请求静态字段编号
        /// </summary>
        public uint sort_field_id;
        /// <summary>
        /// 排序字段名
        /// </summary>
        public string sort_field_name;
        /// <summary>
        /// 重要提示
        /// </summary>
        public Int64 special_marker;
        /// <summary>
        /// 字段分组
        /// </summary>
        public List<Req5001_3> field_grp;
        /// <summary>
        /// 排序结果可能从非0开始
        /// </summary>
        public uint start_pos;
        /// <summary>
        /// 数据条数
        /// </summary>
        public uint data_count;
        /// <summary>
        /// 排序类型
        /// </summary>
        public byte sort_type;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req5001()
        {
            // Strings and lists start empty rather than null, so a request built with only some
            // fields set still has every member ready to serialize or append to.
            this.sort_field_name = "";
            // Each list gets its own instance, so product, category and field groups of different
            // requests never share storage.
            this.sort_prod_grp =new List<Req5001_1>();
            this.sort_type_grp =new List<Req5001_2>();
            this.field_grp=new List<Req5001_3>();
        }
    }

    /// <summary>
    /// 行情
    /// </summary>
    public class Req5001_1
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code;
        /// <summary>
        /// 分类代码
        /// </summary>
        public string hq_type_code;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req5001_1()
        {
            // Empty strings keep an unset product or category code from reaching the wire as null.
            this.prod_code = "";
            this.hq_type_code = "";
        }
    }

    /// <summary>
    /// 行情类别
    /// </summary>
    public class Req5001_2
    {
        /// <summary>
        /// 分类代码
        /// </summary>
        public string hq_type_code;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req5001_2()
        {
            // An unset category code is sent as an empty string, not null.
            this.hq_type_code = "";
        }
    }

    /// <summary>
    /// 字段Id: 行情表现字段
    /// </summary>
    public class Req5001_3
    {
        /// <summary>
        /// 字段编号
        /// </summary>
        public uint field_id;
        /// <summary>
        /// The field name goes with field_id in the same entry of field_grp.
        /// </summary>
        public string field_name;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req5001_3()
        {
            // The field name starts empty so an entry that only sets field_id still carries a
            // non-null string.
            this.field_name = "";
        }
    }
}
