/*
 * Direction flag; None is 0, so it is the default value of any unset field.
 */
namespace Prironor.DataModel.Combine
{
  public enum UpDownFlag
  {
    None,
    Up,
    Down
  }
}
