/*
 * Three contract states numbered 0 to 2; an unassigned field defaults to 0.
 */
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 合约状态
    /// </summary>
    public enum ContractStateType
    {
        未设置 = 0,
        禁用 = 1,
        启用 = 2,
    }

}
