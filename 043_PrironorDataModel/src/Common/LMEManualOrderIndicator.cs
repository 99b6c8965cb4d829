/*
 * Char-coded order indicator; NormalOrder is '1' (49) and StrategyOrder is '0' (48), so the
 * default value 0 matches neither member.
 */
namespace Prironor.DataModel.Common
{
  public enum LMEManualOrderIndicator
  {
    NormalOrder = '1',
    StrategyOrder = '0'
  }
}
