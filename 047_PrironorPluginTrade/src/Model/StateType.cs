/*
 * Three-value state with the same 0 to 2 numbering as ProductStateType.
 */
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 产品状态
    /// </summary>
    public enum StateType
    {
        未设置 = 0,
        禁用 = 1,
        启用 = 2,
    }
}
