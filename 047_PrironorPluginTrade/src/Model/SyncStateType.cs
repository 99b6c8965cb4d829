/*
 * Two sync states, 0 and 1; an unassigned field reads 0.
 */
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 同步状态
    /// </summary>
    public enum SyncStateType
    {
        停止同步 = 0,
        正在同步 = 1,
    }
}
