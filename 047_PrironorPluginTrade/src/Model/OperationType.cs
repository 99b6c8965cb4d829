/*
 * Two sync operation values, 0 and 1; default value is 0.
 */
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 操作类型
    /// </summary>
    public enum OperationType
    {
        开始同步 = 0,
        停止同步 = 1,
    }
}
