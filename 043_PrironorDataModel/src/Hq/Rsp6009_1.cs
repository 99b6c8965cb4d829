using System;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 历史分时成交单条（请求字段）
    /// </summary>
    public class Rsp6009_1
    {
        /// <summary>
        /// 任务报价日期
        /// </summary>
        public uint date;
        /// <summary>
        /// 任务报价时间
        /// </summary>
        public uint business_time;
        /// <summary>
        /// 任务报价价格
        /// </summary>
        public uint hq_px;
        /// <summary>
        /// 累计成交数量
        /// </summary>
        public ulong business_amount;
        /// <summary>
        /// 累计成交金额
        /// </summary>
        public ulong business_balance;
        /// <summary>
        /// 成交笔数
        /// </summary>
        public uint business_count;
        /// <summary>
        /// 成交方向
        /// </summary>
        public int business_direction;
        /// <summary>
        /// 当前成交量
        /// </summary>
        public Int64 amount;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp6009_1() {

        }
    }
}
