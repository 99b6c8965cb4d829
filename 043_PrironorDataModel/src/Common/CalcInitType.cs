namespace Prironor.DataModel.Common
{
  /// <summary>
  /// 运算初始化类型
  /// </summary>
  public enum CalcInitType
  {
    /// <summary>
    /// Complete is '0' (48), so an uninitialised field holding 0 is neither member.
    /// </summary>
    Complete = '0',//完全初始化
    Market = '1'//行情初始化
  }
}
