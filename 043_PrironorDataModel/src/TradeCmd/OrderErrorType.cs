/*
 * Order error kind as a char code; Normal is '0' (48), not the integer zero.
 */
namespace Prironor.DataModel.TradeCmd
{
  public enum OrderErrorType
  {
    Normal = '0',
    SystemError = '1',//系统错误
    SendFailed = '2'//发送失败
  }
}
