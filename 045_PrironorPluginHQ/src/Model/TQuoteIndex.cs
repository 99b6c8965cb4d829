namespace Prironor.Plugin.HQ.Model
{
    // 客户端行情索引定义
    // 取值范围不能超过 255，否则导致通讯异常
    public enum TQuoteIndex
    {
        /// <summary>
        /// Codes are fixed wire values; renumbering breaks exchange with the server.
        /// </summary>
        INDEX_QUOTE = 1,               // 行情数据列表
        INDEX_INDEX = 2,               // 指数数据(已废弃)
        INDEX_RISK = 3,                // 净风险数据(已废弃)
        INDEX_INFO = 4,                // 行情企业信息(已废弃)
    }
}
