/*
 * Any request type implementing this carries a readable and writable integer RequestID.
 */
namespace Prironor.DataModel.BusinessFrame
{
  /// <summary>
  /// 强制所有请求对象增加RequestID属性
  /// </summary>
  public interface IRequest
  {
    int RequestID { get; set; }
  }
}
