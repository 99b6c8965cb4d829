namespace Prironor.DataModel.Hq.Request
{
  /// <summary>
  /// 请求K线类型
  /// </summary>
  public enum KlinesMode
  {
    /// <summary>
    /// Implicit 0 to 2, unlike KLinesType, which starts at 1.
    /// </summary>
    原始K线,
    前复权K线,
    后复权K线
  }
}
