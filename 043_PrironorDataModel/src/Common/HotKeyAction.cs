/*
 * Says whether a hot key is being registered (0) or unregistered (1).
 */
namespace Prironor.DataModel.Common
{
  public enum HotKeyAction
  {
    Register,
    Unregister
  }
}
