/*
 * Quote subscription priority; Normal is 0, so it is the default.
 */
namespace Prironor.DataModel.Hq
{
  public enum SubscribePriority
  {
    Normal,
    High
  }
}
