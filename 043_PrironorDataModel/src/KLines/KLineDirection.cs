/*
 * K-line direction: Forward is 1 and Backward 2, so the value 0 has no member.
 */
namespace Prironor.DataModel.KLines
{
  public enum KLineDirection
  {
    Forward = 1,
    Backward
  }
}
