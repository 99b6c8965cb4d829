using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 请求暂停推送行情应答结构
    /// </summary>
    public class Rsp1007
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
        /// 客户端信息
        /// </summary>
        public string user_info;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rsp1007()
        {
            // On success error_info can stay empty; check error_no.
            this.error_info = "";
            this.user_info = "";
        }
    }
}
