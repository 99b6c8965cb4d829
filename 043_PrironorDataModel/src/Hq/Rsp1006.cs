using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 实时数据推送回复结构
    /// </summary>
    public class Rsp1006
    {
        /// <summary>
        /// 子包
        /// </summary>
        public List<Rsp1006_1> batch_grp;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp1006()
        {
            // Sub-packets stay in the order they arrived; an empty batch gives an empty list.
            this.batch_grp=new List<Rsp1006_1>();
        }
    }

    /// <summary>
    /// 子包
    /// </summary>
    public class Rsp1006_1
    {
        /// <summary>
        /// 子业务包
        /// </summary>
        public string sub_packet;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp1006_1()
        {
            // An absent sub-packet reads as an empty string.
            this.sub_packet = "";
        }
    }
}
