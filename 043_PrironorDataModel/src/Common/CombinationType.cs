/*
 * Combination kind stored as a letter code; None is 'N' (78), so default(CombinationType), being
 * 0, matches no member.
 */
namespace Prironor.DataModel.Common
{
  public enum CombinationType
  {
    None = 'N',
    CustomComb = 'C',
    Swap = 'S',
  }
}
