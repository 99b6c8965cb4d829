/*
 * Query scope as a char code: All is '0' (48) and Working is '1' (49).
 */
namespace Prironor.DataModel.Request
{
  public enum QueryType
  {
    All='0',
    Working='1'
  }
}
