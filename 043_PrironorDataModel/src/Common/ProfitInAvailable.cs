namespace Prironor.DataModel.Common
{
  public enum ProfitInAvailable
  {
    /// <summary>
    /// AllIn is 0, so it is the default.
    /// </summary>
    AllIn,//全部计入
    HalfIn,//浮盈一半计入
    NotIn//浮盈不计入
  }
}
