namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// Texts logged or returned by the UFX connectors.
    /// </summary>
    internal static class Resource
    {
        internal static class Ufx
        {
            public const string NoServerConfig = "未找到交易服务器配置";
            public const string ResponseIsEmpty = "订阅应答为空";
            public const string PushError = "订阅推送失败:";
            public const string PushSuccessResp = "订阅推送成功:";
        }
    }

    /// <summary>
    /// Error numbers of UFX replies.
    /// </summary>
    internal static class Error
    {
        internal static class Ufx
        {
            public const int NoError = 0;
        }
    }

    /// <summary>
    /// Return codes of the connector requests.
    /// </summary>
    internal enum Status
    {
        SUCCESS = 0,
        E_CONNECT = -1
    }
}
