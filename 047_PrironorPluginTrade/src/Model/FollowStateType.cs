/*
 * Two follow states, 0 and 1; a new field starts at 0.
 */
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 跟踪状态
    /// </summary>
    public enum FollowStateType
    {
        禁用 = 0,
        启用 = 1,
    }
}
