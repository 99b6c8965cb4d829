/*
 * System operation kinds with explicit codes 0 to 7; Default is 0, so it is the value of an unset
 * field.
 */
namespace Prironor.DataModel.Common
{
  /// <summary>
  /// 系统操作类型
  /// </summary>
  public enum SysAction
  {
    Default = 0,
    MarketMaker = 1,
    MarketMakerSpeed = 2,
    Real = 3,
    Simulate = 4,
    ExactQuote = 5,
    SpotFix = 6,
    Combination = 7
  }
}
