using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 请求批量数据推送结构
    /// </summary>
    public class Req1006
    {
        /// <summary>
        /// 子包分组
        /// </summary>
        public List<Req1006_1> batch_grp;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req1006()
        {
            // Sub-packets are kept in list order; the batch starts empty.
            this.batch_grp=new List<Req1006_1>();
        }
    }

    /// <summary>
    /// 子包
    /// </summary>
    public class Req1006_1
    {
        /// <summary>
        /// 子业务包
        /// </summary>
        public string sub_packet;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req1006_1()
        {
            // Each sub-packet holds one business packet as a string, empty by default.
            this.sub_packet = "";
        }
    }
}
