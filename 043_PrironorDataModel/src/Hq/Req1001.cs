using System;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 请求建立链接请求结构
    /// </summary>
    public class Req1001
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
        /// The app key travels with user_info and sdk_version and starts empty rather than null.
        /// </summary>
        public string app_key;
        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req1001()
        {
            // Both strings start empty, so a login built without them still serializes.
            this.user_info = "";
            this.app_key = "";
        }
    }
}
