namespace Prironor.Api.HQAPI.Impl
{
    /// <summary>
    /// 行情连接事件的日志文字
    /// </summary>
    public static class HQEventType
    {
        public const string Connect = "行情已连接";
        public const string DisConnect = "行情已断开";
    }
}
