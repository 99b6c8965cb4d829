namespace Prironor.DataModel.Hq.Request
{
  /// <summary>
  /// K线类型
  /// </summary>
  public enum KLinesType
  {
    /// <summary>
    /// 一分钟K线
    /// </summary>
    一分钟 = 1,
    /// <summary>
    /// 五分钟K线
    /// </summary>
    五分钟,
    /// <summary>
    /// 十五分钟K线
    /// </summary>
    十五分钟,
    /// <summary>
    /// 三十分钟K线
    /// </summary>
    三十分钟,
    /// <summary>
    /// 六十分钟K线
    /// </summary>
    六十分钟,
    /// <summary>
    /// 日线
    /// </summary>
    日线,
    /// <summary>
    /// 周线
    /// </summary>
    周线,
    /// <summary>
    /// 月线
    /// </summary>
    月线,
    /// <summary>
    /// 年线
    /// </summary>
    年线,
    /// <summary>
    /// 十秒
    /// </summary>
    十秒,
    /// <summary>
    /// 日内周期之后的首个值: every intraday period is below it
    /// </summary>
    KLINES_TYPE_BEG,
    /// <summary>
    /// 周K分时图
    /// </summary>
    周K分时图,
    /// <summary>
    /// 月K分时图
    /// </summary>
    月K分时图,
    /// <summary>
    /// 年K分时图
    /// </summary>
    年K分时图,
    /// <summary>
    /// 盘前盘后图
    /// </summary>
    盘前盘后图,
    /// <summary>
    /// 季K线
    /// </summary>
    季K线

  }
}
