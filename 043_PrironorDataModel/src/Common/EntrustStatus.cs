namespace Prironor.DataModel.Common
{
  public enum EntrustStatus
  {
    /// <summary>
    /// Codes are not in lifecycle order ('C' sits among the digits), so never test a status by
    /// numeric range.
    /// </summary>
    Pending = '0', //未报
    Sending = '1', //正报
    Reported = '2', //已报
    Reporting = 'C', //报盘中
    CancelPending = '3', //待撤
    PartFilledCancelPending = '4', //部成待撤
    PartFilledAndCancelled = '5', //部成部撤
    Cancelled = '6', //已撤
    PartFilled = '7', //部成
    Filled = '8', //已成
    Rejected = '9', //废单
    CancelRejected = 'D', //撤废
    Changing = 'S', //改单中
    PartFilledChanging = 'T',  //部成改单中

    // Names the display dictionary uses for the same codes; the two without a code here get
    // their own.
    New = Reported,
    PartiallyFilled = PartFilled,
    InCancel = CancelPending,
    Canceled = Cancelled,
    InSubmit = Sending,
    InSubmitCancel = PartFilledCancelPending,
    InSubmitModify = Changing,
    Cancel_failed = CancelRejected,
    Modify_failed = 'M', //改单失败
    Invalid = 'I' //无效
  }
}
