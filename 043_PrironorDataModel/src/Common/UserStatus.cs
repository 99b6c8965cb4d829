/*
 * User session state codes 0 to 4; StatusInit is 0, so it is the default.
 */
namespace Prironor.DataModel.Common
{
  public enum UserStatus
  {
    StatusInit = 0,
    StatusLogined = 1,
    StatusError = 2,
    StatusOnline = 3,
    Offline = 4
  }
}
