/*
 * Risk trigger level, from Normal (0) through Info and Warning to Error (3).
 */
namespace Prironor.DataModel.TradeCmd
{
  /// <summary>
  /// 风险触发状态
  /// </summary>
  public enum RiskStatus
  {
    Normal = 0,
    Info,
    Warning,
    Error
  }
}
