using System.Runtime.CompilerServices;

namespace Alnonex.H5.SDK
{
    /// <summary>
    /// 以应用凭证（appKey/appSecret）创建的适配器：其会话以这些凭证创建
    /// </summary>
    public static partial class H5SDK
    {
        private static readonly ConditionalWeakTable<IH5SdkAdapter, string[]> appInfos = new ConditionalWeakTable<IH5SdkAdapter, string[]>();

        /// <summary> 创建适配器并记住应用凭证 </summary>
        /// <param name="appKey">应用appkey</param>
        /// <param name="appSecret">应用appSecret</param>
        /// <param name="sdkVersion">SDK版本</param>
        /// <param name="appVersion">应用版本</param>
        /// <param name="autoReleaseMsg">是否自动释放收到的消息</param>
        public static IH5SdkAdapter CreateH5SdkAdapter(string appKey, string appSecret, string sdkVersion, string appVersion, bool autoReleaseMsg)
        {
            IH5SdkAdapter adapter = CreateH5SdkAdapter(null, null, autoReleaseMsg);
            appInfos.Add(adapter, new[] { appKey, appSecret });
            return adapter;
        }

        /// <summary> 以适配器创建时的应用凭证创建会话（不自定义超时与重连等待） </summary>
        public static ISession CreateSession(this IH5SdkAdapter adapter, ISessionOptions sessionOptions)
        {
            string[] appInfo;
            appInfos.TryGetValue(adapter, out appInfo);
            return adapter.CreateSession(sessionOptions, -1, -1, appInfo?[0], appInfo?[1]);
        }
    }
}
