namespace Prironor.DataModel.Common
{
  /// <summary>
  /// 对账单状态
  /// </summary>
  public enum BillFlag
  {
    /// <summary>
    /// '0' is the integer 48, so default(BillFlag), which is 0, is not NotConfirm.
    /// </summary>
    NotConfirm = '0',//未确认
    Confirmed = '1'  //已确认
  }
}
