/*
 * Connection state stored as 0 or 2, so a cast value of 1 has no member name.
 */
namespace Prironor.DataModel.Common
{
  public enum ApiStatus
  {
    Disconnected = 0,//断开
    Connected = 2//连接成功
  }
}
