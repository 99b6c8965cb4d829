using System;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 请求暂停推送行情结构
    /// </summary>
    public class Req1007
    {
        /// <summary>
        /// 客户端信息
        /// </summary>
        public string user_info;
        /// <summary>
        /// 客户端频道版本信息
        /// </summary>
        public UInt32 sdk_version;
        /// <summary>
        /// This has the same fields as the login and resume requests; the app key starts empty.
        /// </summary>
        public string app_key;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req1007()
        {
            // Both strings start empty rather than null.
            this.user_info = "";
            this.app_key = "";
        }
    }
}
