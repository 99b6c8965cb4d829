using System.ComponentModel;

namespace Prironor.DataModel.Common
{
  /// <summary>
  /// Description attributes hold the display text. Implicit values 0 to 3 follow declaration order,
  /// so reordering changes the stored numbers.
  /// </summary>
  public enum CoditionType
  {
    /// <summary>
    /// 价格条件单
    /// </summary>
    [Description("价格条件单")]
    PriceEntrust,  //价格条件单
                   /// <summary>
                   /// 时间条件单
                   /// </summary>
    [Description("时间条件单")]
    TimeEntrust,  //时间条件单
                  /// <summary>
                  /// 开盘触发单
                  /// </summary>
    [Description("开盘触发单")]
    OpenEntrust,   //开盘触发单
                   /// <summary>
                   /// 手动触发单
                   /// </summary>
    [Description("手动触发单")]
    ManualEntrust,  //手动触发单
    /// <summary>
    /// 映射触发单
    /// </summary>
    [Description("映射触发单")]
    Map  //映射触发单
  }
}
