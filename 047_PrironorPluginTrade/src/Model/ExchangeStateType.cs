/*
 * Three exchange states numbered 0 to 2; default value is 0.
 */
namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 交易所状态
    /// </summary>
    public enum ExchangeStateType
    {
        未设置 = 0,
        禁用 = 1,
        启用 = 2,
    }
}
