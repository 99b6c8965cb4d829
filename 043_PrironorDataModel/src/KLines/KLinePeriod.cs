namespace Prironor.DataModel.KLines
{
  /// <summary>
  /// Minute values equal the minute count; day and longer periods start at 0x2710, which is 10000,
  /// and step by one.
  /// </summary>
  public enum KLinePeriod
  {
    /// <summary>
    /// ==============================================
    /// 分钟
    /// </summary>
    Minute1 = 1,  // "分钟线（1分钟）"
    Minute5 = 5, //"分钟线（5分钟）"
    Minute15 = 15, //"分钟线（15分钟）"
    Minute30 = 30,//"分钟线（30分钟）"
    Minute60 = 60,//"分钟线（60分钟）"
    /// <summary>
    /// ==============================================
    /// Day Week Month Year
    /// </summary>
    Day = 0x2710, //"日线"
    Week = 0x2711, //"周线"
    Month = 0x2712,//"月线"
    Year = 0x2713//"年线"
  }
}
