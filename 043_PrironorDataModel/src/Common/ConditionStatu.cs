using System.ComponentModel;

namespace Prironor.DataModel.Common
{
  /// <summary>
  /// 委托条件
  /// </summary>
  public enum ConditionStatu
  {
    /// <summary>
    /// run is 0 and Creat is 3, so a fresh field defaults to run, not Creat.
    /// </summary>
    [Description("运行")]
    run
      , //运行
    [Description("停止")]
    stop
      , //停止
    [Description("已触发")]
    trigged
            , //已触发
    [Description("创建")]
    Creat//创建
  }
}
