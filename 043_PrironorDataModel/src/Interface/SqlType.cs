/*
 * Database operation codes 0 to 5: add, delete, modify, find, clear and settle.
 */
namespace Prironor.DataModel.Interface
{
  /// <summary>
  /// =========================================================
  /// 数据库查询类型
  /// </summary>
  public enum SqlType
  {
    增加 = 0,
    删除 = 1,
    修改 = 2,
    查找 = 3,
    清空 = 4,
    清算 = 5
  }
}
