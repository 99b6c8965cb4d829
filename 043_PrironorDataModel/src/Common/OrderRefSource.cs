/*
 * Says which source supplied an order reference, coded 0, 1 or 2.
 */
namespace Prironor.DataModel.Common
{
  public enum OrderRefSource
  {
    MTOrderRef = 0,
    CmdOrderRef = 1,
    AdptOrderRef = 2
  }
}
