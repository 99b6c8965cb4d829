/*
 * Registration target as a char code: '0' (48) or '1' (49).
 */
namespace Prironor.DataModel.Common
{
  public enum RegisterType
  {
    RegisterFront = '0',
    RegisterFens = '1'
  }
}
