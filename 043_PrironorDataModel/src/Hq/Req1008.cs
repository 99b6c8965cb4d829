using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 行情服务器下行主动提示消息结构
    /// </summary>
    public class Req1008
    {

        /// <summary>
        /// 错误号
        /// </summary>
        public uint error_no;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string error_info;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req1008()
        {
            // This message comes down from the server; the text can be empty even when error_no is
            // set.
            this.error_info = "";
        }
    }
}
