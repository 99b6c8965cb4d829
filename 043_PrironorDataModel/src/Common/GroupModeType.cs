/*
 * Two grouping modes, numbered 0 and 1 by declaration order.
 */
namespace Prironor.DataModel.Common
{
  public enum GroupModeType
  {
    倍率,
    权重
  }
}
