namespace Prironor.DataModel.Common
{
  /// <summary>
  /// 系统操作类型
  /// </summary>
  public enum SysAction
  {
    /// <summary>
    /// Default is 0 and equals default(SysAction).
    /// </summary>
    Default = 0,
    MarketMaker = 1,
    MarketMakerSpeed = 2
  }
}
