namespace Prironor.DataModel.Common
{
  /// <summary>
  /// 运算任务流
  /// </summary>
  public enum CalcDataType
  {
    /// <summary>
    /// Push is 48, Query 49 and Cache 50, so the default value 0 is none of them.
    /// </summary>
    Push='0',//推送任务流
    Query= '1',//查询任务流
    Cache='2'//缓存任务流
  }
}
