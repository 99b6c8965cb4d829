/*
 * Char-coded swap marker: normal is '0' (48) and swap is '1' (49).
 */
namespace Prironor.DataModel.Common
{
  public enum SwapOrderFlag
  {
    SOF_Normal = '0',
    SOF_Swap = '1',
  }
}
