/*
 * Three product states numbered 0 to 2; unassigned fields default to 0.
 */
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 产品状态
    /// </summary>
    public enum ProductStateType
    {
        未设置 = 0,
        禁用 = 1,
        启用 = 2,
    }
}
