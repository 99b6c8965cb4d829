using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 使用应用ID的当前在线状态通知请求结构
    /// </summary>
    public class Rsp1004
    {
        /// <summary>
        /// 服务器名
        /// </summary>
        public string srv_name;
        /// <summary>
        /// 当前时间(秒从1970年1月1日来的秒数)
        /// </summary>
        public UInt64 srv_time;
        /// <summary>
        /// 当前在线人数
        /// </summary>
        public uint curr_online_count;
        /// <summary>
        /// 最大在线人数
        /// </summary>
        public uint max_online_count;
        /// <summary>
        /// 财经物理市场推送状态分组
        /// </summary>
        public List<Rsp1004_1> finance_grp;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp1004()
        {
            // srv_time counts seconds since 1970-01-01 UTC; for example, 86400 is 1970-01-02.
            this.srv_name = "";
            // There is one status entry per market; the list stays empty if the notice has none.
            this.finance_grp=new List<Rsp1004_1>();
        }
    }

    /// <summary>
    /// 财经物理市场推送状态分组
    /// </summary>
    public class Rsp1004_1
    {
        /// <summary>
        /// 物理市场
        /// </summary>
        public string finance_mic;
        /// <summary>
        /// 市场名称
        /// </summary>
        public string finance_name;
        /// <summary>
        /// 初始日期
        /// </summary>
        public uint init_date;
        /// <summary>
        /// 业务时间
        /// </summary>
        public uint business_time;
        /// <summary>
        /// 推送日期= 业务日期
        /// </summary>
        public uint time;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp1004_1()
        {
            // An absent market code or name reads as an empty string.
            this.finance_mic = "";
            this.finance_name = "";
        }
    }
}
