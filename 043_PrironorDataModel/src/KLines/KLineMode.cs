namespace Prironor.DataModel.KLines
{
  public enum KLineMode
  {
    /// <summary>
    /// Implicit 0 to 2, in the same order as KlinesMode.
    /// </summary>
    KLine,//K线类型
    ForwardKLine,//前复权
    BackKine//后复权
  }
}
