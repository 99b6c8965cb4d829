/*
 * Distinguishes a login (0) from an authentication (1).
 */
namespace Prironor.DataModel.Common
{
  public enum LoginFlag
  {
    LoginFlag_Login = 0,
    LoginFlag_Authenticate = 1
  }
}
