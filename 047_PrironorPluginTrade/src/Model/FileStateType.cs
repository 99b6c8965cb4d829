/*
 * Two file monitoring states, 0 and 1; unassigned fields read 0.
 */
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 文件监控状态
    /// </summary>
    public enum FileStateType
    {
        停止监控 = 0,
        正在监控 = 1,
    }
}
