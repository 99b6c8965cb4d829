using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 请求分段推送结束结构
    /// </summary>
    public class Req1002
    {
        /// <summary>
        /// 结束原因
        /// </summary>
        public string quit_reason;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req1002()
        {
            // When no reason is given, an empty string is sent.
            this.quit_reason = "";
        }
    }
}
