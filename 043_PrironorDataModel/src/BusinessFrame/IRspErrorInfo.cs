/*
 * Response types implementing this expose a writable integer error number plus error text.
 */
namespace Prironor.DataModel.BusinessFrame
{
  /// <summary>
  /// 强制所有响应对象增加RspErrorInfo属性
  /// </summary>
  public interface IRspErrorInfo
  {
    int ErrorNo { get; set; }

    string ErrorInfo { get; set; }
  }
}
