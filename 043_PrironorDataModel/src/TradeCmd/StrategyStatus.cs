namespace Prironor.DataModel.TradeCmd
{
  public enum StrategyStatus
  {
    /// <summary>
    /// Codes '2' to '9' take the same values as EntrustStatus Reported through Rejected; 'A' and
    /// 'B' appear only here.
    /// </summary>
    Reported = '2', //未成交
    ReportWaitCancel = '3', //未成交待撤
    PartBusinWaitCancel = '4', //部成待撤
    CanceledWithPartsTraded = '5', //部成已撤
    Canceled = '6', //已撤
    PartsTraded = '7', //部分成交
    Traded = '8', //全部成交
    Invalid = '9', //废单

    ST_SS_UnTrigger = 'A', //未触发
    ST_SS_Trigger = 'B', //已触发
  }
}
