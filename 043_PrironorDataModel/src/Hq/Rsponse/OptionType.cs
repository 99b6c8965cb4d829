/*
 * Option kind: None is 0 and therefore the default, Call is 1 and Put is 2.
 */
namespace Prironor.DataModel.Hq.Rsponse
{
  public enum OptionType
  {
    None,
    Call,
    Put
  }
}
